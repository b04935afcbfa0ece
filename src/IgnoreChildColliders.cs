using UnityEngine;

public class IgnoreChildColliders : MonoBehaviour
{
	public Transform other;
	/// <summary>
	/// When set, the collider on other itself is also ignored, not just its children.
	/// </summary>
	public bool alsoIgnoreParentCollider = true;
	/// <summary>
	/// This flag is not read; OnEnable always repeats the ignore.
	/// </summary>
	public bool alsoOnEnable = true;

    // Use this for initialization
    void Awake()
    {
		IgnoreCollision ();
	}

	void IgnoreCollision()
	{
		// Needs a Collider on this object; other must be assigned before Awake.
		Collider me = GetComponent<Collider> ();

		//Ignore parent if desired
		if(alsoIgnoreParentCollider)
		{
			Collider parentColission = other.GetComponent<Collider> ();
			if(parentColission != null)
				Physics.IgnoreCollision (me, parentColission);
		}

		//Ignore all Colliders in other hierarchy, other's own only if desired
		var childColliders = other.GetComponentsInChildren<Collider> ();
		foreach(var c in childColliders)
		{
			if(c.transform != other || alsoIgnoreParentCollider)
				Physics.IgnoreCollision (me, c);
		}
	}

	void OnEnable ()
	{
		// Repeated on enable so the ignore is applied again each time the object is re-enabled.
		IgnoreCollision ();
	}
}
