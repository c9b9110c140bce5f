/*
 * Stores bonus values for the attributes of one selected defence attribute type, with one float
 * per attribute index.
 */
namespace MivoDor.Bonus
{
	public class DefAttrBonus : BaseData
	{
		[ORKEditorHelp("Defence Attributes", "Select the defence attributes that will receive the bonus.", "")]
		[ORKEditorInfo(ORKDataType.DefenceAttribute)]
		public int attributeID = 0;

		[ORKEditorHelp("Attribute Bonus", "Set the value by which this attribute will be changed.\nUse positive numbers to increase damage, negative numbers to reduce damage.", "")]
		public float[] bonus = new float[0];

		public DefAttrBonus()
		{
		}

		/// <summary>
		/// A matching length keeps the values, but any mismatch replaces the array with a
		/// zero-filled one and drops all earlier entries.
		/// </summary>
		public void CheckBonusLength()
		{
			if (this.bonus.Length != ORK.DefenceAttributes.AttributeCount(this.attributeID))
			{
				this.bonus = new float[ORK.DefenceAttributes.AttributeCount(this.attributeID)];
			}
		}
	}
}
