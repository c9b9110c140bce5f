using System;

namespace MivoDor.Animations
{
	/// <summary>
	/// Legacy animation.
	/// </summary>
	public class LegacyAnimation : LegacyAnimationBase
	{
		/// <summary>
		/// The animation type.
		/// </summary>
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		[ORKEditorHelp("Animation Type", 
			"Select the animation type of this animation.", "")]
		public int typeID = 0;
		
		/// <summary>
		/// Time in seconds to fade before stopping the animation.
		/// </summary>
		[ORKEditorHelp("Stop Fade (s)", 
			"The time in seconds used to fade out before stopping the animation.\n" +
			"Set to 0 if the animation should stop immediately.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float stopFade = 0.1f;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Animations.LegacyAnimation"/> class.
		/// </summary>
		public LegacyAnimation()
		{
		}

		/// <summary>
		/// Stop the legacy animation.
		/// </summary>
		/// <param name="animation">Animation.</param>
		/// <param name="user">User.</param>
		public void Stop(UnityEngine.Animation animation, Combatant user)
		{
			// If the Animation has no state with this name, nothing happens.
			if(animation[this.name] != null)
			{
				// Fades only when stopFade is positive, the combatant's component exists and the
				// clip is playing. Any other case stops the clip at once.
				if(this.stopFade > 0 && user.Object.Component != null
					&& animation.IsPlaying(this.name))
				{
					user.Animations.LegacyFade(this.name, this.stopFade);
				}
				else
				{
					// The immediate path tells the combatant's animations first, then stops the
					// clip directly on the Animation.
					user.Animations.LegacyRemoveStop(this.name);
					
					animation.Stop(this.name);
				}
			}
		}
	}
}
