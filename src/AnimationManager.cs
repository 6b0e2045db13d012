/*
 * Forwards a ball-state value to every listed AnimationPlayer by calling PlayAnimation on each, in
 * list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationManager : MonoBehaviour
{
	public List<AnimationPlayer> AnimationListeners;

	public void RunAnimation(BallState throwType)
	{
		foreach (var listener in AnimationListeners)
		{
			listener.PlayAnimation(throwType);
		}
	}
}
