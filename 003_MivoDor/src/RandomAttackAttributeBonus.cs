using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Creates a random stat bonus for an attack attribute.
	/// </summary>
	public class RandomAttackAttributeBonus : BaseData
	{
		/// <summary>
		/// The attack attribute that will be changed.
		/// </summary>
		public AttackAttributeSelection attackAttribute = new AttackAttributeSelection();
		
		/// <summary>
		/// The bonus value.
		/// </summary>
		public RandomFloat bonus = new RandomFloat();
		
		/// <summary>
		/// Whether to use a chance check.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("Use Chance", "Use a chance check to determine if this random bonus will be added.", "")]
		public bool useChance = false;
		
		/// <summary>
		/// The chance to be used.
		/// </summary>
		[ORKEditorHelp("Chance (%)", "The chance this random bonus will be added.", "")]
		[ORKEditorLayout("useChance", true, endCheckGroup=true)]
		public float chance = 100;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.RandomAttackAttributeBonus"/> class.
		/// </summary>
		public RandomAttackAttributeBonus()
		{
		}
		
		/// <summary>
		/// Sets the data of this object.
		/// </summary>
		/// <param name="data">Object data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			// The attribute selection is filled from attributeID and subID only when the data
			// contains attributeID.
			if(data.Contains<int>("attributeID"))
			{
				data.Get("attributeID", ref this.attackAttribute.index);
				data.Get("subID", ref this.attackAttribute.subIndex);
			}
		}
		
		/// <summary>
		/// Gets the bonus value(s).
		/// </summary>
		/// <returns><c>true</c>, if bonus was gotten, <c>false</c> otherwise.</returns>
		/// <param name="attr">Attr.</param>
		public bool GetBonus(ref AttributeChange[] attr)
		{
			// A null array is replaced with a new attack attribute array, and because it is passed
			// by ref the caller receives it.
			if(attr==null)
			{
				attr = AttributeChange.CreateAttackAttribute();
			}
			// Selections outside the array bounds are skipped and return false instead of
			// throwing.
			if(this.attackAttribute.index<attr.Length && this.attackAttribute.subIndex<attr[this.attackAttribute.index].bonus.Length)
			{
				// The random value is added to the existing bonus, so several bonuses on the same
				// sub-attribute add up.
				if(!this.useChance || ORK.GameSettings.CheckRandom(this.chance))
				{
					attr[this.attackAttribute.index].bonus[this.attackAttribute.subIndex] += this.bonus.GetValue();
					return true;
				}
			}
			return false;
		}	}}
