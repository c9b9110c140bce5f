using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Updates a slider with a status value or attack/defence attribute of a combatant (the player,
	/// a group member or the combatant of a game object).
	/// </summary>
	public class UpdateUISlider : MonoBehaviour
	{
		/// <summary>
		/// The slider that is updated.
		/// </summary>
		public Slider sliderComponent;

		/// <summary>
		/// The time in seconds between the updates.
		/// </summary>
		public float updateTime = 0;

		/// <summary>
		/// The value that is shown.
		/// </summary>
		public UINumberOrigin valueOrigin = UINumberOrigin.StatusValue;

		/// <summary>
		/// The status value.
		/// </summary>
		public int statusValueID = 0;

		/// <summary>
		/// The attack or defence attribute.
		/// </summary>
		public int attributeID = 0;

		/// <summary>
		/// The sub attribute of the attack or defence attribute.
		/// </summary>
		public int subAttributeID = 0;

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
		private Combatant combatant;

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
		/// Updates the slider after the update time.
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
			if(this.timeout <= 0 && this.sliderComponent != null && this.combatant != null)
			{
				this.timeout = this.updateTime;
				if(UINumberOrigin.StatusValue == this.valueOrigin)
				{
					StatusValue value = this.combatant.Status[this.statusValueID];
					this.sliderComponent.minValue = value.GetMinValue();
					this.sliderComponent.maxValue = value.GetMaxValue();
					this.sliderComponent.value = value.GetValue();
				}
				else
				{
					AttributeValues attribute = UINumberOrigin.AttackAttribute == this.valueOrigin ?
						(AttributeValues)this.combatant.Status.GetAttackAttribute(this.attributeID) :
						(AttributeValues)this.combatant.Status.GetDefenceAttribute(this.attributeID);
					this.sliderComponent.minValue = attribute.GetMinValue();
					this.sliderComponent.maxValue = attribute.GetMaxValue();
					this.sliderComponent.value = attribute.GetValue(this.subAttributeID);
				}
			}
		}
	}
}
