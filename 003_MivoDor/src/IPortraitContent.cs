namespace MivoDor
{
	/// <summary>
	/// A content that has portraits.
	/// </summary>
	public interface IPortraitContent
	{
		/// <summary>
		/// Gets the portrait of a portrait type, or null.
		/// </summary>
		IPortrait GetPortrait(int typeID);
	}
}
