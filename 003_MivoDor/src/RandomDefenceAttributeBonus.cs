using System;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// Creates a random stat bonus for a defence attribute.
	/// </summary>
	public class RandomDefenceAttributeBonus : BaseData
	{
		/// <summary>
		/// The defence attribute that will be changed.
		/// </summary>
		public DefenceAttributeSelection defenceAttribute = new DefenceAttributeSelection();
		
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
		/// Initializes a new instance of the <see cref="MivoDor.RandomDefenceAttributeBonus"/> class.
		/// </summary>
		public RandomDefenceAttributeBonus()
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
				data.Get("attributeID", ref this.defenceAttribute.index);
				data.Get("subID", ref this.defenceAttribute.subIndex);
			}
		}
		
		/// <summary>
		/// Gets the bonus value(s).
		/// </summary>
		/// <returns><c>true</c>, if bonus was gotten, <c>false</c> otherwise.</returns>
		/// <param name="attr">Attr.</param>
		public bool GetBonus(ref AttributeChange[] attr)
		{
			// A null array is replaced with a new defence attribute array, and because it is
			// passed by ref the caller receives it.
			if(attr==null)
			{
				attr = AttributeChange.CreateDefenceAttribute();
			}
			// Selections outside the array bounds are skipped and return false instead of
			// throwing.
			if(this.defenceAttribute.index<attr.Length && this.defenceAttribute.subIndex<attr[this.defenceAttribute.index].bonus.Length)
			{
				// A chance of 100 by default always passes; the value is added to the existing
				// bonus.
				if(!this.useChance || ORK.GameSettings.CheckRandom(this.chance))
				{
					attr[this.defenceAttribute.index].bonus[this.defenceAttribute.subIndex] += this.bonus.GetValue();
					return true;
				}
			}
			return false;
		}	}}
