using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone of a combatant (on the combatant's game object or its children) that damage dealers hit.
	/// </summary>
	public class DamageZone : MonoBehaviour
	{
		/// <summary>
		/// Damage to the zone is blocked.
		/// </summary>
		public bool blockDamage = false;

		/// <summary>
		/// A flying text is shown when damage is blocked.
		/// </summary>
		public bool showBlockNotification = true;

		/// <summary>
		/// The factor the damage is multiplied with.
		/// </summary>
		public float damageFactor = 1;

		/// <summary>
		/// The flying texts are shown at the zone's game object.
		/// </summary>
		public bool flyingTextAtObject = false;

		/// <summary>
		/// A sound is played when the zone is hit.
		/// </summary>
		public bool playSound = false;

		/// <summary>
		/// The sound that is played.
		/// </summary>
		public PlayAudioCombatantForComponent sound;

		/// <summary>
		/// The game event started when the zone is hit.
		/// </summary>
		public ORKGameEvent eventAsset;


		/// <summary>
		/// Gets the combatant of the zone.
		/// </summary>
		public Combatant Combatant
		{
			get
			{
				CombatantComponent component = this.GetComponentInParent<CombatantComponent>();
				return component != null ? component.combatant : null;
			}
		}

		/// <summary>
		/// Damages the zone's combatant with an action (if not blocked).
		/// </summary>
		/// <returns><c>true</c> if the combatant was damaged.</returns>
		/// <param name="action">The action.</param>
		public bool Damage(BaseAction action)
		{
			Combatant combatant = this.Combatant;
			if(combatant == null || this.blockDamage)
			{
				return false;
			}
			if(this.playSound && this.sound != null)
			{
				this.sound.Play(combatant);
			}
			action.DamageDealerCalculate(combatant, this.damageFactor, this.flyingTextAtObject ? this.gameObject : null);
			if(this.eventAsset != null)
			{
				ORK.GameEventTicker.StartEvent(this.eventAsset, this.gameObject, action.User);
			}
			return true;
		}
	}
}
