/*
 * Holds the editor-set data for one crafting recipe and runs the whole crafting sequence, from the
 * ingredient check to the created items. A craft starts in one of the CreateItem overloads: it
 * checks CanCreate, may run the pre-crafting game event and its after-event requirement, removes
 * the ingredients and then hands over to UseIngredients. UseIngredients may run the ingredient
 * event and then calls Create, which rolls the success and critical chances, builds the outcome
 * items and adds them to the combatant's inventory. The caller's NotifyBool is passed through
 * every stage and called with true on success, or with false when a check or the chance roll
 * fails. Both CanCreate overloads use GetSummedUpIngredients, so repeated ingredient entries are
 * checked as one total. SetData converts stored keys into the current fields, and the remaining
 * members serve menus: icon code, type lookups, portrait and quantity formatting.
 */
using System;
using System.Collections.Generic;
using MivoDor.AI;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Crafting recipe class that define the crafting chance, critical chance and the ingredients and outcomes of a created item.
	/// </summary>
	[Serializable]
	public class CraftingRecipe : BaseLanguageData, IContent, IContentSimple, IPortraitContent
	{
		/// <summary>
		/// The recipe type ID.
		/// </summary>
		[ORKEditorHelp("Crafting Type", "Select the crafting type of this recipe.", "")]
		public int typeID = 0;
		/// <summary>
		/// The combatant has to consume the ingredients to use it and when all ingredients are consumed, it will be removed.
		/// </summary>
		[ORKEditorHelp("Consume Recipe", "Using this crafting recipe will consume it (i.e. remove it).\n" +
			"If enabled, crafting recipes can be collected multiple times and they're treated similar to items.\n" +
			"If disabled, crafting recipes are treated as knowledge.")]
		public bool consume = false;

		/// <summary>
		/// Additional to the faction's take item sympathy change, this will be added to the change.
		/// </summary>
		[ORKEditorInfo(separator = true), ORKEditorHelp("Sympathy Change", "Additional to the faction's take item sympathy change, " +
			"this value will be added to the change.\nUse negative values to decrease sympathy, positive values to increase.", "")]
		public float sympathyChange = 0.0f;

		/// <summary>
		/// Whether or not a chance will be used.
		/// </summary>
		[ORKEditorInfo(separator = true), ORKEditorHelp("Use Chance", "A chance is used to determine if the crafting is successful.\n" +
			"If disabled, the crafting is always successful.", "")]
		public bool useChance = false;
		/// <summary>
		/// The chance in percent - output: success.
		/// </summary>
		[ORKEditorInfo("Crafting Chance (%)", "Define the crafting success chance.\nThe crafting is successful if a random float number " +
			"between two values (default 0 and 100, you can change this in the game settings) is less or equal to this value.", "", endFoldout = true),
        ORKEditorLayout("useChance", true, autoInit = true)]
		public FloatValue chance;
		/// <summary>
		/// The audio clip played if crafting is not successful.
		/// </summary>
		[ORKEditorHelp("Fail Clip", "Select the audio clip that will be played when the crafting failed.\nSelect none to not play an audio clip.", ""),
		ORKEditorLayout("useChance", true, autoInit = true)]
		public AssetSource<AudioClip> failClip;
		/// <summary>
		/// The game event if crafting is not successful.
		/// </summary>
		[ORKEditorHelp("Fail Game Event", "Select a game event that will be started when crafting fails.\n" +
			"The combatant used to craft is available as the starting object.", ""), ORKEditorLayout(endCheckGroup = true)]
		public AssetSource<ORKGameEvent> failGameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// Wait for the game event to finish.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for the game event to finish before reporting the failed crafting outcome."), ORKEditorInfo(indent = true),
		ORKEditorLayout("failGameEvent.HasAsset", true, endCheckGroup = true)]
		public bool failEventWait = false;
		
		/// <summary>
		/// Whether or not a critical chance will be used.
		/// </summary>
		[ORKEditorInfo(separator = true), ORKEditorHelp("Use Critical Chance", "A chance is used to determine if the crafting's outcome is critical or normal.\n" +
			"When using critical chance and it succeeds, the critical outcome will be created, otherwise the (regular) outcome.\n" +
			"If disabled, the crafting will always create the normal outcome.", "")]
		public bool useCriticalChance = false;
		/// <summary>
		/// The critical chance in percent - output: critical.
		/// </summary>
		[ORKEditorInfo("Critical Chance (%)", "Define the critical success chance.\nIf the critical chance succeeds, the critical outcomes will be created instead of the outcomes." +
			"The critical chance is successful if the a random float number between two values (default 0 and 100, you can change this in the game settings) is less or equal to this value.", "", endFoldout = true),
        ORKEditorLayout("useCriticalChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue criticalChance;
		/// <summary>
		/// The audio clip played if the critical chance succeeded.
		/// </summary>
		[ORKEditorHelp("Critical Clip", "Select the audio clip that will be played when the critical chance succeeded.\nSelect none to not play an audio clip.", ""),
		ORKEditorLayout("useCriticalChance", true, autoInit = true)]
		public AssetSource<AudioClip> criticalClip;

		/// <summary>
		/// The sound channel index in which the sound will be played.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Audio Settings"),
		ORKEditorHelp("Sound Channel", "Define the sound channel that will be used.\nThe default channel is 0."), ORKEditorLimit(0, false)]
		public int channel = 0;
		/// <summary>
		/// Clip played on using a crafting recipe with success.
		/// </summary>
		[ORKEditorHelp("Success Clip", "Select the audio clip that will be played when the crafting has been successful.\nSelect none to not play an audio clip."),
		ORKEditorInfo(separator = true)]
		public AssetSource<AudioClip> successClip = new AssetSource<AudioClip>();
		/// <summary>
		/// The success volume.
		/// </summary>
		[ORKEditorHelp("Success Volume", "The volume used to play the success clip (between 0 and 1)."),
		ORKEditorLimit(0.0f, 1.0f)]
		public float successVolume = 1.0f;
		/// <summary>
		/// The fail volume.
		/// </summary>
		[ORKEditorHelp("Fail Volume", "The volume used to play the fail clip (between 0 and 1)."), ORKEditorLayout(endCheckGroup = true),
		ORKEditorLimit(0.0f, 1.0f)]
		public float failVolume = 1.0f;
		/// <summary>
		/// The critical volume.
		/// </summary>
		[ORKEditorHelp("Critical Volume", "The volume used to play the critical clip (between 0 and 1)."), ORKEditorLayout(endCheckGroup = true),
		ORKEditorLimit(0.0f, 1.0f)]
		public float criticalVolume = 1.0f;
		
		/// <summary>
		/// The own number format.
		/// </summary>
		[ORKEditorInfo(separator = true), ORKEditorHelp("Own Number Format", "This crafting recipe overrides the default number formats defined in the text display settings.", "")]
		public bool ownNumberFormat = false;
		/// <summary>
		/// The format used to display the quantity within this crafting recipe.
		/// </summary>
		[ORKEditorHelp("Quantity Format", "The format used to display the quantity of this crafting recipe."), ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true), ORKEditorInfo(expandWidth = true, endFoldout = true)]
		public string quantityFormat = "0";

		/// <summary>
		/// The item prefab.
		/// </summary>
		[ORKEditorInfo("Prefab Settings", "Define the prefab used to display this crafting recipe in a scene.\n" +
			"Optionally use conditional prefabs to display different prefabs based on variable conditions.", "", endFoldout = true)]
		public ItemPrefabSettings prefabSettings = new ItemPrefabSettings();
		
		/// <summary>
		/// Price setting class defining buy and sell prices of this crafting recipe.
		/// </summary>
		[ORKEditorInfo("Price Settings", "Set the prices for buying and selling this crafting recipe.", "", endFoldout = true)]
		public PriceSettings price = new PriceSettings();
		
		/// <summary>
		/// The requirements to use this recipe.
		/// </summary>
		[ORKEditorInfo("Use Requirements", "Allowing to use this recipe can depend on status requirements and game variable conditions.\n" +
			"If the requirements are met, the user can create the recipe (the 'Use Chance' check will determine if the creation is successful).", ""),
		ORKEditorHelp("Use Requirements", "Use status requirements and game variable conditions.", "")]
		public bool useRequirements = false;
		/// <summary>
		/// The requirement.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true), 
		ORKEditorLayout("useRequirements", true, endCheckGroup = true, autoInit = true)]
		public SimpleCombatantRequirement requirement;

		/// <summary>
		/// The pre-crafting game event.
		/// </summary>
		[ORKEditorInfo("Pre-Crafting Game Event", "Optionally use a game event before starting the actual crafting.\n" +
			"The game event will be used before consuming the ingredients, but requires the recipe to be useable (i.e. combatant having the ingredients and the 'Use Requirements' being valid).\n" +
			"You can optionally use additional conditions for checking if crafting should be used after the event, otherwise crafting will start after the event finished.", ""),
		ORKEditorHelp("Game Event", "Select a game event that will be started before crafting and before the ingredients have been consumed.\n" +
			"The ingredient items are available as (local) selected data using the 'action' key.\n" +
			"The combatant used to craft is available as the starting object.", "")]
		public AssetSource<ORKGameEvent> preGameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// Use event for each item.
		/// </summary>
		[ORKEditorHelp("Per Item", "The game event will be started per item (ingredient).\nThe item is available as (local) selected data using the 'action' key."),
		ORKEditorLayout("preGameEvent.HasAsset", true), ORKEditorInfo(indent = true)]
		public bool preEventPerItem = false;
		/// <summary>
		/// The after event requirement.
		/// </summary>
		[ORKEditorInfo("After Event Requirements", "Define requirements that must be valid after the game event in order to use the crafting recipe.",
			"", endFoldout = true, endFolds = 2), ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public SimpleCombatantRequirement preEventRequirement;

		/// <summary>
		/// Show a notification on consuming ingredients.
		/// </summary>
		[ORKEditorInfo("Ingredients", "The ingredients define which items, weapons or armors are needed to create the outcome.\n" +
			"There always has to be at least one ingredient."), ORKEditorHelp("Show Notification", "Consuming ingredients will display a notification.")]
		public bool ingredientShowNotification = true;
		/// <summary>
		/// Show a console message on consuming ingredients.
		/// </summary>
		[ORKEditorHelp("Show Console", "Consuming ingredients will be displayed in the console.")]
		public bool ingredientShowConsole = true;
		/// <summary>
		/// The ingredient game event.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select a game event that will be started before crafting, but after the ingredients have been consumed.\n" +
			"The ingredient items are available as (local) selected data using the 'action' key.\n" +
			"The combatant used to craft is available as the starting object.", "")]
		public AssetSource<ORKGameEvent> ingredientGameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// Wait for the game event to finish.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for the game event to finish before doing the actual crafting."), ORKEditorInfo(indent = true),
		ORKEditorLayout("ingredientGameEvent.HasAsset", true)]
		public bool ingredientEventWait = false;
		/// <summary>
		/// Use event for each item.
		/// </summary>
		[ORKEditorHelp("Per Item", "The game event will be started per item (ingredient).\nThe item is available as (local) selected data using the 'action' key."),
		ORKEditorLayout(endCheckGroup = true), ORKEditorInfo(indent = true)]
		public bool ingredientEventPerItem = false;
		/// <summary>
		/// The ingredients.
		/// </summary>
		[ORKEditorInfo(endFoldout = true), ORKEditorArray(false, "Add Ingredient", "Add an ingredient to this recipe.", "",
			 "Remove", "Remove this ingredient from the list.", "", noRemoveCount = 1, isCopy = true, isMove = true, foldout = true,
			 foldoutText = new string[] { "Ingredient", "This item, weapon or armor is needed to create the outcome.\n" +
			 "Use the chance setting to determine if the item will be consumed.", "" })]
		public ItemGain[] ingredient = new ItemGain[] { new ItemGain() };
		
		/// <summary>
		/// Show a notification on creation outcomes.
		/// </summary>
		[ORKEditorInfo("Outcomes", "The outcomes define which items, weapons or armors are created by this recipe.\n" +
			"There has to be at least one outcome."), ORKEditorHelp("Show Notification", "Adding outcomes will display a notification.")]
		public bool outcomeShowNotification = true;
		/// <summary>
		/// Show a console message on creation outcomes.
		/// </summary>
		[ORKEditorHelp("Show Console", "Adding outcomes will be displayed in the console.")]
		public bool outcomeShowConsole = true;
		/// <summary>
		/// The outcome game event.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select a game event that will be started after crafting the items.\n" +
			"The created items are available as (local) selected data using the 'action' key.\n" +
			"The combatant used to craft is available as the starting object.", "")]
		public AssetSource<ORKGameEvent> outcomeGameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// Wait for the game event to finish.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for the game event to finish before reporting the successful crafting outcome."), ORKEditorInfo(indent = true),
		ORKEditorLayout("outcomeGameEvent.HasAsset", true)]
		public bool outcomeEventWait = false;
		/// <summary>
		/// Use event for each item.
		/// </summary>
		[ORKEditorHelp("Per Item", "The game event will be started per item (outcome).\nThe created item is available as (local) selected data using the 'action' key."),
		ORKEditorLayout(endCheckGroup = true), ORKEditorInfo(indent = true)]
		public bool outcomeEventPerItem = false;
		
		/// <summary>
		/// The outcomes.
		/// </summary>
		[ORKEditorInfo(endFoldout = true), ORKEditorArray(false, "Add Outcome", "Add an outcome to this recipe.", "",
			 "Remove", "Remove this outcome from the list.", "", noRemoveCount = 1, isCopy = true, isMove = true, foldout = true,
			 foldoutText = new string[] { "Outcome", "This item, weapon or armor will be created by the recipe.\n" +
			 "Use the chance setting to determine if the item will be created.", "" })]
		public ItemGain[] outcome = new ItemGain[] { new ItemGain() };

		/// <summary>
		/// Show a notification on critical outcomes.
		/// </summary>
		[ORKEditorInfo("Critical Outcomes", "The critical outcomes define which items, weapons or armors are created by this recipe " +
			"when the critical chance succeeds.\nThere has to be at least one outcome."), ORKEditorHelp("Show Notification", "Adding critical outcomes will display a notification."),
		ORKEditorLayout("useCriticalChance", true)]
		public bool critOutcomeShowNotification = true;
		/// <summary>
		/// Show a console message on creation critical outcomes.
		/// </summary>
		[ORKEditorHelp("Show Console", "Adding critical outcomes will be displayed in the console.")]
		public bool critOutcomeShowConsole = true;
		/// <summary>
		/// The critical outcome game event.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select a game event that will be started after crafting the items.\n" +
			"The created items are available as (local) selected data using the 'action' key.\n" +
			"The combatant used to craft is available as the starting object.", "")]
		public AssetSource<ORKGameEvent> critOutcomeGameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// Wait for the game event to finish.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for the game event to finish before reporting the successful crafting outcome."), ORKEditorInfo(indent = true),
		ORKEditorLayout("critOutcomeGameEvent.HasAsset", true)]
		public bool critOutcomeEventWait = false;
		/// <summary>
		/// Use event for each item.
		/// </summary>
		[ORKEditorHelp("Per Item", "The game event will be started per item (critical outcome).\nThe created item is available as (local) selected data using the 'action' key."),
		ORKEditorLayout(endCheckGroup = true), ORKEditorInfo(indent = true)]
		public bool critOutcomeEventPerItem = false;
		
		/// <summary>
		/// The critical outcomes.
		/// </summary>
		[ORKEditorInfo(endFoldout = true), ORKEditorArray(false, "Add Critical Outcome", "Add a critical outcome to this recipe.", "",
			 "Remove", "Remove this critical outcome from the list.", "", noRemoveCount = 1, isCopy = true, isMove = true, foldout = true,
			 foldoutText = new string[] { "Critical Outcome", "This item, weapon or armor will be created by the recipe when the critical chance succeeds.\n" +
			 "Use the chance setting to determine if the item will be created.", "" }),
		ORKEditorLayout(endCheckGroup = true)]
		public ItemGain[] critOutcome = new ItemGain[] { new ItemGain() };

		/// <summary>
		/// Whether or not this crafting recipe has an individual layout.
		/// </summary>
		[ORKEditorInfo("Recipe Layout", "A recipe can override the default recipe layout setting (found in the inventory settings)."),
		ORKEditorHelp("Own Layout", "This recipe overrides the default recipe layout setting (defined in the inventory settings).")]
		public bool ownLayout = false;
		/// <summary>
		/// The layout of this crafting recipe, if individual layout is used.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true, labelText = "Recipe Layout"), 
		ORKEditorLayout("ownLayout", true, endCheckGroup = true, autoInit = true)]
		public CraftingRecipeLayout layout;

		/// <summary>
		/// Whether or not this crafting recipe has individual notifications.
		/// </summary>
		[ORKEditorInfo("Notification Settings", "Crafting recipes can override the default crafting notifications."),
		ORKEditorHelp("Own Notifications", "This crafting recipe overrides the default crafting notifications.")]
		public bool ownNotifications = false;
		/// <summary>
		/// The notification, when the crafting recipe was added.
		/// </summary>
		[ORKEditorInfo("Recipe Added", "This notification will be displayed when this crafting recipe has been added.", "",
			endFoldout = true, label = new string[] {
			"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon" }), ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public CraftingNotification learnedNotification;
		/// <summary>
		/// The notification, when the crafting recipe is forgotten.
		/// </summary>
		[ORKEditorInfo("Recipe Removed", "This notification will be displayed when this crafting recipe has been removed.", "",
			endFoldout = true, label = new string[] {
			"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon" }), ORKEditorLayout(autoInit = true)]
		public CraftingNotification forgottenNotification;
		/// <summary>
		/// The notification, when the crafting is finished.
		/// </summary>
		[ORKEditorInfo("Crafting Finished", "This notification will be displayed when this crafting recipe has been successfully used.", "",
			endFoldout = true, label = new string[] {
			"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon" }), ORKEditorLayout(autoInit = true)]
		public CraftingNotification finishedNotification;
		/// <summary>
		/// The notification, when the crafting failed.
		/// </summary>
		[ORKEditorInfo("Crafting Failed", "This notification will be displayed when using this crafting recipe has failed.", "",
			endFoldout = true, endFolds = 2, label = new string[] {
			"%n = recipe name, %sn = recipe short name, %d = recipe description, %i = recipe icon, % = quantity",
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon",
			"%un = user name, %usn = user short name, %ud = user description, %ui = user icon" }), ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public CraftingNotification failedNotification;

		/// <summary>
		/// Whether or not this recipes texts are individual.
		/// </summary>
		[ORKEditorInfo("Console Texts", "A crafting recipe can override the default console texts."),
		ORKEditorHelp("Own Adding Text", "This crafting recipe overrides the default console adding text.")]
		public bool ownConsoleLearning = false;
		/// <summary>
		/// The text settings on recipe added.
		/// </summary>
		[ORKEditorInfo("Adding Text", "The text displayed for adding this crafting recipe.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleLearning", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextCrafting consoleLearning;

		/// <summary>
		/// Whether or not this recipes removing text is individual.
		/// </summary>
		[ORKEditorHelp("Own Removing Text", "This crafting recipe overrides the default console removing text.", ""), ORKEditorInfo(separator = true)]
		public bool ownConsoleForgetting = false;
		/// <summary>
		/// The text settings on recipe removed.
		/// </summary>
		[ORKEditorInfo("Removing Text", "The text displayed for removing this crafting recipe.", "", endFoldout = true, endFolds = 2), 
		ORKEditorLayout("ownConsoleForgetting", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextCrafting consoleForgetting;
		
		/// <summary>
		/// The portrait.
		/// </summary>
		[ORKEditorInfo("Portraits", "The crafting recipe can display a portrait in menus when it's selected.", "", endFoldout = true),
		ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "",
			isMove = true, isCopy = true, foldout = true, foldoutText = new string[] { "Portrait", "Define the portrait that will be used.", "" })]
		public TypePrefabViewPortrait[] portrait = new TypePrefabViewPortrait[0];
		
		/// <summary>
		/// Init.
		/// </summary>
		public CraftingRecipe()
			: base()
		{
			// Every field marked autoInit in the editor gets an instance here, so the crafting
			// code can call Check, Show or GetValue on them without null checks even while the
			// matching toggle is off.
			this.portrait = new TypePrefabViewPortrait[0];
			this.requirement = new SimpleCombatantRequirement();
			this.preEventRequirement = new SimpleCombatantRequirement();
			this.layout = new CraftingRecipeLayout();
			this.learnedNotification = new CraftingNotification();
			this.forgottenNotification = new CraftingNotification();
			this.finishedNotification = new CraftingNotification();
			this.failedNotification = new CraftingNotification();
			this.consoleLearning = new ConsoleTextCrafting();
			this.consoleForgetting = new ConsoleTextCrafting();
			this.failClip = new AssetSource<AudioClip>();
			this.criticalClip = new AssetSource<AudioClip>();
			this.chance = new FloatValue();
			this.criticalChance = new FloatValue();
		}
		/// <summary>
		/// Init with name.
		/// </summary>
		public CraftingRecipe(string name)
			: base(name)
		{
			// Same setup as the parameterless constructor, so a recipe created with a name has the
			// same non-null sub-objects before SetData runs.
			this.portrait = new TypePrefabViewPortrait[0];
			this.requirement = new SimpleCombatantRequirement();
			this.preEventRequirement = new SimpleCombatantRequirement();
			this.layout = new CraftingRecipeLayout();
			this.learnedNotification = new CraftingNotification();
			this.forgottenNotification = new CraftingNotification();
			this.finishedNotification = new CraftingNotification();
			this.failedNotification = new CraftingNotification();
			this.consoleLearning = new ConsoleTextCrafting();
			this.consoleForgetting = new ConsoleTextCrafting();
			this.failClip = new AssetSource<AudioClip>();
			this.criticalClip = new AssetSource<AudioClip>();
			this.chance = new FloatValue();
			this.criticalChance = new FloatValue();
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base call comes first because the checks below read useChance and
			// useCriticalChance, which are only correct after the stored data has been loaded into
			// the fields.
			base.SetData(data);

            // A stored "usePortrait" flag means the portraits are kept under separate keys, so
            // UpgradeData builds the whole portrait array from them and replaces whatever the
            // array held.
            if (data.Contains<bool>("usePortrait"))
            {
                this.portrait = TypePrefabViewPortrait.UpgradeData(data, "usePortrait", "portrait");
            }
            
            // A GameObject under "prefab" is turned into the prefab settings together with its
            // "spawnOffset"; only when that key is missing is a nested "itemPrefab" data object
            // read instead, so at most one of the two sources is used.
            if (data.Contains<GameObject>("prefab"))
            {
                this.prefabSettings.prefab.Upgrade(data, "prefab", "spawnOffset");
            }
            else if (data.Contains<DataObject>("itemPrefab"))
            {
                this.prefabSettings.prefab.SetData(data.GetFile("itemPrefab"));
            }
            if (data.Contains<AudioClip>("successClip"))
            {
                // A stored "successClip" AudioClip is taken as the sign that the clips are kept in
                // plain form, so all three clips are converted together in this one branch.
                this.successClip.Upgrade(data, "successClip");
                // The fail clip is read only when the recipe uses a success chance, because only
                // then can the fail branch in Create play it; a fresh AssetSource is created so no
                // earlier value is kept.
                if (this.useChance)
                {
                    this.failClip = new AssetSource<AudioClip>();
                    this.failClip.Upgrade(data, "failClip");
                }
                // The critical clip is converted under the same rule, only when the critical
                // chance is enabled.
                if (this.useCriticalChance)
                {
                    this.criticalClip = new AssetSource<AudioClip>();
                    this.criticalClip.Upgrade(data, "criticalClip");
                }
            }
        }

        /// <summary>
        /// Gets the summed up ingredients list.
        /// </summary>
        /// <returns>The summed up ingredients list.</returns>
        /// <param name="combatant">Combatant.</param>
        public List<ItemGainSimple> GetSummedUpIngredients(Combatant combatant)
        {
			// Uses the recipe's own ingredient array; the overload below can also sum any other
			// ItemGain array.
			return this.GetSummedUpIngredients(combatant, this.ingredient);
        }
        /// <summary>
        /// Gets the summed up ingredients list.
        /// </summary>
        /// <returns>The summed up ingredients list.</returns>
        /// <param name="combatant">Combatant.</param>
        public List<ItemGainSimple> GetSummedUpIngredients(Combatant combatant, ItemGain[] items)
        {
            // Merges entries that point to the same item so that one total can be checked against
            // an inventory. For example, ingredients [potion x2, potion x3, sword level 1 x1,
            // sword level 2 x1] give [potion x5, sword level 1 x1, sword level 2 x1].
            List<ItemGainSimple> ingredients = new List<ItemGainSimple>();
            // The output list keeps the order in which each distinct item first appears in the
            // input.
            for (int i = 0; i < items.Length; i++)
            {
                bool found = false;
                // A linear search through the entries summed so far, so the cost grows with the
                // square of the ingredient count, which is fine for short recipe lists.
                for (int j = 0; j < ingredients.Count; j++)
                {
                    // Type and ID must always match; the level only counts for weapons and armors,
                    // so items of different levels are merged, while weapons or armors of
                    // different levels stay separate entries.
                    if (ingredients[j].type == items[i].type &&
                        ingredients[j].id == items[i].id &&
                        (!(items[i].IsWeapon() || items[i].IsArmor())
                            || ingredients[j].level == items[i].level))
                    {
                        found = true;
                        // A merged entry grows by the quantity GetQuantity returns for this
                        // combatant, with the combatant passed both as user and as target.
                        ingredients[j].quantity += items[i].GetQuantity(combatant, combatant);
                        break;
                    }
                }
                // Only the first entry for an item is turned into a new ItemGainSimple; later
                // matches just add to its quantity.
                if (!found)
                {
                    ItemGainSimple g = items[i].ToSimpleGain(combatant);
                    // A first entry whose quantity works out to zero or less is dropped, so it
                    // never blocks crafting. A later entry for the same item then finds no match
                    // and starts its own entry.
                    if (g.quantity > 0)
                    {
                        ingredients.Add(g);
                    }
                }
            }
            // The returned list is built on every call and belongs to the caller, so changing its
            // quantities does not touch the recipe.
            return ingredients;
        }

        /// <summary>
        /// Check whether the combatant can create the item (has ingredients).
        /// </summary>
        /// <returns>True</returns>
        /// <c>false</c>
        /// <param name="combatant">Combatant.</param>
        public bool CanCreate(Combatant combatant)
        {
            // A null combatant fails at once. The use requirement is only checked when
            // useRequirements is on, and any failed check returns false without looking at the
            // ingredients.
            if (combatant != null && (!this.useRequirements || this.requirement.Check(combatant)))
            {
                // Summed totals are checked instead of single entries, so two entries of potion x2
                // need four potions in the inventory, not two.
                List<ItemGainSimple> ingredients = this.GetSummedUpIngredients(combatant);
                for (int i = 0; i < ingredients.Count; i++)
                {
                    // Stops at the first ingredient the inventory lacks.
                    if (!ingredients[i].Has(combatant.Inventory))
                    {
                        return false;
                    }
                }
                // An ingredient list that is empty after summing passes, so only the requirement
                // check can block such a recipe.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Check whether the combatant can create the item (has ingredients).
        /// </summary>
        /// <returns>True</returns>
        /// <c>false</c>
        /// <param name="combatant">Combatant.</param>
        public bool CanCreate(Combatant combatant, List<IShortcut> items, CraftingListCreationType creationType)
        {
            // Checks a given list of items, such as items placed in a crafting menu, against the
            // recipe instead of the combatant's whole inventory; the requirement rule is the same
            // as in the overload above.
            if (combatant != null && (!this.useRequirements || this.requirement.Check(combatant)))
            {
                // A temporary inventory is filled with copies of the given items, so the checks
                // and removals below work on it and leave both the list and the combatant's
                // inventory unchanged.
                Inventory inv = new Inventory();
                for (int i = 0; i < items.Count; i++)
                {
                    // Each copy keeps the quantity of its shortcut, so a list entry of herb x3
                    // adds three herbs to the temporary inventory.
                    inv.AddAccess(items[i].GetCopy(items[i].Quantity), false, false, false);
                }
                List<ItemGainSimple> ingredients = this.GetSummedUpIngredients(combatant);
                for (int i = 0; i < ingredients.Count; i++)
                {
                    // Each matched total is removed from the temporary inventory so that what is
                    // left afterwards shows which given items the recipe does not use.
                    if (ingredients[i].Has(inv))
                    {
                        ingredients[i].Remove(inv, false, false, false);
                    }
                    else
                    {
                        // A single missing or short ingredient makes the whole list fail.
                        return false;
                    }
                }
                // With Exact, the list must be used up completely. For example, a list of herb x3
                // and stone x1 against a recipe needing herb x2 leaves herb x1 and the stone, so
                // Exact returns false, while any other creation type returns true.
                if (creationType == CraftingListCreationType.Exact)
                {
                    return inv.IsEmpty;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Creates the item with given combatant and automatically consumes the ingredients.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="notify">Notification after completion.</param>
		public void CreateItem(Combatant combatant, NotifyBool notify)
        {
            // Runs the check again here, so callers do not need to call CanCreate first; a failed
            // check ends in notify(false) below.
            if (combatant != null && this.CanCreate(combatant))
            {
                // The shortcuts are built from the ingredient entries before anything is removed.
                // They are passed to the pre-crafting and ingredient game events as selected data
                // under the action key.
                List<IShortcut> items = new List<IShortcut>();
                for (int i = 0; i < this.ingredient.Length; i++)
                {
                    items.Add(this.ingredient[i].CreateShortcut(combatant, combatant));
                }

				// Casting the asset source yields the stored event asset; null means no
				// pre-crafting event is set, and the ingredients are then removed at once in the
				// else branch.
				ORKGameEvent event1 = (ORKGameEvent)this.preGameEvent;
                if (event1 != null)
                {
                    // This callback runs the rest of the crafting after the pre-crafting event, so
                    // nothing is removed from the inventory until the event has run.
                    Notify afterNotify = new Notify(delegate
                    {
                        // The after-event requirement is checked only here, once the event is
                        // over. If it fails, no ingredient is removed and the caller gets false.
                        if (this.preEventRequirement.Check(combatant))
                        {
                            // Each ingredient entry removes itself from the combatant's inventory,
                            // with notification and console output following the ingredient
                            // settings.
                            for (int i = 0; i < this.ingredient.Length; i++)
                            {
                                this.ingredient[i].Remove(combatant.Inventory, true, 
									this.ingredientShowNotification, this.ingredientShowConsole);
                            }
                            this.UseIngredients(combatant, items, notify);
                        }
                        else if (notify != null)
                        {
                            notify(false);
                        }
                    });
                    // Per-item mode needs more than one ingredient; a recipe with a single
                    // ingredient goes to the else branch and gets one event with the whole list.
                    if (this.preEventPerItem && items.Count > 1)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            // Only the event started for the last item is given the callback; the
                            // earlier events get null, so the crafting continues from the last
                            // event only.
                            if (i == items.Count - 1)
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant, 
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, afterNotify);
                            }
                            else
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant,
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, null);
                            }
                        }
                    }
                    else
                    {
                        // A single event receives the whole shortcut list as selected data under
                        // the action key.
                        ORK.GameEventTicker.StartEvent(event1, combatant, 
							SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items), true, afterNotify);
                    }
                }
                else
                {
                    // Without a pre-crafting event, the ingredients are removed right away, the
                    // same way as in the callback above.
                    for (int i = 0; i < this.ingredient.Length; i++)
                    {
                        this.ingredient[i].Remove(combatant.Inventory, true, 
							this.ingredientShowNotification, this.ingredientShowConsole);
                    }
                    this.UseIngredients(combatant, items, notify);
                }
            }
            else if (notify != null)
            {
                // Called when the combatant is null or CanCreate fails, so the caller always hears
                // about a refused craft.
                notify(false);
            }
        }

        /// <summary>
        /// Creates the item with given combatant and automatically consumes the ingredients.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="list">The inventory list, needed for consume the item.</param>
        /// <param name="notify">Notify.</param>
		public void CreateItem(Combatant combatant, List<IShortcut> list, CraftingListCreationType creationType, NotifyBool notify)
        {
            // Works like the overload above, but the ingredients are checked against and removed
            // from the given list instead of the combatant's inventory, and the creation type
            // decides whether leftover list items are allowed.
            if (combatant != null && this.CanCreate(combatant, list, creationType))
            {
                // As above, these shortcuts only serve as selected data for the game events; the
                // removal from the list is done separately below.
                List<IShortcut> items = new List<IShortcut>();
                for (int i = 0; i < this.ingredient.Length; i++)
                {
                    items.Add(this.ingredient[i].CreateShortcut(combatant, combatant));
                }
				
				ORKGameEvent event1 = (ORKGameEvent)this.preGameEvent;
                if (event1 != null)
                {
                    // Runs after the pre-crafting event and checks the after-event requirement
                    // before touching the list.
                    Notify afterNotify = new Notify(delegate
                    {
                        if (this.preEventRequirement.Check(combatant))
                        {
                            for (int i = 0; i < this.ingredient.Length; i++)
                            {
                                // After the event, each ingredient goes through
                                // CreateShortcutChance; an entry that returns null is left in the
                                // list.
                                IShortcut s = this.ingredient[i].CreateShortcutChance(combatant, combatant);
                                if (s != null)
                                {
                                    // The shortcut is removed from the given list through
                                    // ShortcutHelper, so the caller's list is changed in place.
                                    ShortcutHelper.RemoveInventory(list, s);
                                }
                            }
                            this.UseIngredients(combatant, items, notify);
                        }
                        else if (notify != null)
                        {
                            notify(false);
                        }
                    });
                    // The same per-item rule as in the first overload: one event per ingredient
                    // only when there are at least two, with the callback on the last one only.
                    if (this.preEventPerItem && items.Count > 1)
                    {
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (i == items.Count - 1)
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant,
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, afterNotify);
                            }
                            else
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant,
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, null);
                            }
                        }
                    }
                    else
                    {
                        ORK.GameEventTicker.StartEvent(event1, combatant, 
							SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items), true, afterNotify);
                    }
                }
                else
                {
                    // Without a pre-crafting event, each ingredient is turned into a shortcut with
                    // CreateShortcut and removed from the list at once.
                    for (int i = 0; i < this.ingredient.Length; i++)
                    {
                        IShortcut s = this.ingredient[i].CreateShortcut(combatant, combatant);
                        if (s != null)
                        {
                            ShortcutHelper.RemoveInventory(list, s);
                        }
                    }
                    // From here on both overloads follow the same path, since UseIngredients and
                    // Create only work with the combatant and the shortcut list.
                    this.UseIngredients(combatant, items, notify);
                }
            }
            else if (notify != null)
            {
                // Reached when the combatant is null or the list check fails; nothing has been
                // removed at this point.
                notify(false);
            }
        }

        /// <summary>
        /// Runs the optional ingredient game event after the ingredients have been removed, and
        /// then starts the actual crafting in Create, either at once or after the event has
        /// finished.
        /// </summary>
        private void UseIngredients(Combatant combatant, List<IShortcut> items, NotifyBool notify)
        {
			ORKGameEvent event1 = (ORKGameEvent)this.ingredientGameEvent;
            // This stays null unless waiting is enabled, and that null is what tells the code at
            // the end to call Create right away.
            Notify afterNotify = null;
            if (event1 != null)
            {
                // With waiting on, Create runs only from the event's callback, so the outcome is
                // rolled after the event has finished.
                if (this.ingredientEventWait)
                {
                    afterNotify = new Notify(delegate
                    {
                        this.Create(combatant, notify);
                    });
                }
                // The same per-item split as in the pre-crafting event: used only for two or more
                // items, with the callback on the last event only.
                if (this.ingredientEventPerItem && items.Count > 1)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (i == items.Count - 1)
                        {
                            ORK.GameEventTicker.StartEvent(event1, combatant, 
								SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, afterNotify);
                        }
                        else
                        {
                            ORK.GameEventTicker.StartEvent(event1, combatant, 
								SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, null);
                        }
                    }
                }
                else
                {
                    ORK.GameEventTicker.StartEvent(event1, combatant, 
						SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items), true, afterNotify);
                }
            }
            // True when there is no ingredient event or waiting is off; in that case Create runs
            // right after the event has been started, without waiting for it to finish.
            if (afterNotify == null)
            {
                this.Create(combatant, notify);
            }
        }

        /// <summary>
        /// Rolls the outcome and delivers it: the success chance picks success or failure, then the
        /// critical chance picks which outcome list is created, and the outcome game event decides
        /// when the items reach the inventory.
        /// </summary>
        private void Create(Combatant combatant, NotifyBool notify)
        {
            // A consumable recipe removes one of itself from the combatant's inventory before the
            // chance roll, so a failed craft still uses up the recipe.
            if (this.consume)
            {
                combatant.Inventory.RemoveAccess(new CraftingRecipeShortcut(ID, 1), 1, true, true);
            }
            // With useChance off the craft always succeeds; otherwise the game settings test the
            // chance value, evaluated for the combatant as user and target, against a random
            // number.
            if (!this.useChance || ORK.GameSettings.CheckRandom(this.chance.GetValue(combatant, combatant)))
            {
                // Adds up the quantities of all created items; this total is the number shown in
                // the finished notification.
                int value = 0;
                ORKGameEvent event1 = null;
                bool eventWait = false;
                bool perItem = false;
                List<IShortcut> items = new List<IShortcut>();
                bool showNotification = false;
                bool showConsole = false;
                // The critical chance is only rolled after a success, and only when it is enabled;
                // the branch then copies the critical event, wait, per-item and message settings
                // into the locals used below.
                if (this.useCriticalChance
                    && ORK.GameSettings.CheckRandom(this.criticalChance.GetValue(combatant, combatant)))
                {
					event1 = (ORKGameEvent)this.critOutcomeGameEvent;
                    eventWait = this.critOutcomeEventWait;
                    perItem = this.critOutcomeEventPerItem;
                    showNotification = this.critOutcomeShowNotification;
                    showConsole = this.critOutcomeShowConsole;
                    // An outcome entry whose CreateShortcut returns null adds nothing to the
                    // total, the statistics or the item list.
                    for (int i = 0; i < this.critOutcome.Length; i++)
                    {
                        IShortcut s = this.critOutcome[i].CreateShortcut(combatant, combatant);
                        if (s != null)
                        {
                            value += s.Quantity;
                            // The statistics count each created item with its ID, quantity and
                            // type at this point, before the items are added to the inventory.
                            ORK.Statistic.ItemCreated(this.critOutcome[i].id, s.Quantity, this.critOutcome[i].type);
                            items.Add(s);
                        }
                    }
                    // The critical clip plays on the configured sound channel at the critical
                    // volume, instead of the success clip.
                    ORK.Audio.GetSoundChannel(this.channel).PlayOneShot((AudioClip)this.criticalClip, this.criticalVolume);
                    // The critical branch also uses the finished notification, so only the shown
                    // quantity tells a critical result apart from a normal one.
                    if (this.ownNotifications)
                    {
                        this.finishedNotification.Show(combatant, this, value);
                    }
                    else
                    {
                        ORK.InventorySettings.notifications.recipeFinished.Show(combatant, this, value);
                    }
                }
                else
                {
					// The normal branch takes the regular outcome settings; it is also used
					// whenever the critical chance is off or its roll fails.
					event1 = (ORKGameEvent)this.outcomeGameEvent;
                    eventWait = this.outcomeEventWait;
                    perItem = this.outcomeEventPerItem;
                    showNotification = this.outcomeShowNotification;
                    showConsole = this.outcomeShowConsole;
                    for (int i = 0; i < this.outcome.Length; i++)
                    {
                        // Built the same way as the critical list: null shortcuts are skipped, and
                        // the quantity of each created item is added to the total.
                        IShortcut s = this.outcome[i].CreateShortcut(combatant, combatant);
                        if (s != null)
                        {
                            value += s.Quantity;
                            ORK.Statistic.ItemCreated(this.outcome[i].id, s.Quantity, this.outcome[i].type);
                            items.Add(s);
                        }
                    }

                    // The success clip plays on the same sound channel as the other clips, at the
                    // success volume.
                    ORK.Audio.GetSoundChannel(this.channel).PlayOneShot((AudioClip)this.successClip, this.successVolume);
                    if (this.ownNotifications)
                    {
                        this.finishedNotification.Show(combatant, this, value);
                    }
                    else
                    {
                        ORK.InventorySettings.notifications.recipeFinished.Show(combatant, this, value);
                    }
                }

                // With an outcome event, the created items are added to the inventory only from
                // the event's callback, so they arrive after the event has run, whether or not
                // waiting is on.
                if (event1 != null)
                {
                    Notify afterNotify = null;
                    if (eventWait)
                    {
                        // With waiting on, this callback both adds the items and reports true, so
                        // the caller hears of success only after the event has finished.
                        afterNotify = new Notify(delegate
                        {
                            combatant.Inventory.Add(items, showNotification, showConsole);
                            if (notify != null)
                            {
                                notify(true);
                            }
                        });
                    }
                    else
                    {
                        // Without waiting, this callback only adds the items; the success is
                        // reported at the end of the method, right after the event has been
                        // started.
                        afterNotify = new Notify(delegate
                        {
                            combatant.Inventory.Add(items, showNotification, showConsole);
                        });
                    }

                    // The per-item split is used only when at least one item was created. With one
                    // item it behaves like the single-event case. With no items, the single event
                    // runs with the empty list, so afterNotify still runs.
                    if (perItem && items.Count > 0)
                    {
                        // Every item except the last starts its own event without a callback, so
                        // the items are added once, when the last event ends.
                        for (int i = 0; i < items.Count; i++)
                        {
                            if (i == items.Count - 1)
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant, 
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, afterNotify);
                            }
                            else
                            {
                                ORK.GameEventTicker.StartEvent(event1, combatant, 
									SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items[i]), true, null);
                            }
                        }
                    }
                    else
                    {
                        // A single event receives the whole created item list as selected data
                        // under the action key.
                        ORK.GameEventTicker.StartEvent(event1, combatant, 
							SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, items), true, afterNotify);
                    }
                }
                else
                {
                    // Without an outcome event the items are added right away, with the
                    // notification and console settings of the chosen branch.
                    combatant.Inventory.Add(items, showNotification, showConsole);
                    // Waiting is cleared here because there is no event to wait for, so the check
                    // below sends notify(true) at once.
                    eventWait = false;
                }
                // Reports success right away in every case except an outcome event with waiting
                // on, which reports from its callback instead.
                if (!eventWait && notify != null)
                {
                    notify(true);
                }
            }
			else
			{
                // The fail branch only runs when useChance is on and the roll fails; it plays the
                // fail clip at the fail volume.
                ORK.Audio.GetSoundChannel(this.channel).PlayOneShot((AudioClip)this.failClip, this.failVolume);
                if (this.ownNotifications)
                {
                    // A failed craft always passes zero as the quantity to the failed
                    // notification.
                    this.failedNotification.Show(combatant, this, 0);
                }
                else
                {
                    ORK.InventorySettings.notifications.recipeFailed.Show(combatant, this, 0);
                }

				// The fail game event gets the combatant as starting object but no selected data,
				// since nothing was created.
				ORKGameEvent event1 = (ORKGameEvent)this.failGameEvent;
				Notify afterNotify = null;
				if (event1 != null)
				{
					// With waiting on, notify(false) moves into the event's callback, so the
					// caller hears of the failure only after the event has finished.
					if (this.failEventWait)
					{
						afterNotify = new Notify(delegate
						                         {
							if (notify != null)
							{
								notify(false);
							}
						});
					}

					ORK.GameEventTicker.StartEvent(event1, combatant, null, true, afterNotify);
				}
				// Covers both no fail event and a fail event without waiting, so the caller hears
				// of the failure right away.
				if (afterNotify == null && notify != null)
				{
					notify(false);
				}
			}
        }

		/// <summary>
		/// Get the item icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			// The code is the crafting-recipe icon prefix followed by realID and a closing '#';
			// the recipe's ID is not used here.
			return TextCode.CraftingRecipeIcon + this.realID + "#";
		}

		/// <summary>
		/// Gets the type ID.
		/// </summary>
		/// <value>The ID.</value>
		public int TypeID
		{
			get
			{
				return this.typeID;
			}
		}

        /// <summary>
        /// Gets the crafting recipe type's item recipe type ID.
        /// </summary>
        /// <value>The item type ID.</value>
        public int ItemTypeID
        {
            get
            {
                // Looks up the recipe's crafting type on every call and returns that type's item
                // type ID, so changing typeID changes the result at once.
                return ORK.CraftingTypes.Get(this.typeID).itemTypeID;
            }
        }
		
		/// <summary>
		/// Gets the crafting type.
		/// </summary>
		/// <returns>The crafting type.</returns>
		public IContentSimple GetTypeContent()
		{
			// Returns the crafting type itself, so menus can show its name, description or icon
			// for this recipe.
			return ORK.CraftingTypes.Get(this.typeID);
		}
		
		/// <summary>
		/// Gets the info, e.g. usable.
		/// </summary>
		/// <returns>The info.</returns>
		public string GetInfo(Combatant combatant)
		{
			// Always returns an empty string, whatever combatant is passed.
			return "";
		}

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// Picks the portrait for the requested portrait type from this recipe's portrait
			// array.
			TypePrefabViewPortrait tvp = TypePrefabViewPortrait.GetPortrait(typeID, this.portrait);
			// Sets the recipe's prefab settings on the chosen portrait before returning it, so the
			// portrait can show this recipe's prefab.
			this.prefabSettings.SetPortraitPrefab(tvp, null);
			return tvp;
		}

		/// <summary>
		/// Formats the current quantity.
		/// </summary>
		/// <param name="value">Value.</param>
		public string FormatQuantity(int value)
		{
			// Uses the recipe's own format when ownNumberFormat is on, and otherwise the global
			// crafting recipe quantity format. With the default "0", a value of 5 gives "5"; a
			// format of "00" would give "05".
			return value.ToString(this.ownNumberFormat ? 
				this.quantityFormat : ORK.TextDisplaySettings.numberFormatting.craftingRecipeQuantityFormat);
		}
    }
}
