using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// What the UI updaters share: the combatant they show (the player, a group member or the
	/// combatant of a game object) and the time between the updates.
	/// </summary>
	public abstract class BaseUpdateUI : MonoBehaviour
	{
		/// <summary>
		/// The time in seconds between the updates.
		/// </summary>
		public float updateTime = 0;

		/// <summary>
		/// Where the combatant comes from.
		/// </summary>
		public UIContentOrigin contentOrigin = UIContentOrigin.Player;

		/// <summary>
		/// The index of the player group member.
		/// </summary>
		public int memberIndex = 0;

		/// <summary>
		/// Finds the game object of the combatant.
		/// </summary>
		public FindObjectSetting findObject;

		/// <summary>
		/// The game object of the combatant.
		/// </summary>
		public GameObject contentObject;

		/// <summary>
		/// The combatant is searched again after a time.
		/// </summary>
		public bool updateObject = false;

		/// <summary>
		/// The time in seconds between the searches.
		/// </summary>
		public float objectUpdateTime = 1;


		// in-game
		/// <summary>
		/// The combatant, <c>null</c> if none is found.
		/// </summary>
		protected Combatant combatant;

		private float timeout = 0;

		private float objectTimeout = 0;


		/// <summary>
		/// Gets the combatant of the content origin.
		/// </summary>
		private Combatant GetCombatant()
		{
			if(UIContentOrigin.Player == this.contentOrigin)
			{
				return ORK.Game.ActiveGroup.Leader;
			}
			else if(UIContentOrigin.Member == this.contentOrigin)
			{
				List<Combatant> members = ORK.Game.ActiveGroup.GetGroup();
				return this.memberIndex < members.Count ? members[this.memberIndex] : null;
			}
			else if(UIContentOrigin.FindObject == this.contentOrigin && this.findObject != null)
			{
				List<GameObject> found = this.findObject.Find(this.gameObject);
				return found.Count > 0 ? ComponentHelper.GetCombatant(found[0]) : null;
			}
			return this.contentObject != null ? ComponentHelper.GetCombatant(this.contentObject) : null;
		}

		/// <summary>
		/// Searches the combatant (again) and updates the UI after the update time.
		/// </summary>
		protected virtual void Update()
		{
			if(this.combatant == null ||
				(this.updateObject && UIContentOrigin.GameObject != this.contentOrigin &&
				(this.objectTimeout -= Time.deltaTime) <= 0))
			{
				this.combatant = this.GetCombatant();
				this.objectTimeout = this.objectUpdateTime;
			}
			this.timeout -= Time.deltaTime;
			if(this.timeout <= 0 && this.CanUpdateUI())
			{
				this.timeout = this.updateTime;
				this.UpdateUI();
			}
		}

		/// <summary>
		/// Whether the UI can be updated (e.g. the UI component is set).
		/// </summary>
		protected abstract bool CanUpdateUI();

		/// <summary>
		/// Updates the UI.
		/// </summary>
		protected abstract void UpdateUI();
	}
}
