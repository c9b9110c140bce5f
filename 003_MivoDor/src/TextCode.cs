namespace MivoDor
{
	/// <summary>
	/// Contains all code texts.
	/// </summary>
	public static class TextCode
	{
		#region Object Variables

		/// <summary>
		/// Code for the object name. 
		/// </summary>
		public static string Name = "name";

		/// <summary>
		/// Code for the object short name. 
		/// </summary>
		public static string ShortName = "shortname";

		/// <summary>
		/// Code for the object description. 
		/// </summary>
		public static string Description = "desc";

		/// <summary>
		/// Code for the object icon.
		/// </summary>
		public static string Icon = "icon";

		/// <summary>
		/// Code for the object type name. 
		/// </summary>
		public static string TypeName = "type";

		/// <summary>
		/// Code for the object type short name. 
		/// </summary>
		public static string TypeShortName = "shorttype";

		/// <summary>
		/// Code for the object type description. 
		/// </summary>
		public static string TypeDescription = "typedesc";

		/// <summary>
		/// Code for the object type icon.
		/// </summary>
		public static string TypeIcon = "icontype";

		/// <summary>
		/// Code for the in inventory status. 
		/// </summary>
		public static string InInventory = "inventory";

		/// <summary>
		/// Code for the is equipped status. 
		/// </summary>
		public static string IsEquipped = "equipped";

		#endregion

		#region Text Object Variables

		/// <summary>
		/// Code for the game time. 
		/// </summary>
		public static string GameTime = "#time";

		/// <summary>
		/// Code for the current date format. 
		/// </summary>
		public static string Date = "#date.";

		/// <summary>
		/// Code for the current date format.
		/// </summary> 
		public static string DateLocal = "#date.local";

		/// <summary>
		/// Code for the current date format. 
		/// </summary> 
		public static string DateUTC = "#date.utc";

		/// <summary>
		/// Code for the inventory. 
		/// </summary>
		public static string Inventory = "#inventory";

		/// <summary>
		/// Code for the equipment items. 
		/// </summary>
		public static string Equipped = "#equipped";

		/// <summary>
		/// Code for the buy price. 
		/// </summary>
		public static string BuyPrice = "#buyprice";

		/// <summary>
		/// Code for the sell price. 
		/// </summary>
		public static string SellPrice = "#sellprice";

		/// <summary>
		/// Code for the current list sorting.
		/// </summary>
		public static string CurrentSorting = "#currentsorting";

		/// <summary>
		/// Code for the current list sorting name.
		/// </summary>
		public static string CurrentSortingName = "#currentsorting.name";

		/// <summary>
		/// Code for the current list sorting description. 
		/// </summary>
		public static string CurrentSortingDescription = "#currentsorting.desc";

		/// <summary>
		/// Base code for the party group.
		/// </summary>
		public static string PlayerGroup = "#playergroup.";

		/// <summary>
		/// Code for the player group size.
		/// </summary>
		public static string PlayerGroupSize = "#playergroup.size";

		/// <summary>
		/// Code for the player group battle size.
		/// </summary>
		public static string PlayerGroupBattleSize = "#playergroup.battlesize";

		/// <summary>
		/// Code for the player group max battle size.
		/// </summary>
		public static string PlayerGroupMaxBattleSize = "#playergroup.maxbattlesize";

		/// <summary>
		/// Code for the player group reserve size.
		/// </summary>
		public static string PlayerGroupReserveSize = "#playergroup.reservesize";

		/// <summary>
		/// Code for the player group max reserve size.
		/// </summary>
		public static string PlayerGroupMaxReserveSize = "#playergroup.maxreservesize";

		/// <summary>
		/// Code for the current battle.
		/// </summary>
		public static string Battle = "#battle.";

		/// <summary>
		/// Code for the battle round count.
		/// </summary>
		public static string BattleTurn = "#battle.turn";

		/// <summary>
		/// Code of the double hashtag.
		/// </summary>
		public static string Sharp = "##";

		/// <summary>
		/// Code for the next page.
		/// </summary>
		public static string NextPage = "#>";

		/// <summary>
		/// Code for waiting until the next line.
		/// </summary>
		public static string Wait = "#wait";

		#endregion

		#region Text Arguments

		/// <summary>
		/// The code for the content icon. 
		/// </summary>
		public static string ContentIcon = "#content.icon";

		/// <summary>
		/// The code for the resources icon. 
		/// </summary>
		public static string ResourcesIcon = "#resources.icon";

		/// <summary>
		/// Percent code.
		/// </summary>
		public static string Percent = "#percent";

		#region Attach Codes

		/// <summary>
		/// Code for the X coordinate.
		/// </summary>
		public static string X = "#x";

		/// <summary>
		/// Code for the Y coordinate.
		/// </summary>
		public static string Y = "#y";

		/// <summary>
		/// Code for the offset X coordinate.
		/// </summary>
		public static string OffsetX = "#+x";

		/// <summary>
		/// Code for the offset Y coordinate.
		/// </summary>
		public static string OffsetY = "#+y";

		/// <summary>
		/// Code for the icon size.
		/// </summary>
		public static string IconSize = "#iconsize";

		/// <summary>
		/// Code for the icon width.
		/// </summary>
		public static string IconWidth = "#w";

		/// <summary>
		/// Code for the icon height.
		/// </summary>
		public static string IconHeight = "#h";

		/// <summary>
		/// Code for the icon width.
		/// </summary>
		public static string IconWidthAttach = "w";

		/// <summary>
		/// Code for the icon height.
		/// </summary>
		public static string IconHeightAttach = "h";

		#endregion

		#endregion

		#region Text Codes

		/// <summary>
		/// The base tag for the text format.
		/// </summary>
		public static string Text = "#text.";

		/// <summary>
		/// The code for the text color. 
		/// </summary>
		public static string TextColor = "#text.color";

		/// <summary>
		/// The code for the text shadow. 
		/// </summary>
		public static string TextShadow = "#text.shadow";

		/// <summary>
		/// The code for the text size.
		/// </summary> 
		public static string TextSize = "#text.size";

		/// <summary>
		/// The code for the normal text style. 
		/// </summary>
		public static string TextStyle_Normal = "#text.normal";

		/// <summary>
		/// The code for the bold text style. 
		/// </summary>
		public static string TextStyle_Bold = "#text.bold";

		/// <summary>
		/// The code for the italic text style. 
		/// </summary>
		public static string TextStyle_Italic = "#text.italic";

		/// <summary>
		/// The code for the italic and bold text style. 
		/// </summary>
		public static string TextStyle_BoldItalic = "#text.bolditalic";

		/// <summary>
		/// The code for the left text alignment. 
		/// </summary>
		public static string TextAlign_Left = "#text.left";

		/// <summary>
		/// The code for the center text alignment.
		/// </summary>
		public static string TextAlign_Center = "#text.center";

		/// <summary>
		/// The code for the right text alignment. 
		/// </summary>
		public static string TextAlign_Right = "#text.right";

		/// <summary>
		/// The code for top alignment.
		/// </summary>
		public static string TextAlign_Top = "#text.top";

		/// <summary>
		/// The code for middle alignment. 
		/// </summary>
		public static string TextAlign_Middle = "#text.middle";

		/// <summary>
		/// The code for bottom alignment.
		/// </summary>
		public static string TextAlign_Bottom = "#text.bottom";

		/// <summary>
		/// The code to reset the current in-text format. 
		/// </summary>
		public static string Reset = "#!";

		/// <summary>
		/// The text format reset code all.
		/// </summary>
		public static string ResetFormat = "#!all";

		/// <summary>
		/// The text format reset code for the color.
		/// </summary>
		public static string ResetColor = "#!color";

		/// <summary>
		/// The text format reset code for the shadow.
		/// </summary> 
		public static string ResetShadow = "#!shadow";

		/// <summary>
		/// The text format reset code for the size.
		/// </summary>
		public static string ResetSize = "#!size";

		/// <summary>
		/// The code to reset the in-text style.
		/// </summary>
		public static string ResetStyle = "#!style";

		/// <summary>
		/// The code to reset the in-text alignment.
		/// </summary>
		public static string ResetAlignment = "#!alignment";

		/// <summary>
		/// The code to reset the in-text vertical alignment.
		/// </summary>
		public static string ResetVAlignment = "#!valignment";

		/// <summary>
		/// The restore to the last color code. 
		/// </summary>
		public static string Last = "#<";

		/// <summary>
		/// The restore in-text format to the last linebreak all code.
		/// </summary>
		public static string LastFormat = "#<all";

		/// <summary>
		/// The restore in-text format color to the last linebreak code.
		/// </summary>
		public static string LastColor = "#<color";

		/// <summary>
		/// The restore in-text format shadow to the last linebreak code.
		/// </summary>
		public static string LastShadow = "#<shadow";

		/// <summary>
		/// The restore in-text format size to the last linebreak code.
		/// </summary>
		public static string LastSize = "#<size";

		/// <summary>
		/// The code to restore the in-text style to the last linebreak.
		/// </summary>
		public static string LastStyle = "#<style";

		/// <summary>
		/// The code to restore the in-text alignment to the last linebreak.
		/// </summary>
		public static string LastAlignment = "#<alignment";

		/// <summary>
		/// The code to restore the in-text vertical alignment to the last linebreak.
		/// </summary>
		public static string LastVAlignment = "#<valignment";

		#endregion

		#region Custom Variables

		/// <summary>
		/// Code for the custom text variable. 
		/// </summary>
		public static string Variable = "#var";

		/// <summary>
		/// Code for the custom string variable. 
		/// </summary>
		public static string VariableString = "#varstring";

		/// <summary>
		/// Code for the custom bool variable. 
		/// </summary>
		public static string VariableBool = "#varbool";

		/// <summary>
		/// Code for the custom float variable. 
		/// </summary>
		public static string VariableFloat = "#varfloat";

		/// <summary>
		/// Code for the custom integer float variable. 
		/// </summary>
		public static string VariableIFloat = "#varifloat";

		/// <summary>
		/// Code for the custom clamped float variable
		/// </summary>
		public static string VariableCFloat = "#varcfloat";

		/// <summary>
		/// Code for the custom Vector3 variable. 
		/// </summary>
		public static string VariableVector3 = "#varvector3";

		#endregion

		#region Database Objects

		#region Areas

		/// <summary>
		/// Code for the area. 
		/// </summary>
		public static string Area = "#area.";

		/// <summary>
		/// Code for the area name. 
		/// </summary>
		public static string AreaName = "#area.name";

		/// <summary>
		/// Code for the area description. 
		/// </summary>
		public static string AreaDescription = "#area.desc";

		/// <summary>
		/// Code for the area icon. 
		/// </summary>
		public static string AreaIcon = "#area.icon";

		/// <summary>
		/// Code for the area type name. 
		/// </summary>
		public static string Area_TypeName = "#area.type";

		/// <summary>
		/// Code for the area type description. 
		/// </summary>
		public static string Area_TypeDescription = "#area.typedesc";

		/// <summary>
		/// Code for the area type icon. 
		/// </summary>
		public static string Area_TypeIcon = "#area.icontype";

		/// <summary>
		/// Code for the current area name. 
		/// </summary>
		public static string AreaCurrentName = "#area.current";

		/// <summary>
		/// Code for the current area short name.
		/// </summary>
		public static string AreaCurrentShortName = "#area.shortcurrent";

		/// <summary>
		/// Code for the current area description. 
		/// </summary>
		public static string AreaCurrentDescription = "#area.currentdesc";

		/// <summary>
		/// Code for the current area icon. 
		/// </summary>
		public static string AreaCurrentIcon = "#area.iconcurrent";

		/// <summary>
		/// Code for the current area type name. 
		/// </summary>
		public static string AreaCurrent_TypeName = "#area.currenttype";

		/// <summary>
		/// Code for the current area type short name.
		/// </summary>
		public static string AreaCurrent_TypeShortName = "#area.currentshorttype";

		/// <summary>
		/// Code for the current area type description. 
		/// </summary>
		public static string AreaCurrent_TypeDescription = "#area.currenttypedesc";

		/// <summary>
		/// Code for the current area type icon. 
		/// </summary>
		public static string AreaCurrent_TypeIcon = "#area.iconcurrenttype";

		/// <summary>
		/// Base code for area types. 
		/// </summary>
		public static string AreaType = "#areatype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string AreaTypeName = "#areatype.name";

		/// <summary>
		/// Code for the type description. 
		/// </summary>
		public static string AreaTypeDescription = "#areatype.desc";

		/// <summary>
		/// Code for the type icon. 
		/// </summary>
		public static string AreaTypeIcon = "#areatype.icon";

		#endregion

		#region Area Teleports

		/// <summary>
		/// Base code for teleports. 
		/// </summary>
		public static string Teleport = "#teleport.";

		/// <summary>
		/// Code for the teleport name. 
		/// </summary>
		public static string TeleportName = "#teleport.name";

		/// <summary>
		/// Code for the teleport description. 
		/// </summary>
		public static string TeleportDescription = "#teleport.desc";

		/// <summary>
		/// Code for the teleport icon. 
		/// </summary>
		public static string TeleportIcon = "#teleport.icon";

		/// <summary>
		/// Code for the teleport type name. 
		/// </summary>
		public static string Teleport_TypeName = "#teleport.type";

		/// <summary>
		/// Code for the teleport type description. 
		/// </summary>
		public static string Teleport_TypeDescription = "#teleport.typedesc";

		/// <summary>
		/// Code for the teleport type icon. 
		/// </summary>
		public static string Teleport_TypeIcon = "#teleport.icontype";

		#endregion

		#region Currencies

		/// <summary>
		/// Base code for currencies. 
		/// </summary>
		public static string Currency = "#currency.";

		/// <summary>
		/// Code for the currency name. 
		/// </summary>
		public static string CurrencyName = "#currency.name";

		/// <summary>
		/// Code for the currency description. 
		/// </summary>
		public static string CurrencyDescription = "#currency.desc";

		/// <summary>
		/// Code for the currency icon. 
		/// </summary>
		public static string CurrencyIcon = "#currency.icon";

		/// <summary>
		/// Code for the currency exchange rate. 
		/// </summary>
		public static string CurrencyExchangeRate = "#currency.rate";

		/// <summary>
		/// Code for the currency type name. 
		/// </summary>
		public static string Currency_TypeName = "#currency.type";

		/// <summary>
		/// Code for the currency type description. 
		/// </summary>
		public static string Currency_TypeDescription = "#currency.typedesc";

		/// <summary>
		/// Code for the currency type icon. 
		/// </summary>
		public static string Currency_TypeIcon = "#currency.icontype";

		/// <summary>
		/// Code for the currency total count. 
		/// </summary>
		public static string Currency_Inventory = "#currency.inventory";

		#endregion

		#region Items

		/// <summary>
		/// Base code for items. 
		/// </summary>
		public static string Item = "#item.";

		/// <summary>
		/// Code for the item name. 
		/// </summary>
		public static string ItemName = "#item.name";

		/// <summary>
		/// Code for the item description. 
		/// </summary>
		public static string ItemDescription = "#item.desc";

		/// <summary>
		/// Code for the item icon. 
		/// </summary>
		public static string ItemIcon = "#item.icon";

		/// <summary>
		/// Code for the item type name. 
		/// </summary>
		public static string Item_TypeName = "#item.type";

		/// <summary>
		/// Code for the item type description. 
		/// </summary>
		public static string Item_TypeDescription = "#item.typedesc";

		/// <summary>
		/// Code for the item type icon. 
		/// </summary>
		public static string Item_TypeIcon = "#item.icontype";

		/// <summary>
		/// Code for the item count. 
		/// </summary>
		public static string Item_Inventory = "#item.inventory";

		#region Item Types

		/// <summary>
		/// Code for the item type. 
		/// </summary>
		public static string ItemType = "#itemtype.";

		/// <summary>
		/// Code for the item type name. 
		/// </summary>
		public static string ItemTypeName = "#itemtype.name";

		/// <summary>
		/// Code for the item type description. 
		/// </summary>
		public static string ItemTypeDescription = "#itemtype.desc";

		/// <summary>
		/// Code for the item type icon. 
		/// </summary>
		public static string ItemTypeIcon = "#itemtype.icon";

		#endregion

		#endregion

		#region Crafting Recipes

		/// <summary>
		/// Code for the crafting recipe.
		/// </summary>
		public static string CraftingRecipe = "#craftingrecipe.";

		/// <summary>
		/// Code for the crafting recipe name. 
		/// </summary>
		public static string CraftingRecipeName = "#craftingrecipe.name";

		/// <summary>
		/// Code for the crafting recipe description.
		/// </summary>
		public static string CraftingRecipeDescription = "#craftingrecipe.desc";

		/// <summary>
		/// Code for the crafting recipe icon. 
		/// </summary>
		public static string CraftingRecipeIcon = "#craftingrecipe.icon";

		/// <summary>
		/// Code for the crafting recipe type name. 
		/// </summary>
		public static string CraftingRecipe_TypeName = "#craftingrecipe.type";

		/// <summary>
		/// Code for the crafting recipe type description. 
		/// </summary>
		public static string CraftingRecipe_TypeDescription = "#craftingrecipe.typedesc";

		/// <summary>
		/// Code for the crafting recipe type icon. 
		/// </summary>
		public static string CraftingRecipe_TypeIcon = "#craftingrecipe.icontype";

		#region Crafting Types

		/// <summary>
		/// Code for the crafting type. 
		/// </summary>
		public static string CraftingType = "#craftingtype.";

		/// <summary>
		/// Code for the crafting type name. 
		/// </summary>
		public static string CraftingTypeName = "#craftingtype.name";

		/// <summary>
		/// Code for the crafting type description. 
		/// </summary>
		public static string CraftingTypeDescription = "#craftingtype.desc";

		/// <summary>
		/// Code for the crafting type icon. 
		/// </summary>
		public static string CraftingTypeIcon = "#craftingtype.icon";

		#endregion

		#endregion

		#region Weapons

		/// <summary>
		/// Code for the weapon. 
		/// </summary>
		public static string Weapon = "#weapon.";

		/// <summary>
		/// Code for the weapon name. 
		/// </summary>
		public static string WeaponName = "#weapon.name";

		/// <summary>
		/// Code for the weapon description. 
		/// </summary>
		public static string WeaponDescription = "#weapon.desc";

		/// <summary>
		/// Code for the weapon icon. 
		/// </summary>
		public static string WeaponIcon = "#weapon.icon";

		/// <summary>
		/// Code for the weapon type name. 
		/// </summary>
		public static string Weapon_TypeName = "#weapon.type";

		/// <summary>
		/// Code for the weapon type description. 
		/// </summary>
		public static string Weapon_TypeDescription = "#weapon.typedesc";

		/// <summary>
		/// Code for the weapon type icon. 
		/// </summary>
		public static string Weapon_TypeIcon = "#weapon.icontype";

		/// <summary>
		/// Code for the weapon count. 
		/// </summary>
		public static string Weapon_Inventory = "#weapon.inventory";

		/// <summary>
		/// Code for the equipment status. 
		/// </summary>
		public static string Weapon_Equipped = "#weapon.equipped";

		#endregion

		#region Armors

		/// <summary>
		/// Code for the armor. 
		/// </summary>
		public static string Armor = "#armor.";

		/// <summary>
		/// Code for the armor name. 
		/// </summary>
		public static string ArmorName = "#armor.name";

		/// <summary>
		/// Code for the armor description. 
		/// </summary>
		public static string ArmorDescription = "#armor.desc";

		/// <summary>
		/// Code for the armor icon. 
		/// </summary>
		public static string ArmorIcon = "#armor.icon";

		/// <summary>
		/// Code for the armor type name. 
		/// </summary>
		public static string Armor_TypeName = "#armor.type";

		/// <summary>
		/// Code for the armor type description. 
		/// </summary>
		public static string Armor_TypeDescription = "#armor.typedesc";

		/// <summary>
		/// Code for the armor type icon. 
		/// </summary>
		public static string Armor_TypeIcon = "#armor.icontype";

		/// <summary>
		/// Code for the armor count. 
		/// </summary>
		public static string Armor_Inventory = "#armor.inventory";

		/// <summary>
		/// Code for the equipment status. 
		/// </summary>
		public static string Armor_Equipped = "#armor.equipped";

		#endregion

		#region Equipment Parts

		/// <summary>
		/// Code for the equipment part.
		/// </summary>
		public static string EquipmentPart = "#equipmentpart.";

		/// <summary>
		/// Code for the equipment part name. 
		/// </summary>
		public static string EquipmentPartName = "#equipmentpart.name";

		/// <summary>
		/// Code for the description. 
		/// </summary>
		public static string EquipmentPartDescription = "#equipmentpart.desc";

		/// <summary>
		/// Code for the icon. 
		/// </summary>
		public static string EquipmentPartIcon = "#equipmentpart.icon";

		#endregion

		#region Abilities

		/// <summary>
		/// Code for the ability. 
		/// </summary>
		public static string Ability = "#ability.";

		/// <summary>
		/// Code for the ability name. 
		/// </summary>
		public static string AbilityName = "#ability.name";

		/// <summary>
		/// Code for the ability description. 
		/// </summary>
		public static string AbilityDescription = "#ability.desc";

		/// <summary>
		/// Code for the ability type name. 
		/// </summary>
		public static string Ability_TypeName = "#ability.type";

		/// <summary>
		/// Code for the ability type description. 
		/// </summary>
		public static string Ability_TypeDescription = "#ability.typedesc";

		/// <summary>
		/// Code for the ability type icon. 
		/// </summary>
		public static string Ability_TypeIcon = "#ability.icontype";

		/// <summary>
		/// Code for the ability icon. 
		/// </summary>
		public static string AbilityIcon = "#ability.icon";

		/// <summary>
		/// Code for the type. 
		/// </summary>
		public static string AbilityType = "#abilitytype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string AbilityTypeName = "#abilitytype.name";

		/// <summary>
		/// Code for the description. 
		/// </summary>
		public static string AbilityTypeDescription = "#abilitytype.desc";

		/// <summary>
		/// Code for the icon. 
		/// </summary>
		public static string AbilityTypeIcon = "#abilitytype.icon";

		/// <summary>
		/// Code for the ability tree.
		/// </summary>
		public static string AbilityTree = "#abilitytree.";

		/// <summary>
		/// Code for the ability tree name. 
		/// </summary>
		public static string AbilityTreeName = "#abilitytree.name";

		/// <summary>
		/// Code for the ability tree description. 
		/// </summary>
		public static string AbilityTreeDescription = "#abilitytree.desc";

		/// <summary>
		/// Code for the ability tree icon. 
		/// </summary>
		public static string AbilityTreeIcon = "#abilitytree.icon";

		#endregion

		#region Logs

		/// <summary>
		/// Code for the log. 
		/// </summary>
		public static string Log = "#log.";

		/// <summary>
		/// Code for the log name. 
		/// </summary>
		public static string LogName = "#log.name";

		/// <summary>
		/// Code for the log description. 
		/// </summary>
		public static string LogDescription = "#log.desc";

		/// <summary>
		/// Code for the log type name. 
		/// </summary>
		public static string Log_TypeName = "#log.type";

		/// <summary>
		/// Code for the log type description. 
		/// </summary>
		public static string Log_TypeDescription = "#log.typedesc";

		/// <summary>
		/// Code for the log type icon. 
		/// </summary>
		public static string Log_TypeIcon = "#log.icontype";

		/// <summary>
		/// Code for the icon. 
		/// </summary>
		public static string LogIcon = "#log.icon";

		/// <summary>
		/// Base code for log types.
		/// </summary>
		public static string LogType = "#logtype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string LogTypeName = "#logtype.name";

		/// <summary>
		/// Code for the log type description. 
		/// </summary>
		public static string LogTypeDescription = "#logtype.desc";

		/// <summary>
		/// Code for the log type icon. 
		/// </summary>
		public static string LogTypeIcon = "#logtype.icon";

		/// <summary>
		/// Code for the current log text.
		/// </summary>
		public static string LogText = "#logtext";

		#endregion

		#region Quests

		/// <summary>
		/// Code for the quest.
		/// </summary>
		public static string Quest = "#quest.";

		/// <summary>
		/// Code for the quest name. 
		/// </summary>
		public static string QuestName = "#quest.name";

		/// <summary>
		/// Code for the quest short name. 
		/// </summary>
		public static string QuestShortName = "#quest.shortname";

		/// <summary>
		/// Code for the quest description. 
		/// </summary>
		public static string QuestDescription = "#quest.desc";

		/// <summary>
		/// Code for the quest type name. 
		/// </summary>
		public static string Quest_TypeName = "#quest.type";

		/// <summary>
		/// Code for the quest type short name. 
		/// </summary>
		public static string Quest_TypeShortName = "#quest.shorttype";

		/// <summary>
		/// Code for the quest type description. 
		/// </summary>
		public static string Quest_TypeDescription = "#quest.typedesc";

		/// <summary>
		/// Code for the quest type icon. 
		/// </summary>
		public static string Quest_TypeIcon = "#quest.icontype";

		/// <summary>
		/// Code for the quest icon. 
		/// </summary>
		public static string QuestIcon = "#quest.icon";

		/// <summary>
		/// Code for the text/description of the quest. 
		/// </summary>
		public static string QuestText = "#quest.text";

		/// <summary>
		/// Base code for quest types. 
		/// </summary>
		public static string QuestType = "#questtype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string QuestTypeName = "#questtype.name";

		/// <summary>
		/// Code for the type description. 
		/// </summary>
		public static string QuestTypeDescription = "#questtype.desc";

		/// <summary>
		/// Code for the type icon. 
		/// </summary>
		public static string QuestTypeIcon = "#questtype.icon";

		/// <summary>
		/// Code for the quest task.
		/// </summary>
		public static string QuestTask = "#questtask.";

		/// <summary>
		/// Code for the quest task name. 
		/// </summary>
		public static string QuestTaskName = "#questtask.name";

		/// <summary>
		/// Code for the quest task description. 
		/// </summary>
		public static string QuestTaskDescription = "#questtask.desc";

		/// <summary>
		/// Code for the quest task icon. 
		/// </summary>
		public static string QuestTaskIcon = "#questtask.icon";

		#endregion

		#region Scene Objects

		/// <summary>
		/// Code for the scene object. 
		/// </summary>
		public static string SceneObject = "#sceneobject.";

		/// <summary>
		/// Code for the scene object name. 
		/// </summary>
		public static string SceneObjectName = "#sceneobject.name";

		/// <summary>
		/// Code for the description. 
		/// </summary>
		public static string SceneObjectDescription = "#sceneobject.desc";

		/// <summary>
		/// Code for the icon. 
		/// </summary>
		public static string SceneObjectIcon = "#sceneobject.icon";

		/// <summary>
		/// Code for the scene object type name. 
		/// </summary>
		public static string SceneObject_TypeName = "#sceneobject.type";

		/// <summary>
		/// Code for the scene object type description. 
		/// </summary>
		public static string SceneObject_TypeDescription = "#sceneobject.typedesc";

		/// <summary>
		/// Code for the scene object type icon. 
		/// </summary>
		public static string SceneObject_TypeIcon = "#sceneobject.icontype";

		/// <summary>
		/// Base code for scene object types. 
		/// </summary>
		public static string SceneObjectType = "#sceneobjecttype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string SceneObjectTypeName = "#sceneobjecttype.name";

		/// <summary>
		/// Code for the type description. 
		/// </summary>
		public static string SceneObjectTypeDescription = "#sceneobjecttype.desc";

		/// <summary>
		/// Code for the type icon. 
		/// </summary>
		public static string SceneObjectTypeIcon = "#sceneobjecttype.icon";

		#endregion

		#region Shops

		/// <summary>
		/// Code for the shop.
		/// </summary>
		public static string Shop = "#shop.";

		/// <summary>
		/// Code for the shop name. 
		/// </summary>
		public static string ShopName = "#shop.name";

		/// <summary>
		/// Code for the shop description. 
		/// </summary>
		public static string ShopDescription = "#shop.desc";

		/// <summary>
		/// Code for the shop icon. 
		/// </summary>
		public static string ShopIcon = "#shop.icon";

		#endregion

		#region Status

		/// <summary>
		/// Code for the status value.
		/// </summary>
		public static string StatusValue = "#statusvalue.";

		/// <summary>
		/// Code for the status name. 
		/// </summary>
		public static string StatusValueName = "#statusvalue.name";

		/// <summary>
		/// Code for the status description. 
		/// </summary>
		public static string StatusValueDescription = "#statusvalue.desc";

		/// <summary>
		/// Code for the status icon. 
		/// </summary>
		public static string StatusValueIcon = "#statusvalue.icon";

		/// <summary>
		/// Code for the status type name.
		/// </summary>
		public static string StatusValue_TypeName = "#statusvalue.type";

		/// <summary>
		/// Code for the status type description. 
		/// </summary>
		public static string StatusValue_TypeDescription = "#statusvalue.typedesc";

		/// <summary>
		/// Code for the status type icon. 
		/// </summary>
		public static string StatusValue_TypeIcon = "#statusvalue.icontype";

		/// <summary>
		/// Base code for status types.
		/// </summary>
		public static string StatusType = "#statustype.";

		/// <summary>
		/// Code for the status type name.
		/// </summary>
		public static string StatusTypeName = "#statustype.name";

		/// <summary>
		/// Code for the status type description. 
		/// </summary>
		public static string StatusTypeDescription = "#statustype.desc";

		/// <summary>
		/// Code for the status type icon. 
		/// </summary>
		public static string StatusTypeIcon = "#statustype.icon";

		/// <summary>
		/// Code for the status effect.
		/// </summary>
		public static string StatusEffect = "#statuseffect.";

		/// <summary>
		/// Code for the status effect name. 
		/// </summary>
		public static string StatusEffectName = "#statuseffect.name";

		/// <summary>
		/// Code for the status effect description. 
		/// </summary>
		public static string StatusEffectDescription = "#statuseffect.desc";

		/// <summary>
		/// Code for the effect icon. 
		/// </summary>
		public static string StatusEffectIcon = "#statuseffect.icon";

		/// <summary>
		/// Code for the status effect type name.
		/// </summary>
		public static string StatusEffect_TypeName = "#statuseffect.type";

		/// <summary>
		/// Code for the status effect type description. 
		/// </summary>
		public static string StatusEffect_TypeDescription = "#statuseffect.typedesc";

		/// <summary>
		/// Code for the status effect type icon. 
		/// </summary>
		public static string StatusEffect_TypeIcon = "#statuseffect.icontype";

		/// <summary>
		/// Base code for status effect types.
		/// </summary>
		public static string StatusEffectType = "#statuseffecttype.";

		/// <summary>
		/// Code for the status effect type name.
		/// </summary>
		public static string StatusEffectTypeName = "#statuseffecttype.name";

		/// <summary>
		/// Code for the status effect type description. 
		/// </summary>
		public static string StatusEffectTypeDescription = "#statuseffecttype.desc";

		/// <summary>
		/// Code for the status effect type icon. 
		/// </summary>
		public static string StatusEffectTypeIcon = "#statuseffecttype.icon";

		#endregion

		#region Combat Attributes

		/// <summary>
		/// Code for the attack attribute.
		/// </summary>
		public static string AttackAttribute = "#atkattr.";

		/// <summary>
		/// Code for the attack attribute name. 
		/// </summary>
		public static string AttackAttributeName = "#atkattr.name";

		/// <summary>
		/// Code for the attack attribute short name.
		/// </summary>
		public static string AttackAttributeShortName = "#atkattr.shortname";

		/// <summary>
		/// Code for the attack attribute description.
		/// </summary>
		public static string AttackAttributeDescription = "#atkattr.desc";

		/// <summary>
		/// Code for the attack attribute icon.
		/// </summary>
		public static string AttackAttributeIcon = "#atkattr.icon";

		/// <summary>
		/// Code for the attack attribute sub name.
		/// </summary>
		public static string AttackAttributeSubName = "#atkattr.subname";

		/// <summary>
		/// Code for the attack attribute sub short name.
		/// </summary>
		public static string AttackAttributeSubShortName = "#atkattr.subshortname";

		/// <summary>
		/// Code for the attack attribute sub description.
		/// </summary>
		public static string AttackAttributeSubDescription = "#atkattr.subdesc";

		/// <summary>
		/// Code for the attack attribute sub icon.
		/// </summary>
		public static string AttackAttributeSubIcon = "#atkattr.subicon";

		/// <summary>
		/// Code for the defence attribute.
		/// </summary>
		public static string DefenceAttribute = "#defattr.";

		/// <summary>
		/// Code for the defence attribute name. 
		/// </summary>
		public static string DefenceAttributeName = "#defattr.name";

		/// <summary>
		/// Code for the defence attribute short name.
		/// </summary>
		public static string DefenceAttributeShortName = "#defattr.shortname";

		/// <summary>
		/// Code for the defence attribute description.
		/// </summary>
		public static string DefenceAttributeDescription = "#defattr.desc";

		/// <summary>
		/// Code for the defence attribute icon.
		/// </summary>
		public static string DefenceAttributeIcon = "#defattr.icon";

		/// <summary>
		/// Code for the defence attribute sub name.
		/// </summary>
		public static string DefenceAttributeSubName = "#defattr.subname";

		/// <summary>
		/// Code for the defence attribute sub short name.
		/// </summary>
		public static string DefenceAttributeSubShortName = "#defattr.subshortname";

		/// <summary>
		/// Code for the defence attribute sub description.
		/// </summary>
		public static string DefenceAttributeSubDescription = "#defattr.subdesc";

		/// <summary>
		/// Code for the defence attribute sub icon.
		/// </summary>
		public static string DefenceAttributeSubIcon = "#defattr.subicon";

		#endregion

		#region Classes

		/// <summary>
		/// Code for the class.
		/// </summary>
		public static string Class = "#class.";

		/// <summary>
		/// Code for the class name. 
		/// </summary>
		public static string ClassName = "#class.name";

		/// <summary>
		/// Code for the class description.
		/// </summary>
		public static string ClassDescription = "#class.desc";

		/// <summary>
		/// Code for the class icon.
		/// </summary>
		public static string ClassIcon = "#class.icon";

		#endregion

		#region Combatants

		/// <summary>
		/// Code for the combatant.
		/// </summary>
		public static string Combatant = "#combatant.";

		/// <summary>
		/// Code for the combatant name. 
		/// </summary>
		public static string CombatantName = "#combatant.name";

		/// <summary>
		/// Code for the combatant description.
		/// </summary>
		public static string CombatantDescription = "#combatant.desc";

		/// <summary>
		/// Code for the combatant icon.
		/// </summary>
		public static string CombatantIcon = "#combatant.icon";

		/// <summary>
		/// Code for the combatant type name. 
		/// </summary>
		public static string Combatant_TypeName = "#combatant.type";

		/// <summary>
		/// Code for the combatant type description. 
		/// </summary>
		public static string Combatant_TypeDescription = "#combatant.typedesc";

		/// <summary>
		/// Code for the combatant type icon. 
		/// </summary>
		public static string Combatant_TypeIcon = "#combatant.icontype";

		/// <summary>
		/// Base code for combatant types. 
		/// </summary>
		public static string CombatantType = "#combatanttype.";

		/// <summary>
		/// Code for the type name. 
		/// </summary>
		public static string CombatantTypeName = "#combatanttype.name";

		/// <summary>
		/// Code for the type description. 
		/// </summary>
		public static string CombatantTypeDescription = "#combatanttype.desc";

		/// <summary>
		/// Code for the type icon. 
		/// </summary>
		public static string CombatantTypeIcon = "#combatanttype.icon";

		#endregion

		#region Factions

		/// <summary>
		/// Code for the faction.
		/// </summary>
		public static string Faction = "#faction.";

		/// <summary>
		/// Code for the faction name.
		/// </summary>
		public static string FactionName = "#faction.name";

		/// <summary>
		/// Code for the faction short name.
		/// </summary>
		public static string FactionShortName = "#faction.shortname";

		/// <summary>
		/// Code for the faction description.
		/// </summary>
		public static string FactionDescription = "#faction.desc";

		/// <summary>
		/// Code for the faction icon.
		/// </summary>
		public static string FactionIcon = "#faction.icon";

		/// <summary>
		/// Code for the faction sympathy.
		/// </summary>
		public static string FactionSympathy = "#faction.sympathy";

		/// <summary>
		/// Code for the faction integer sympathy.
		/// </summary>
		public static string FactionISympathy = "#faction.isympathy";

		/// <summary>
		/// Code for the faction benefit.
		/// </summary>
		public static string Faction_BenefitName = "#faction.benefit";

		/// <summary>
		/// Code for the faction benefit short name.
		/// </summary>
		public static string Faction_BenefitShortName = "#faction.shortbenefit";

		/// <summary>
		/// Code for the faction benefit description.
		/// </summary>
		public static string Faction_BenefitDescription = "#faction.benefitdesc";

		/// <summary>
		/// Code for the faction benefit icon.
		/// </summary>
		public static string Faction_BenefitIcon = "#faction.iconbenefit";

		/// <summary>
		/// Code for the faction benefit.
		/// </summary>
		public static string FactionBenefit = "#factionbenefit.";

		/// <summary>
		/// Code for the faction benefit name.
		/// </summary>
		public static string FactionBenefitName = "#factionbenefit.name";

		/// <summary>
		/// Code for the faction benefit description.
		/// </summary>
		public static string FactionBenefitDescription = "#factionbenefit.desc";

		/// <summary>
		/// Code for the faction benefit icon.
		/// </summary>
		public static string FactionBenefitIcon = "#factionbenefit.icon";

		#endregion

		#region Research Trees

		/// <summary>
		/// Code for the research tree.
		/// </summary>
		public static string ResearchTree = "#researchtree.";

		/// <summary>
		/// Code for the research tree name.
		/// </summary>
		public static string ResearchTreeName = "#researchtree.name";

		/// <summary>
		/// Code for the research tree short name.
		/// </summary>
		public static string ResearchTreeShortName = "#researchtree.shortname";

		/// <summary>
		/// Code for the research tree description.
		/// </summary>
		public static string ResearchTreeDescription = "#researchtree.desc";

		/// <summary>
		/// Code for the research tree icon.
		/// </summary>
		public static string ResearchTreeIcon = "#researchtree.icon";

		/// <summary>
		/// Code for the research tree type name.
		/// </summary>
		public static string ResearchTree_TypeName = "#researchtree.type";

		/// <summary>
		/// Code for the research tree type short name.
		/// </summary>
		public static string ResearchTree_TypeShortName = "#researchtree.shorttype";

		/// <summary>
		/// Code for the research tree type description.
		/// </summary>
		public static string ResearchTree_TypeDescription = "#researchtree.typedesc";

		/// <summary>
		/// Code for the research tree type icon.
		/// </summary>
		public static string ResearchTree_TypeIcon = "#researchtree.icontype";

		/// <summary>
		/// Code for the research item.
		/// </summary>
		public static string ResearchItem = "#researchitem.";

		/// <summary>
		/// Code for the research item name.
		/// </summary>
		public static string ResearchItemName = "#researchitem.name";

		/// <summary>
		/// Code for the research item short name.
		/// </summary>
		public static string ResearchItemShortName = "#researchitem.shortname";

		/// <summary>
		/// Code for the research item description.
		/// </summary>
		public static string ResearchItemDescription = "#researchitem.desc";

		/// <summary>
		/// Code for the research item icon.
		/// </summary>
		public static string ResearchItemIcon = "#researchitem.icon";

		/// <summary>
		/// Code for the research item quantity.
		/// </summary>
		public static string ResearchItemQuantity = "#researchitem.quantity";

		/// <summary>
		/// Code for the research tree type.
		/// </summary>
		public static string ResearchType = "#researchtype.";

		/// <summary>
		/// Code for the research tree type name.
		/// </summary>
		public static string ResearchTypeName = "#researchtype.name";

		/// <summary>
		/// Code for the research tree type description.
		/// </summary>
		public static string ResearchTypeDescription = "#researchtype.desc";

		/// <summary>
		/// Code for the research tree type icon.
		/// </summary>
		public static string ResearchTypeIcon = "#researchtype.icon";

		#endregion

		#region AI Behaviours

		/// <summary>
		/// Code for the AI behaviour.
		/// </summary>
		public static string AIBehaviour = "#aibehaviour.";

		/// <summary>
		/// Code for the AI behaviour name. 
		/// </summary>
		public static string AIBehaviourName = "#aibehaviour.name";

		/// <summary>
		/// Code for the AI behaviour description. 
		/// </summary>
		public static string AIBehaviourDescription = "#aibehaviour.desc";

		/// <summary>
		/// Code for the AI behaviour icon.
		/// </summary>
		public static string AIBehaviourIcon = "#aibehaviour.icon";

		/// <summary>
		/// Code for the AI behaviour type name. 
		/// </summary>
		public static string AIBehaviour_TypeName = "#aibehaviour.type";

		/// <summary>
		/// Code for the AI behaviour type description. 
		/// </summary>
		public static string AIBehaviour_TypeDescription = "#aibehaviour.typedesc";

		/// <summary>
		/// Code for the AI behaviour type icon. 
		/// </summary>
		public static string AIBehaviour_TypeIcon = "#aibehaviour.icontype";

		/// <summary>
		/// Code for the AI behaviour count. 
		/// </summary>
		public static string AIBehaviour_Inventory = "#aibehaviour.inventory";

		/// <summary>
		/// Code for the AI behaviour equipped flag. 
		/// </summary>
		public static string AIBehaviour_Equipped = "#aibehaviour.equipped";

		#endregion

		#region AI Rulesets

		/// <summary>
		/// Code for the AI ruleset.
		/// </summary>
		public static string AIRuleset = "#airuleset.";

		/// <summary>
		/// Code for the AI ruleset name. 
		/// </summary>
		public static string AIRulesetName = "#airuleset.name";

		/// <summary>
		/// Code for the AI ruleset description. 
		/// </summary>
		public static string AIRulesetDescription = "#airuleset.desc";

		/// <summary>
		/// Code for the AI ruleset icon.
		/// </summary>
		public static string AIRulesetIcon = "#airuleset.icon";

		/// <summary>
		/// Code for the AI ruleset type name. 
		/// </summary>
		public static string AIRuleset_TypeName = "#airuleset.type";

		/// <summary>
		/// Code for the AI ruleset type description. 
		/// </summary>
		public static string AIRuleset_TypeDescription = "#airuleset.typedesc";

		/// <summary>
		/// Code for the AI ruleset type icon. 
		/// </summary>
		public static string AIRuleset_TypeIcon = "#airuleset.icontype";

		/// <summary>
		/// Code for the AI ruleset count. 
		/// </summary>
		public static string AIRuleset_Inventory = "#airuleset.inventory";

		/// <summary>
		/// Code for the AI ruleset equipped flag. 
		/// </summary>
		public static string AIRuleset_Equipped = "#airuleset.equipped";

		/// <summary>
		/// Code for the AI ruleset type.
		/// </summary>
		public static string AIType = "#aitype.";

		/// <summary>
		/// Code for the AI ruleset type name. 
		/// </summary>
		public static string AITypeName = "#aitype.name";

		/// <summary>
		/// Code for the AI ruleset type description. 
		/// </summary>
		public static string AITypeDescription = "#aitype.desc";

		/// <summary>
		/// Code for the AI ruleset type icon.
		/// </summary>
		public static string AITypeIcon = "#aitype.icon";

		#endregion

		#endregion

		#region Battle Grid Cell

		/// <summary>
		/// Code for the battle grid cell.
		/// </summary>
		public static string BattleGridCell = "#gridcell.";

		/// <summary>
		/// Code for the battle grid cell name. 
		/// </summary>
		public static string BattleGridCellName = "#gridcell.name";

		/// <summary>
		/// Code for the battle grid cell description. 
		/// </summary>
		public static string BattleGridCellDescription = "#gridcell.desc";

		/// <summary>
		/// Code for the battle grid cell icon.
		/// </summary>
		public static string BattleGridCellIcon = "#gridcell.icon";

		#endregion

		#region Statistics

		/// <summary>
		/// Code for how many enemies died in total.
		/// </summary>
		public static string Statistic_KilledTotal = "#*killed.total";

		/// <summary>
		/// Code for the killed enemy count.
		/// </summary>
		public static string Statistic_KilledEnemy = "#*killed.enemy";

		/// <summary>
		/// Code for all used items.
		/// </summary>
		public static string Statistic_UsedTotal = "#*used.total";

		/// <summary>
		/// Code for all used items.
		/// </summary>
		public static string Statistic_UsedItem = "#*used.item";

		/// <summary>
		/// Code for all created items.
		/// </summary>
		public static string Statistic_CreatedTotal = "#*created.total";

		/// <summary>
		/// Code for all created items.
		/// </summary>
		public static string Statistic_CreatedItem = "#*created.item";

		/// <summary>
		/// Code for all created weapons.
		/// </summary>
		public static string Statistic_CreatedWeapon = "#*created.weapon";

		/// <summary>
		/// Code for all created armors.
		/// </summary>
		public static string Statistic_CreatedArmor = "#*created.armor";

		/// <summary>
		/// Code for all created AI behaviours.
		/// </summary>
		public static string Statistic_CreatedAIBehaviour = "#*created.aibehaviour";

		/// <summary>
		/// Code for all created AI rulesets.
		/// </summary>
		public static string Statistic_CreatedAIRuleset = "#*created.airuleset";

		/// <summary>
		/// Code for all created crafting recipes.
		/// </summary>
		public static string Statistic_CreatedCraftingRecipe = "#*created.craftingrecipe";

		/// <summary>
		/// Code for all gained items.
		/// </summary>
		public static string Statistic_GainedTotal = "#*gained.total";

		/// <summary>
		/// Code for all gained items.
		/// </summary>
		public static string Statistic_GainedItem = "#*gained.item";

		/// <summary>
		/// Code for all gained weapons.
		/// </summary>
		public static string Statistic_GainedWeapon = "#*gained.weapon";

		/// <summary>
		/// Code for all gained armors.
		/// </summary>
		public static string Statistic_GainedArmor = "#*gained.armor";

		/// <summary>
		/// Code for all gained AI behaviours.
		/// </summary>
		public static string Statistic_GainedAIBehaviour = "#*gained.aibehaviour";

		/// <summary>
		/// Code for all gained AI rulesets.
		/// </summary>
		public static string Statistic_GainedAIRuleset = "#*gained.airuleset";

		/// <summary>
		/// Code for all gained crafting recipes.
		/// </summary>
		public static string Statistic_GainedCraftingRecipe = "#*gained.craftingrecipe";

		/// <summary>
		/// Code for the total battle count.
		/// </summary>
		public static string Statistic_BattlesTotal = "#*battles.total";

		/// <summary>
		/// Code for the won battles, the group won.
		/// </summary>
		public static string Statistic_BattlesWon = "#*battles.won";

		/// <summary>
		/// Code for the lost battles count.
		/// </summary>
		public static string Statistic_BattlesLost = "#*battles.lost";

		/// <summary>
		/// Code for the escaped battles count.
		/// </summary>
		public static string Statistic_BattlesEscaped = "#*battles.escaped";

		/// <summary>
		/// Custom statistic value code.
		/// </summary>
		public static string Statistic_Custom = "#*custom";

		#endregion

		#region Single Player

		#region Party Members

		/// <summary>
		/// Code for the party member.
		/// </summary>
		public static string Actor = "#actor.";

		/// <summary>
		/// Code for the party member name. 
		/// </summary>
		public static string ActorName = "#actor.name";

		/// <summary>
		/// Code for the party member short name.
		/// </summary>
		public static string ActorShortName = "#actor.shortname";

		/// <summary>
		/// Code for the party member description. 
		/// </summary>
		public static string ActorDescription = "#actor.desc";
		/// <summary>
		/// Code for the party member icon. 
		/// </summary>
		public static string ActorIcon = "#actor.icon";

		/// <summary>
		/// Code for the party member class name. 
		/// </summary>
		public static string Actor_ClassName = "#actor.class";

		/// <summary>
		/// Code for the party member class short name.
		/// </summary>
		public static string Actor_ClassShortName = "#actor.shortclass";

		/// <summary>
		/// Code for the party member class description. 
		/// </summary>
		public static string Actor_ClassDescription = "#actor.classdesc";

		/// <summary>
		/// Code for the party member class icon.
		/// </summary>
		public static string Actor_ClassIcon = "#actor.classicon";

		/// <summary>
		/// Code for the party member faction name. 
		/// </summary>
		public static string Actor_FactionName = "#actor.faction";

		/// <summary>
		/// Code for the party member faction short name. 
		/// </summary>
		public static string Actor_FactionShortName = "#actor.shortfaction";

		/// <summary>
		/// Code for the party member faction description. 
		/// </summary>
		public static string Actor_FactionDescription = "#actor.factiondesc";

		/// <summary>
		/// Code for the party member faction icon.
		/// </summary>
		public static string Actor_FactionIcon = "#actor.factionicon";

		#endregion

		#endregion

		#region System Settings

		#region Console Types

		/// <summary>
		/// Code for the console type.
		/// </summary>
		public static string ConsoleType = "#consoletype.";

		/// <summary>
		/// Code for the console type name. 
		/// </summary>
		public static string ConsoleTypeName = "#consoletype.name";

		/// <summary>
		/// Code for the console type description.
		/// </summary>
		public static string ConsoleTypeDescription = "#consoletype.desc";

		/// <summary>
		/// Code for the console type icon.
		/// </summary>
		public static string ConsoleTypeIcon = "#consoletype.icon";

		#endregion

		#region Difficulties

		/// <summary>
		/// Code for the difficulty.
		/// </summary>
		public static string Difficulty = "#difficulty.";

		/// <summary>
		/// Code for the difficulty name. 
		/// </summary>
		public static string DifficultyName = "#difficulty.name";

		/// <summary>
		/// Code for the difficulty description.
		/// </summary>
		public static string DifficultyDescription = "#difficulty.desc";

		/// <summary>
		/// Code for the difficulty icon.
		/// </summary>
		public static string DifficultyIcon = "#difficulty.icon";

		#endregion

		#region Languages

		/// <summary>
		/// Code for the language.
		/// </summary>
		public static string Language = "#language.";

		/// <summary>
		/// Code for the language name. 
		/// </summary>
		public static string LanguageName = "#language.name";

		/// <summary>
		/// Code for the language description.
		/// </summary>
		public static string LanguageDescription = "#language.desc";

		/// <summary>
		/// Code for the language icon.
		/// </summary>
		public static string LanguageIcon = "#language.icon";

		#endregion

		#endregion
	}
}
