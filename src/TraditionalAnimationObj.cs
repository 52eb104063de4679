/*
 * Animation settings extending AnimationObj; the constructor defaults to forward play with no
 * dependencies, animation names or speed flags.
 */
using UnityEngine;

public class TraditionalAnimationObj : AnimationObj {
	public bool forward;
	public string[] dependency;
	public string forwardAnimation, reverseAnimation;
	public bool setSpeed, setTimeEqLength;

	public TraditionalAnimationObj(){
		forward = true;
		dependency = null;
		forwardAnimation = null;
		reverseAnimation = null;
		setSpeed = false;
		setTimeEqLength = false;
	}
}
