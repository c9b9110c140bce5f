using System;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;

namespace MivoDor.Menu.Parts
{
	#region InventoryExchangeMenuPart
	//##################################################
	//main class: InventoryExchangeMenuPart
	//##################################################
	/// <summary>
	/// Inventory exchange menu part.
	/// </summary>
	[ORKEditorHelp("Inventory Exchange", "Displays the two inventories of different sources (e.g. 2 combatants) to exchange or buy/sell content.\n" +
	              "The content of the inventories can be separated by item types.", "")]
	public class InventoryExchangeMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDrop, ITabChoice, IDragOrigin, IQuantityCallback
	{
		#region -Inspector Variables-
		//type
		/// <summary>
		/// True, if all item types can be used.
		/// </summary>
		[ORKEditorHelp("All Item Types", "All item types will be available.\n" +
		              "If disabled, you have to select the item types that will be available.", "")]
		[ORKEditorInfo("Available Item Types", "Define what item types will be displayed in this menu screen.", "")]
		public bool allTypes = true;
		/// <summary>
		/// True, if sub types will be merged into their parent type.
		/// </summary>
		[ORKEditorHelp("Merge Sub-Types", "Display all items from sub-types of a selected type.\n" +
		              "Only the root parent types (or lowest available types) will be displayed.", "")]
		public bool mergeSubTypes = false;
		/// <summary>
		/// True, if a tooltip HUD can be displayed over types.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a type menu item.", "")]
		public bool enableTypeTooltip = false;
		
		/// <summary>
		/// The type sorter.
		/// </summary>
		public TypeSorter typeSorter = new TypeSorter();
		
