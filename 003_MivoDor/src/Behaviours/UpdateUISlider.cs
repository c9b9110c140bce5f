using UnityEngine.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Updates a slider with a status value or attack/defence attribute of a combatant (the player,
	/// a group member or the combatant of a game object).
	/// </summary>
	public class UpdateUISlider : BaseUpdateUI
	{
		/// <summary>
		/// The slider that is updated.
		/// </summary>
		public Slider sliderComponent;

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
		/// Whether the slider can be updated.
		/// </summary>
		protected override bool CanUpdateUI()
		{
			return this.sliderComponent != null && this.combatant != null;
		}

		/// <summary>
		/// Updates the slider.
		/// </summary>
		protected override void UpdateUI()
		{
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
