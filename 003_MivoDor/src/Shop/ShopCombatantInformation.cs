using MivoDor.Menu;

namespace MivoDor.Shop
{
	/// <summary>
	/// The information pages of a combatant offered in a shop.
	/// </summary>
	public class ShopCombatantInformation : CombatantInformationDisplay
	{
		[ORKEditorHelp("As Dialogue", "The information box takes input; accepting it buys the combatant.", "")]
		public bool asDialogue = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopCombatantInformation"/> class.
		/// </summary>
		public ShopCombatantInformation()
		{
		}
	}
}
