using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Class holding current values of a attack attribute.
	/// </summary>
	public class AttackAttribute : AttributeValues
	{
		private AttackAttributeSetting baseAttribute;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AttackAttribute"/> class.
		/// </summary>
		/// <param name="baseAttribute">Base attribute.</param>
		/// <param name="o">Owner object.</param>
		public AttackAttribute(AttackAttributeSetting baseAttribute, Combatant o, float factor)
		{
			// The ID and owner must be set before the start value loop, because GetStartValue
			// reads both.
			this.realID = baseAttribute.RealID;
			this.owner = o;
			this.baseAttribute = baseAttribute;
			// init attribute info
			this.minValue = baseAttribute.minValue;
			this.maxValue = baseAttribute.maxValue;
			// init values
			this.baseValue = new float[baseAttribute.attribute.Length];
			// Base, current and last values all begin at start value times factor; start 1.5 with
			// factor 2 gives 3.
			this.currentValue = new float[baseAttribute.attribute.Length];
			this.lastCurrentValue = new float[baseAttribute.attribute.Length];
			// get start values
			for (int i = 0; i < this.baseValue.Length; i++)
			{
				// get start value
				this.baseValue[i] = this.GetStartValue(i) * factor;
				// assign current values
				this.currentValue[i] = this.baseValue[i];
				this.lastCurrentValue[i] = this.baseValue[i];
			}
		}
		
		/// <summary>
		/// Gets the base attribute.
		/// </summary>
		/// <value>The base attribute.</value>
		public AttackAttributeSetting BaseAttribute
		{
			get
			{
				return this.baseAttribute;
			}
		}
		
		
		/// <summary>
		/// Gets the preview value.
		/// </summary>
		/// <returns>The preview value.</returns>
		/// <param name="index">Sub-index.</param>
		public override float GetPreviewValue(int index)
		{
			if (this.owner.Status.PreviewAvailable)
			{
				// While a preview is available, the preview bonus for this attribute's ID is
				// returned instead of the current value.
				return this.owner.Status.Preview.atkAttr[this.realID].bonus[index];
			}
			return this.currentValue[index];
		}
		
		/// <summary>
		/// Gets the preview values.
		/// </summary>
		/// <returns>The preview values.</returns>
		public override float[] GetPreviewValues()
		{
			if (this.owner.Status.PreviewAvailable)
			{
				// Without a preview, this returns the current value array itself, so writes to the
				// result change this attribute.
				return this.owner.Status.Preview.atkAttr[this.realID].bonus;
			}
			return this.currentValue;
		}
		
		/// <summary>
		/// Get the start value of the sub-attribute.
		/// </summary>
		/// <returns>The start value.</returns>
		/// <param name="index">Sub-index.</param>
		public override float GetStartValue(int index)
		{
			// get start value setting
			for (int i = 0; i < this.owner.Setting.atkAttrStart.Length; i++)
			{
				// The first matching entry wins, so later duplicates are ignored; the character
				// setting comes before the class and the defaults.
				if (this.owner.Setting.atkAttrStart[i].attributeID == this.realID)
				{
					return this.owner.Setting.atkAttrStart[i].startValue[index];
				}
			}
			// if not exists, get from class
			Class c = this.owner.Class.Current;
			for (int j = 0; j < c.atkAttrStart.Length; j++)
			{
				if (c.atkAttrStart[j].attributeID == this.realID)
				{
					return c.atkAttrStart[j].startValue[index];
				}
			}
			// return default
			return ORK.AttackAttributes.Get(this.realID, index).startValue;
		}
		
		
		/// <summary>
		/// Get attribute traits.
		/// </summary>
		/// <param name="traits">Traits.</param>
		public void GetTraits(ref AttributeTraits traits)
		{
			// Only the first matching trait is added, so order matters: zero is immunity, recovery
			// is checked before strength, and values matching no test get no trait.
			for(int i=0;i<currentValue.Length;i++)
			{
				// set trait
				if(this.currentValue[i] == 0.0f)
				{
					// immunity
					traits.Immunity.Add (new AttributeTraits.ID(realID, i));
				}
				else if(this.currentValue[i] < this.baseAttribute.recoveryDisplay)
				{
					// recovery
					traits.Recovery.Add (new AttributeTraits.ID(realID, i));
				}
				else if(this.currentValue[i] > 0.0f && this.currentValue[i] < this.baseAttribute.strengthDisplay)
				{
					// strength
					traits.Strength.Add (new AttributeTraits.ID(realID, i));
				}
				else if(this.currentValue[i] > this.baseAttribute.weaknessDisplay)
				{
					// weakness
					traits.Weakness.Add (new AttributeTraits.ID(realID, i));
				}
			}
		}
		
		/// <summary>
		/// Called when the game is loaded.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void LoadGame(DataObject data)
		{
			base.LoadGame(data);
			// check length
			if (this.baseAttribute != null)
			{
				// Loaded arrays are resized to the setting's sub-attribute count; this is skipped
				// when there is no base attribute.
				this.CheckLength(this.baseAttribute.attribute.Length);
			}
		}
	}
}
