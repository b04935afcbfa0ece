/*
 * Disables physics collisions between the first collider in this object or its children and
 * ignoreCollider, once, in Awake.
 */
using UnityEngine;

public class IgnoreCollider : MonoBehaviour
{
    public Collider ignoreCollider;

	// Use this for initialization
	void Awake ()
    {
        Collider collider = GetComponentInChildren<Collider>();
        Physics.IgnoreCollision(collider, ignoreCollider);
	}
}
