using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Shop
{
	/// <summary>
	/// A shop setting defines what can be bought in a shop (e.g. Items).
	/// </summary>
	[ORKEditorInfo(texturePath="Shops/Setting")]
	public class ShopSetting : BaseLanguageData
	{
		/// <summary>
		/// Use a menu screen with an 'Inventory Exchange' menu part instead of a shop layout.
		/// Set up the menu screen in 'Menus > Menu Screens'.
		/// Please note that using a menu screen will not use shop background images.
		/// </summary>
		[ORKEditorHelp("Use Menu Screen", "Use a menu screen with an 'Inventory Exchange' menu part instead of a shop layout." +
			"\nSet up the menu screen in 'Menus > Menu Screens'." +
			"\nPlease note that using a menu screen will not use shop background images.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of this shop.", "")]
		public bool useInventoryExchangeMenu = false;
		/// <summary>
		/// Select a menu screen with an 'Inventory Exchange' menu part.
		/// If your shop pauses the game, make sure that the selected menu 
		/// screen also pauses the game.
		/// </summary>
		[ORKEditorHelp("Menu Screen", "Select a menu screen with an 'Inventory Exchange' menu part." +
			"\nIf your shop pauses the game, make sure that the selected menu screen also pauses the game.", "")]
		[ORKEditorLayout("useInventoryExchangeMenu", true)]
		public int menuScreenID = 0;
		/// <summary>
		/// Select the shop layout used by this shop.
		/// </summary>
		[ORKEditorHelp("Shop Layout", "Select the shop layout used by this shop.", "")]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public int layoutID = 0;
		/// <summary>
		/// Items will be added to the shop according to their inventory
		/// add type (e.g. auto stack).
		/// If disabled, items will be added as is, i.e. with their quantity
		/// without grouping them together.
		/// This is only used by items with a quantity, e.g. shop items 
		/// that don't limit quantity will be added as is.
		/// </summary>
		[ORKEditorHelp("Use Add Type", "Items will be added to the shop according to their " +
			"inventory add type (e.g. auto stack)." +
			"\nIf disabled, items will be added as is, i.e. with their quantity " +
			"without grouping them together." +
			"\nThis is only used by items with a quantity, e.g. shop items " +
			"that don't limit quantity will be added as is.", "")]
		public bool useInventoryAddType = false;
		/// <summary>
		/// The player control is blocked while this shop is displayed.
		/// </summary>
		[ORKEditorHelp("Block Control", "The player control is blocked while this shop is displayed.", "")]
		[ORKEditorInfo(separator=true)]
		public bool blockControl = true;
		/// <summary>
		/// The move AI is blocked while this shop is opened.
		/// </summary>
		[ORKEditorHelp("Block Move AI", "The move AI is blocked while this shop is opened.", "")]
		public bool blockMoveAI = false;
		/// <summary>
		/// The move AI of the shop's game object is blocked.
		/// </summary>
		[ORKEditorHelp("Block Owner Move AI", "The move AI of the shop's game object is blocked.", "")]
		[ORKEditorLayout("blockMoveAI", false, endCheckGroup=true, setDefault=true, defaultValue=false)]
		public bool blockOwnerMoveAI = false;
		/// <summary>
		/// The control maps are blocked while this shop is opened.
		/// </summary>
		[ORKEditorHelp("Block Control Maps", "The control maps are blocked while this shop is opened.", "")]
		public bool blockControlMaps = false;
		/// <summary>
		/// Pause notifications while the shop is open.
		/// </summary>
		[ORKEditorHelp("Pause Notifications", "Pause notifications while the shop is open.", "")]
		public bool pauseNotifications = false;
		/// <summary>
		/// The game will be paused while this shop is opened.
		/// </summary>
		[ORKEditorHelp("Pause Game", "The game will be paused while this shop is opened.", "")]
		[ORKEditorInfo(separator=true, labelText="Pause Settings")]
		public bool pauseGame = false;
		/// <summary>
		/// The game time (play time) will pause when the game is paused.
		/// </summary>
		[ORKEditorHelp("Pause Time", "The game time (play time) will pause when the game is paused.", "")]
		[ORKEditorLayout("pauseGame", true)]
		public bool pauseTime = false;
		/// <summary>
		/// The game freezes in pause, i.e. animations, movements, etc. will stop.
		/// </summary>
		[ORKEditorHelp("Freeze Pause", "The game freezes in pause, i.e. animations, movements, etc. will stop.", "")]
		public bool freezePause = false;
		/// <summary>
		/// Change the time scale while displaying the shop.
		/// This can be used to slow down or speed up the game.
		/// </summary>
		[ORKEditorHelp("Change Time Scale", "Change the time scale while displaying the shop." +
			"\nThis can be used to slow down or speed up the game.", "")]
		[ORKEditorLayout(elseCheckGroup=true)]
		public bool setTimeScale = false;
		/// <summary>
		/// Set the ORK Framework time scale - it's used only for ORK Framework related things,
		/// like battles, events, etc.
		/// If disabled, the Unity time scale will be set, affecting everything in the game.
		/// </summary>
		[ORKEditorHelp("Set ORK Scale", "Set the ORK Framework time scale - it's used only for ORK Framework related things, like battles, events, etc." +
			"\nIf disabled, the Unity time scale will be set, affecting everything in the game.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("setTimeScale", true)]
		public bool setORKScale = false;
		/// <summary>
		/// Define the time scale that will be used while displaying the shop.
		/// A time scale of 1 is normal speed, 0.5 is half speed, 2 is double speed.
		/// A time scale of 0 will freeze time (same as using freeze pause).
		/// </summary>
		[ORKEditorHelp("Time Scale", "Define the time scale that will be used while displaying the shop." +
			"\nA time scale of 1 is normal speed, 0.5 is half speed, 2 is double speed." +
			"\nA time scale of 0 will freeze time (same as using freeze pause).", "")]
		[ORKEditorLayout(endCheckGroup=true, endGroups=2)]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLimit(0, false)]
		public float timeScale = 1;
		/// <summary>
		/// The content of this shop will be saved when leaving the shop (using the shop's ID defined in the scene).
		/// If disabled, the shop will reset every time it's opened.
		/// </summary>
		[ORKEditorHelp("Save Shop", "The content of this shop will be saved when leaving the shop (using the shop ID defined in the scene)." +
			"\nIf disabled, the shop will reset every time it's opened.", "")]
		[ORKEditorInfo(separator=true)]
		public bool saveShop = false;
		/// <summary>
		/// Items, weapons and armors sold to this shop will be saved and can be bought back.
		/// If disabled, the items will be gone when sold to the shop and specific information 
		/// (e.g. a weapon's level points) will be lost.
		/// If the 'Save Shops' option in the save game settings isn't used, nothing will be saved.
		/// </summary>
		[ORKEditorHelp("Save Sold Items", "Items, weapons and armors sold to this shop will be saved and can be bought back." +
			"\nIf disabled, the items will be gone when sold to the shop and specific information " +
			"(e.g. a weapon's level points) will be lost." +
			"\nIf the 'Save Shops' option in the save game settings isn't used, nothing will be saved.", "")]
		[ORKEditorLayout("saveShop", true, endCheckGroup=true, setDefault=true, defaultValue=false)]
		public bool saveSold = false;
		/// <summary>
		/// Limit the space available in the shop (like to inventory space).
		/// E.g. items exceeding the space limit can no longer be sold to the shop.
		/// </summary>
		[ORKEditorHelp("Use Space Limit", "Limit the space available in the shop (like to inventory space)." +
			"\nE.g. items exceeding the space limit can no longer be sold to the shop.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useSpaceLimit = false;
		/// <summary>
		/// The space limit will be recalculated each time the shop is opened.
		/// In this case, changes to the space limit via the event system will
		/// be used in addition to the defined/calculated space limit.
		/// Please note that the space limit will be recalculated each time
		/// if the shop isn't saved.
		/// </summary>
		[ORKEditorHelp("Recalculate", "The space limit will be recalculated each time the shop is opened." +
			"\nIn this case, changes to the space limit via the event system will be used" +
			" in addition to the defined/calculated space limit." +
			"\nPlease note that the space limit will be recalculated each time if the shop isn't saved.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("useSpaceLimit", true)]
		public bool recalculateLimit = false;
		/// <summary>
		/// The space limit available in the shop; item, weapons and armors,
		/// that exceed the limit can no longer be sold to the shop.
		/// </summary>
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true)]
		public FloatValue spaceLimit;
		/// <summary>
		/// Bg images will only be displayed if true.
		/// </summary>
		[ORKEditorHelp("Own Background", "Override the default or layout's background image settings.", "")]
		[ORKEditorInfo(separator=true, labelText="Background Image")]
		public bool ownBG = false;
		/// <summary>
		/// Background images for this shop.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("ownBG", true, endCheckGroup=true, autoInit=true)]
		[ORKEditorArray(false, "Add Background", "Adds a background image.", "", "Remove", "Removes this background image.", "", foldout=true,
			foldoutText=new string[] { "Background Image", "Define the background image that will be displayed.", "" })]
		public BackgroundImage[] background;
		/// <summary>
		/// The player can sell all item types to this shop.
		/// If disabled, the player can sell only defined item types to this shop.
		/// </summary>
		[ORKEditorHelp("Sell All Item Types", "The player can sell all item types to this shop." +
			"\nIf disabled, the player can sell only defined item types to this shop.", "")]
		[ORKEditorInfo("Sell to Shop", "Define what the player can sell to this shop.", "", labelText="Item Types")]
		public bool sellAllItemTypes = true;
		/// <summary>
		/// Select the item type that can be sold by the player.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type that can be sold by the player.", "")]
		[ORKEditorArray(false, "Add Item Type", "Adds an item type that can be sold by the player.", "", "Remove", "Removes this item type.", "", noRemoveCount=1, isHorizontal=true)]
		[ORKEditorLayout("sellAllItemTypes", false, endCheckGroup=true, autoInit=true, autoSize=1)]
		public int[] sellItemTypeID;
		/// <summary>
		/// Select the currency this shop deals in.
		/// </summary>
		[ORKEditorHelp("Currency", "Select the currency this shop deals in.", "")]
		public int currencyID = 0;
		/// <summary>
		/// Set the exchange rate for the currency.
		/// If disabled, the current exchange rate of the currency will be used.
		/// </summary>
		[ORKEditorHelp("Set Exchange Rate", "Set the exchange rate for the currency." +
			"\nIf disabled, the current exchange rate of the currency will be used.", "")]
		[ORKEditorInfo(separator=true)]
		public bool setExchangeRate = false;
		/// <summary>
		/// Define the exchange rate used for the currency.
		/// </summary>
		[ORKEditorHelp("Exchange Rate", "Define the exchange rate used for the currency.", "")]
		[ORKEditorLimit(0.0001F, false)]
		[ORKEditorLayout("setExchangeRate", true, endCheckGroup=true)]
		public float exchangeRate = 1;
		/// <summary>
		/// Buy prices are used as whole numbers (integers), using exchange rates and
		/// modifiers can result in decimal values (which would be cut off).
		/// Define how the buy prices should be rounded:
		/// - None: No rounding.
		/// - Ceil: The price will be rounded up (e.g. 14.2 will become 15).
		/// - Floor: The price will be rounded down (e.g. 14.8 will become 14).
		/// - Round: The price will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).
		/// </summary>
		[ORKEditorHelp("Buy Price Rounding", "Buy prices are used as whole numbers (integers), using exchange rates and modifiers" +
			" can result in decimal values (which would be cut off)." +
			"\nDefine how the buy prices should be rounded:" +
			"\n- None: No rounding." +
			"\n- Ceil: The price will be rounded up (e.g. 14.2 will become 15)." +
			"\n- Floor: The price will be rounded down (e.g. 14.8 will become 14)." +
			"\n- Round: The price will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(separator=true, isEnumToolbar=true, toolbarWidth=75)]
		public Rounding buyPriceRounding = Rounding.None;
		/// <summary>
		/// Sell prices are used as whole numbers (integers), using exchange rates and
		/// modifiers can result in decimal values (which would be cut off).
		/// Define how the sell prices should be rounded:
		/// - None: No rounding.
		/// - Ceil: The price will be rounded up (e.g. 14.2 will become 15).
		/// - Floor: The price will be rounded down (e.g. 14.8 will become 14).
		/// - Round: The price will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).
		/// </summary>
		[ORKEditorHelp("Sell Price Rounding", "Sell prices are used as whole numbers (integers), using exchange rates and modifiers" +
			" can result in decimal values (which would be cut off)." +
			"\nDefine how the sell prices should be rounded:" +
			"\n- None: No rounding." +
			"\n- Ceil: The price will be rounded up (e.g. 14.2 will become 15)." +
			"\n- Floor: The price will be rounded down (e.g. 14.8 will become 14)." +
			"\n- Round: The price will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public Rounding sellPriceRounding = Rounding.None;
		/// <summary>
		/// Use a modifier for all buy prices of the shop.
		/// This will override the buy price modifier of the shop's defined
		/// faction/sympathy (if used).
		/// </summary>
		[ORKEditorHelp("Use Buy Price Modifier", "Use a modifier for all buy prices of the shop." +
			"\nThis will override the buy price modifier of the shop's faction/sympathy (if used).", "")]
		[ORKEditorInfo(separator=true, labelText="Buy Price Modifier")]
		public bool useBuyPriceModifier = false;
		/// <summary>
		/// The buy price modifier.
		/// </summary>
		[ORKEditorLayout("useBuyPriceModifier", true, endCheckGroup=true, autoInit=true)]
		public FloatValue buyPriceModifier;
		/// <summary>
		/// Use a modifier for all sell prices of the shop.
		/// This will override the sell price modifier of the shop's defined
		/// faction/sympathy (if used).
		/// </summary>
		[ORKEditorHelp("Use Sell Price Modifier", "Use a modifier for all sell prices of the shop." +
			"\nThis will override the sell price modifier of the shop's faction/sympathy (if used).", "")]
		[ORKEditorInfo(separator=true, labelText="Sell Price Modifier")]
		public bool useSellPriceModifier = false;
		/// <summary>
		/// The sell price modifier.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("useSellPriceModifier", true, endCheckGroup=true, autoInit=true)]
		public FloatValue sellPriceModifier;
		/// <summary>
		/// This shop plays a different music clip while opened.
		/// </summary>
		[ORKEditorHelp("Own Music", "This shop plays a different music clip while opened.", "")]
		[ORKEditorInfo("Music Settings", "A shop can play a different music clip while opened." +
			"\nThe currently playing clip will resume playing after the store has been closed.", "")]
		public bool ownMusic = false;
		/// <summary>
		/// Adjust music clips and resume them after the shop has been closed.
		/// </summary>
		[ORKEditorLayout(autoInit=true)]
		public PlayMusic playMusic;
		/// <summary>
		/// Define the ID usted to store the currently playing music.
		/// </summary>
		[ORKEditorHelp("Stored ID", "Define the ID usted to store the currently playing music.", "")]
		[ORKEditorInfo(separator=true, labelText="Play Music")]
		[ORKEditorLayout("ownMusic", true)]
		public int musicStoreID = 1;
		/// <summary>
		/// Resumes playing the stored music, i.e. the previously played clip.
		/// If the stored music doesn't exist, the speed will be set to 1 and the clip will stop playing.
		/// </summary>
		[ORKEditorLayout(endCheckGroup=true, autoInit=true,
			constTypes=new Type[] { typeof(int), typeof(int) }, constValues=new object[] { 0, 1 })]
		[ORKEditorInfo(endFoldout=true, separator=true, labelText="Resume Music")]
		public PlayMusicStored playStored;
		/// <summary>
		/// One of the defined loot settings will be selected randomly to fill
		/// the shop's stock.
		/// If disabled, all loot settings are used.
		/// </summary>
		[ORKEditorHelp("Get Random", "One of the defined loot settings will be selected randomly to fill the shop's stock." +
			"\nIf disabled, all loot settings are used.", "")]
		[ORKEditorInfo("Loot", "You can use loot tables to fill the shop's stock." +
			"\nThe player's level will be used to select the loot table." +
			"\nOnly items, weapons and armors will be added to the shop, currency will be ignored.", "")]
		public bool lootRandom = false;
		/// <summary>
		/// Select the loot setting that will be used to fill the shop's stock.
		/// Only loot tables matching the player's level will be used.
		/// Only items, weapons and armors will be added to the shop, currency will be ignored.
		/// </summary>
		[ORKEditorHelp("Loot", "Select the loot setting that will be used to fill the shop's stock." +
			"\nOnly loot tables matching the player's level will be used." +
			"\nOnly items, weapons and armors will be added to the shop, currency will be ignored.", "")]
		[ORKEditorArray(false, "Add Loot", "Adds a loot setting that will be used.", "", "Remove", "Removes this loot setting.", "", isHorizontal=true)]
		public int[] lootID = new int[0];
		/// <summary>
		/// Define the items that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("Items", "Define the items that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Item", "Adds an item to be sold in this shop.", "", "Remove", "Removes this item.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Item", "This item will be sold in the shop.", "" })]
		public ShopItem[] item = new ShopItem[0];
		/// <summary>
		/// Define the weapons that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("Weapons", "Define the weapons that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Weapon", "Adds a weapon to be sold in this shop.", "", "Remove", "Removes this weapon.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Weapon", "This weapon will be sold in the shop.", "" })]
		public ShopWeapon[] weapon = new ShopWeapon[0];
		/// <summary>
		/// Define the armors that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("Armors", "Define the armors that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Armor", "Adds an armor to be sold in this shop.", "", "Remove", "Removes this armor.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Armor", "This armor will be sold in the shop.", "" })]
		public ShopArmor[] armor = new ShopArmor[0];
		/// <summary>
		/// Define the abilities that will be sold by this shop.
		/// An ability can only be sold once per combatant (or group, when using group abilities).
		/// </summary>
		[ORKEditorInfo("Abilities", "Define the abilities that will be sold by this shop." +
			"\nAn ability can only be sold once per combatant (or group, when using group abilities).", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Ability", "Adds an ability to be sold in this shop.", "", "Remove", "Removes this ability.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Ability", "This ability will be sold in the shop.", "" })]
		public ShopAbility[] ability = new ShopAbility[0];
		/// <summary>
		/// Define the combatants that will be sold by this shop.
		/// Bought combatants will join the player's group.
		/// </summary>
		[ORKEditorInfo("Combatants", "Define the combatants that will be sold by this shop." +
			"\nBought combatants will join the player's group.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Combatant", "Adds a combatant to be sold in this shop.", "", "Remove", "Removes this combatant.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Combatant", "This combatant will be sold in the shop.", "" })]
		public ShopCombatant[] combatant = new ShopCombatant[0];
		/// <summary>
		/// Define the AI behaviours that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("AI Behaviours", "Define the AI behaviours that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add AI Behaviour", "Adds an AI behaviour to be sold in this shop.", "", "Remove", "Removes this AI behaviour.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "AI Behaviour", "This AI behaviour will be sold in the shop.", "" })]
		public ShopAIBehaviour[] aiBehaviour = new ShopAIBehaviour[0];
		/// <summary>
		/// Define the AI rulesets that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("AI Rulesets", "Define the AI rulesets that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add AI Ruleset", "Adds an AI ruleset to be sold in this shop.", "", "Remove", "Removes this AI ruleset.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "AI Ruleset", "This AI ruleset will be sold in the shop.", "" })]
		public ShopAIRuleset[] aiRuleset = new ShopAIRuleset[0];
		/// <summary>
		/// Define the crafting recipes that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("Crafting Recipes", "Define the crafting recipes that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Crafting Recipe", "Adds a crafting recipe to be sold in this shop.", "", "Remove", "Removes this crafting recipe.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Crafting Recipe", "This crafting recipe will be sold in the shop.", "" })]
		public ShopCraftingRecipe[] craftingRecipe = new ShopCraftingRecipe[0];
		/// <summary>
		/// Define the quests that will be sold by this shop.
		/// </summary>
		[ORKEditorInfo("Quests", "Define the quests that will be sold by this shop.", "", endFoldout=true)]
		[ORKEditorArray(false, "Add Quest", "Adds a quest to be sold in this shop.", "", "Remove", "Removes this quest.", "", isMove=true, isCopy=true, foldout=true,
			foldoutText=new string[] { "Quest", "This quest will be sold in the shop.", "" })]
		public ShopQuest[] quest = new ShopQuest[0];

		/// <summary>
		/// default constructor
		/// </summary>
		public ShopSetting()
		{
			// Every field is set again here to the same value as its initializer. Keep both
			// constructors in step with the field declarations, or a shop created in code will
			// differ from one created in the editor.
			this.useInventoryExchangeMenu = false;
			this.menuScreenID = 0;
			this.layoutID = 0;
			this.useInventoryAddType = false;
			this.blockControl = true;
			this.blockMoveAI = false;
			this.blockOwnerMoveAI = false;
			this.blockControlMaps = false;
			this.pauseNotifications = false;
			this.pauseGame = false;
			this.pauseTime = false;
			this.freezePause = false;
			this.setTimeScale = false;
			this.setORKScale = false;
			this.timeScale = 1;
			this.saveShop = false;
			this.saveSold = false;
			this.useSpaceLimit = false;
			this.recalculateLimit = false;
			this.ownBG = false;
			this.sellAllItemTypes = true;
			this.currencyID = 0;
			this.setExchangeRate = false;
			this.exchangeRate = 1;
			this.buyPriceRounding = Rounding.None;
			this.sellPriceRounding = Rounding.None;
			this.useBuyPriceModifier = false;
			this.useSellPriceModifier = false;
			this.ownMusic = false;
			this.musicStoreID = 1;
			this.lootRandom = false;
			// The stock arrays start empty, never null. GetItemList loops over each one without a
			// null check.
			this.lootID = new int[0];
			this.item = new ShopItem[0];
			this.weapon = new ShopWeapon[0];
			this.armor = new ShopArmor[0];
			this.ability = new ShopAbility[0];
			this.combatant = new ShopCombatant[0];
			this.aiBehaviour = new ShopAIBehaviour[0];
			this.aiRuleset = new ShopAIRuleset[0];
			this.craftingRecipe = new ShopCraftingRecipe[0];
			this.quest = new ShopQuest[0];
		}

		/// <summary>
		/// The Constructor.
		/// </summary>
		/// <param name="name">Name.</param>
		public ShopSetting(string name) : base(name)
		{
			// Same defaults as the parameterless constructor. base(name) runs first, so the name
			// is kept and only these settings are reset.
			this.useInventoryExchangeMenu = false;
			this.menuScreenID = 0;
			this.layoutID = 0;
			this.useInventoryAddType = false;
			this.blockControl = true;
			this.blockMoveAI = false;
			this.blockOwnerMoveAI = false;
			this.blockControlMaps = false;
			this.pauseNotifications = false;
			this.pauseGame = false;
			this.pauseTime = false;
			this.freezePause = false;
			this.setTimeScale = false;
			this.setORKScale = false;
			this.timeScale = 1;
			this.saveShop = false;
			this.saveSold = false;
			this.useSpaceLimit = false;
			this.recalculateLimit = false;
			this.ownBG = false;
			this.sellAllItemTypes = true;
			this.currencyID = 0;
			this.setExchangeRate = false;
			this.exchangeRate = 1;
			this.buyPriceRounding = Rounding.None;
			this.sellPriceRounding = Rounding.None;
			this.useBuyPriceModifier = false;
			this.useSellPriceModifier = false;
			this.ownMusic = false;
			this.musicStoreID = 1;
			this.lootRandom = false;
			this.lootID = new int[0];
			this.item = new ShopItem[0];
			this.weapon = new ShopWeapon[0];
			this.armor = new ShopArmor[0];
			this.ability = new ShopAbility[0];
			this.combatant = new ShopCombatant[0];
			this.aiBehaviour = new ShopAIBehaviour[0];
			this.aiRuleset = new ShopAIRuleset[0];
			this.craftingRecipe = new ShopCraftingRecipe[0];
			this.quest = new ShopQuest[0];
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base data loads first, so the value read below overrides any sellAllItemTypes
			// value it loaded.
			base.SetData(data);
			// The key "sellAllTypes" differs from the field name. It is read only when present as
			// a bool, so data without it keeps the loaded or default value.
			if (data.Contains<bool>("sellAllTypes"))
			{
				data.Get("sellAllTypes", ref this.sellAllItemTypes);
			}
		}

		/// <summary>
		/// Gets the shortcuts of the shop.
		/// </summary>
		/// <param name="list">Shortcut list.</param>
		public void GetItemList(ref List<ShopWrapperShortcut> list)
		{
			// Loot results go into a separate list first. That lets non-item results be filtered
			// out before anything reaches the shop list.
			List<IShortcut> itemList = new List<IShortcut>();
			// Random selection needs at least one loot ID. With lootRandom set and no IDs, the
			// else branch runs and its loop does nothing, so no loot is added.
			if (this.lootRandom && this.lootID.Length > 0)
			{
				// Only one randomly chosen loot setting is rolled. The active group's leader is
				// passed for both combatant arguments and provides the level used to pick the loot
				// table.
				ORK.Loot.Get(this.lootID[UnityWrapper.Range(0, this.lootID.Length)]).Get(ref itemList, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader, true);
			}
			else
			{
				// Without random selection, every listed loot setting is rolled in order. All
				// results are collected into the same list, so duplicates from different settings
				// can appear.
				for (int i = 0; i < this.lootID.Length; i++)
				{
					ORK.Loot.Get(this.lootID[i]).Get(ref itemList, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader, true);
				}
			}
			// Only ItemShortcut and EquipShortcut results become shop entries. Currency and any
			// other loot types are dropped here.
			for (int i = 0; i < itemList.Count; i++)
			{
				if (itemList[i] is ItemShortcut || itemList[i] is EquipShortcut)
				{
					// A price of -1 means no price override, so loot entries always use the item's
					// own price.
					list.Add(new ShopWrapperShortcut(itemList[i], -1));
				}
			}
			// Loot entries are added before the listed entries. The listed entries follow in a
			// fixed order: items, weapons, armors, abilities, combatants, AI behaviours, AI
			// rulesets, crafting recipes, quests. Each entry rolls its own chance and conditions,
			// so calling this twice can give different stock.
			for (int i = 0; i < this.item.Length; i++)
			{
				// AddShortcut may add nothing if the chance roll or the variable conditions fail.
				this.item[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.weapon.Length; i++)
			{
				this.weapon[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.armor.Length; i++)
			{
				this.armor[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.ability.Length; i++)
			{
				this.ability[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.combatant.Length; i++)
			{
				this.combatant[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.aiBehaviour.Length; i++)
			{
				this.aiBehaviour[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.aiRuleset.Length; i++)
			{
				this.aiRuleset[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.craftingRecipe.Length; i++)
			{
				this.craftingRecipe[i].AddShortcut(ref list);
			}
			for (int i = 0; i < this.quest.Length; i++)
			{
				this.quest[i].AddShortcut(ref list);
			}
		}

		/// <summary>
		/// Exchanges from the currency used by the shop to the real currency.
		/// </summary>
		/// <returns>The currency.</returns>
		/// <param name="money">Money.</param>
		public float ExchangeCurrency(float money)
		{
			// A fixed rate converts the amount out of the base currency (index 0) and then applies
			// this shop's own rate. Example: money 100, base rate 2 and exchangeRate 5 give 100 /
			// 2 * 5 = 250. The editor keeps exchangeRate at 0.0001 or more.
			if (this.setExchangeRate)
			{
				return money / ORK.Game.GetExchangeRate(0) * this.exchangeRate;
			}
			else
			{
				// Without a fixed rate, the currency's current exchange rate converts from the
				// base currency (index 0) into currencyID.
				return ORK.Game.ExchangeCurrency(0, money, this.currencyID);
			}
		}

		/// <summary>
		/// Gets the icon text element of this shop.
		/// </summary>
		/// <returns>The text element.</returns>
		public override string GetIconTextCode()
		{
			// The code is the ShopIcon prefix followed by realID and a closing '#'. For example,
			// realID 3 gives the prefix plus "3#".
			return TextCode.ShopIcon + this.realID + "#";
		}
	}
}
