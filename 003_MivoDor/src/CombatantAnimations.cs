using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The animations of a combatant: plays the animations of animation types with the
	/// combatant's animation settings, fades legacy animations out and finds sounds.
	/// </summary>
	public class CombatantAnimations
	{
		private Combatant owner;

		private Animation animation;

		private Dictionary<string, float> fading = new Dictionary<string, float>();

		/// <summary>
		/// Creates the animations of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantAnimations(Combatant owner)
		{
			this.owner = owner;
		}

		private Animation GetAnimation()
		{
			if(this.animation == null && this.owner.GameObject != null)
			{
				this.animation = this.owner.GameObject.GetComponentInChildren<Animation>();
			}
			return this.animation;
		}

		/// <summary>
		/// Plays the animation of an animation type (the first one found in the combatant's
		/// animation settings).
		/// </summary>
		/// <param name="typeID">The animation type ID.</param>
		/// <returns>The played legacy animation state (an empty state if none was played).</returns>
		public AnimationState Play(int typeID)
		{
			for(int i = 0; i < this.owner.Setting.animationID.Length; i++)
			{
				AnimationSetting setting = ORK.Animations.Get(this.owner.Setting.animationID[i]);
				for(int j = 0; j < setting.legacy.Length; j++)
				{
					Animation anim = this.GetAnimation();
					if(setting.legacy[j].typeID == typeID && anim != null && anim[setting.legacy[j].name] != null)
					{
						this.fading.Remove(setting.legacy[j].name);
						anim.Play(setting.legacy[j].name);
						return anim[setting.legacy[j].name];
					}
				}
				for(int j = 0; j < setting.custom.Length; j++)
				{
					if(setting.custom[j].typeID == typeID && this.owner.Object.Component != null)
					{
						setting.custom[j].Play(this.owner.Object.Component);
						return new AnimationState();
					}
				}
			}
			return new AnimationState();
		}

		/// <summary>
		/// Fades a legacy animation out over a time, it's stopped at the end.
		/// </summary>
		/// <param name="name">The animation name.</param>
		/// <param name="time">The fade time in seconds.</param>
		public void LegacyFade(string name, float time)
		{
			this.fading[name] = time;
		}

		/// <summary>
		/// Removes a legacy animation from fading (it's stopped by the caller).
		/// </summary>
		/// <param name="name">The animation name.</param>
		public void LegacyRemoveStop(string name)
		{
			this.fading.Remove(name);
		}

		/// <summary>
		/// Updates the fading legacy animations and finds the animation component again if the
		/// game object changed.
		/// </summary>
		public void UpdateAnimations()
		{
			if(this.animation != null &&
				(this.owner.GameObject == null || !this.animation.transform.IsChildOf(this.owner.GameObject.transform)))
			{
				this.animation = null;
			}
			if(this.fading.Count > 0)
			{
				Animation anim = this.GetAnimation();
				List<string> names = new List<string>(this.fading.Keys);
				for(int i = 0; i < names.Count; i++)
				{
					float time = this.fading[names[i]] - ORK.Game.DeltaTime;
					if(time <= 0)
					{
						this.fading.Remove(names[i]);
						if(anim != null)
						{
							anim.Stop(names[i]);
						}
					}
					else
					{
						this.fading[names[i]] = time;
					}
				}
			}
		}

		/// <summary>
		/// Gets the audio clip of a sound type from the battle sounds of the combatant's equipment,
		/// else from its animation settings.
		/// </summary>
		/// <param name="soundTypeID">The sound type ID.</param>
		public AudioClip GetAudioClip(int soundTypeID)
		{
			for(int i = 0; i < this.owner.Equipment.Parts.Length; i++)
			{
				EquipmentLevel level = this.owner.Equipment[i].Equipped ? this.owner.Equipment[i].Equipment.GetEquipmentLevel() : null;
				for(int j = 0; level != null && j < level.battleSound.Length; j++)
				{
					if(level.battleSound[j].typeID == soundTypeID)
					{
						return level.battleSound[j].audioClip;
					}
				}
			}
			for(int i = 0; i < this.owner.Setting.animationID.Length; i++)
			{
				AnimationSetting setting = ORK.Animations.Get(this.owner.Setting.animationID[i]);
				for(int j = 0; j < setting.sound.Length; j++)
				{
					if(setting.sound[j].typeID == soundTypeID)
					{
						return setting.sound[j].audioClip;
					}
				}
			}
			return null;
		}
	}
}
