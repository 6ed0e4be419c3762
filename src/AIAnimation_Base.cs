/*
 * Drives a legacy Animation component for AI characters whose clips come in back/facing pairs.
 * Awake stores each state's name in stateName and applies animationSpeed, and the virtual hooks
 * let subclasses fill the once and loop arrays that Start uses. Callers pass an action index;
 * getDirection() adds 0 (back) or 1 (facing) to reach the right variant.
 */
using UnityEngine;

public class AIAnimation_Base : MonoBehaviour
{

	public float minimumRunSpeed = 1.0f;

	/// <summary>
	/// Static, so every instance shares these; animationSpeed is only applied to state speeds in
	/// Awake.
	/// </summary>
	public static float crossFadeTime = 0.3f;
	public static float shortCrossFadeTime = 0.15f;
	public static float animationSpeed = 1.0f;

	public UnityScript.Lang.Array stateName = new UnityScript.Lang.Array();
	protected int animationDirection = 0;	//0 -> back
												//1 -> facing
	protected bool isFixDirection = false;
	protected int[] onceStates;
	protected int[] loopStates;
	
	protected int moveAction;
	protected int idleAction; 
	protected int deadAction;

	protected int flashedAction; 
	protected int flashResumeAction; 
	
	protected int currentAction; 

	public virtual void setOnceState()
	{
	}

	public virtual void setLoopState()
	{
	}

	public virtual void Awake()
	{
		int index = 0;
		// A name's slot is the state's position in the component, so subclass action indices
		// depend on that order.
		foreach( AnimationState state in animation ) {
			stateName[index] = state.name;
			index++;
			state.speed = animationSpeed;
		}
		
		setOnceState();
		setLoopState();
	}

	// Use this for initialization
	public virtual void Start () {
		
		animation.wrapMode = WrapMode.Loop;
		for( int i = 0; i < onceStates.Length; i++ ) {
			// ClampForever lets state time keep growing past the clip length instead of wrapping,
			// which is what lets isPlaying report a one-shot clip as finished.
			animation[(string)stateName[onceStates[i]]].wrapMode = WrapMode.ClampForever;
		}
		
		animation.Stop();
	}

	public virtual int getDirection()
	{
		if ( !isFixDirection ) {
			// Yaw in [0,180) selects the facing variant; e.g. 90 gives 1 and 270 gives 0. While
			// fixed, the last computed value is kept.
			animationDirection = ( 0 <= transform.eulerAngles.y  &&  transform.eulerAngles.y < 180 ) ? 1 : 0;
		}
		return animationDirection;
	}

	public virtual void fixDirection(bool isFixed)
	{
		isFixDirection = isFixed;	
	}

	public virtual string getState(int index)
	{
		currentAction = index;
		return (string)stateName[index + getDirection()];	
	}


	public virtual float getLength(int index)
	{
		// Returns real seconds: a 2 s clip at animationSpeed 2 lasts 1 s.
		return animation[ (string)stateName[index+ getDirection()] ].length/animationSpeed;
	}

	public virtual void setMoveAction(int action)
	{
		moveAction = action;	
	}

	public virtual void setIdleAction(int action)
	{
		idleAction = action;	
	}


	public virtual void setDeadAction(int action)
	{
		deadAction = action;	
	}
	
	public virtual void setFlashedAction(int action)
	{
		flashedAction = action;	
	}
	
	public virtual void setFlashResumeAction(int action)
	{
		flashResumeAction = action;	
	}
	
	public virtual int getFlashedAction()
	{
		return flashedAction;
	}
	
	
	public virtual int getFlashResumeAction()
	{
		return flashResumeAction;
	}
	
	public virtual int getCurrentAction()
	{
		return currentAction;
	}


	/// <summary>
	/// Random.Range(0,2) on ints yields 0 or 1, so deadAction or the next slot is picked, without
	/// the direction offset.
	/// </summary>
	public virtual void playDeath()
	{
		// random play one of the death state
		
		animation.clip = animation[(string)stateName[ deadAction + Random.Range(0,2) ]].clip;
		animation.CrossFade(animation.clip.name);
	}

	// for death with crossFade
	public virtual void CrossFadeDeath(float crossFadeTime)
	{
		animation.clip = animation[(string)stateName[ deadAction + Random.Range(0,2) ]].clip;
		animation.CrossFade(animation.clip.name, crossFadeTime);
	}

	public virtual bool isPlaying()
	{
		// State time runs in clip time (speed is applied to it), so it is compared with the clip length.
		return animation[animation.clip.name].time < animation[animation.clip.name].length;
	}

	public virtual bool isPlaying(float extendTime)
	{
		return animation[animation.clip.name].time < animation[animation.clip.name].length + extendTime;
	}

	public virtual bool isCrossFading(float passTime, float crossFadeTime)
	{
		// For the first crossFadeTime/animationSpeed seconds (0.3 s at defaults) time is pinned to
		// 0, so the full length counts from the fade's end.
		if( passTime <= crossFadeTime / animationSpeed )
			animation[animation.clip.name].time = 0.0f;
		return animation[animation.clip.name].time < animation[animation.clip.name].length;
	}
	
	public virtual bool isCrossFading(float passTime, float crossFadeTime, float extendTime)
	{
		if( passTime <= crossFadeTime / animationSpeed )
			animation[animation.clip.name].time = 0.0f;

		return animation[animation.clip.name].time < animation[animation.clip.name].length + extendTime;
	}

	public virtual void SetSpeed(float speed)
	{
		// Strictly greater: a speed equal to minimumRunSpeed plays idle.
		if (speed > minimumRunSpeed)	{
			animation.CrossFade((string)stateName[moveAction + getDirection()]);
		} else {
			animation.CrossFade((string)stateName[idleAction + getDirection()]);
		}	
	}

}
