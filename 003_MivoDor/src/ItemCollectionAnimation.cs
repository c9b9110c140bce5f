using System;
using UnityEngine;

using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Defines the collection animation and sound when the combatant is collecting items.
	/// </summary>
	public class ItemCollectionAnimation : BaseData
	{
		/// <summary>
		/// Use a animation type.
		/// </summary>
		[ORKEditorHelp("Use Animation", "The player will play an animation when collecting items.", "")]
		public bool useAnimation = false;
		/// <summary>
		/// The animation type for this animation.
		/// </summary>
		[ORKEditorHelp("Animation Type", "Select the animation type that will be used.", "")]
		[ORKEditorInfo(ORKDataType.AnimationTypes)]
		[ORKEditorLayout("useAnimation", true, endCheckGroup=true)]
		public int animationTypeID = 0;
		
		/// <summary>
		/// Play a sound.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Audio Settings")]
		[ORKEditorHelp("Play Sound", "A sound will be played when collecting items.", "")]
		public bool playSound = false;
		/// <summary>
		/// The audio settings.
		/// </summary>
		[ORKEditorLayout("playSound", true, endCheckGroup=true, autoInit=true)]
		public PlayAudioCombatant audioSetting;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemCollectionAnimation"/> class.
		/// </summary>
		public ItemCollectionAnimation()
		{
		}
		
		/// <summary>
		/// Sets the data of this object.
		/// </summary>
		/// <param name="data">Object data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Audio settings are read from this same data object only when sound is on and
			// useSoundType is present.
			if(this.playSound && data.Contains<bool>("useSoundType"))
			{
				this.audioSetting = new PlayAudioCombatant();
				this.audioSetting.SetData(data);
			}
		}
		
		/// <summary>
		/// Plays the setup animation and sounds.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public float Play(Combatant combatant)
		{
			// Returns the animation length in seconds, or -1 if there is no combatant or no
			// animation, even when a sound was played.
			if(combatant!=null)
			{
				if(this.playSound && this.audioSetting!=null)
				{
					this.audioSetting.Play(combatant);
				}
				if(this.useAnimation)
				{
					return combatant.Animations.Play(this.animationTypeID).length;
				}
			}
			return -1;
		}
	}
}
