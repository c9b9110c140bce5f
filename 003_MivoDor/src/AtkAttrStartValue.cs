using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A class which stores the start values of an attack attribute.
	/// </summary>
	public class AtkAttrStartValue : BaseData
	{
		[ORKEditorHelp ("Attack Attribute", "Select the attack attribute that will be overridden.", "")]
		[ORKEditorInfo(ORKDataType.AttackAttribute)]
		public int attributeID = 0;
		[ORKEditorHelp ("Start Value", "Set the start value of the sub-attribute.", "")]
		public float[] startValue = new float[0];
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AtkAttrStartValue"/> class.
		/// </summary>
		public AtkAttrStartValue()
		{
		}
		
		/// <summary>
		/// Rebuilds the array only when its length differs from the attribute's sub-attribute
		/// count, refilling every entry from the attribute defaults, so values set before a size
		/// change are lost.
		/// </summary>
		public void CheckLength()
		{
			if (this.startValue.Length != ORK.AttackAttributes.AttributeCount(this.attributeID))
			{
				this.startValue = new float[ORK.AttackAttributes.AttributeCount(this.attributeID)];
				for(int i=0;i<this.startValue.Length;i++)
				{
					this.startValue[i] = ORK.AttackAttributes.Get(this.attributeID, i).startValue;
				}
			}
		}
	}
}
