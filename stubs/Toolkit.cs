// Stand-in for 2D Toolkit's animated sprite and its animation library: nothing is drawn; the sprite
// keeps which animation it has and whether it plays.
using UnityEngine;

public class tk2dSpriteAnimation : Object { }

public class tk2dAnimatedSprite : MonoBehaviour
{
	public tk2dSpriteAnimation anim;
	public bool Playing { get; private set; }
	public void Play() => Playing = true;
	public void Stop() => Playing = false;
}
