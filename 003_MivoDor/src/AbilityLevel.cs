/*
 * Holds the settings for one level of an ability. These cover a description override, active and
 * passive parts, the points needed, add and remove game events, a buy price and variable changes.
 * Ability keeps these in its level array and reads the first entry's passive and variable settings
 * for descriptions. SetData converts two legacy keys into the current fields, and GetCopy relies
 * on that same SetData/GetData round trip. GetBuyPrice evaluates the price value and clamps it at
 * zero.
 */
using System;

namespace MivoDor
{
	using UnityEngine;

	/// <summary>
	/// Ability level class.
	/// </summary>
	public class AbilityLevel : BaseData
	{
		[ORKEditorHelpAttribute("Description", "Define the description.", ""), 
		ORKEditorInfo(isTextArea = true, endFoldout = true, endFolds = 2, 
			callbackBefore = "textcodes:description"), 
		ORKEditorArray(foldout = true, languageFoldout = true, dataType = ORKDataType.String), 
		ORKEditorLayout("ownDescription", true, 
			endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] description;

		/// <summary>
		/// These two fields have no initializer, and Ability.GetDescription checks passive for null
		/// before reading bonuses from it.
		/// </summary>
		public ActiveAbility active;
		public PassiveAbility passive;

		[ORKEditorHelpAttribute("Level Points", "Points needed to reach this level", ""), 
		ORKEditorInfo("Level Settings", "Settings for this ability level.", "")]
		public int lvlPoints = 0;

		[ORKEditorHelpAttribute("Add Game Event", 
			"Select a game event that will be started when adding this ability to a combatant/group (e.g. learning it, getting it from equipment, etc.)." +
			"\nThe combatant will be used as 'Starting Object', when it's a group ability, it'll use the group leader." +
			"\nThe ability is available as (local) selected data with the key 'action'." +
			"\nPlease note that this will also be used when leveling up the ability (using the new level's game event).", ""), 
		ORKEditorInfo(separator = true, labelText = "Game Event Settings")]
		public AssetSource<ORKGameEvent> addGameEvent = new AssetSource<ORKGameEvent>();

		[ORKEditorHelpAttribute("Remove Game Event", 
			"Select a game event that will be started when removing this ability from a combatant/group (e.g. when forgetting it, removing the equipment it came from, etc.)." +
			"\nThe combatant will be used as 'Starting Object', when it's a group ability, it'll use the group leader." +
			"\nThe ability is available as (local) selected data with the key 'action'.", "")]
		public AssetSource<ORKGameEvent> removeGameEvent = new AssetSource<ORKGameEvent>();

		[ORKEditorInfo("Buy Price", "The price the ability is sold for in shops." +
			"\nThe price is always defined in the base currency (i.e. the first currency, index 0)." +
			"\nCan't be below 0." +
			"\nThe ability is available as (local) selected data with the key 'action'."
			, "", endFoldout = true)]
		public FloatValue buyPriceValue = new FloatValue(50f);

		[ORKEditorHelpAttribute("Own Description", 
			"This level overrides the ability's description." +
			"\nIf disabled, the level will use the ability's description defined in the content information.", ""), 
		ORKEditorInfo("Override Description", 
			"An ability's level can override the description defined in the ability's content information.", "")]
		public bool ownDescription = false;

		[ORKEditorHelpAttribute("Use Previous Levels", 
			"Use the variable changes of previous ability levels when creating a new ability in-game at this level." +
			"\nIf disabled, only the variable changes of this level will be used for an ability that's created at this level.", ""), 
		ORKEditorInfo("Ability Variables", "Ability variables are attached to the individual abilities of combatants or groups." +
			"\nThey can be used in events and formulas by using the 'Selected' variable origin if they are set as selected data of the event." +
			"\nBattle events of this ability automatically set the ability as (local) selected data with the key 'action'.", "")]
		public bool variableUsePrevious = true;
		[ORKEditorInfo(endFoldout = true)]
		public ShortcutVariableChanges variableSettings = new ShortcutVariableChanges();

		/// <summary>
		/// Base loading comes first, then two optional keys are converted, and each overrides the
		/// field that base.SetData may already have set.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// load from old version
			if(data.Contains<int>("buyPrice"))
			{
				int value = 0;
				data.Get("buyPrice", ref value);

				// An integer "buyPrice" of 75 becomes a FloatValue of 75 and replaces
				// buyPriceValue.
				this.buyPriceValue = new FloatValue(value);
			}
			if(data.Contains<bool>("variableSave"))
			{
				// A "variableSave" flag makes the variable settings read their own data from the
				// same data object as this level.
				this.variableSettings.SetData(data);
			}
		}

		/// <summary>
		/// Gets a copy of this instance.
		/// </summary>
		/// <returns>The copy.</returns>
		public AbilityLevel GetCopy()
		{
			AbilityLevel instance = new AbilityLevel();
			// The copy is made by serializing and reloading, so it holds only what GetData writes,
			// and it passes through the same key conversions as loaded data.
			instance.SetData(this.GetData());

			return instance;
		}

		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">SelectedData.</param>
		public int GetBuyPrice(Combatant user, VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// user is passed for both combatant arguments. The cast truncates toward zero, so 49.9
			// gives 49, and -3.5 gives -3, which the next line turns into 0.
			int value = (int)this.buyPriceValue.GetValue(user, 
				user, localVariables, selectedData);
			return value < 0 ? 0 : value;
		}
	}
}
