/*
 * Holds the editor-configurable notification texts for inventory, crafting, durability, ability
 * and research events, the display logic for inventory and crafting notifications, and a small
 * data class that changes a combatant's equipment parts. Each notification field is built with a
 * default text that its constructor copies into every slot of the inherited text array. At display
 * time, Show picks the slot for ORK.Game.Language, replaces the % codes with values from the shown
 * object and the user combatant, and passes the built box to ORK.GUI.AddNotification, using the
 * queue mode read from ORK.InventorySettings.notifications. Both SetData overrides run the base
 * loader first and then map an older boolean key onto the current enum field.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// All notifications of the inventory.
	/// </summary>
	[Serializable]
	public class InventoryNotificationSettings : BaseData
	{
		/// <summary>
		/// Decides how a new notification treats ones already on screen. Both Show methods in this
		/// file read it through ORK.InventorySettings.notifications.queue, not from the instance
		/// that owns the notification. It defaults to Queue, but SetData may overwrite it from an
		/// older boolean setting.
		/// </summary>
		[ORKEditorHelp("Queue Notifications", "Select how multiple notifications are displayed:\n" +
			"- Add: Notifications are displayed immediately while previous notifications are still displayed.\n" +
			"- Replace: Notifications are displayed immediately, closing the previous notification.\n" +
			"- Queue: Notifications are queued, displaying them after previous notifications where closed.", "")]
		/// <summary>
		/// How will notifications be queued?
		/// </summary>
		public NotificationQueueType queue = NotificationQueueType.Queue;

		/// <summary>
		/// Shown when an item can't be added because of inventory limits. The first info block
		/// opens the "Inventory Notifications" group foldout, and endFoldout closes only this
		/// field's own foldout. The group stays open until endFolds = 2 on aiRulesetRemoved. The
		/// default text has no codes, so it displays unchanged in every language.
		/// </summary>
		[ORKEditorInfo(
			new string[]{"Inventory Notifications", "Changes in the player's inventory can display notifications.", "", 
				"Inventory Full", "This notification will be displayed when an item, weapon" +
				" or armor can't be added to the player's inventory due to inventory limits.", ""}, 
			label = new string[]{"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification full = new InventoryNotification("Inventory full");

		/// <summary>
		/// Uses InventoryNotification.Show, so every code in the label is replaced there. Example:
		/// with item name "Potion" and a quantity that FormatQuantity renders as "3", "%n (%)
		/// added" becomes "Potion (%) added" after the %n step and "Potion (3) added" after the
		/// final % step.
		/// </summary>
		[ORKEditorInfo("Item Added", "This notification will be displayed when an item is added " +
		               "to the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification itemAdded = new InventoryNotification("%n (%) added");

		/// <summary>
		/// Same type and codes as itemAdded. Only the default wording differs, so a caller picks
		/// this field to report removals.
		/// </summary>
		[ORKEditorInfo("Item Removed", "This notification will be displayed when an item is removed from" +
			" the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification itemRemoved = new InventoryNotification("%n (%) removed");

		/// <summary>
		/// Weapons use the same InventoryNotification type as items, so the same Show path and
		/// codes apply, with the weapon passed as the IShortcut.
		/// </summary>
		[ORKEditorInfo("Weapon Added", "This notification will be displayed when a weapon is added to" +
			" the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification weaponAdded = new InventoryNotification("%n (%) added");

		/// <summary>
		/// Weapon removal counterpart of weaponAdded, with the same codes and Show path.
		/// </summary>
		[ORKEditorInfo("Weapon Removed", "This notification will be displayed when a weapon is removed from" +
			" the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification weaponRemoved = new InventoryNotification("%n (%) removed");

		/// <summary>
		/// Armor uses the same InventoryNotification type, so the same codes and Show path apply.
		/// </summary>
		[ORKEditorInfo("Armor Added", "This notification will be displayed when an armor is added to" +
			" the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification armorAdded = new InventoryNotification("%n (%) added");

		/// <summary>
		/// Armor removal counterpart of armorAdded.
		/// </summary>
		[ORKEditorInfo("Armor Removed", "This notification will be displayed when an armor is removed from" +
			" the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification armorRemoved = new InventoryNotification("%n (%) removed");

		/// <summary>
		/// Currency also goes through InventoryNotification.Show, so the "%" code uses the
		/// currency's own FormatQuantity for the amount.
		/// </summary>
		[ORKEditorInfo("Currency Added", "This notification will be displayed when a currency is added" +
			" to the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification currencyAdded = new InventoryNotification("%n (%) added");

		/// <summary>
		/// Currency removal counterpart of currencyAdded.
		/// </summary>
		[ORKEditorInfo("Currency Removed", "This notification will be displayed when a currency is removed" +
			" from the player's inventory.", "", label = new string[]{
			"%n = item name, %sn = item short name,  %d = item description, %i = item icon, % = quantity",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public InventoryNotification currencyRemoved = new InventoryNotification("%n (%) removed");

		/// <summary>
		/// Uses the AINotification type, so its code replacement happens in that type's own Show
		/// method rather than in the ones here. The label adds the %t codes for the AI type.
		/// </summary>
		[ORKEditorInfo("AI Behaviour Added", "This notification will be displayed when an AI behaviour is added" +
			" to the player.", "", label = new string[]{
			"%n = AI name, %sn = AI short name, %d = AI description, %i = AI icon, % = quantity",
			"%tn = AI type name, %tsn = AI type short name, %td = AI type description, %i = AI type icon"}, endFoldout = true)]
		public AINotification aiBehaviourAdded = new AINotification("%n (%) added");

		/// <summary>
		/// Removal counterpart of aiBehaviourAdded, with the same AINotification codes.
		/// </summary>
		[ORKEditorInfo("AI Behaviour Removed", "This notification will be displayed when a AI behaviour is removed" +
			" from the player.", "", label = new string[]{
			"%n = AI name, %sn = AI short name, %d = AI description, %i = AI icon, % = quantity",
			"%tn = AI type name, %tsn = AI type short name, %td = AI type description, %i = AI type icon"}, endFoldout = true)]
		public AINotification aiBehaviourRemoved = new AINotification("%n (%) removed");

		/// <summary>
		/// AI ruleset additions share the AINotification type with AI behaviours, so they accept
		/// the same codes.
		/// </summary>
		[ORKEditorInfo("AI Ruleset Added", "This notification will be displayed when an AI ruleset is added" +
			" to the player.", "", label = new string[]{
			"%n = AI name, %sn = AI short name, %d = AI description, %i = AI icon, % = quantity",
			"%tn = AI type name, %tsn = AI type short name, %td = AI type description, %i = AI type icon"}, endFoldout = true)]
		public AINotification aiRulesetAdded = new AINotification("%n (%) added");

		/// <summary>
		/// endFolds = 2 closes this field's foldout and the "Inventory Notifications" group opened
		/// on the full field. Removing it or changing its count would misnest every group that
		/// follows in the editor.
		/// </summary>
		[ORKEditorInfo("AI Ruleset Removed", "This notification will be displayed when a AI ruleset is removed" +
			" from the player.", "", label = new string[]{
			"%n = AI name, %sn = AI short name, %d = AI description, %i = AI icon, % = quantity",
			"%tn = AI type name, %tsn = AI type short name, %td = AI type description, %i = AI type icon"}, endFoldout = true, endFolds = 2)]
		public AINotification aiRulesetRemoved = new AINotification("%n (%) removed");

		/// <summary>
		/// Opens the "Crafting Notifications" group foldout. Its text is filled by
		/// CraftingNotification.Show, which also supports the recipe type codes %tn, %tsn, %td and
		/// %ti. With a recipe named "Rope", the default "%n added" becomes "Rope added".
		/// </summary>
		[ORKEditorInfo(
			new string[]{"Crafting Notifications", "Learning recipes and using them can display notifications.", "", 
				"Recipe Added", "This notification will be displayed when a new crafting recipe has been added.", ""}, 
			label = new string[]{
				"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public CraftingNotification recipeLearned = new CraftingNotification("%n added");

		/// <summary>
		/// Removal counterpart of recipeLearned, with the same codes.
		/// </summary>
		[ORKEditorInfo("Recipe Removed", "This notification will be displayed when a crafting recipe has been removed.", "", label = new string[]{
				"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public CraftingNotification recipeForgotten = new CraftingNotification("%n removed");

		/// <summary>
		/// Shown after a recipe was used successfully. The "%" code becomes the recipe's formatted
		/// quantity.
		/// </summary>
		[ORKEditorInfo("Crafting Finished", "This notification will be displayed when a crafting recipe has been" +
		               " successfully used.", "", label = new string[]{
				"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public CraftingNotification recipeFinished = new CraftingNotification("%n finished");

		/// <summary>
		/// endFolds = 2 closes this foldout and the "Crafting Notifications" group.
		/// </summary>
		[ORKEditorInfo("Crafting Failed", "This notification will be displayed when using a crafting recipe has failed.", "", label = new string[]{
				"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true, endFolds = 2)]
		public CraftingNotification recipeFailed = new CraftingNotification("%n failed");

		/// <summary>
		/// Opens the "Durability Notifications" group. DurabilityNotification handles these codes,
		/// including the three precisions for durability, max durability and change. The default
		/// text combines the user name %un, the equipment name %n and the current durability %.
		/// </summary>
		[ORKEditorInfo(
			new string[]{"Durability Notifications", "Durability changes of the player's equipment can display notifications.", "", 
				"Weapon Increased", "This notification will be displayed when a weapon's durability increased.", ""}, 
			label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true)]
		public DurabilityNotification weaponIncreaseDurability = new DurabilityNotification("%un's %n durability increased to %.");

		/// <summary>
		/// Decrease counterpart of weaponIncreaseDurability, with identical codes.
		/// </summary>
		[ORKEditorInfo("Weapon Decreased", "This notification will be displayed when a weapon's durability decreased.", "", label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true)]
		public DurabilityNotification weaponDecreaseDurability = new DurabilityNotification("%un's %n durability dropped to %.");

		/// <summary>
		/// The help text ties this one to durability reaching 0. The default text uses only the
		/// user and equipment names.
		/// </summary>
		[ORKEditorInfo("Weapon Outworn", "This notification will be displayed when a weapon is outworn " +
		               "(i.e. durability dropped to 0).", "", label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true)]
		public DurabilityNotification weaponOutwornDurability = new DurabilityNotification("%un's %n is outworn.");

		/// <summary>
		/// Armor counterpart of weaponIncreaseDurability.
		/// </summary>
		[ORKEditorInfo("Armor Increased", "This notification will be displayed when an armor's durability increased.", "", label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true)]
		public DurabilityNotification armorIncreaseDurability = new DurabilityNotification("%un's %n durability increased to %.");

		/// <summary>
		/// Armor counterpart of weaponDecreaseDurability.
		/// </summary>
		[ORKEditorInfo("Armor Decreased", "This notification will be displayed when an armor's durability decreased.", "", label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true)]
		public DurabilityNotification armorDecreaseDurability = new DurabilityNotification("%un's %n durability dropped to %.");

		/// <summary>
		/// endFolds = 2 closes this foldout and the "Durability Notifications" group.
		/// </summary>
		[ORKEditorInfo("Armor Outworn", "This notification will be displayed when an armor is outworn " +
		               "(i.e. durability dropped to 0).", "", label = new string[]{
				"%n = equip name, %d = equip description, %i = equip icon",
				"%un = user name, %ud = user description, %ui = user icon",
				"% = durability (0), %1 = durability (0.0), %2 = durability (0.00)",
				"%m = max durability (0), %m1 = max durability (0.0), %m2 = max durability (0.00)",
				"%c = change (0), %c1 = change (0.0), %c2 = change (0.00)"}, endFoldout = true, endFolds = 2)]
		public DurabilityNotification armorOutwornDurability = new DurabilityNotification("%un's %n is outworn.");

		/// <summary>
		/// Opens the "Ability Notifications" group. It covers a single group member learning an
		/// ability, with "%" as the ability level in the label.
		/// </summary>
		[ORKEditorInfo(
			new string[]{"Ability Notifications", "Learning and forgetting abilities can display notifications.", "", 
				"Ability Learned", "This notification will be displayed when a member of the player's group learned an ability.", ""}, 
			label = new string[]{
				"%n = ability name, %d = ability description, %i = ability icon, % = ability level",
				"%un = user name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public AbilityNotification abilityLearned = new AbilityNotification("%un learned %n");

		/// <summary>
		/// Forget counterpart of abilityLearned, with the same codes.
		/// </summary>
		[ORKEditorInfo("Ability Forgotten", "This notification will be displayed when a member of the player's " +
			"group forgot an ability.", "", label = new string[]{
				"%n = ability name, %d = ability description, %i = ability icon, % = ability level",
				"%un = user name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public AbilityNotification abilityForgotten = new AbilityNotification("%un forgot %n");

		/// <summary>
		/// Covers abilities learned by the whole group rather than by one member. Per the help
		/// text, the %u codes take the group leader, and the default text names only the ability.
		/// </summary>
		[ORKEditorInfo("Group Ability Learned", "This notification will be displayed when the player's group learned an ability.\n" +
			"The user text codes use the leader of the group.", "", label = new string[]{
				"%n = ability name, %d = ability description, %i = ability icon, % = ability level",
				"%un = user name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public AbilityNotification groupAbilityLearned = new AbilityNotification("%n learned");

		/// <summary>
		/// endFolds = 2 closes this foldout and the "Ability Notifications" group.
		/// </summary>
		[ORKEditorInfo("Group Ability Forgotten", "This notification will be displayed when the player's group forgot an ability.\n" +
			"The user text codes use the leader of the group.", "", label = new string[]{
				"%n = ability name, %d = ability description, %i = ability icon, % = ability level",
				"%un = user name, %ud = user description, %ui = user icon"}, endFoldout = true, endFolds = 2)]
		public AbilityNotification groupAbilityForgotten = new AbilityNotification("%n forgotten");




		/// <summary>
		/// Opens the "Research Notifications" group. ResearchTreeNotification fills the tree codes,
		/// the research type codes (%t) and the user codes (%u).
		/// </summary>
		[ORKEditorInfo(
			new string[]{"Research Notifications", "Research changes can display notifications.", "", 
				"Research Tree Added", "This notification will be displayed when a research tree was added to the player combatants.", ""}, 
			label = new string[]{
				"%n = research tree name, %sn = research tree short name, %d = research tree description, %i = research tree icon",
				"%tn = research type name, %tsn = research type short name, %td = research type description, %ti = research type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public ResearchTreeNotification researchTreeAdded = new ResearchTreeNotification("%un learned %n.");

		/// <summary>
		/// Removal counterpart of researchTreeAdded.
		/// </summary>
		[ORKEditorInfo("Research Tree Removed", "This notification will be displayed when a research tree was removed " +
						"from the player combatants.", "", label = new string[]{
				"%n = research tree name, %sn = research tree short name, %d = research tree description, %i = research tree icon",
				"%tn = research type name, %tsn = research type short name, %td = research type description, %ti = research type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon"}, endFoldout = true)]
		public ResearchTreeNotification researchTreeRemoved = new ResearchTreeNotification("%un forgot %n.");

		/// <summary>
		/// ResearchItemNotification supports the widest code set here: item, item type, user,
		/// owning tree (%r), tree type (%rt), progress and max progress in three precisions, and
		/// research count and limit (%c, %cm).
		/// </summary>
		[ORKEditorInfo("Research Started", "This notification will be displayed when a player combatant started" +
						" research of a research item.", "", label = new string[]{
				"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%rn = research tree name, %rsn = research tree short name, %rd = research tree description, %ri = research tree icon",
				"%rtn = research type name, %rtsn = research type short name, %rtd = research type description, %rti = research type icon",
				"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
				"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
				"%c = research count, %cm = max research count (limit)"}, endFoldout = true)]
		public ResearchItemNotification researchStarted = new ResearchItemNotification("%un started researching %n.");

		/// <summary>
		/// Same codes as researchStarted, shown when research is canceled instead.
		/// </summary>
		[ORKEditorInfo("Research Canceled", "This notification will be displayed when a player combatant canceled" +
						" research of a research item.", "", label = new string[]{
				"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%rn = research tree name, %rsn = research tree short name, %rd = research tree description, %ri = research tree icon",
				"%rtn = research type name, %rtsn = research type short name, %rtd = research type description, %rti = research type icon",
				"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
				"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
				"%c = research count, %cm = max research count (limit)"}, endFoldout = true)]
		public ResearchItemNotification researchCanceled = new ResearchItemNotification("%un canceled researching %n.");

		/// <summary>
		/// endFolds = 2 closes this foldout and the "Research Notifications" group, ending the last
		/// group in the class.
		/// </summary>
		[ORKEditorInfo("Research Finished", "This notification will be displayed when a player combatant finished" +
						" research of a research item.", "", label = new string[]{
				"%n = research item name, %sn = research item short name, %d = research item description, %i = research item icon",
				"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
				"%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%rn = research tree name, %rsn = research tree short name, %rd = research tree description, %ri = research tree icon",
				"%rtn = research type name, %rtsn = research type short name, %rtd = research type description, %rti = research type icon",
				"%p = progress (0), %p1 = progress (0.0), %p2 = progress (0.00)",
				"%pm = max progress (0), %pm1 = max progress (0.0), %pm2 = max progress (0.00)",
				"%c = research count, %cm = max research count (limit)"}, endFoldout = true, endFolds = 2)]
		public ResearchItemNotification researchFinished = new ResearchItemNotification("%un finished researching %n.");



		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public InventoryNotificationSettings()
		{
		}

		#endregion



		#region Functions

		/// <summary>
		/// Loads the fields normally, then converts an older stored boolean "queue" into the enum.
		/// It runs after base.SetData, so the converted value replaces whatever the base loader
		/// set. Example: stored queue = true gives Queue, and queue = false gives Replace. Add is
		/// never produced from the older key.
		/// </summary>
		public override void SetData (DataObject data)
		{
			base.SetData (data);
			// IO fix
			if (data.Contains<bool>("queue"))
			{
				// Starts as false so that Get, which writes through ref, has a defined value to
				// overwrite.
				bool add = false;
				data.Get("queue", ref add);
				// Only Queue or Replace can result here, because the older format had just two
				// states.
				this.queue = add ? NotificationQueueType.Queue : NotificationQueueType.Replace;
			}
		}

		#endregion
	}

	#region ItemNotifications

	/// <summary>
	/// Inventory notification.
	/// </summary>
	[Serializable]
	public class InventoryNotification : BaseNotification
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public InventoryNotification()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the notification.</param>
		public InventoryNotification(string name)
		{
			// Copies the default text into every element of the inherited text array, which Show
			// indexes by ORK.Game.Language, so each language starts with the same wording. The
			// title array is not touched here.
			for (int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}

		#endregion



		#region Function

		/// <summary>
		/// Displays the notification.
		/// </summary>
		/// <param name="item">Item, weapon, armor or currency.</param>
		/// <param name="user">Combatant.</param>
		/// <param name="quantity">Quantity.</param>
		public void Show(Combatant user, IShortcut item, int quantity)
		{
			// Without an item nothing happens at all, not even audio. Only item is checked; user
			// feeds the %u codes whenever the box is built.
			if (item != null)
			{
				// Audio plays before the show check, so a notification set to play audio but not
				// show still makes its sound.
				this.PlayAudio();
				if (this.show)
				{
					// The bare "%" is replaced last because it is a prefix of every other code. If
					// it ran first it would consume the % of %n, %d and the others. The title is
					// built with the same chain only when useTitle is set, and is otherwise an
					// empty string. A portrait is attached only when showPortrait is set, using
					// portraitTypeID.
					ORK.GUI.AddNotification(NotificationKeys.Inventory, this.CreateBox(this.text[ORK.Game.Language]
							.Replace("%n", item.GetName())
							.Replace("%sn", item.GetShortName())
							.Replace("%d", item.GetDescription())
							.Replace("%i", item.GetIconTextCode())
							.Replace("%un", user.GetName())
							.Replace("%usn", user.GetShortName())
							.Replace("%ud", user.GetDescription())
							.Replace("%ui", user.GetIconTextCode())
							.Replace("%", item.FormatQuantity(quantity))
						, this.useTitle ?
							this.title[ORK.Game.Language]
							.Replace("%n", item.GetName())
							.Replace("%sn", item.GetShortName())
							.Replace("%d", item.GetDescription())
							.Replace("%i", item.GetIconTextCode())
							.Replace("%un", user.GetName())
							.Replace("%usn", user.GetShortName())
							.Replace("%ud", user.GetDescription())
							.Replace("%ui", user.GetIconTextCode())
							.Replace("%", item.FormatQuantity(quantity)) : ""
						, this.showPortrait ? item.GetPortrait(this.portraitTypeID) : null)
						, ORK.InventorySettings.notifications.queue);
				}
			}
		}

		#endregion
	}


	/// <summary>
	/// Crafting notification.
	/// </summary>
	[Serializable]
	public class CraftingNotification : BaseNotification
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public CraftingNotification()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the notification.</param>
		public CraftingNotification(string name)
		{
			// Copies the default text into every language slot, the same way as
			// InventoryNotification.
			for (int i = 0; i < this.text.Length; i++)
			{
				this.text[i] = name;
			}
		}

		#endregion



		#region Function

		/// <summary>
		/// Displays the notification.
		/// </summary>
		/// <param name="recipe">Crafting recipe.</param>
		/// <param name="user">Combatant.</param>
		/// <param name="quantity">Quantity.</param>
		public void Show(Combatant user, CraftingRecipe recipe, int quantity)
		{
			// A null recipe skips both the audio and the box.
			if (recipe != null)
			{
				// Audio is independent of show, as in InventoryNotification.Show.
				this.PlayAudio();
				if (this.show)
				{
					// Fetches the recipe's type content once and reuses it for both the text and
					// the title chains.
					var type = recipe.GetTypeContent();
					// The %t codes run before the bare "%", which again comes last so it can't eat
					// the prefix of longer codes. Example: "%n finished" for recipe "Rope" becomes
					// "Rope finished". The box is queued under the same Inventory key and the same
					// queue setting as inventory notifications.
					ORK.GUI.AddNotification(NotificationKeys.Inventory, this.CreateBox(this.text[ORK.Game.Language]
							.Replace("%n", recipe.GetName())
							.Replace("%sn", recipe.GetShortName())
							.Replace("%d", recipe.GetDescription())
							.Replace("%i", recipe.GetIconTextCode())
							.Replace("%tn", type.GetName())
							.Replace("%tsn", type.GetShortName())
							.Replace("%td", type.GetDescription())
							.Replace("%ti", type.GetIconTextCode())
							.Replace("%un", user.GetName())
							.Replace("%usn", user.GetShortName())
							.Replace("%ud", user.GetDescription())
							.Replace("%ui", user.GetIconTextCode())
							.Replace("%", recipe.FormatQuantity(quantity))
						, this.useTitle ?
							this.title[ORK.Game.Language]
							.Replace("%n", recipe.GetName())
							.Replace("%sn", recipe.GetShortName())
							.Replace("%d", recipe.GetDescription())
							.Replace("%i", recipe.GetIconTextCode())
							.Replace("%tn", type.GetName())
							.Replace("%tsn", type.GetShortName())
							.Replace("%td", type.GetDescription())
							.Replace("%ti", type.GetIconTextCode())
							.Replace("%un", user.GetName())
							.Replace("%usn", user.GetShortName())
							.Replace("%ud", user.GetDescription())
							.Replace("%ui", user.GetIconTextCode())
							.Replace("%", recipe.FormatQuantity(quantity)) : ""
						, this.showPortrait ? recipe.GetPortrait(this.portraitTypeID) : null)
						, ORK.InventorySettings.notifications.queue);
				}
			}
		}

		#endregion
	}
	#endregion



	#region EquipmentPartChange

	/// <summary>
	/// Equipment part change.
	/// </summary>
	[Serializable]
	public class EquipmentPartChange : BaseData
	{
		/// <summary>
		/// Holds the data ID of the equipment part. Use passes it unchanged to the matching
		/// Equipment add or remove call.
		/// </summary>
		[ORKEditorHelp("Equipment Part", "Select the equipment part that will be used.", "")]
		[ORKEditorInfo(DataType=ORKDataType.EquipmentParts)]
		/// <summary>
		/// The data id of the equipment part.
		/// </summary>
		public int partID = 0;
		/// <summary>
		/// Chooses which collection on combatant.Equipment is changed: extra parts, blocked parts
		/// or blocked viewers. SetData may switch it to BlockedPart when loading older data.
		/// </summary>
		[ORKEditorHelp("Part Change", "Select how the equipment part will be changed:\n" +
			"- Additional Part: It will be used as an additional part. Additional parts will grant extra equipment parts to the combatant.\n" +
			"- Blocked Part: It will be used as a blocked part. Blocked parts wont be available to the cobmatant.\n" +
			"- Blocked Viewer: It will be used as a blocked equipment viewer for the equipment part. " +
			"Blocked viewers don't display their equipment on the combatant ('Equipment Viewer' components).", "")]
		/// <summary>
		/// The type of change.
		/// </summary>
		public EquipPartChangeType change = EquipPartChangeType.AdditionalPart;
		/// <summary>
		/// Chooses between the add and remove call within the collection that change picked.
		/// </summary>
		[ORKEditorHelp("Change", "Either add or remove the equipment part.", "")]
		/// <summary>
		/// The way to change the part.
		/// </summary>
		public SimpleChangeType type = SimpleChangeType.Add;

		/// <summary>
		/// Constructor
		/// </summary>
		public EquipmentPartChange()
		{
		}



		#region Functions

		/// <summary>
		/// Loads normally, then maps an older boolean "isBlocked" onto change. true sets
		/// BlockedPart, while false leaves the loaded or default value (AdditionalPart) as it is.
		/// It runs after base.SetData so the mapping wins.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData (data);
			// IO fix
			if (data.Contains<bool>("isBlocked"))
			{
				bool block = false;
				// Get writes through ref, so block keeps false unless the stored value says
				// otherwise.
				data.Get("isBlocked", ref block);
				if (block)
				{
					this.change = EquipPartChangeType.BlockedPart;
				}
			}
		}

		/// <summary>
		/// Use change on the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Use(Combatant combatant)
		{
			// A null combatant makes the call a no-op.
			if (combatant != null)
			{
				// Picks a collection by change, then the operation by type. Example: change =
				// BlockedViewer with type = Remove calls RemoveBlockedViewer(partID). A type other
				// than Add or Remove leaves the equipment unchanged.
				if (this.change == EquipPartChangeType.AdditionalPart)
				{
					if (this.type == SimpleChangeType.Add)
					{
						// Grants the combatant an extra part with this ID.
						combatant.Equipment.AddEquipmentPart(this.partID);
					}
					else if (SimpleChangeType.Remove == this.type)
					{
						// Removes an extra part added earlier with this ID.
						combatant.Equipment.RemoveEquipmentPart(this.partID);
					}
				}
				else if (EquipPartChangeType.BlockedPart == this.change)
				{
					if (this.type == SimpleChangeType.Add)
					{
						// Blocks this part so it is not available to the combatant.
						combatant.Equipment.AddBlockedEquipmentPart(this.partID);
					}
					else if (SimpleChangeType.Remove == this.type)
					{
						// Lifts a block set on this part.
						combatant.Equipment.RemoveBlockedEquipmentPart(this.partID);
					}
				}
				else if (EquipPartChangeType.BlockedViewer == this.change)
				{
					if (this.type == SimpleChangeType.Add)
					{
						// Blocks the viewer for this part, so equipment viewers stop showing its
						// equipment on the combatant.
						combatant.Equipment.AddBlockedViewer(this.partID);
					}
					else if (SimpleChangeType.Remove == this.type)
					{
						// Lifts a viewer block set on this part.
						combatant.Equipment.RemoveBlockedViewer(this.partID);
					}
				}
			}
		}

		#endregion

	}
	#endregion
}
