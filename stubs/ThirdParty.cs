// Stand-ins for third-party scripts that can't be had: a camera colour-grading effect and the sprite
// package's base class and animation enum. They keep the values the game's scripts set.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
    public Texture LutBlendTexture;
    public float BlendAmount;
}

public class SpriteBaseMirror
{
    public SpriteBaseMirror() { }
}

public class UVAnimation
{
    public enum ANIM_END_ACTION { Do_Nothing }
}
