using System;
using System.Collections.Generic;
using MivoDor.Menu.Parts;
using MivoDor.Shop;
using MivoDor.UI;

namespace MivoDor.Menu
{
	/// <summary>
	/// Item box class of the inventory exchange menu screen.
	/// </summary>
	public class InventoryExchangeItemBox : BaseData
	{
		/// <summary>
		/// The GUI box used to display the items, money and equipment.
		/// If 'Same' box display is selected, this box will also display the item types.
		/// </summary>
        [ORKEditorHelp("Item Box", "Select the GUI box used to display the items, money and equipment.\nIf 'Same' box display is selected, this box will also display the item types.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		/// <summary>
		/// Start focused.
		/// </summary>
        [ORKEditorHelp("Start Focused", "The item box will be focused when opening the menu screen (if displayed).\nIf disabled, the type box will be focused (if displayed).", "")]
		public bool startFocused = false;

		/// <summary>
		/// Show portraits.
		/// </summary>
        [ORKEditorHelp("Show Portraits", "Display the portrait of a selected item (if available).", "")]
		public bool showItemPortraits = false;
		/// <summary>
		/// The portrait type used for items.
		/// </summary>
        [ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed for items.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		[ORKEditorLayout("showItemPortraits", true, endCheckGroup = true)]
		public int itemPortraitTypeID = 0;

		/// <summary>
		/// The item sorter.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public AdvancedContentSorter contentSorter = new AdvancedContentSorter();

		/// <summary>
		/// The item box access settings.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public InventoryAccessSettings inventoryAccess = new InventoryAccessSettings();

		/// <summary>
		/// If enabled, also add unsellable content if available (only for shops).
		/// </summary>
		[ORKEditorHelp("Add Unsellable (Shop)", "Unsellable content will also be listed when exchanging with a shop.\nThe content still can't be sold to the shop and will be displayed with a disabled button.\nIf disabled, not sellable content will not be displayed.", "")]
		public bool addUnsellable = false;


		/// <summary>
		/// The shown space format (E.g. 0.0 for one decimal).
		/// </summary>
        [ORKEditorHelp("Space Format", "Define the format that will be used for the space value (%os, %ts) when using the space text codes.\nE.g.: 0.0 will display one decimal.", "")]
		[ORKEditorInfo(separator = true)]
		public string spaceFormat = "0";
		/// <summary>
		/// The shown space percent format (E.g. 0.0 for one decimal).
		/// </summary>
        [ORKEditorHelp("Percent Format", "Define the format that will be used for the percent value (%ps) when using the space text codes.\nE.g.: 0.0 will display one decimal.", "")]
		public string percentFormat = "0.0";


		/// <summary>
		/// The back button.
		/// </summary>
		[ORKEditorInfo(separator = true)]
        public MivoDor.UI.AddBackButton backButton = new AddBackButton();


		/// <summary>
		/// Optionally display a button to transfer all displayed items.
		/// </summary>
        [ORKEditorHelp("Show Transfer All", "A transfer all button is displayed.\nUsing this button will transfer all items currently displayed by this item box into the other item box.", "")]
		[ORKEditorInfo("Transfer All Button", "Optionally display a button to transfer all currently displayed items.", "")]
		public bool showTransferAll = false;
		/// <summary>
		/// Transfer all button is positioned at the top.
		/// </summary>
        [ORKEditorHelp("Transfer All First", "The transfer all button will be the first button of the list (after the back button).\nIf disabled, it will be the last button (before the back button).", "")]
		[ORKEditorLayout("showTransferAll", true)]
		public bool transferAllFirst = false;
		/// <summary>
		/// The content button of the transfer all button.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true, constTypes = new[] {typeof(string)}, constValues = new object[]{"Transfer All"})]
		public ContentButton transferAllButton;


		/// <summary>
		/// A title in the name box of the used GUI box.
		/// </summary>
        [ORKEditorHelp("Show Title", "Display a title in the name box of the used item/equipment GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;
		/// <summary>
        /// The title of the item/equipment box. %n = source name, %sn = source short name, %d = source description, %i = source icon.
		/// %itn item type name (only if 'Merged' isn't selected).
		/// %os = occupied space, %ts = total space, %ps = space filled in percent.
		/// </summary>
        [ORKEditorHelp("Title", "The title of the item/equipment box.", "")]
        [ORKEditorInfo(expandWidth = true, label = new[]{
			"%n = source name, %sn = source short name, %d = source description, %i = source icon",
			"%itn = item type name (only if 'Merged' isn't selected)",
			"%os = occupied space, %ts = total space, %ps = space filled in percent"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;


		/// <summary>
		/// Displayed message.
		/// </summary>
		[ORKEditorHelp("Message", "The text displayed in the dialogue.", "")]
		[ORKEditorInfo(separator = true, labelText = "Message", isTextArea = true, textAreaType = 1,
			label = new[]{
			"%n = source name, %sn = source short name, %d = source description, %i = source icon",
			"%itn = item type name (only if 'Merged' isn't selected)",
			"%os = occupied space, %ts = total space, %ps = space filled in percent"})]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		public string[] message = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		/// <summary>
		/// Use a different message when the item list is empty.
		/// </summary>
		[ORKEditorHelp("Use Empty Message", "Display a different message if no items are displayed.", "")]
		[ORKEditorInfo(separator = true, labelText = "Empty Message")]
		public bool useEmptyMessage = false;
		/// <summary>
		/// Displayed message if list is empty.
		/// </summary>
		[ORKEditorHelp("Empty Message", "The text displayed in the dialogue if no items are displayed.", "")]
		[ORKEditorInfo(isTextArea = true, textAreaType = 1,
			label = new[]{
			"%n = source name, %sn = source short name, %d = source description, %i = source icon",
			"%itn = item type name (only if 'Merged' isn't selected)",
			"%os = occupied space, %ts = total space, %ps = space filled in percent"})]
		[ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		[ORKEditorLayout("useEmptyMessage", true, endCheckGroup = true)]
		public string[] emptyMessage = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");


		/// <summary>
		/// Use a different content layout for new items.
		/// </summary>
        [ORKEditorHelp("Mark New Items", "Use a different content layout for new items.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useNewContentLayout = false;
		/// <summary>
		/// The layout properties of the item buttons.
		/// </summary>
        [ORKEditorInfo("Item Content Layout", "Define the layout of the item buttons.", "", endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);
		/// <summary>
		/// The layout properties of the new item buttons.
		/// </summary>
        [ORKEditorInfo("New Item Content Layout", "Define the layout of the new item buttons.", "", endFoldout = true)]
		[ORKEditorLayout("useNewContentLayout", true, endCheckGroup = true)]
		public ContentLayout newContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);
		

		/// <summary>
		/// Items and equipment can be dragged.
		/// </summary>
		[ORKEditorHelp("Enable Dragging", "Items and equipment can be dragged.\nDragging an item on a combatant will use it on the combatant or give it to the combatant.\nDragging an equipment on a combatant will equip it on the combatant or give it to the combatant.", "")]
		[ORKEditorInfo("Drag and Drop", "Items and equipment can be used, dropped or equipped using dragging or double clicking.", "")]
		public bool enableDrag = false;
		/// <summary>
		/// Items and equipment can be clicked to initiate dragging.
		/// </summary>
        [ORKEditorHelp("Enable Clicking", "Items and equipment can be clicked to initiate dragging.\nDouble clicking on an item and clicking on a combatant will use it on the combatant or give it to the combatant.\nDouble clicking on an equipment and clicking on a combatant will equip it on the combatant or give it to the combatant.", "")]
		public bool enableClick = false;
		/// <summary>
		/// The amount of clicks needed.
		/// </summary>
        [ORKEditorHelp("Click Count", "Define the number of clicks needed.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("enableClick", true, endCheckGroup = true)]
		[ORKEditorLimit(1, false)]
		public int clickCount = 2;
		/// <summary>
		/// A tooltip is displayed when hovering with the mouse over an element.
		/// </summary>
		[ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a menu item.", "")]
		public bool enableTooltip = false;
		/// <summary>
		/// Inactive choices can be dragged/click-dragged.
		/// </summary>
        [ORKEditorHelp("Drag Inactive", "Inactive choices (i.e. items that can't be used) can be dragged/click-dragged.\nIf disabled, inactive choices can't be dragged or click-dragged.", "")]
		public bool dragInactive = false;
		/// <summary>
		/// The audio played when transfering items between the boxes.
		/// </summary>
        [ORKEditorHelp("Drag Transfer Audio", "Select which audio clip of the GUI box will be played when dragging an item on this box.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public GUIBoxAudioType dragTransferAudio = GUIBoxAudioType.Accept;


		/// <summary>
		/// The displayed header texts.
		/// </summary>
        [ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
		public HeaderTexts headerTexts = new HeaderTexts();


		private InventoryExchangeMenuPart parent;
		private Combatant combatant;
		private IInventoryExchange inventory;

		private GUIBox box;

		private ChoiceContent[] itemChoice;
		private bool isShop;


		private int current = 0;
		private List<IInventoryShortcut> items = new List<IInventoryShortcut>();


		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// Settings saved with a top-level "addMoney" key also hold the inventory access
			// fields, so the same data object is passed on to inventoryAccess as well.
			if (data.Contains<bool>("addMoney"))
			{
				this.inventoryAccess.SetData(data);
			}
		}

		/// <summary>
		/// Initialize the item box using a parent object.
		/// </summary>
		/// <param name="parent">The parent object.</param>
		/// <param name="inventory">The inventory.</param>
		public void Init(InventoryExchangeMenuPart parent, IInventoryExchange inventory)
		{
			this.parent = parent;
			this.inventory = inventory;
			this.combatant = this.inventory.GetOwner();
			this.isShop = this.inventory is ShopScreen;
		}


		/// <summary>
		/// Gets the inventory.
		/// </summary>
		/// <value>The inventory.</value>
		public IInventoryExchange Inventory
		{
			get
			{
				return this.inventory;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is shop.
		/// </summary>
		/// <value><c>true</c> if this instance is shop; otherwise, <c>false</c>.</value>
		public bool IsShop
		{
			get
			{
				return this.isShop;
			}
		}

		/// <summary>
		/// Gets the combatant.
		/// </summary>
		/// <value>The combatant.</value>
		public Combatant Combatant
		{
			get
			{
				// A box without its own owner uses the menu screen's combatant, so prices,
				// sorting, layouts and unmarking always get a combatant when the screen has one.
				return this.combatant != null ? this.combatant : this.parent.Screen.Combatant;
			}
		}

		/// <summary>
		/// Gets or sets the box.
		/// </summary>
		/// <value>The box.</value>
		public GUIBox Box
		{
			get
			{
				return this.box;
			}
			set
			{
				this.box = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected index.
		/// </summary>
		/// <value>The index.</value>
		public int SelectedIndex
		{
			get
			{
				return this.current;
			}
			set
			{
				this.current = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether a valid item is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is valid item selected; otherwise, <c>false</c>.</value>
		public bool IsValidItemSelected
		{
			get
			{
				// This checks only the bounds of itemChoice. The transfer-all and back button
				// entries also pass, and their items slot is null.
				return this.itemChoice != null && 
					this.current >= 0 && this.current < this.itemChoice.Length;
			}
		}

		/// <summary>
		/// Gets the selected item.
		/// </summary>
		/// <value>The selected item.</value>
		public IShortcut SelectedItem
		{
			get
			{
				// This returns null outside the range of items and also for the transfer-all and
				// back button slots. Callers must handle null.
				return this.items != null && this.current >= 0 && this.current < this.items.Count ? this.items[this.current] : null;
			}
		}

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public List<IInventoryShortcut> Items
		{
			get
			{
				return this.items;
			}
		}


		/// <summary>
		/// Checks whether something changed that has to update the item box.
		/// </summary>
		public void CheckDataChanged()
		{
			if (this.inventory != null)
			{
				this.inventoryAccess.CheckDataChanged(this.inventory);
			}
		}


		/// <summary>
		/// Shows the preview field.
		/// </summary>
		public void ShowPreview()
		{
			if (this.IsValidItemSelected)
			{
                ORK.GUI.Tooltip.Preview = new PreviewSelection(this.Combatant, 
					null,
					this.items[this.current],
					this.enableTooltip,
					box);
			}
			else
			{
                ORK.GUI.Tooltip.Preview = null;
			}
		}

		/// <summary>
		/// Gets the item types.
		/// </summary>
		/// <returns>The item types.</returns>
		public List<int> GetItemTypes(int currentParentType)
		{
			List<int> choice = new List<int>();
			if (this.inventory != null)
			{
				// subTypes becomes true only on the path that starts from the parent's
				// availableTypeID list. The later filters use it to tell the two sources apart.
				bool subTypes = false;
				if (this.parent.allTypes)
				{
					if (this.parent.showEmptyTypes)
					{
						// list all item types and sub item types
						for (int i = 0; i < ORK.ItemTypes.Count; i++)
						{
							choice.Add(i);
						}
					}
					else
					{
						// The current parent type is passed only for GUIBox display or merged sub
						// types. Otherwise -2 is passed. Unsellable content is excluded only when
						// a shop is involved and addUnsellable is off.
						this.inventoryAccess.GetItemTypes(this.inventory, this.parent.typeDisplay == MenuTypeDisplay.GUIBox || this.parent.mergeSubTypes ? currentParentType : -2, ref choice, this.parent.IsShop && !this.addUnsellable);
					}
				}
				else
				{
					if (this.parent.showEmptyTypes)
					{
						// add all available item types
						choice.AddRange(this.parent.availableTypeID);
					}
					else
					{
						// add only item types with at least one item/equipment and setting parent item type
						for (int i = 0; i < this.parent.availableTypeID.Length; i++)
						{
							if (this.inventoryAccess.HasItemType(this.inventory, 
								this.parent.typeDisplay == MenuTypeDisplay.GUIBox || this.parent.mergeSubTypes,
								this.parent.availableTypeID[i], 
								this.parent.IsShop && !this.addUnsellable))
							{
								choice.Add(this.parent.availableTypeID[i]);
							}
						}
					}
					subTypes = true;
					// A parent type that no longer has any content is reset to -1, so top-level
					// types are listed again. The configured start parent type is kept even when
					// it is empty.
					if (currentParentType >= 0)
					{
						// check if current parent type is still in the list
						bool isInList = false;
						for (int i = 0; i < choice.Count; i++)
						{
							if (currentParentType == choice[i])
							{
								isInList = true;
							}
						}
						if (!isInList &&
							(!this.parent.setStartParentType ||
							currentParentType != this.parent.startParentTypeID))
						{
							// parent type no longer exists
							currentParentType = -1;
						}
					}
				}
				// With a parent type of -1 in GUIBox display, only top-level types remain.
				// Otherwise, the second branch narrows the list to the current parent type and its
				// sub types.
				if (currentParentType == -1)
				{
					if (this.parent.typeDisplay == MenuTypeDisplay.GUIBox)
					{
						// remove sub types
						for (int i = 0; i < choice.Count; i++)
						{
							if (choice[i] >= 1)
							{
								ItemType type = ORK.ItemTypes.Get(choice[i]);
								if (subTypes)
								{
									for (int j = 0; j < this.parent.availableTypeID.Length; j++)
									{
										if (this.parent.availableTypeID[j] >= 0 &&
											type.IsSubTypeOf(this.parent.availableTypeID[j]))
										{
											// RemoveAt(i--) steps the index back, so the element
											// that moves into slot i is checked on the next pass.
											choice.RemoveAt(i--);
											break;
										}
									}
								}
								else if (type.ParentType != currentParentType &&
									(choice[i] != currentParentType ||
										!this.inventoryAccess.HasItemType(
											this.inventory, 
											false, 
											currentParentType, 
											this.parent.IsShop && !this.addUnsellable)))
								{
									choice.RemoveAt(i--);
								}
							}
						}
					}
				}
				else if (this.parent.mergeSubTypes ? !subTypes : this.parent.typeDisplay == MenuTypeDisplay.GUIBox)
				{
					// remove main types
					for (int i = 0; i < choice.Count; i++)
					{
						ItemType type = ORK.ItemTypes.Get(choice[i]);
						// A type stays in the list if it is the current parent type and has
						// content, or if its parent is the current parent type.
						if (type.ID != currentParentType ||
							!this.inventoryAccess.HasItemType(
								this.inventory, 
								false, 
								currentParentType, 
								this.parent.IsShop && !this.addUnsellable))
						{
							if (type.ParentType != currentParentType)
							{
								choice.RemoveAt(i--);
							}
						}
					}
				}
			}
			return choice;
		}

		/// <summary>
		/// Determines whether this instance has new item types the specified itemTypes.
		/// </summary>
		/// <returns><c>true</c> if this instance has new item types the specified itemTypes; otherwise, <c>false</c>.</returns>
		/// <param name="itemTypes">Item types.</param>
		public bool HasNewItemTypes(List<int> itemTypes)
		{
			return this.inventory != null && 
				this.inventoryAccess.HasNewItemTypes(
					this.inventory, 
					true, 
					itemTypes, 
					this.parent.IsShop && !this.addUnsellable);
		}
		/// <summary>
		/// Determines whether the inventory has the item type.
		/// </summary>
		/// <returns><c>true</c> if has the specified item type; otherwise, <c>false</c>.</returns>
		/// <param name="itemTypeID">Item type ID.</param>
		/// <param name="checkNewContent">Check only new content.</param>
		public bool HasItemType(int itemTypeID, bool checkNewContent)
		{
			return this.inventory != null &&
				this.inventoryAccess.HasItemType(this.inventory, 
					this.parent.typeDisplay == MenuTypeDisplay.GUIBox || this.parent.mergeSubTypes,
					itemTypeID, 
					this.parent.IsShop && !this.addUnsellable,
					checkNewContent);
		}



		/// <summary>
		/// Creates the item choices.
		/// </summary>
		private void CreateItemChoices()
		{
			this.items.Clear();

			this.itemChoice = null;
			
			if (this.inventory != null)
			{
				// Tabs are rebuilt before CurrentTypeAction is read, so the list below matches the
				// tab that is actually selected.
				if (this.parent.typeDisplay == MenuTypeDisplay.Tabs)
				{
					this.parent.CreateTypeChoices();
				}
				if ((this.parent.typeDisplay == MenuTypeDisplay.GUIBox ||
					this.parent.typeDisplay == MenuTypeDisplay.Tabs) &&
					this.parent.IsValidTypeSelected)
				{
					// A type action of -2 is the "all types" choice and passes -1 to GetAll. A
					// type action of -1 adds nothing here.
					if (this.parent.CurrentTypeAction >= 0)
					{
						// one item type selected
						this.inventoryAccess.GetAll(this.inventory, this.parent.CurrentTypeAction, this.parent.mergeSubTypes, ref this.items);
					}
					else if (this.parent.CurrentTypeAction == -2)
					{
						// show all item types
						this.inventoryAccess.GetAll(this.inventory, -1, this.parent.mergeSubTypes, ref this.items);
					}
				}
				else if (this.parent.typeDisplay == MenuTypeDisplay.Merged ||
					(this.parent.typeDisplay == MenuTypeDisplay.None &&
					this.parent.FallbackItemTypeID == -2))
				{
					if (this.parent.allTypes)
					{
						// list all item types with any available item/equip
						this.inventoryAccess.GetAll(this.inventory, -1, this.parent.mergeSubTypes, ref this.items);
					}
					else if (this.parent.ItemTypes != null)
					{
						// list all available item types
						for (int t = 0; t < this.parent.ItemTypes.Count; t++)
						{
							this.inventoryAccess.GetAll(this.inventory, this.parent.ItemTypes[t], this.parent.mergeSubTypes, ref this.items);
						}
					}
				}
				else if (this.parent.FallbackItemTypeID != -1)
				{
					// fallback item type is set
					this.inventoryAccess.GetAll(this.inventory, this.parent.FallbackItemTypeID, this.parent.mergeSubTypes, ref this.items);
				}

				// This runs only for the inventory side of a shop exchange. Each entry is wrapped
				// so sell prices and sellability come from the shop. Unsellable entries are
				// dropped unless addUnsellable is set.
				if (this.parent.IsShop && !this.isShop)
				{
					// shop buy/sell
					ShopScreen screen = this.parent.GetShop();

					if (screen != null)
					{
						// A new list is built instead of changing the old one in place. The old
						// list is still being read by the loop.
						List<IInventoryShortcut> list = this.items;
						this.items = new List<IInventoryShortcut>();
						for (int i = 0; i < list.Count; i++)
						{
							if (this.addUnsellable || list[i].Sellable)
							{
								ShopWrapperShortcut sb = new ShopWrapperShortcut(list[i]);
								sb.SetShop(screen);
								this.items.Add(sb);
							}
						}
					}
				}

				List<ChoiceContent> choice = new List<ChoiceContent>();

				if (this.items.Count > 0)
				{
					// Sorting happens before the choices are built, so items and itemChoice share
					// the same order and index.
					this.parent.Screen.GetCurrentSorting(this.contentSorter).Sort(this.Combatant, ref this.items);

					// levelPoints is true when any level points HUD element shows Information.
					// Equipment then gets drag data, so that HUD can be shown.
					bool levelPoints = false;
					if (this.parent.levelPointsElement != null)
					{
						for (int i = 0; i < this.parent.levelPointsElement.Length; i++)
						{
							if (HUDShortcutValueType.Information == this.parent.levelPointsElement[i].type)
							{
								levelPoints = true;
								break;
							}
						}
					}

					// This is the other item box, which receives any transfer. CanCollect and
					// HasEnoughMoney are asked of its inventory, not this one.
					InventoryExchangeItemBox box = 
						this.parent.itemBox == this ? 
						this.parent.itemBox2 : 
						this.parent.itemBox;
					for (int i = 0; i < this.items.Count; i++)
					{
						if (this.items[i] != null)
						{
							// Hidden items are removed from items as well, so the items list never
							// gets ahead of the choice list. The i-- makes the next element get
							// checked.
							if (this.items[i] is ItemShortcut &&
								((ItemShortcut)this.items[i]).Setting.hidden)
							{
								this.items.RemoveAt(i--);
								continue;
							}
							// IMarkNewContent and IPortraitContent are cast directly, so every
							// listed shortcut type must implement them.
							ContentLayout layout = 
								this.useNewContentLayout && this.items[i].IsNewContent ? 
								this.newContentLayout : 
								this.contentLayout;
								
							ChoiceContent content = layout.GetChoiceContent(this.items[i], this.Combatant);
							TargetSettings settings = TargetSettings.Get(this.items[i]);
							// This checks the parent's shop flag, so both boxes take this path in
							// a shop exchange. isShop then tells the buying side from the selling
							// side.
							if (this.parent.IsShop)
							{
								// shop buy/sell
								ShopWrapperShortcut shop = this.items[i] as ShopWrapperShortcut;
                                if (this.isShop)
                                {
                                    // shop to inventory
									if (shop != null)
									{
										int price = shop.BuyPrice(this.Combatant);
										// A negative buy price is shown and checked as 0.
										if (price < 0)
										{
											price = 0;
										}
										// When buying the whole stack, the unit price is
										// multiplied by the quantity, e.g. 25 × 4 = 100. A
										// quantity of -1 is never multiplied.
										if (this.parent.IsBuyAll &&
											shop.Quantity != -1)
										{
											price *= shop.Quantity;
										}
										content.Info = layout.GetInfoContent(shop, ORK.Currencies.Get(this.parent.CurrencyID).FormatQuantity(price), this.Combatant);
										// An entry can be bought only if the receiving inventory
										// has the money and the shop allows it. Abilities,
										// combatants and quests must also be collectable by the
										// receiver.
										content.Active = box.Inventory.HasEnoughMoney(this.parent.CurrencyID, price) &&
											shop.CanBuy(this.Combatant) &&
											(!shop.IsAbility && !shop.IsCombatant && !shop.IsQuest ||
											box.Inventory.CanCollect(this.items[i],1));
									}
                                }
								else
								{
									// inventory to shop
									int price = shop.SellPrice(this.Combatant);
									// Selling the whole stack multiplies the price in the same
									// way, e.g. 10 × 3 = 30. There is no clamp to 0 on this side.
									if (this.parent.IsSellAll &&
										shop.Quantity != -1)
									{
										price *= shop.Quantity;
									}
									content.Info = layout.GetInfoContent(shop, ORK.Currencies.Get(this.parent.CurrencyID).FormatQuantity(price), this.Combatant);
									// Unsellable entries stay visible but inactive. They are also
									// inactive when the shop can't take one of them.
									if ((this.addUnsellable &&
										!shop.Sellable) ||
										!box.Inventory.CanCollect(this.items[i],1))
									{
										content.Active = false;
									}
								}
							}
							else
							{
								// For a plain exchange, an entry is active only if the other box
								// can collect one of it.
								content.Active = box.Inventory.CanCollect(this.items[i],1);
							}

							if (this.showItemPortraits)
							{
								content.portrait = this.items[i].GetPortrait(this.itemPortraitTypeID);
							}

							content.isDragable = this.enableDrag;
							// A click count of 0 turns off click-dragging.
							content.clickCount = (this.enableClick ? this.clickCount : 0);
							content.isTooltip = this.enableTooltip;
							content.dragInactive = this.dragInactive;
							// Drag data is also created for equipment whose level points or
							// durability the HUD should show, even when dragging, clicking and
							// tooltips are off.
							if ((content.isDragable || 
								content.clickCount > 0 ||
								content.isTooltip) ||
								(this.parent.displayLevelPoints &&
								this.items[i] is EquipShortcut &&
								(levelPoints ||
								((EquipShortcut)this.items[i]).CanLevelUp() ||
								((EquipShortcut)this.items[i]).Durability != -1f)))
							{
								// drag element
								content.Data = this.items[i].GetDrag(this.Combatant);
								if (content.Data != null &&
									this.parent.displayLevelPoints &&
									this.items[i] is EquipShortcut &&
									(levelPoints ||
									((EquipShortcut)this.items[i]).CanLevelUp() ||
									((EquipShortcut)this.items[i]).Durability != -1f))
								{
									// Only when drag data exists does it get the level points HUD
									// placement and elements.
									content.Data.placement = this.parent.hudPlacement;
									content.Data.Elements = this.parent.levelPointsElement;
								}
							}
							choice.Add(content);
						}
					}
				}
				if (this.showTransferAll)
				{
					ChoiceContent content = this.contentLayout.GetChoiceContent(this.transferAllButton);
					// This is evaluated before the null placeholder is added, so the button is
					// active only when real entries are listed.
					content.Active = this.items.Count > 0;
					if (this.transferAllFirst)
					{
						choice.Insert(0, content);
						// A null is inserted into items at the same index, so items stays aligned
						// with choice. ChoiceSelected relies on this to recognise the button.
						this.items.Insert(0, null);
					}
					else
					{
						choice.Add(content);
						this.items.Add(null);
					}
				}
				// The back button also adds its own entry to both lists, so the two lists keep the
				// same length.
				this.backButton.AddButton(this.contentLayout, choice, this.items);

				this.itemChoice = choice.ToArray();
			}
		}

		/// <summary>
		/// Displays the items in the GUI box.
		/// </summary>
		/// <param name="openFocused">If set to <c>true</c> open the box focused.</param>
		public void ShowItems(bool openFocused)
		{
			this.CreateItemChoices();
			
			// A box that is missing, closing or closed is replaced by a new one. A box that is
			// still open is reused and only its content is updated.
			if (this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
                this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.parent.Screen.pauseGame;
				this.box.openFocused = openFocused;
				this.box.InitIn();
			}
			if (this.itemChoice == null)
			{
				this.current = 0;
			}
			else
			{
				// The stored selection is clamped to the new choice count, e.g. index 7 with 5
				// choices becomes 4.
				ValueHelper.Limit(ref this.current, 0, this.itemChoice.Length - 1);
			}
			
			// The percentage is the share of total space that is used, times 100, e.g. 30 of 120
			// gives 25, shown as "25.0" with the default format.
			float percent = ValueHelper.GetPercent(this.inventory.Space, 0, this.inventory.TotalSpace) * 100f;
			string itemTypeName = this.GetItemTypeName();
			IContentSimple c = this.inventory != null ? this.inventory.GetContent() : null;
			// "%itn" and "%sn" are replaced before "%n", and "%os"/"%ts" before any shorter code
			// could match inside them.
			string title = !this.useTitle ? "" : this.title[ORK.Game.Language]
					.Replace("%itn", itemTypeName)
					.Replace("%n", c != null ? c.GetName() : "")
					.Replace("%sn", c != null ? c.GetShortName() : "")
					.Replace("%d", c != null ? c.GetDescription() : "")
					.Replace("%i", c != null ? c.GetIconTextCode() : "")
					.Replace("%os", this.inventory.Space.ToString(this.spaceFormat))
					.Replace("%ts", this.inventory.TotalSpace.ToString(this.spaceFormat))
					.Replace("%ps", percent.ToString(this.percentFormat));

			string message = (this.useEmptyMessage && !this.items.Exists(x => x != null) ? this.emptyMessage : this.message)[ORK.Game.Language]
				.Replace("%itn", itemTypeName)
				.Replace("%n", c != null ? c.GetName() : "")
				.Replace("%sn", c != null ? c.GetShortName() : "")
				.Replace("%d", c != null ? c.GetDescription() : "")
				.Replace("%i", c != null ? c.GetIconTextCode() : "")
				.Replace("%os", this.inventory.Space.ToString(this.spaceFormat))
				.Replace("%ts", this.inventory.TotalSpace.ToString(this.spaceFormat))
				.Replace("%ps", percent.ToString(this.percentFormat));

			// Content is created once for a new box. Later calls update it in place, so the box
			// stays open while the list changes.
			if (this.box.Content == null)
			{
				this.box.Content = new DialogueContent(message, title, this.itemChoice, this.parent, this.current);
				((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.box.Content).Update(message, title, this.itemChoice, this.current);
				((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();
			}
			
			// Tabs are set only on the box the parent's tab settings assign to it.
			if (this.parent.typeDisplay == MenuTypeDisplay.Tabs &&
				((this.parent.tabsBox1 && this.parent.itemBox == this) ||
				(this.parent.tabsBox2 && this.parent.itemBox2 == this)))
			{
				// tab display
				this.box.Content.SetTabs(this.parent.TypeChoice, this.parent.SelectedIndex);
			}
			// Entries count as viewed only while this box has focus.
			if (this.box.Focused)
			{
				this.UnmarkView();

				this.parent.SelectionChanged(this.current, this.box);
			}
		}

		/// <summary>
		/// Gets the name of the item type.
		/// </summary>
		/// <returns>The item type name.</returns>
		private string GetItemTypeName()
		{
			if ((this.parent.typeDisplay == MenuTypeDisplay.GUIBox ||
				this.parent.typeDisplay == MenuTypeDisplay.Tabs) &&
				(this.parent.TypeChoice != null &&
				this.parent.IsValidTypeSelected) &&
				this.parent.CurrentTypeAction != -1)
			{
				// The type label comes from the type choice button, so it matches what the player
				// sees.
				return this.parent.TypeChoice[this.parent.SelectedIndex].Content.text;
			}
			else if (this.parent.typeDisplay == MenuTypeDisplay.None)
			{
				if (this.parent.FallbackItemTypeID == -2 &&
					this.parent.addAllTypeChoice)
				{
					// With no type display, a fallback of -2 shows the name of the "all types"
					// button.
					return this.parent.allTypeButton.button[ORK.Game.Language].GetName();
				}
				else if (this.parent.FallbackItemTypeID >= 0)
				{
					return ORK.ItemTypes.GetName(this.parent.FallbackItemTypeID);
				}
			}
			return "";
		}

		/// <summary>
		/// Shows the selected items description in the dialogue box.
		/// </summary>
		public void ShowDescription()
		{
			if (this.IsValidItemSelected)
			{
				this.parent.Screen.ShowDescription(
					this.itemChoice[this.current].description,
					this.itemChoice[this.current].Content.text, this.items[this.current]);
			}
			else
			{
				this.parent.Screen.ShowDescription("", "", null);
			}
		}

		/// <summary>
		/// Called when an element from the item box is selected.
		/// </summary>
		/// <returns><c>true</c>, if items/equipment was selected,
		/// <c>false</c> if an item type was selected.</returns>
		/// <param name="index">Index.</param>
		public bool ChoiceSelected(int index)
		{
			if (this.itemChoice != null &&
				index >= 0 && index < this.itemChoice.Length)
			{
				this.current = index;
				// A null slot is either the transfer-all or the back button. Anything else returns
				// true for an item.
				if (this.items[this.current] == null)
				{
					// The transfer-all index depends on where the back button sits. For example,
					// transfer-all first and back first gives index 1. Transfer-all last and back
					// last gives Count - 2.
					if (this.showTransferAll &&
						(this.transferAllFirst ?
							(this.backButton.First ? this.current == 1 : this.current == 0) :
							(this.backButton.Last ? this.current == this.items.Count - 2 : this.current == this.items.Count - 1)))
					{
						// A copy is passed, so the transfer can rebuild this box's items without
						// changing the list being iterated.
						this.parent.TransferAll(this, new List<IInventoryShortcut>(this.items));
					}
					else
					{
						this.parent.Cancel(this.box);
					}
				}
				else
				{
					// item/equip
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Called when selection was changed.
		/// </summary>
		/// <param name="index">Index.</param>
		public void SelectionChanged(int index)
		{
			this.current = index;
			
			this.ShowDescription();
			
			// Selection marks are cleared only while the box has focus, so the selection in an
			// unfocused box does not count as seen.
			if (this.box.Focused)
			{
				this.UnmarkSelection();
			}

			this.ShowPreview();
		}


		/// <summary>
		/// Unmarks the view for all items.
		/// </summary>
		public void UnmarkView()
		{
			// Without a combatant nothing is unmarked, because new content marks are tracked per
			// combatant.
			if (this.Combatant != null)
			{
				for (int i = 0; i < this.items.Count; i++)
				{
					// Null slots for the transfer-all and back buttons are skipped.
					if (this.items[i] != null)
					{
						this.items[i].UnmarkView(this.Combatant, -1);
					}
				}
			}
		}

		/// <summary>
		/// Unmarks the selection for the selected item.
		/// </summary>
		public void UnmarkSelection()
		{
			if (this.Combatant != null &&
				this.items != null && this.current >= 0 && this.current < this.items.Count &&
				this.items[this.current] != null)
			{
				this.items[this.current].UnmarkSelection(this.Combatant, -1);
			}
		}

	}
}
