using System;

namespace MivoDor
{
	
	/// <summary>
	/// Def attribute start value.
	/// Defines the start value for a per entity defence attribute.
	/// </summary>
	public class DefAttrStartValue : BaseData
	{
		/// <summary>
		/// The attribute ID.
		/// </summary>
		[ORKEditorHelpAttribute ("Defence Attribute",
		                         "Select the defence attribute that will be overridden.", "")]
		[ORKEditorInfo (ORKDataType.DefenceAttribute)]
		public int attributeID = 0;
		
		/// <summary>
		/// The start values of the sub-attributes.
		/// </summary>
		[ORKEditorHelpAttribute ("Start Value",
		                         "Set the start value of the sub-attribute.", "")]
		public float[] startValue = new float[0];
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DefAttrStartValue"/> class.
		/// </summary>
		public DefAttrStartValue()
		{
		}
		
		/// <summary>
		/// Checks the startValues length.
		/// </summary>
		public void CheckLength()
		{
			// Any mismatch replaces every value with the defaults, so values set earlier are lost
			// when the sub-attribute count changes.
			if(this.startValue.Length != ORK.DefenceAttributes.AttributeCount(this.attributeID))
			{
				this.startValue = new float[ORK.DefenceAttributes.AttributeCount(this.attributeID)];
				for(int i=0; i<this.startValue.Length; i++)
				{
					this.startValue[i]
					= ORK.DefenceAttributes.Get(this.attributeID, i).startValue;
				}
			}
		}
	}
}
