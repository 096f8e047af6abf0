/*
 * Builds a set of shared animation curves once in Awake and stores them in static fields for other
 * scripts to evaluate. Curves with Clamp wrap hold their last key value after the final key time,
 * while PingPong curves replay forwards then backwards forever, so they suit looping effects.
 */
using UnityEngine;

public class Animations_Prefab : MonoBehaviour
{
	public static AnimationCurve sizeCurve;
	public static AnimationCurve moveCurve;
	public static AnimationCurve negMoveCurve;
	public static AnimationCurve fadeCurve;
	public static AnimationCurve negMoveCurve_ForBackBtn;
	public static AnimationCurve fadeCurveContinuous;
	public static AnimationCurve sizeCurve_ZoomInOutEffect;
	void Awake()
	{
		// Rises from near zero to about 1.15, then wobbles around 1.05 to 1.12 before ending at
		// 1.03 at time 1.508.
		sizeCurve_ZoomInOutEffect = new AnimationCurve (new Keyframe (0.003f, 0.013f), new Keyframe (0.420f, 1.150f), new Keyframe (0.768f, 1.083f), new Keyframe (0.970f, 1.124f), new Keyframe (1.068f, 1.058f), new Keyframe (1.167f, 1.120f), new Keyframe (1.272f, 1.044f), new Keyframe (1.384f, 1.086f), new Keyframe (1.508f, 1.030f));
		sizeCurve_ZoomInOutEffect.postWrapMode = WrapMode.Clamp;
		sizeCurve_ZoomInOutEffect.preWrapMode = WrapMode.Clamp;
		
		// With PingPong over a 0.4 span, this pulses 1 to 1.05 and back; time 0.6 evaluates like
		// time 0.2, giving 1.05.
		sizeCurve=new AnimationCurve(new Keyframe (0,1f),new Keyframe(0.2f,1.05f),new Keyframe(0.4f,1f));
		sizeCurve.postWrapMode=WrapMode.PingPong;
		sizeCurve.preWrapMode=WrapMode.PingPong;
		
		// Overshoots from 1.3 to just under 1, then settles at 1 by time 1.09.
		moveCurve=new AnimationCurve(new Keyframe(0f,1.3f),new Keyframe(0.5f,0.98f),new Keyframe(0.75f,1.08f),new Keyframe(0.95f,0.99f),new Keyframe(1.09f,1f));
		moveCurve.postWrapMode=WrapMode.Clamp;
		moveCurve.preWrapMode=WrapMode.Clamp;
		
		negMoveCurve=new AnimationCurve(new Keyframe(0f,-9.99f),new Keyframe(0.66f,4.48f),new Keyframe(1.5f,0.5f),new Keyframe(2f,2.5f));
		negMoveCurve.postWrapMode=WrapMode.Clamp;
		negMoveCurve.preWrapMode=WrapMode.Clamp;
		
		fadeCurveContinuous = new AnimationCurve(new Keyframe(0f,0f),new Keyframe(0.8f,1f));
		fadeCurveContinuous.postWrapMode=WrapMode.PingPong;
		fadeCurveContinuous.preWrapMode=WrapMode.PingPong;
		
		// Clamped, so alpha rises from 0 to 1 over 0.8 seconds and then stays at 1, unlike the
		// PingPong version above.
		fadeCurve=new AnimationCurve(new Keyframe(0f,0f),new Keyframe(0.8f,1f));
		fadeCurve.postWrapMode=WrapMode.Clamp;
		fadeCurve.preWrapMode=WrapMode.Clamp;
		
		negMoveCurve_ForBackBtn=new AnimationCurve(new Keyframe(0.023f,-4.94f),new Keyframe(0.498f,-0.16f),new Keyframe(0.865f,-1.570f),new Keyframe(1.022f,0.16f),new Keyframe(1.221f,-1.06f),new Keyframe(1.312f,0.14f),new Keyframe(1.408f,-0.07f));
		negMoveCurve_ForBackBtn.postWrapMode=WrapMode.Clamp;
		negMoveCurve_ForBackBtn.preWrapMode=WrapMode.Clamp;
	}
	void Update () 
	{
	}
}
