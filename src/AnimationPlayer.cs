using UnityEngine;

/// <summary>
/// The states cls_gun_ctrl gives a marble: ready on a button, and fired.
/// </summary>
public enum BallState
{
	Ready,
	Fired
}

public class AnimationPlayer : MonoBehaviour
{
	/// <summary>
	/// Plays the clip named after the state on this object's Animation.
	/// </summary>
	public void PlayAnimation(BallState state)
	{
		GetComponent<Animation>().Play(state.ToString());
	}
}
