using System;

namespace MivoDor
{
	/// <summary>
	/// Defence attribute.
	/// </summary>
	public class DefenceAttribute : AttributeValues
	{
		/// <summary>
		/// The base attribute.
		/// </summary>
		private DefenceAttributeSetting baseAttribute;
		
		/// <summary>
		/// Gets the base attribute.
		/// </summary>
		/// <value>The base attribute.</value>
		public DefenceAttributeSetting BaseAttribute
		{
			get
			{
				return this.baseAttribute;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefenceAttribute"/> class.
		/// </summary>
		/// <param name="baseAttribute">Base attribute.</param>
		/// <param name="o">Owner combatant.</param>
		/// <param name="factor">Factor.</param>
		public DefenceAttribute(DefenceAttributeSetting baseAttribute, Combatant o, float factor)
		{
			// owner must be set before GetStartValue, which reads the combatant and class
			// settings.
			this.realID = baseAttribute.RealID;
			this.owner = o;
			this.baseAttribute = baseAttribute;
			this.minValue = baseAttribute.minValue;
			this.maxValue = baseAttribute.maxValue;
			
			this.baseValue = new float[baseAttribute.attribute.Length];
			this.currentValue = new float[baseAttribute.attribute.Length];
			this.lastCurrentValue = new float[baseAttribute.attribute.Length];
			for(int i=0; i<this.baseValue.Length; i++)
			{
				// Start values are scaled by factor: a start of 100 with factor 0.5 gives 50 for
				// base, current and last.
				this.baseValue[i] = this.GetStartValue(i) * factor;
				this.currentValue[i] = this.baseValue[i];
				this.lastCurrentValue[i] = this.baseValue[i];
			}
		}

		/// <summary>
		/// Gets the preview value for a sub-attribute.
		/// The current value if there is no preview.
		/// </summary>
		/// <returns>The preview value.</returns>
		/// <param name="index">Index.</param>
		public override float GetPreviewValue(int index)
		{
			if(this.owner.Status.PreviewAvailable)
			{
				// While a preview exists, the bonus array of the preview stands in for the current
				// values.
				return this.owner.Status.Preview.defAttr[this.realID].bonus[index];
			}
			return this.currentValue[index];
		}
		
		/// <summary>
		/// Gets all preview value for this attribute.
		/// The current values if there is no preview.
		/// </summary>
		/// <returns>The preview values.</returns>
		public override float[] GetPreviewValues()
		{
			if(this.owner.Status.PreviewAvailable)
			{
				return this.owner.Status.Preview.defAttr[this.realID].bonus;
			}
			return this.currentValue;
		}

		/// <summary>
		/// Gets the start value of a sub-attributes by its index.
		/// </summary>
		/// <returns>The start value.</returns>
		/// <param name="index">Index.</param>
		public override float GetStartValue(int index)
		{
			// Precedence: combatant override, then current class override, then the attribute
			// default. Overrides must hold an entry for every index.
			Class c;
			for(int i=0; i<this.owner.Setting.defAttrStart.Length; i++)
			{
				if(this.owner.Setting.defAttrStart[i].attributeID == this.realID)
				{
					return this.owner.Setting.defAttrStart[i].startValue[index];
				}
			}
			c = this.owner.Class.Current;
			for(int i=0; i<c.defAttrStart.Length; i++)
			{
				if(c.defAttrStart[i].attributeID == this.realID)
				{
					return c.defAttrStart[i].startValue[index];
				}
			}
			return ORK.DefenceAttributes.Get(this.realID, index).startValue;
		}
		
		/// <summary>
		/// Gets the traits.
		/// </summary>
		/// <param name="traits">Traits.</param>
		public void GetTraits(ref AttributeTraits traits)
		{
			for(int i=0; i<this.currentValue.Length; i++)
			{
				// The checks run in order and only the first match counts. 0 is always immunity; a
				// value both below recovery and above strength counts as recovery.
				if(this.currentValue[i] == 0)
				{
					traits.Immunity.Add(
						new AttributeTraits.ID(this.realID, i));
				}
				else if(this.currentValue[i] < baseAttribute.recoveryDisplay)
				{
					traits.Recovery.Add(
						new AttributeTraits.ID(this.realID, i));
				}
				else if(this.currentValue[i] > baseAttribute.strengthDisplay)
				{
					traits.Strength.Add(
						new AttributeTraits.ID(this.realID, i));
				}
				else if(this.currentValue[i] > 0
				        && this.currentValue[i] < baseAttribute.weaknessDisplay)
				{
					traits.Weakness.Add(
						new AttributeTraits.ID(this.realID, i));
				}
			}
		}
		
		/// <summary>
		/// Loads the class with the given data saved in the save function.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void LoadGame(DataObject data)
		{
			// Saved arrays can differ from the current sub-attribute count; CheckLength adjusts
			// them and fills new entries with start values.
			base.LoadGame(data);
			if(this.baseAttribute != null)
			{
				this.CheckLength(this.baseAttribute.attribute.Length);
			}
		}
	}
}
