using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Class for animation-functions.
	/// </summary>
	public static class AnimationHelper
	{
		/// <summary>
		/// Get the length of an animation.
		/// </summary>
		/// <param name="animation">Animation component.</param>
		/// <param name="name">Animation name.</param>
		/// <returns>Returns the animation's length.</returns>
		public static float GetLength(Animation animation, string name)
		{
			// An empty name, a missing component or an unknown clip all give 0 rather than an
			// error.
			if (animation != null && name != "" && animation[name] != null)
			{
				// Dividing by speed gives real playback time, e.g. a 2 second clip at speed 2
				// takes 1 second.
				return animation[name].length / animation[name].speed;
			}
			return 0f;
		}
		
		/// <summary>
		/// Get the length of an animator-clip.
		/// </summary>
		/// <param name="animator">Animator component.</param>
		/// <param name="name">Animation name.</param>
		/// <returns>Returns the animation's length.</returns>
		public static float GetClipLength(Animator animator, string name)
		{
			if (animator != null && animator.runtimeAnimatorController != null)
			{
				for (int i = 0; i < animator.runtimeAnimatorController.animationClips.Length; ++i)
				{
					if (animator.runtimeAnimatorController.animationClips[i].name == name)
					{
						// The clip length is divided by the animator speed here, like the
						// division used for legacy animations; the first clip with a matching name
						// wins.
						return animator.runtimeAnimatorController.animationClips[i].length / animator.speed;
					}
				}
			}
			return 0f;
		}
	}
}
