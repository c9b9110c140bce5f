/*
 * Stores bonus values for the attributes of one selected attack attribute type, with one float per
 * attribute.
 */
namespace MivoDor.Bonus
{
	public class AtkAttrBonus : BaseData
	{
		[ORKEditorHelp("Attack Attributes", "Select the attack attributes that will receive the bonus.", "")]
		[ORKEditorInfo(ORKDataType.AttackAttribute)]
		public int attributeID = 0;

		[ORKEditorHelp("Attribute Bonus", "Set the value by which this attribute will be changed.\nUse positive numbers to increase damage, negative numbers to reduce damage.", "")]
		public float[] bonus = new float[0];

		public AtkAttrBonus()
		{
		}

		/// <summary>
		/// If the length differs, the array is replaced with a zero-filled one, so every earlier
		/// value is lost.
		/// </summary>
		public void CheckBonusLength()
		{
			if (this.bonus.Length != ORK.AttackAttributes.AttributeCount(this.attributeID))
			{
				this.bonus = new float[ORK.AttackAttributes.AttributeCount(this.attributeID)];
			}
		}
	}
}