		/// <summary>
		/// True, if a start parent type is to be set.
		/// </summary>
		[ORKEditorHelp("Set Start Parent Type", "Set an item type to be used as start partent type.\n" +
		              "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorInfo(separator=true)]
		public bool setStartParentType = false;
		/// <summary>
		/// The start parent type ID.
		/// </summary>
		[ORKEditorHelp("Start Parent Type", "Select the item type that will be used as start parent type.\n" +
		              "Only sub types of the selected parent type will be displayed.", "")]
		[ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
		public int startParentTypeID = 0;
		/// <summary>
		/// True, if a type to show all items is to be added.
		/// </summary>
		[ORKEditorHelp("Add 'All' Type", "Add an 'All' type choice for all displayed item types, showing all available items.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("allTypes", true, setDefault=true, defaultValue=false)]
		public bool addAllTypeChoice = false;
		/// <summary>
		/// True, if the the all type choice is to be listed first.
		/// </summary>
		[ORKEditorHelp("'All' Type First", "The 'All' type choice will be the first choice in the list.", "")]
		[ORKEditorLayout("addAllTypeChoice", true)]
		public bool allTypeChoiceFirst = true;
		/// <summary>
		/// The button of the 'All' type choice.
		/// </summary>
		[ORKEditorInfo("'All' Type Button", "Define the name, description and icon of the 'All' type button.", "", endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public ContentButton allTypeButton;
		/// <summary>
		/// The IDs of the available item types.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type that will be available.", "")]
		[ORKEditorInfo(ORKDataType.ItemType, noAutoAdd=true)]
		[ORKEditorArray(false, "Add Item Type", "Adds an item type that will be available.", "",
		                "Remove", "Removes this item type.", "", noRemoveCount=1, isHorizontal=true)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true, autoInit=true, autoSize=1)]
		public int[] availableTypeID;

		/// <summary>
		/// True, if using item type keys.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", "The item type can be changed by input keys.", "")]
		[ORKEditorInfo("Type Change Keys", "The item type can be changed by input keys.", "")]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true, setDefault=true, defaultValue=false)]
		public bool useTypeKeys = false;
		/// <summary>
		/// The key that selects the next item type.
		/// </summary>
		[ORKEditorHelp("Next Type", "Select the key used to select the next item type.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useTypeKeys", true)]
		public int nextTypeKey = 0;
		/// <summary>
		/// The key that selects the previous item type.
		/// </summary>
		[ORKEditorHelp("Previous Type", "Select the key used to select the previous item type.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int prevTypeKey = 0;
		/// <summary>
		/// The audio played when switching the type.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when changing the type.", "")]
		[ORKEditorInfo(endFoldout=true, endFolds=2)]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;
		
		/// <summary>
		/// Displaying the types settings.
		/// </summary>
		[ORKEditorHelp("Type Display", "Select how the item types will be displayed:\n" +
		              "- None: The types wont be displayed, they can be changed using the type change keys.\n" +
		              "- GUI Box: The types are displayed in their own GUI box.\n" +
		              "- Merged: The types are merged together, i.e. no type separation.\n" +
		              "- Tabs: The types are displayed as tabs in the item box.", "")]
		[ORKEditorInfo("Type Box Settings", "Define the content and layout of the item type box.", "")]
		public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;
		/// <summary>
		/// True, if empty types will be displayed (with inactive buttons).
		/// </summary>
		[ORKEditorHelp("Show Empty Types", "Empty item types (without any items in the inventory) will be displayed (with inactive buttons).\n" +
		              "If disabled, only the item types available in the combatant's inventory will be displayed.", "")]
		public bool showEmptyTypes = false;
		/// <summary>
		/// True, if empty type buttons will be displayed as active buttons.
		/// </summary>
		[ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using active buttons (i.e. can be used).", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("showEmptyTypes", true, endCheckGroup=true)]
		public bool activeEmptyTypes = false;
		/// <summary>
		/// True, if the tabs of box 1 are shown.
		/// </summary>
		[ORKEditorHelp("Tabs in Box 1", "Item box 1 will show the item type tabs.", "")]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.Tabs)]
		public bool tabsBox1 = true;
		/// <summary>
		/// True, if the tabs of box 2 are shown.
		/// </summary>
		[ORKEditorHelp("Tabs in Box 2", "Item box 2 will show the item type tabs.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool tabsBox2 = true;
		/// <summary>
		/// The display type.
		/// </summary>
		[ORKEditorHelp("Box Display", "Select the box display mode:\n" +
		              "- Same: Types and items/equipment use the same GUI box.\n" +
		              "- One: Only one box will be displayed at a time. Types and items/equipment use different GUI boxes.\n" +
		              "- Multi: Multiple boxes are displayed at the same time. Types and items/equipment use different GUI boxes.\n" +
		              "- Sequence: Same as 'Multi', but the items/equipment will only be displayed when a type was selected.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, setDefault=true, defaultValue=MenuBoxDisplay.Multi)]
		public MenuBoxDisplay display = MenuBoxDisplay.Multi;
		/// <summary>
		/// The GUI box of the type menu.
		/// </summary>
		[ORKEditorHelp("Type Box", "Select the GUI box used to display the item types.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("display", MenuBoxDisplay.Same, elseCheckGroup=true, endCheckGroup=true)]
		public int guiBoxID = 0;
		
		/// <summary>
		/// The type back button settings.
		/// </summary>	
		[ORKEditorInfo(separator=true)]
		public UI.AddBackButton typeBackButton = new UI.AddBackButton();
		
		/// <summary>
		/// True, if the transfer all button is displayed.
		/// </summary>
		[ORKEditorHelp("Show Transfer All", "A transfer all button is displayed.\n" +
		              "Using this button will transfer all items currently displayed by the defined item box into the other item box.", "")]
		[ORKEditorInfo(separator=true)]
		public bool showTransferAll = false;
		/// <summary>
		/// True, if items are transfered from box 2.
		/// </summary>
		[ORKEditorHelp("From Box 2", "If enabled, the items from item box 2 will be transfered to item box 1.\n" +
		              "If disabled, the items from item box 1 will be transfered to item box 2.", "")]
		[ORKEditorLayout("showTransferAll", true)]
		public bool transferFromBox2 = true;
		/// <summary>
		/// True, if the button is first.
		/// </summary>
		[ORKEditorHelp("Transfer All First", "The transfer all button will be the first button of the list (after the back button).\n" +
		              "If disabled, it will be the last button (before the back button).", "")]
		public bool transferAllFirst = false;
		/// <summary>
		/// The transfer all button.
		/// </summary>
		[ORKEditorLayout(endCheckGroup=true, autoInit=true,
			constTypes=new Type[] {typeof(string)}, constValues=new object[] {"Transfer All"})]
		public ContentButton transferAllButton;
		
		/// <summary>
		/// The title of the item type box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used type GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool useTypeTitle = false;
		/// <summary>
		/// The title texts of the item type box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTypeTitle", true, endCheckGroup=true, endGroups=2, autoInit=true, autoLangSize=true)]
		public string[] typeTitle;
		
		/// <summary>
		/// True, if a different content layout is to be used for
		/// types which contain new items or equipment.
		/// </summary>
		[ORKEditorHelp("Mark New Types", "Use a different content layout for types that have new content.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useNewTypeContentLayout = false;
		/// <summary>
		/// The layout of the item type content (button).
		/// </summary>
		[ORKEditorInfo("Type Content Layout", "Define the layout of the item type buttons.", "", endFoldout=true)]
		public ContentLayout typeContentLayout = new ContentLayout(ContentLayoutType.Both);
		/// <summary>
		/// The layout of the item type content (button) for types with new content.
		/// </summary>
		[ORKEditorInfo("New Type Content Layout", "Define the layout of the item type buttons with new content.", "", endFoldout=true)]
		[ORKEditorLayout("useNewTypeContentLayout", true, endCheckGroup = true, endGroups = 2)]
		public ContentLayout newTypeContentLayout = new ContentLayout(ContentLayoutType.Both);
		/// <summary>
		/// The header texts of the type choice.
		/// </summary>
		[ORKEditorInfo("Type Header Texts", "The header texts displayed above the choices.", "", endFoldout=true, endFolds=2)]
		[ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
		public UI.HeaderTexts typeHeaderTexts = new UI.HeaderTexts();
		
		/// <summary>
		/// The first available element.
		/// </summary>
		[ORKEditorInfo("Item Box 1", "Define the content and layout of the first item box (inventory source 1).", "", endFoldout=true)]
		public InventoryExchangeItemBox itemBox = new InventoryExchangeItemBox();
		
		/// <summary>
		/// The second available element.
		/// </summary>
		[ORKEditorInfo("Item Box 2", "Define the content and layout of the second item box (inventory source 2).", "", endFoldout=true)]
		public InventoryExchangeItemBox itemBox2 = new InventoryExchangeItemBox();

		
		/// <summary>
		/// True, if there is an input key for switching between item box 1 and 2.
		/// </summary>
		[ORKEditorHelp("Use Box Switch Key", "Use an input key to switch between item box 1 and 2.", "")]
		[ORKEditorInfo("Input Settings", "Settings for quantity input and item box selection.", "")]
		public bool useBoxSwitchKey = false;
		/// <summary>
		/// The key for switching between item box 1 and 2.
		/// </summary>
		[ORKEditorHelp("Box Switch Key", "Select the input key used to switch between item box 1 and 2.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useBoxSwitchKey", true)]
		public int boxSwitchKeyID = 0;
		/// <summary>
		/// The audio played when pressing the box switch key.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when switching the item box.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public GUIBoxAudioType boxSwitchKeyAudioType = GUIBoxAudioType.Accept;

		/// <summary>
		/// The quantity call of the push callback.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Exchange Quantity")]
		public QuantityCall exchangeQuantity = new QuantityCall();
		/// <summary>
		/// The quantity call of the buy callback.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Buy Quantity")]
		public QuantityCall buyQuantity = new QuantityCall();
		/// <summary>
		/// The quantity call of the sell callback.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Sell Quantity")]
		public QuantityCall sellQuantity = new QuantityCall();
		
		/// <summary>
		/// True, if items can be dropped to world.
		/// </summary>
		[ORKEditorHelp("Drop To World", "Items will be dropped into the game world if they aren't dropped on a combatant or GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="World Drop")]
		public bool dropToWorld = false;
		/// <summary>
		/// True, if items are dropped to world, removed.
		/// </summary>
		[ORKEditorHelp("Remove On Drop", "The items will be removed, not dropped.\n" +
		              "This prevents spawning item prefabs in your scene.", "")]
		[ORKEditorLayout("dropToWorld", true)]
		public bool dropRemove = false;
		
		/// <summary>
		/// The quantity call of the drop callback.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public QuantityCall dropQuantity;
		/// <summary>
		/// True, if a question is to be shown to buy items.
		/// </summary>
		[ORKEditorHelp("Show Buy Question", "Show a question dialogue before buying something.\n" +
		              "The question dialogue will be displayed after the quantity selection.", "")]
		[ORKEditorInfo("Buy Question", "Optionally display a question dialogue to confirm buying an item.", "")]
		public bool showBuyQuestion = false;
		/// <summary>
		/// The buy question.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("showBuyQuestion", true, endCheckGroup=true, autoInit=true)]
		public QuantityQuestionChoice buyQuestion;
		/// <summary>
		/// True, if a question is to be shown to sell items.
		/// </summary>
		[ORKEditorHelp("Show Sell Question", "Show a question dialogue before selling something.\n" +
		              "The question dialogue will be displayed after the quantity selection.", "")]
		[ORKEditorInfo("Sell Question", "Optionally display a question dialogue to confirm selling an item.", "")]
		public bool showSellQuestion = false;
		/// <summary>
		/// The sell question.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("showSellQuestion", true, endCheckGroup=true, autoInit=true)]
		public QuantityQuestionChoice sellQuestion;

		/// <summary>
		/// The display level point elements.
		/// </summary>
		[ORKEditorHelp("Display Info", "Display an equipment's level points (if it can be leveled up) or durability (if used).", "")]
		[ORKEditorInfo("HUD Info Display", "Equipment that can be leveled up or use durability can display their current level points and durability as text and bar in their menu item.\n" +
		              "Level points will only be displayed for equipment that can level up and haven't reached their maximum level yet.\n" +
		              "Durability will only be displayed for equipment that use durability.", "")]
		public bool displayLevelPoints = false;
		/// <summary>
		/// The placement mode for level point elements.
		/// </summary>
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to the choice's content:\n" +
		              "- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n" +
		              "- Above Content: The HUD elements are placed above the content.\n" +
		              "- Below Content: The HUD elements are placed below the content.", "")]
		[ORKEditorLayout("displayLevelPoints", true)]
		public HUDWrapperPlacement hudPlacement = HUDWrapperPlacement.IgnoreContent;
		/// <summary>
		/// The level point elements to use.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorArray(false, "Add HUD Element", "Adds a HUD element that displays level points or durability.", "",
		                "Remove", "Removes this HUD element.", "",
		                foldout=true, foldoutText = new string[]{"HUD Element", "Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the button displaying the equipment.", ""},
		                isCopy=true, isMove=true)]
		[ORKEditorLayout(autoInit=true, endCheckGroup=true)]
		public HUDLevelPoints[] levelPointsElement;
		#endregion
		#region -Fields-
		private GUIBox box;
		private int current = 0;
		private int lastFocus = 1;
		private bool inActionRefresh = false;
		private QuantitySelection openQuantitySelection = null;
		
		private bool isShop = false;
		private int usedCurrencyID = 0;
		
		private int currentParentType = -1;
		private int fallbackTypeID = -1;
		
		private ChoiceContent[] typeChoice = null;
		private int[] typeAction = null;
		private ChoiceContent transferAllContent = null;
		
		private Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();
		
		private List<int> itemTypes;
		#endregion
		#region -Constructors-
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart"/> class.
		/// </summary>
		public InventoryExchangeMenuPart()
		{
			
		}

		/// <summary>
		/// Init the part with an inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="inventory2">The other inventory.</param>
		public void Init(IInventoryExchange inventory, IInventoryExchange inventory2)
		{
			this.itemBox.Init(this, inventory);
			this.itemBox2.Init(this, inventory2);

			// The first box is checked before the second. If it is a shop, focus starts on box 1
			// and that shop's currency is used for every price and money amount.
			if (this.itemBox.IsShop)
			{
				this.isShop = true;
				this.lastFocus = 1;
				this.usedCurrencyID = ((Shop.ShopScreen)this.itemBox.Inventory).Setting.currencyID;
			}
			else if (this.itemBox2.IsShop)
			{
				this.isShop = true;
				this.lastFocus = 2;
				this.usedCurrencyID = ((Shop.ShopScreen)this.itemBox2.Inventory).Setting.currencyID;
			}
			else
			{
				// Without a shop there is no currency, and ID 0 is passed through unused.
				this.isShop = false;
				this.usedCurrencyID = 0;
			}
		}
		#endregion
		#region -Properties-
		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		/// <value>
		/// The type of the data.
		/// </value>
		public override ORKDataType TypeDataType
		{
			get
			{
				return ORKDataType.ItemType;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is shop.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is shop; otherwise, <c>false</c>.
		/// </value>
		public bool IsShop
		{
			get
			{
				return this.isShop;
			}
		}

		/// <summary>
		/// Gets the used currency ID.
		/// </summary>
		/// <value>
		/// The used currency ID.
		/// </value>
		public int CurrencyID
		{
			get
			{
				return this.usedCurrencyID;
			}
		}

		/// <summary>
		/// Gets the is buy all.
		/// </summary>
		/// <value>
		/// The is buy all.
		/// </value>
		public bool IsBuyAll
		{
			get
			{
				return this.buyQuantity.type == QuantityType.All;
			}
		}
		/// <summary>
		/// Gets the is sell all.
		/// </summary>
		/// <value>
		/// The is sell all.
		/// </value>
		public bool IsSellAll
		{
			get
			{
				return this.sellQuantity.type == QuantityType.All;
			}
		}
		/// <summary>
		/// Gets the shop.
		/// </summary>
		/// <returns>
		/// The shop.
		/// </returns>
		public Shop.ShopScreen GetShop()
		{
			if (this.itemBox.IsShop)
			{
				return this.itemBox.Inventory as Shop.ShopScreen;
			}
			else if (this.itemBox2.IsShop)
			{
				return this.itemBox2.Inventory as Shop.ShopScreen;
			}
			return null;
		}

		/// <summary>
		/// Not valid for dialogue part.
		/// </summary>
		/// <seealso cref="MivoDor.IChoiceSimple.ShowOKButton"/>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Not valid for dialogue part.
		/// </summary>
		/// <seealso cref="MivoDor.IChoiceSimple.ShowCancelButton"/>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// /returns><c>true</c>, if OK button was used, <c>false</c> otherwise.</returns>
		/// <seealso cref="MivoDor.IChoiceSimple.IsOKButtonActive"/>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// /returns><c>true</c>, if Cancel button was used, <c>false</c> otherwise.</returns>
		/// <seealso cref="MivoDor.IChoiceSimple.IsCancelButtonActive"/>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart"/> is controlable.
		/// </summary>
		/// <value>
		/// <c>true</c> if controlable; otherwise, <c>false</c>.
		/// </value>
		public override bool Controlable
		{
			get 
			{
				return this.IsOpened;
			}
		}
		/// <summary>
		/// Gets if this <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart"/> is opened.
		/// </summary>
		/// <value>
		/// <c>true</c> if it is opened; otherwise, <c>false</c>.
		/// </value>
		public override bool IsOpened
		{
			get
			{
				return ((this.box != null && this.box.IsOpened) ||
					(this.itemBox.Box != null && this.itemBox.Box.IsOpened) ||
					(this.itemBox2.Box != null && this.itemBox2.Box.IsOpened));
			}
		}
		/// <summary>
		/// Gets if this <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart"/> is closed.
		/// </summary>
		/// <value>
		/// <c>true</c> if it is closed; otherwise, <c>false</c>.
		/// </value>
		public override bool IsClosed
		{
			get
			{
				return this.box == null &&
					this.itemBox.Box == null &&
					this.itemBox2.Box == null;
			}
		}

		/// <summary>
		/// The tick of the dialogue box.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool Tick(GUIBox origin)
		{
			//inAction check refresh
			if (this.screen.Combatant.Actions.ActionState != CombatantActions.ActionStateType.None)
			{
				if (!this.inActionRefresh)
				{
					this.inActionRefresh = true;
					this.MarkRefresh();
				}
			}
			else if (this.inActionRefresh)
			{
				this.inActionRefresh = false;
				this.MarkRefresh();
			}
			if (this.useTypeKeys)
			{
				if (ORK.InputKeys.Get(this.nextTypeKey).GetButton())
				{
					this.ChangeTypeKey(1, origin);
					return true;
				}
				if (ORK.InputKeys.Get(this.prevTypeKey).GetButton())
				{
					this.ChangeTypeKey(-1, origin);
					return true;
				}
			}
			// The switch key only acts while an item box has focus, and only when the other box
			// exists.
			if (this.useBoxSwitchKey &&
				(this.itemBox.Box == origin || this.itemBox2.Box == origin) &&
				ORK.InputKeys.Get(this.boxSwitchKeyID).GetButton())
			{
				if (this.itemBox.Box == origin)
				{
					if (this.itemBox2.Box != null)
					{
						this.lastFocus = 2;
						origin.Audio.Play(this.boxSwitchKeyAudioType);
						this.itemBox2.Box.SetFocus();
					}
				}
				else if (this.itemBox2.Box == origin)
				{
					if (this.itemBox.Box != null)
					{
						this.lastFocus = 1;
						origin.Audio.Play(this.boxSwitchKeyAudioType);
						this.itemBox.Box.SetFocus();
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The unfocused tick.
		/// </summary>
		/// <returns><c>true</c>, if tick was unfocused, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The not controlable tick.
		/// </summary>
		/// <returns><c>true</c>, if tick was not controlable, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		
		private void ChangeTypeKey(int change, GUIBox origin)
		{
			origin.Audio.Play(this.typeKeysAudioType);

			// In GUI box mode the index wraps over typeChoice, which also holds the transfer all
			// and back entries. In the other modes it wraps over itemTypes only.
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				int i = this.current + change;
				if (i < 0)
				{
					// Wraps around: stepping back from the first entry goes to the last, and
					// stepping past the last goes to the first.
					i = this.typeChoice.Length - 1;
				}
				else if (i >= this.typeChoice.Length)
				{
					i = 0;
				}
				if (this.box != null)
				{
					this.box.Content.Selection = i;
				}
				if (this.itemBox.Box == origin || this.itemBox2.Box == origin)
				{
					this.ShowItems(false);
				}
			}
			else if (this.itemBox.Box == origin || this.itemBox2.Box == origin)
			{
				this.CreateTypeList();
				if (MenuTypeDisplay.Tabs == this.typeDisplay)
				{
					this.current += change;
					if (this.current < 0)
					{
						this.current = this.itemTypes.Count - 1;
					}
					else if (this.current >= this.itemTypes.Count)
					{
						this.current = 0;
					}
				}
				else
				{
					// Merged mode has no current index, so the position is found by searching for
					// fallbackTypeID. If it is not found, stepping starts from index 0.
					int i = 0;
					for (int j = 0; j < this.itemTypes.Count; j++)
					{
						if (this.itemTypes[j] == this.fallbackTypeID)
						{
							i = j;
							break;
						}
					}
					i += change;
					
					if (i < 0)
					{
						i = this.itemTypes.Count - 1;
					}
					else if (i >= this.itemTypes.Count)
					{
						i = 0;
					}
					// The bounds check only matters for an empty list, where the fallback becomes
					// -1.
					this.fallbackTypeID = (i >= 0 && i < this.itemTypes.Count ? this.itemTypes[i] : -1);
				}
				this.ShowItems(false);
			}
		}
		
		private void CreateTypeList()
		{
			//create local item type list
			ArrayHelper.GetBlank(ref this.itemTypes);

			this.itemTypes.AddRange(this.itemBox.GetItemTypes(this.currentParentType));
			//add second box items
			List<int> tlist = this.itemBox2.GetItemTypes(this.currentParentType);
			for (int i = 0; i < tlist.Count; i++)
			{
				if (!this.itemTypes.Contains(tlist[i]))
				{
					this.itemTypes.Add(tlist[i]);
				}
			}
			//sort item types
			this.typeSorter.Sort(ref this.itemTypes, ORKDataType.ItemType);
			//all type
			if (this.allTypes && this.addAllTypeChoice)
			{
				// The 'All' entry (action -2) is only added at the top level, meaning the start
				// parent type, or -1 when no start parent is set. It is never added inside a
				// sub-type list.
				if (this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
				{
					if (this.allTypeChoiceFirst)
					{
						// -2 is a reserved marker for the 'All' entry and is never looked up as an
						// item type.
						this.itemTypes.Insert(0, -2);
					}
					else
					{
						this.itemTypes.Add(-2);
					}
				}
			}
			
			//check fallback
			bool ftexists = false;
			if (this.fallbackTypeID != -1)
			{
				for (int i = 0; i < this.itemTypes.Count; i++)
				{
					if (this.itemTypes[i] == this.fallbackTypeID)
					{
						ftexists = true;
						break;
					}
				}
			}
			// If the remembered fallback type is no longer listed, it resets to the first listed
			// type, or to -1 when the list is empty. Type keys and the item boxes rely on it
			// pointing at a listed entry.
			if (!ftexists)
			{
				this.fallbackTypeID = (this.itemTypes.Count > 0 ? this.itemTypes[0] : -1);
			}
		}
		
		/// <summary>
		/// Creates the type choices.
		/// </summary>
		public void CreateTypeChoices()
		{
			this.transferAllContent = null;
			this.typeChoice = null;
			this.typeAction = null;
			if (this.screen.Combatant != null)
			{
				this.CreateTypeList();

				List<ChoiceContent> ctlist = new List<ChoiceContent>();
				List<int> talist = new List<int>();
				bool hasNewItemTypes = this.itemBox.HasNewItemTypes(this.itemTypes) || this.itemBox2.HasNewItemTypes(this.itemTypes);
				bool boxHasItems = !this.itemBox.Inventory.IsEmpty || !this.itemBox2.Inventory.IsEmpty;
				for (int j = 0; j < this.itemTypes.Count; j++)
				{
					ChoiceContent cc = null;
					if (this.itemTypes[j] == -2)
					{
						if (this.useNewTypeContentLayout && hasNewItemTypes)
						{
							cc = this.newTypeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						else
						{
							cc = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
						}
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							cc.Active = boxHasItems;
						}
					}
					else
					{
						ItemType type = ORK.ItemTypes.Get(this.itemTypes[j]);
						//add to main type list
						if (this.useNewTypeContentLayout &&
							(this.itemBox.HasItemType(this.itemTypes[j], true) || this.itemBox2.HasItemType(this.itemTypes[j], true)))
						{
							cc = this.newTypeContentLayout.GetChoiceContent(type);
						}
						else
						{
							cc = this.typeContentLayout.GetChoiceContent(type);
						}
						if (this.showEmptyTypes && !this.activeEmptyTypes)
						{
							cc.Active = (this.itemBox.HasItemType(this.itemTypes[j], false) ||
								this.itemBox2.HasItemType(this.itemTypes[j], false));
						}
						if (this.enableTypeTooltip)
						{
							cc.isTooltip = true;
							cc.Data = new TooltipHUDWrapper(type, this.screen.Combatant);
						}
					}
					ctlist.Add(cc);
					talist.Add(this.itemTypes[j]);
				}
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					if (this.showTransferAll)
					{
						this.transferAllContent = this.typeContentLayout.GetChoiceContent(this.transferAllButton);
						if (this.transferAllFirst)
						{
							ctlist.Insert(0, this.transferAllContent);
							// The transfer all entry also uses action -2, so ChoiceSelected tells
							// it apart from 'All' by comparing the content object itself, not the
							// action value.
							talist.Insert(0, -2);
						}
						else
						{
							ctlist.Add(this.transferAllContent);
							talist.Add(-2);
						}
					}
					// The back button entry gets action -1, which ChoiceSelected treats as cancel.
					this.typeBackButton.AddButton(this.typeContentLayout, ctlist, talist);
				}
				this.typeChoice = ctlist.ToArray();
				this.typeAction = talist.ToArray();
			}			
		}

		/// <summary>
		/// Isvalids the type selected.
		/// </summary>
		/// <value>
		/// <c>true</c> if is valid type selected; otherwise, <c>false</c>.
		/// </value>
		public bool IsValidTypeSelected
		{
			get
			{
				// typeAction must have been built by CreateTypeChoices before this is read.
				return this.current >= 0 && this.current < this.typeAction.Length;
			}
		}

		/// <summary>
		/// Gets the current type action.
		/// </summary>
		/// <value>
		/// The current type action.
		/// </value>
		public int CurrentTypeAction
		{
			get
			{
				return this.IsValidTypeSelected ? this.typeAction[this.current] : -1;
			}
		}

		/// <summary>
		/// Gets the index of the selected.
		/// </summary>
		/// <value>
		/// The index of the selected.
		/// </value>
		public int SelectedIndex
		{
			get
			{
				return this.current;
			}
		}

		/// <summary>
		/// Gets the fallback item type ID.
		/// </summary>
		/// <value>
		/// The fallback item type ID.
		/// </value>
		public int FallbackItemTypeID
		{
			get
			{
				return this.fallbackTypeID;
			}
		}

		/// <summary>
		/// Gets the item types.
		/// </summary>
		/// <value>
		/// The item types.
		/// </value>
		public List<int> ItemTypes
		{
			get
			{
				return this.itemTypes;
			}
		}

		/// <summary>
		/// Gets the type choice contents.
		/// </summary>
		/// <value>
		/// The type choice.
		/// </value>
		public ChoiceContent[] TypeChoice
		{
			get
			{
				return this.typeChoice;
			}
		}
		
		private void ShowDescription(GUIBox origin)
		{
			if (this.box == origin)
			{
				if (this.typeChoice != null &&
					this.current >= 0 && this.current < this.typeChoice.Length)
				{
					this.screen.ShowDescription(this.typeChoice[this.current].description,
					                   this.typeChoice[this.current].Content.text,
					                   this.typeAction[this.current] >= 0 ?
					                   ORK.ItemTypes.Get(this.typeAction[this.current]) :
					                   null);
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
			else if (this.itemBox.Box == origin)
			{
				this.itemBox.ShowDescription();
			}
			else if (this.itemBox2.Box == origin)
			{
				this.itemBox2.ShowDescription();
			}
		}
		#endregion
		#region -Methods-
		/// <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart.ShowFirstDescription"/>
		public override bool ShowFirstDescription()
		{
			if (this.box != null && this.box.Focused &&
				this.typeChoice != null &&
				this.current >= 0 && this.current < this.typeChoice.Length)
			{
				this.ShowDescription(this.box);
				return true;
			}
			else if (this.itemBox.Box != null &&
				this.itemBox.Box.Focused && this.itemBox.IsValidItemSelected)
			{
				this.itemBox.ShowDescription();
				return true;
			}
			else if (this.itemBox2.Box != null &&
				this.itemBox2.Box.Focused && this.itemBox2.IsValidItemSelected)
			{
				this.itemBox2.ShowDescription();
				return true;
			}
			return false;
		}
		/// <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart.FocusFirst"/>
		public override bool FocusFirst()
		{
			if (this.itemBox.startFocused && this.itemBox.Box != null)
			{
				this.lastFocus = 1;
				this.itemBox.Box.SetFocus();
				return true;
			}
			else if (this.itemBox2.startFocused && this.itemBox2.Box != null)
			{
				this.lastFocus = 2;
				this.itemBox2.Box.SetFocus();
				return true;
			}
			else if (this.box != null)
			{
				this.box.SetFocus();
				return true;
			}
			else if (this.itemBox.Box != null)
			{
				this.lastFocus = 1;
				this.itemBox.Box.SetFocus();
				return true;
			}
			else if (this.itemBox2.Box != null)
			{
				this.lastFocus = 2;
				this.itemBox2.Box.SetFocus();
				return true;
			}
			return false;
		}
		/// <see cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart.IsFocused"/>
		public override bool IsFocused()
		{
			return ((this.box != null && this.box.Focused) ||
				(this.itemBox.Box != null && this.itemBox.Box.Focused) ||
				(this.itemBox2.Box != null && itemBox2.Box.Focused));
		}
		/// <summary>
		/// Refreshes the displayed types and items.
		/// </summary>
		public override void Refresh()
		{
			this.markRefresh = false;
			// When the type box is hidden the type list is still rebuilt, because the item boxes
			// and the type keys read it.
			if (GUIBox.IsActive(this.box))
			{
				this.ShowTypes();
			}
			else
			{
				this.CreateTypeList();
			}
			if (GUIBox.IsActive(this.itemBox.Box) ||
				GUIBox.IsActive(this.itemBox2.Box))
			{
				this.ShowItems(false);
			}
		}
		/// <summary>
		/// Show the specified menu screen.
		/// </summary>
		/// <param name="s">S.</param>
		public override void Show(MenuScreen s)
		{
			this.screen = s;
			// An inventory that was not set through Init falls back to the screen combatant's own
			// inventory.
			if (this.itemBox.Inventory == null)
			{
				this.itemBox.Init(this, this.screen.Combatant.Inventory);
			}
			if (this.itemBox2.Inventory == null)
			{
				this.itemBox2.Init(this, this.screen.Combatant.Inventory);
			}
			this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;
			// The type list is built after the parent type is reset, so the first list uses the
			// start parent. Refresh and ShowTypes rebuild it later.
			this.CreateTypeList();
			if (MenuTypeDisplay.GUIBox == this.typeDisplay && this.display == MenuBoxDisplay.Same)
			{
				// In 'Same' mode the type box and item box 1 share one GUI box, so the type box
				// takes item box 1's box ID.
				this.guiBoxID = this.itemBox.guiBoxID;
			}
			// Both inventories must be unsubscribed in Close and ChangeCombatant. Otherwise a
			// closed part would keep getting refresh marks.
			this.itemBox.Inventory.Changed += this.MarkRefresh;
			this.itemBox2.Inventory.Changed += this.MarkRefresh;

			this.Show();
		}
		/// <summary>
		/// Changes the combatant.
		/// </summary>
		/// <param name="old">Old.</param>
		public override void ChangeCombatant(Combatant old)
		{
			// Only the box that held the previous combatant's inventory is swapped. The handler is
			// moved to the new inventory so that exactly one subscription stays active.
			if (this.itemBox.Inventory == old.Inventory)
			{
				this.itemBox.Inventory.Changed -= this.MarkRefresh;
				this.itemBox.Init(this, this.screen.Combatant.Inventory);
				this.itemBox.Inventory.Changed += this.MarkRefresh;
			}
			else if (this.itemBox2.Inventory == old.Inventory)
			{
				this.itemBox2.Inventory.Changed -= this.MarkRefresh;
				this.itemBox2.Init(this, this.screen.Combatant.Inventory);
				this.itemBox2.Inventory.Changed += this.MarkRefresh;				
			}
			this.MarkRefresh();
		}

		/// <summary>
		/// The close.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			this.itemBox.Inventory.Changed -= this.MarkRefresh;
			this.itemBox2.Inventory.Changed -= this.MarkRefresh;

			if (GUIBox.IsActive(this.box))
			{
				if (closeImmediately)
				{
					this.box.SetOutDone();
					this.box = null;
				}
				else
				{
					this.box.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if (GUIBox.IsActive(this.itemBox.Box))
			{
				if (closeImmediately)
				{
					this.itemBox.Box.SetOutDone();
					this.itemBox.Box = null;
				}
				else
				{
					this.itemBox.Box.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}
			if (GUIBox.IsActive(this.itemBox2.Box))
			{
				if (closeImmediately)
				{
					this.itemBox2.Box.SetOutDone();
					this.itemBox2.Box = null;
				}
				else
				{
					this.itemBox2.Box.InitOut(GUIBoxClosingBehaviour.Exit);
				}
			}

			if (this.showBuyQuestion)
			{
				this.buyQuestion.Close();
			}
			if (this.showSellQuestion)
			{
				this.sellQuestion.Close();
			}
			if (this.openQuantitySelection != null)
			{
				this.openQuantitySelection.Close();
				this.openQuantitySelection = null;
			}
		}
		/// <summary>
		/// Resets the selection.
		/// </summary>
		public override void ResetSelection()
		{
			this.current = 0;
			this.itemBox.SelectedIndex = 0;
			this.itemBox2.SelectedIndex = 0;

			this.lastTypeSelection.Clear();
		}
		/// <summary>
		/// Show this instance without comparison.
		/// </summary>
		public void Show()
		{
			if (!this.screen.RememberSelection)
			{
				this.current = 0;
				this.itemBox.SelectedIndex = 0;
				this.itemBox2.SelectedIndex = 0;

				this.lastTypeSelection.Clear();
			}
			if (MenuTypeDisplay.GUIBox == this.typeDisplay)
			{
				this.ShowTypes();
				if (this.itemBox2.startFocused && this.itemBox2.Box != null)
				{
					this.lastFocus = 2;
					this.itemBox2.Box.SetFocus();
				}
				else if (this.itemBox.startFocused && this.itemBox.Box != null)
				{
					this.lastFocus = 1;
					this.itemBox.Box.SetFocus();
				}
				else if (this.box != null)
				{
					this.box.SetFocus();
				}
				// Runs after focus is set, so the type description and the item boxes match the
				// restored cursor.
				this.SelectionChanged(this.current, this.box);
			}
			else
			{
				this.ShowItems(true);
			}
		}
		/// <summary>
		/// The gainedfocus of a box has changed.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
			//check if equipment changed
			this.itemBox.CheckDataChanged();
			this.itemBox2.CheckDataChanged();
			
			if (this.box == origin && GUIBox.IsActive(this.box) &&
				this.typeChoice != null &&
				this.current >= 0 &&
				this.current < this.typeChoice.Length)
			{
				this.ShowDescription(origin);					
				if (MenuTypeDisplay.GUIBox == this.typeDisplay &&
					MenuBoxDisplay.Sequence == this.display)
				{
					if (GUIBox.IsActive(this.itemBox.Box))
					{
						this.itemBox.Box.InitOut();
					}
					if (GUIBox.IsActive(this.itemBox2.Box))
					{
						this.itemBox2.Box.InitOut();
					}
				}
			}
			else if (this.itemBox.Box == origin && GUIBox.IsActive(this.itemBox.Box))
			{
				this.lastFocus = 1;

				//show preview
				if (this.itemBox.IsValidItemSelected)
				{
					this.itemBox.ShowDescription();
					this.itemBox.UnmarkView();
					this.itemBox.UnmarkSelection();
					this.itemBox.ShowPreview();
				}
			}
			else if (this.itemBox2.Box == origin && GUIBox.IsActive(this.itemBox2.Box))
			{
				this.lastFocus = 2;

				//show preview
				if (this.itemBox2.IsValidItemSelected)
				{
					this.itemBox2.ShowDescription();
					this.itemBox2.UnmarkView();
					this.itemBox2.UnmarkSelection();
					this.itemBox2.ShowPreview();
				}
			}
		}
		/// <summary>
		/// The lostfocus of a box has changed.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
			if (this.itemBox.Box == origin || this.itemBox2.Box == origin)
			{
				ORK.GUI.Tooltip.Preview = null;

				if (MenuTypeDisplay.GUIBox == this.typeDisplay &&
					MenuBoxDisplay.Sequence == this.display)
				{
					if (GUIBox.IsActive(this.itemBox.Box))
					{
						this.itemBox.Box.InitOut();
					}
					if (GUIBox.IsActive(this.itemBox2.Box))
					{
						this.itemBox2.Box.InitOut();
					}
				}
			}
		}

		/// <summary>
		/// Focuses the last item box.
		/// </summary>
		public void FocusLastItemBox()
		{
			if (this.lastFocus == 1)
			{
				if (this.itemBox.Box != null)
				{
					this.itemBox.Box.SetFocus();
				}
			}
			else if (this.lastFocus == 2)
			{
				if (this.itemBox2.Box != null)
				{
					this.itemBox2.Box.SetFocus();
				}
			}
		}

		/// <summary>
		/// Out of its box was clicked, but this gui box is focused.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
		
		private void ShowTypes()
		{
			//create choices
			this.CreateTypeChoices();
			//create box
			if (!(this.box != null && !this.box.IsClosing) || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
			// Keeps the cursor inside the rebuilt choice list, for example when an entry has
			// disappeared.
			ValueHelper.Limit(ref this.current, 0, this.typeChoice.Length - 1);
				
			if (this.box.Content == null)
			{
				this.box.Content = new DialogueContent("",
				                               (this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : ""),
				                               this.typeChoice, this, this.current);
				((DialogueContent)this.box.Content).Header = this.typeHeaderTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.box.Content).Update("", (this.useTypeTitle ? this.typeTitle[ORK.Game.Language] : ""),
				                           this.typeChoice, this.current, null, false);
				((DialogueContent)this.box.Content).Header = this.typeHeaderTexts.GetContent();
			}
			if (this.box.Focused)
			{
				this.SelectionChanged(this.current, this.box);
			}
		}
		private void ShowItems(bool openFocused)
		{
			if (openFocused)
			{
				// Only the box that was used last opens with focus.
				this.itemBox.ShowItems(this.lastFocus == 1);
				this.itemBox2.ShowItems(this.lastFocus == 2);
			}
			else
			{
				this.itemBox.ShowItems(false);
				this.itemBox2.ShowItems(false);
			}
		}
		
		/// <summary>
		/// The box was closed.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			// An Exit close only drops the reference. Other closes in 'One' mode switch between
			// the type box and the item boxes.
			if (GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
			{
				if (this.box == origin)
				{
					this.box = null;
				}
				else if (this.itemBox.Box == origin)
				{
					this.itemBox.Box = null;
				}
				else if (this.itemBox2.Box == origin)
				{
					this.itemBox2.Box = null;
				}
			}
			else
			{
				if (this.box == origin)
				{
					this.box = null;
					if (MenuBoxDisplay.One == this.display)
					{
						this.ShowItems(true);
					}
				}
				else if (this.itemBox.Box == origin)
				{
					this.itemBox.Box = null;
					// In 'One' mode the type box reopens only after both item boxes are closed.
					if (this.itemBox2.Box == null &&
						MenuTypeDisplay.GUIBox == this.typeDisplay && MenuBoxDisplay.One == this.display)
					{
						this.ShowTypes();
					}
				}
				else if (this.itemBox2.Box == origin)
				{
					this.itemBox2.Box = null;
					if (this.itemBox.Box == null &&
						MenuTypeDisplay.GUIBox == this.typeDisplay && MenuBoxDisplay.One == this.display)
					{
						this.ShowTypes();
					}
				}
			}
		}

		/// <seealso cref="MivoDor.Menu.Parts.InventoryExchangeMenuPart.CombatantChoiceClosed"/>
		public override void CombatantChoiceClosed(bool canceled)
		{
			this.MarkRefresh();
			this.FocusLastItemBox();
		}

		/// <summary>
		/// The choice was selected of a box.
		/// </summary>
		/// <param name="index">Index.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.box == origin &&
				this.typeChoice != null &&
				index >= 0 && index < this.typeChoice.Length)
			{
				if (this.current != index)
				{
					this.SelectionChanged(index, origin);
				}
				this.current = index;

				//cancel all
				if (this.typeAction[this.current] == -1)
				{
					this.Cancel(this.box);
				}
				//transfer all
				else if (this.showTransferAll && this.typeChoice[this.current] == this.transferAllContent)
				{
					if (this.transferFromBox2)
					{
						// The list is copied first because executing each transfer changes the
						// inventory. Without the copy, the box's own Items list could be rebuilt
						// while TransferAll is still looping over it.
						this.TransferAll(this.itemBox2, new List<IInventoryShortcut>(this.itemBox2.Items));
					}
					else
					{
						this.TransferAll(this.itemBox, new List<IInventoryShortcut>(this.itemBox.Items));
					}
				}
				else
				{
					// Merging sub-types stops the menu from descending into children, and 'All'
					// (-2) has no item type to look up.
					ItemType type = (!this.mergeSubTypes && this.typeAction[this.current] != -2) ?
						ORK.ItemTypes.Get(this.typeAction[this.current]) : null;
					
					//new sub types
					if (type != null && type.ID != this.currentParentType && type.HasSubTypes())
					{
						this.currentParentType = type.ID;
						if (this.lastTypeSelection.ContainsKey(this.currentParentType))
						{
							this.current = this.lastTypeSelection[this.currentParentType];
						}
						else
						{
							this.current = 0;
						}
						this.ShowTypes();
					}
					else
					{
						if (this.display == MenuBoxDisplay.Same)
						{
							// In 'Same' mode, ownership of the single GUI box moves from the type
							// list to item box 1. Cancel moves it back.
							this.itemBox.Box = this.box;
							this.box = null;
							
							this.ShowItems(true);
						}
						else if (MenuBoxDisplay.One == this.display)
						{
							this.box.InitOut();
						}
						else if (MenuBoxDisplay.Multi == this.display)
						{
							this.FocusLastItemBox();
						}
						else if (MenuBoxDisplay.Sequence == this.display)
						{
							this.ShowItems(true);
						}
					}
				}
			}
			else if (this.itemBox.Box == origin)
			{
				if (this.itemBox.ChoiceSelected(index))
				{
					this.Transfer(this.itemBox, this.itemBox2, this.itemBox.SelectedItem);
				}
			}
			else if (this.itemBox2.Box == origin)
			{
				if (this.itemBox2.ChoiceSelected(index))
				{
					this.Transfer(this.itemBox2, this.itemBox, this.itemBox2.SelectedItem);
				}
			}
		}
		/// <summary>
		/// The selection of a gui box has changed.
		/// </summary>
		/// <param name="index">Index.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if (this.box == origin)
			{
				this.current = index;
				this.ShowDescription(origin);
				// The cursor is remembered per parent type so that moving back up or down a level
				// returns to the same entry.
				if (this.lastTypeSelection.ContainsKey(this.currentParentType))
				{
					this.lastTypeSelection[this.currentParentType] = this.current;
				}
				else
				{
					this.lastTypeSelection.Add(this.currentParentType, this.current);
				}
				if (MenuBoxDisplay.Multi == this.display)
				{
					this.ShowItems(false);
				}
				else if (MenuBoxDisplay.Sequence == this.display
				         && GUIBox.IsActive(this.itemBox.Box))
				{
					this.ShowItems(false);
				}
			}
			else if (this.itemBox.Box == origin)
			{
				this.itemBox.SelectionChanged(index);
			}
			else if (this.itemBox2.Box == origin)
			{
				this.itemBox2.SelectionChanged(index);
			}

		}

		/// <summary>
		/// The tab choice index has changed.
		/// </summary>
		public void TabChanged(int index, GUIBox box)
		{
			if (this.itemBox.Box == box || this.itemBox2.Box == box)
			{
				this.current = index;	
				this.ShowItems(false);
			}
		}
		
		/// <summary>
		/// The choice was canceled of a gui box.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}

		/// <summary>
		/// Cancels the choice with a gui box.
		/// </summary>
		public void Cancel(GUIBox origin)
		{
			this.itemBox.CheckDataChanged();
			this.itemBox2.CheckDataChanged();

			if (this.box == origin)
			{
				// At the top level, cancel closes the whole screen. Below it, cancel goes up one
				// parent level and restores the cursor remembered there.
				if (this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
				{
					this.screen.Close();
				}
				else
				{
					//get parent type
					this.currentParentType = ORK.ItemTypes.Get(this.currentParentType).ParentType;
					if (this.lastTypeSelection.ContainsKey(this.currentParentType))
					{
						this.current = this.lastTypeSelection[this.currentParentType];
					}
					else
					{
						this.current = 0;
					}
					this.ShowTypes();
				}
			}
			else if (this.itemBox.Box == origin || this.itemBox2.Box == origin)
			{
				if (MenuTypeDisplay.GUIBox == this.typeDisplay)
				{
					if (this.display == MenuBoxDisplay.Same)
					{
						// Hands the shared box back to the type list in 'Same' mode.
						this.box = this.itemBox.Box;
						this.itemBox.Box = null;
						
						this.ShowTypes();
					}
					else if (MenuBoxDisplay.One == this.display)
					{
						this.itemBox.Box.InitOut();
						this.itemBox2.Box.InitOut();
					}
					else if (MenuBoxDisplay.Multi == this.display)
					{
						this.box.SetFocus();
					}
					else if (MenuBoxDisplay.Sequence == this.display)
					{
						this.itemBox.Box.InitOut();
						this.itemBox2.Box.InitOut();
						this.box.SetFocus();
					}
				}
				else
				{
					this.screen.Close();
				}
			}
		}

		private void Transfer(InventoryExchangeItemBox from, InventoryExchangeItemBox to, IShortcut shortcut)
		{
			// Remembers which box started the transfer so that focus returns there after the
			// quantity prompt.
			this.lastFocus = (this.itemBox == from ? 1 : 2);
			if (from.IsShop)
			{
				//buy
				ShopWrapperShortcut ws = shortcut as ShopWrapperShortcut;
				if (ws != null)
				{
					int price = ws.BuyPrice(to.Combatant);
					if (price < 0)
					{
						price = 0;
					}
					// A price of zero or below is clamped to 0 and treated as free, so the cap
					// becomes int.MaxValue instead of dividing by zero. Otherwise the cap is how
					// many units the buyer can afford, using integer division: 250 money at price
					// 30 gives 8.
					int max = price == 0 ? int.MaxValue :
						to.Inventory.GetMoney(this.usedCurrencyID) / price;

					if (ws.IsAbility)
					{
						// Abilities and quests are bought one at a time without a quantity prompt,
						// and the buy question is still passed along.
						new QuantityData(to.Combatant, this.screen.pauseGame, this, ws, 1, 1,
						                 this.usedCurrencyID,
						                 to.Inventory.GetMoney(this.usedCurrencyID), price,
						                 QuantitySelectionMode.Buy,
						                 this.BuyAbility,
						                 new RemoveQuantity(from.Inventory.RemoveAccess),
						                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
						                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
						                 this.showBuyQuestion ? this.buyQuestion : null).Execute();
					}
					else if (ws.IsCombatant)
					{
						this.openQuantitySelection = this.buyQuantity.Call(
							new QuantityData(to.Combatant, this.screen.pauseGame, this, ws,
					                 (ws.Quantity == -1 ? max : Mathf.Min(ws.Quantity, max)), 0,
					                 this.usedCurrencyID,
					                 to.Inventory.GetMoney(this.usedCurrencyID), price,
					                 QuantitySelectionMode.Buy,
					                 this.BuyCombatant,
					                 new RemoveQuantity(from.Inventory.RemoveAccess),
					                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
					                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
					                 this.showBuyQuestion ? this.buyQuestion : null));
					}
					else if (ws.IsQuest)
					{
						new QuantityData(to.Combatant, this.screen.pauseGame, this, ws, 1, 1,
						                 this.usedCurrencyID,
						                 to.Inventory.GetMoney(this.usedCurrencyID), price,
						                 QuantitySelectionMode.Buy,
						                 this.BuyQuest,
						                 new RemoveQuantity(from.Inventory.RemoveAccess),
						                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
						                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
						                 this.showBuyQuestion ? this.buyQuestion : null).Execute();
					}
					else
					{
						this.openQuantitySelection = this.buyQuantity.Call(
							new QuantityData(to.Combatant, this.screen.pauseGame, this, ws,
						                 to.Inventory.GetAllowedQuantity(ws, (ws.Quantity == -1 ? max : Mathf.Min(ws.Quantity, max))),
						                 from.Inventory.GetCount(ws),
						                 this.usedCurrencyID,
						                 to.Inventory.GetMoney(this.usedCurrencyID), price,
						                 QuantitySelectionMode.Buy,
						                 to.Inventory.AddAccess,
						                 new RemoveQuantity(from.Inventory.RemoveAccess),
						                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
						                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
						                 this.showBuyQuestion ? this.buyQuestion : null));
					}
				}
			}
			else if (to.IsShop)
			{
				//sell
				this.openQuantitySelection = this.sellQuantity.Call(
					new QuantityData(from.Combatant, this.screen.pauseGame, this, shortcut,
					                 to.Inventory.GetAllowedQuantity(shortcut, -1),
				                 from.Inventory.GetCount(shortcut),
				                 this.usedCurrencyID,
				                 from.Inventory.GetMoney(this.usedCurrencyID), shortcut.SellPrice(from.Combatant),
				                 QuantitySelectionMode.Sell,
				                 to.Inventory.AddAccess,
				                 new RemoveQuantity(from.Inventory.RemoveAccess),
				                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
				                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
				                 this.showSellQuestion ? this.sellQuestion : null));
			}
			else
			{
				//normal
				this.openQuantitySelection = this.exchangeQuantity.Call(
					new QuantityData(from.Combatant, this.screen.pauseGame, this, shortcut,
					                 to.Inventory.GetAllowedQuantity(shortcut, -1),
				                 from.Inventory.GetCount(shortcut),
				                 this.usedCurrencyID,
				                 to.Inventory.GetMoney(this.usedCurrencyID), shortcut.BuyPrice(from.Combatant),
				                 QuantitySelectionMode.Give,
				                 to.Inventory.AddAccess,
				                 from.Inventory.RemoveAccess,
				                 null,
				                 null,
				                 null));
			}
		}
		/// <summary>
		/// Transfers all items from a box to the other box.
		/// </summary>
		/// <param name="from">From.</param>
		/// <param name="items">The items to transfer.</param>
		public void TransferAll(InventoryExchangeItemBox from, List<IInventoryShortcut> items)
		{	
			InventoryExchangeItemBox to = this.itemBox == from ? this.itemBox2 : this.itemBox;
			this.lastFocus = (this.itemBox == from ? 1 : 2);
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i] != null)
				{
					QuantityData qd = null;
					if (from.IsShop)
					{
						ShopWrapperShortcut ws = items[i] as ShopWrapperShortcut;
						if (ws != null)
						{
							int price = ws.BuyPrice(to.Combatant);
							if (price < 0)
							{
								price = 0;
							}
							// The affordability cap works the same way as in Transfer: a price of
							// 0 gives no limit, and otherwise it is money / price, so 100 money at
							// price 40 caps at 2.
							int max = price == 0 ? int.MaxValue :
								to.Inventory.GetMoney(this.usedCurrencyID) / price;

							if (ws.IsAbility)
							{
								// The origin is passed as null here, so no per-entry callback
								// refocuses a box or clears openQuantitySelection while the loop
								// is running.
								qd = new QuantityData(to.Combatant, this.screen.pauseGame, null, ws, 1, 1,
								                 this.usedCurrencyID,
								                 to.Inventory.GetMoney(this.usedCurrencyID), price,
								                 QuantitySelectionMode.Buy,
								                 this.BuyAbility,
								                 new RemoveQuantity(from.Inventory.RemoveAccess),
								                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
								                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
								                 null);
							}
							else if (ws.IsCombatant)
							{
								qd = new QuantityData(to.Combatant, this.screen.pauseGame, null, ws,
								                 (ws.Quantity == -1 ? Mathf.Min(1, max) : Mathf.Min(ws.Quantity, max)), 0,
								                 this.usedCurrencyID,
								                 to.Inventory.GetMoney(this.usedCurrencyID), price,
								                 QuantitySelectionMode.Buy,
								                 this.BuyCombatant,
								                 new RemoveQuantity(from.Inventory.RemoveAccess),
								                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
								                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
								                 null);
							}
							else if (ws.IsQuest)
							{
								qd = new QuantityData(to.Combatant, this.screen.pauseGame, null, ws, 1, 1,
								                 this.usedCurrencyID,
								                 to.Inventory.GetMoney(this.usedCurrencyID), price,
								                 QuantitySelectionMode.Buy,
								                 this.BuyQuest,
								                 new RemoveQuantity(from.Inventory.RemoveAccess),
								                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
								                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
								                 null);
							}
							else
							{
								qd = new QuantityData(to.Combatant, this.screen.pauseGame, null, ws,
								                 to.Inventory.GetAllowedQuantity(ws, (ws.Quantity == -1 ? Mathf.Min(1, max) : Mathf.Min(ws.Quantity, max))), 
								                 to.Inventory.GetCount(ws),
								                 this.usedCurrencyID,
								                 to.Inventory.GetMoney(this.usedCurrencyID), price,
								                 QuantitySelectionMode.Buy,
								                 to.Inventory.AddAccess,
								                 new RemoveQuantity(from.Inventory.RemoveAccess),
								                 new MoneyQuantity(from.Inventory.AddMoneyAccess),
								                 new MoneyQuantity(to.Inventory.SubMoneyAccess),
								                 null);
							}
						}
					}
					else if (to.IsShop)
					{
						// When selling everything to a shop, entries that are not sellable get no
						// QuantityData at all, so qd stays null and they are skipped.
						if (items[i].Sellable)
						{
							qd = new QuantityData(from.Combatant, this.screen.pauseGame, null, items[i],
							                 to.Inventory.GetAllowedQuantity(items[i], items[i].Quantity),
							                    from.Inventory.GetCount(items[i]),
							                    this.usedCurrencyID,
							                    from.Inventory.GetMoney(this.usedCurrencyID), items[i].SellPrice(from.Combatant),
							                    QuantitySelectionMode.Sell,
							                    to.Inventory.AddAccess,
							                    new RemoveQuantity(from.Inventory.RemoveAccess),
							                    new MoneyQuantity(from.Inventory.AddMoneyAccess),
							                    new MoneyQuantity(to.Inventory.SubMoneyAccess),
							                    null);
						}
					}
					else
					{
						qd = new QuantityData(from.Combatant, this.screen.pauseGame, null, items[i],
						                 to.Inventory.GetAllowedQuantity(items[i], -1),
						                    to.Inventory.GetCount(items[i]),
						                    this.usedCurrencyID,
						                    to.Inventory.GetMoney(this.usedCurrencyID), items[i].BuyPrice(from.Combatant),
						                    QuantitySelectionMode.Give,
						                    to.Inventory.AddAccess,
						                    from.Inventory.RemoveAccess,
						                    null,
						                    null,
						                    null);
					}
					if (qd != null)
					{
						// Transfer all skips the quantity prompt and the question dialogue. Each
						// entry moves its full allowed amount at once, and entries whose allowed
						// amount is 0 (unaffordable, not sellable or not accepted) are left out
						// without any call.
						qd.quantity = qd.maxQuantity;
						if (qd.quantity > 0)
						{
							qd.Execute();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The quantity of a quantity window.
		/// </summary>
		public void QuantityCallback(IShortcut shortcut, int quantity, QuantitySelectionMode mode)
		{
			// Called when any quantity prompt finishes. It clears the open prompt and returns
			// focus to the box that started the transfer.
			this.openQuantitySelection = null;
			this.FocusLastItemBox();
		}
		/// <summary>
		/// Learn combat action.
		/// </summary>
		/// <returns><c>true</c>, if buy combat action was learned, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="markNewContent">If set to <c>true</c> mark new content.</param>
		public bool BuyAbility(IShortcut shortcut, bool showNotification, bool showConsole, bool markNewContent)
		{
			ShopWrapperShortcut ws = shortcut as ShopWrapperShortcut;
			if (ws != null && ws.IsAbility)
			{
				ShopAbilityShortcut sa = (ShopAbilityShortcut)ws.Shortcut;
				// Whatever was bought goes to the combatant of the box that is not the shop.
				Combatant combatant = this.itemBox.IsShop ? this.itemBox2.Combatant : this.itemBox.Combatant;

				ORK.Access.Combatant.LearnAbility(combatant, sa.IsGroupAbility, sa.ID, sa.Level, showNotification, showConsole);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Buy combatant.
		/// </summary>
		/// <returns><c>true</c>, if buy combatant was bought, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="markNewContent">If set to <c>true</c> mark new content.</param>
		public bool BuyCombatant(IShortcut shortcut, bool showNotification, bool showConsole, bool markNewContent)
		{
			ShopWrapperShortcut ws = shortcut as ShopWrapperShortcut;
			if (ws != null && ws.IsCombatant)
			{
				CombatantShortcut cs = (CombatantShortcut)ws.Shortcut;
				Combatant combatant = this.itemBox.IsShop ? this.itemBox2.Combatant : this.itemBox.Combatant;

				//add members
				for (int i = 0; i < cs.Quantity; i++)
				{
					// Each unit joins as a new combatant created from a saved copy of the shop's
					// template, in a new group.
					ORK.Access.Group.Join(combatant.Group,
					                      new Combatant(cs.Combatant.SaveGame(), false, new Group()),
					                      showNotification, showConsole);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Buy quest.
		/// </summary>
		/// <returns><c>true</c>, if buy quest was bought, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		/// <param name="markNewContent">If set to <c>true</c> mark new content.</param>
		public bool BuyQuest(IShortcut shortcut, bool showNotification, bool showConsole, bool markNewContent)
		{
			ShopWrapperShortcut ws = shortcut as ShopWrapperShortcut;
			if (ws != null && ws.IsQuest)
			{
				QuestShortcut qs = (QuestShortcut)ws.Shortcut;
				Combatant combatant = this.itemBox.IsShop ? this.itemBox2.Combatant : this.itemBox.Combatant;
				
				//add quest
				ORK.Game.Quests.AddQuest(qs.ID, qs.IgnoreRequirements, showNotification, showConsole);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The callback after dragging ended.
		/// </summary>
		/// <param name="drag">Drag info.</param>
		public void Dropped(DragInfo drag)
		{
			this.MarkRefresh();
		}
		/// <summary>
		/// A shortcut was dropped on a combatant.
		/// </summary>
		/// <returns><c>true</c>, if dropped on combatant was valid, <c>false</c> otherwise.</returns>
		/// <param name="c">Combatant drop on.</param>
		/// <param name="drag">Drag info.</param>
		public bool DroppedOnCombatant(Combatant c, DragInfo drag)
		{
			return false;
		}
		/// <summary>
		/// The shortcut drop was valid, but not dropped on a valid drop target.
		/// </summary>
		/// <returns><c>true</c>, if dropped in nothing, <c>false</c> otherwise.</returns>
		/// <param name="position">Position.</param>
		/// <param name="drag">Drag info.</param>
		public bool DroppedToWorld(Vector3 position, DragInfo drag)
		{
			ShortcutHUDWrapper shw;
			if (this.dropToWorld
			    && drag != null && drag.IsShortcut(out shw)
			    && shw.Shortcut != null && shw.Shortcut.IsDropable())
			{
				if (this.itemBox.Box == drag.BoxOrigin)
				{
					this.lastFocus = 1;
					
					RemoveQuantity drop = new RemoveQuantity(this.itemBox.Inventory.DropAccess);
					// With remove enabled, the items are deleted through RemoveAccess instead of
					// being dropped into the scene.
					if (this.dropRemove)
					{
						drop = new RemoveQuantity(this.itemBox.Inventory.RemoveAccess);
					}
					this.openQuantitySelection = this.dropQuantity.Call(
						new QuantityData(this.itemBox.Combatant, this.screen.pauseGame, this, shw.Shortcut,
					                 shw.Shortcut.Quantity,
					                 this.itemBox.Inventory.GetCount(shw.Shortcut),
					                 this.usedCurrencyID,
					                 this.itemBox.Inventory.GetMoney(this.usedCurrencyID), shw.Shortcut.BuyPrice(this.itemBox.Combatant),
					                 (this.dropRemove ? QuantitySelectionMode.Remove : QuantitySelectionMode.Drop),
					                 null,
					                 drop,
					                 null,
					                 null,
					                 null));
					return true;
				}
				else if (this.itemBox2.Box == drag.BoxOrigin)
				{
					this.lastFocus = 2;
					
					RemoveQuantity drop = new RemoveQuantity(this.itemBox2.Inventory.DropAccess);
					if (this.dropRemove)
					{
						drop = new RemoveQuantity(this.itemBox2.Inventory.RemoveAccess);
					}
					this.openQuantitySelection = this.dropQuantity.Call(
						new QuantityData(this.itemBox2.Combatant, this.screen.pauseGame, this, shw.Shortcut,
				                 shw.Shortcut.Quantity,
				                 this.itemBox2.Inventory.GetCount(shw.Shortcut),
				                 this.usedCurrencyID,
				                 this.itemBox2.Inventory.GetMoney(this.usedCurrencyID), shw.Shortcut.BuyPrice(this.itemBox2.Combatant),
				                 (this.dropRemove ? QuantitySelectionMode.Remove : QuantitySelectionMode.Drop),
				                 null,
				                 drop,
				                 null,
				                 null,
				                 null));
					return true;
				}				
			}
			return false;
		}
		/// <param name="playDropAudio">Play drop audio.</param>
		/// <summary>
		/// A shortcut was dropped on a gui box choice content.
		/// </summary>
		/// <returns><c>true</c>, if dropped on gui box was valid, <c>false</c> otherwise.</returns>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		/// <param name="drag">Drag.</param>
		public void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio)
		{
			ShortcutHUDWrapper shw;
			if (drag != null && drag.IsShortcut(out shw) &&
				(ShortcutHelper.IsInventoryShortcut(shw.Shortcut) ||
				(this.IsShop && shw.Shortcut is ShopWrapperShortcut)))
			{
				ChoiceContent cc;
				// Dropping an inactive choice plays the fail audio and does nothing else.
				if (drag.IsChoiceContent(out cc) && !cc.Active)
				{
					playDropAudio = GUIBoxAudioType.Fail;
				}
				else if (this.itemBox.Box == origin && this.itemBox2.Box == drag.BoxOrigin)
				{
					playDropAudio = this.itemBox.dragTransferAudio;
					this.Transfer(this.itemBox2, this.itemBox, shw.Shortcut);
				}
				else if (this.itemBox2.Box == origin && this.itemBox.Box == drag.BoxOrigin)
				{
					playDropAudio = this.itemBox2.dragTransferAudio;
					this.Transfer(this.itemBox, this.itemBox2, shw.Shortcut);
				}
			}
		}
		#endregion
	}
	#endregion
}
