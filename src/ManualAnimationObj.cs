using UnityEngine;

/// <summary>
/// An animation the user drives by holding its button: the node turns about axis by rate each
/// frame, within the angles of constraint (x -1 for none). action names the motion.
/// </summary>
public class ManualAnimationObj : AnimationObj {
	public string node;
	public float rate;
	public string action;
	public Vector3 axis;
	public Vector2 constraint;
}
