/*
 * Subclass of SpriteBaseMirror that adds nothing; its constructor only calls the base constructor.
 */
using UnityEngine;

public class PackedSpriteMirror : SpriteBaseMirror {
	
	public PackedSpriteMirror() : base()
	{
		
	}
	
}
