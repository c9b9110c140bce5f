/*
 * Holds the editor-set options of one shop screen as plain public fields, with no logic beyond its
 * two constructors. Each show or use flag comes first, followed by the fields that its
 * ORKEditorLayout attribute ties to it, up to the next endCheckGroup, so a flag and the part after
 * it belong together. Part fields declared without an initializer start out null.
 */
using MivoDor.Menu;

namespace MivoDor.Shop
{
	/// <summary>
	/// The layout of a shop screen: which boxes are shown (buy/sell, types, list, name,
	/// description, information) and how buying and selling is asked and confirmed.
	/// </summary>
	public class ShopLayout : BaseIndexData
	{
		/// <summary>
		/// The second constructor sets this; the parameterless constructor leaves it as the empty
		/// default.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the shop layout.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the shop layout.", "", expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Box Display", "Select how the type and list boxes are displayed.", "")]
		public MenuBoxDisplay display = MenuBoxDisplay.Same;

		/// <summary>
		/// This flag gates the four fields below, up to the endCheckGroup on nextKeyID.
		/// </summary>
		[ORKEditorHelp("Allow User Change", "The user of the shop can be changed with keys.", "")]
		[ORKEditorInfo(separator = true)]
		public bool allowComChange = false;

		[ORKEditorHelp("Only Battle Group", "Only battle group members can become the user.", "")]
		[ORKEditorLayout("allowComChange", true)]
		public bool changeOnlyBattle = false;

		/// <summary>
		/// This only matters when allowComChange is true, the same as changeOnlyBattle.
		/// </summary>
		[ORKEditorHelp("Battle Sorted", "The battle group members come first.", "")]
		public bool changeBattleSorted = false;

