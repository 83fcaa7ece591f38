/*
 * Sets the wrap mode of this object's Animation component once, in Start, from the
 * currentAnimation value chosen in the inspector; Update does nothing.
 */
using UnityEngine;

public class AnimationHelper : MonoBehaviour {
    public enum ANIMATION_TYPE
    {
        LOOP,
        ONCE,
        CLAMP,
        CLAMP_FOREVER,
        DEFAULT,
        PINGPONG
    }
	public ANIMATION_TYPE currentAnimation;
	// Use this for initialization
	void Start () 
 	{
		try
		{
	    switch(currentAnimation) {
	    	case ANIMATION_TYPE.LOOP:
	    		animation.wrapMode = WrapMode.Loop;
	    		break;
	
	        case ANIMATION_TYPE.ONCE:
	    		animation.wrapMode = WrapMode.Once;
	    		break;	    		
	
	    	case ANIMATION_TYPE.CLAMP:
	    		animation.wrapMode = WrapMode.Once;
	    		break;
	
	    	case ANIMATION_TYPE.CLAMP_FOREVER:
	    		animation.wrapMode = WrapMode.ClampForever;
	    		break;
	
	    	case ANIMATION_TYPE.DEFAULT:
	    		animation.wrapMode = WrapMode.Default;
	    		break;
	
	    	case ANIMATION_TYPE.PINGPONG:
	    		animation.wrapMode = WrapMode.PingPong;
	    		break;
	
	    	// Reached only by a value outside the named members, which leaves the wrap mode as it
	    	// was.
	    	default:
	    		break;
	    }
		}
		catch (System.Exception e)
		{
			// Any exception while setting the wrap mode is reported with its message through
			// ErrorMsg.New, and Start then ends without rethrowing.
			ErrorMsg.New("Error animating object", e.Message);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
