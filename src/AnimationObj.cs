/// <summary>
/// One entry of a model's animation menu, keyed by its button name.
/// </summary>
public class AnimationObj {
	public string name;
	public bool enabled;
}