		[ORKEditorHelp("Previous User Key", "The input key changing to the previous user.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int prevKeyID = 0;

		[ORKEditorHelp("Next User Key", "The input key changing to the next user.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout(endCheckGroup = true)]
		public int nextKeyID = 0;

		/// <summary>
		/// closeKeyID and closeAudioType fall in this flag's group.
		/// </summary>
		[ORKEditorHelp("Use Close Key", "An input key closes the shop.", "")]
		public bool useCloseKey = false;

		[ORKEditorHelp("Close Key", "The input key closing the shop.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useCloseKey", true)]
		public int closeKeyID = 0;

		[ORKEditorHelp("Close Audio", "The audio played when closing the shop with the key.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public GUIBoxAudioType closeAudioType = GUIBoxAudioType.Cancel;

		[ORKEditorHelp("Own Background", "The layout uses its own background images.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownBG = false;

		/// <summary>
		/// This is only shown while ownBG is true and has no initializer, so it stays null unless
		/// it is filled in.
		/// </summary>
		[ORKEditorArray(false, "Add Background", "Adds a background image.", "",
			"Remove", "Removes this background image.", "", foldout = true,
			foldoutText = new string[] {"Background", "A background image of the shop.", ""})]
		[ORKEditorLayout("ownBG", true, endCheckGroup = true, autoInit = true)]
		public BackgroundImage[] background;

		/// <summary>
		/// This is created here, unlike the optional parts, so sorting settings always exist even
		/// when no sort option is added.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public SortOptionSettings sorting = new SortOptionSettings();

		// buy/sell
		[ORKEditorHelp("Show Buy/Sell", "A box lets the user choose between buying and selling.\n" +
			"If disabled, the shop starts in buy or sell mode.", "")]
		[ORKEditorInfo("Buy/Sell Settings", "The choice between buying and selling.", "")]
		public bool showBuySell = true;

		/// <summary>
		/// This is created at once even though showBuySell gates it, so it is never null when the
		/// buy/sell box is hidden.
		/// </summary>
		[ORKEditorLayout("showBuySell", true, autoInit = true)]
		public ShopBuySellPart buySellPart = new ShopBuySellPart();

		/// <summary>
		/// This sits in the else branch of the showBuySell group, so it only picks the starting
		/// mode when no buy/sell box is shown: false starts in buy mode and true starts in sell
		/// mode.
		/// </summary>
		[ORKEditorHelp("Use Sell Mode", "The shop starts in sell mode.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool useSellMode = false;

		/// <summary>
		/// This flag and sellWithoutItems decide whether an empty buy or sell side can still be
		/// chosen. The auto close flags below cover a side that runs out while it is open.
		/// </summary>
		[ORKEditorHelp("Buy Without Items", "Buying can be chosen when the shop offers nothing.", "")]
		public bool buyWithoutItems = true;

		[ORKEditorHelp("Sell Without Items", "Selling can be chosen when the user has nothing to sell.", "")]
		public bool sellWithoutItems = true;

		[ORKEditorHelp("Buy Auto Close", "The buy mode closes when nothing is left to buy.", "")]
		public bool buyAutoClose = false;

		[ORKEditorHelp("Sell Auto Close", "The sell mode closes when nothing is left to sell.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool sellAutoClose = false;

		// type
		[ORKEditorHelp("Show Types", "A box lists the item types of the offered items.", "")]
		[ORKEditorInfo("Type Settings", "The item type box.", "")]
		public bool showType = false;

		/// <summary>
		/// This is a GUI box ID and is only used while showType is true.
		/// </summary>
		[ORKEditorHelp("Type Box", "The GUI box of the item types.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("showType", true)]
		public int typeBoxID = 0;

		/// <summary>
		/// This has no initializer and stays null unless it is set, so check showType before
		/// reading it.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ShopTypePart typePart;

		// list
		[ORKEditorInfo("List Settings", "The box listing the items.", "", endFoldout = true)]
		public ShopListPart listPart = new ShopListPart();

		// name
		[ORKEditorHelp("Show Name", "A box shows the name of the shop.", "")]
		[ORKEditorInfo("Name Settings", "The name box of the shop.", "")]
		public bool showName = false;

		/// <summary>
		/// This follows the same pattern as typePart: it is null unless set and only means
		/// something when showName is true.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showName", true, endCheckGroup = true, autoInit = true)]
		public ShopNamePart namePart;

		// description
		[ORKEditorHelp("Show Description", "A box shows the description of the selected item.", "")]
		[ORKEditorInfo("Description Settings", "The description box.", "")]
		public bool showDesc = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showDesc", true, endCheckGroup = true, autoInit = true)]
		public ShopDescriptionPart descPart;

		// information
		[ORKEditorHelp("Show Information", "A box shows information pages.", "")]
		[ORKEditorInfo("Information Settings", "The information box.", "")]
		public bool showInfo = false;

		/// <summary>
		/// This has no endFoldout, so the information fold runs on through the two combatant
		/// information boxes below and is closed on buyCombatantInfo.
		/// </summary>
		[ORKEditorLayout("showInfo", true, endCheckGroup = true, autoInit = true)]
		public InformationDisplay infoPart;

		/// <summary>
		/// This shows information about the current user. showBuyCombatantInfo covers an offered
		/// combatant instead.
		/// </summary>
		[ORKEditorHelp("Show User Information", "A box shows information about the user.", "")]
		public bool showComInfo = false;

		[ORKEditorLayout("showComInfo", true, endCheckGroup = true, autoInit = true)]
		public CombatantInformationDisplay comInfoPart;

		[ORKEditorHelp("Show Combatant Information", "A box shows information about an offered combatant.", "")]
		public bool showBuyCombatantInfo = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showBuyCombatantInfo", true, endCheckGroup = true, autoInit = true)]
		public ShopCombatantInformation buyCombatantInfo;

		// quantity and questions
		[ORKEditorInfo("Buy Quantity", "How the quantity of bought items is selected.", "", endFoldout = true)]
		public QuantityCall buyQuantity = new QuantityCall();

		/// <summary>
		/// buyQuestion holds the question and is null unless set, while buyQuantity above always
		/// exists.
		/// </summary>
		[ORKEditorHelp("Show Buy Question", "A question confirms buying.", "")]
		public bool showBuyQuestion = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showBuyQuestion", true, endCheckGroup = true, autoInit = true)]
		public QuantityQuestionChoice buyQuestion;

		/// <summary>
		/// This mirrors buyQuantity for selling and has its own question pair below.
		/// </summary>
		[ORKEditorInfo("Sell Quantity", "How the quantity of sold items is selected.", "", endFoldout = true)]
		public QuantityCall sellQuantity = new QuantityCall();

		[ORKEditorHelp("Show Sell Question", "A question confirms selling.", "")]
		public bool showSellQuestion = false;

		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("showSellQuestion", true, endCheckGroup = true, autoInit = true)]
		public QuantityQuestionChoice sellQuestion;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopLayout"/> class.
		/// </summary>
		public ShopLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Shop.ShopLayout"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public ShopLayout(string name)
		{
			// Only the name is set here; every other field keeps its declared default.
			this.name = name;
		}
	}
}
