/*
 * Renders the use costs of abilities and similar content as one text, from per-language templates
 * and display flags set in the editor. Each public Add method appends a single cost entry to a
 * shared StringBuilder and calls AddSeparator first, so separators appear only between entries and
 * the result is in the order the methods are called. Every template is indexed by
 * ORK.Game.Language. Named codes such as %n, %sn, %i, %c and %m are replaced before the bare %,
 * because the bare code is a prefix of all of them. An empty template for the current language
 * skips that entry entirely, including its separator.
 */
using System;
using System.Text;
using UnityEngine;
using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// Container with setting for only how use costs are displayed.
	/// </summary>
	public class UseCostDisplay : BaseData
	{
		/// <summary>
		/// <c>true</c> if each cost should be in its own line.
		/// </summary>
		[ORKEditorHelp("Line Separation", "Each use cost will be in its own line.\n"
			+ "If disabled, a separation text will be used.", "")]
		public bool lineSeparation = false;

		/// <summary>
		/// The text used to separate use costs.
		/// </summary>
		[ORKEditorHelp("Separation", "The text used to separate use costs.", "")]
		[ORKEditorLayout("lineSeparation", false, endCheckGroup = true)]
		public string separation = " ";


		/// <summary>
		/// if <c>true</c> use the min max text.
		/// </summary>
		[ORKEditorHelp("Use Min/Max Text", "Use a text to replace the '%' text code in the change texts for use costs "
			+ "with a minimum and maximum value.\n"
			+ "This is e.g. used for abilities with random values or using min/max formula display.", "")]
		[ORKEditorInfo("Min/Max Range Text", "The text used for displaying a change with a minimum and maximum value.\n"
					   + "This will replace the '%' text code in negative change, positive change and set change texts."
					   + "This is e.g. used for abilities with random values or using min/max formula display.", "")]
		public bool useMinMaxRangeText = true;
		/// <summary>
		/// The min max text.
		/// </summary>
		[ORKEditorHelp("Min/Max Range Text", "The text used for displaying a change with a minimum and maximum value.\n"
			+ "This will replace the '%' text code in negative change, positive change and set change texts."
			+ "This is e.g. used for abilities with random values or using min/max formula display.", "")]
		[ORKEditorInfo(endFoldout = true, expandWidth = true, label = new string[] {
			"%min = minimum value, %max = maximum value"})]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorLayout("useMinMaxRangeText", true, endCheckGroup = true)]
		public string[] minMaxRangeText = ArrayHelper.CreateArray(ORK.Languages.Count, "%min ~ %max");

		/// <summary>
		/// The negative change text.
		/// </summary>
		[ORKEditorHelp("Negative Change", "The text used to display negative changes.", "")]
		[ORKEditorInfo("Negative Change Text", "The text used to display negative changes.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = status value name, %sn = status value short name, %i = status value icon",
			"% = value change, %c = current value, %m = max value"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] negativeChange = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");
		/// <summary>
		/// The positive change text.
		/// </summary>
		[ORKEditorHelp("Positive Change", "The text used to display positive changes.", "")]
		[ORKEditorInfo("Positive Change Text", "The text used to display positive changes.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = status value name, %sn = status value short name, %i = status value icon",
			"% = value change, %c = current value, %m = max value"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] positiveChange = ArrayHelper.CreateArray(ORK.Languages.Count, "%n +%");
		/// <summary>
		/// The set change text.
		/// </summary>
		[ORKEditorHelp("Set Change", "The text used to display setting a status value.", "")]
		[ORKEditorInfo("Set Change Text", "The text used to display setting a status value.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = status value name, %sn = status value short name, %i = status value icon",
			"% = value change, %c = current value, %m = max value"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] setChange = ArrayHelper.CreateArray(ORK.Languages.Count, "%n =%");

		/// <summary>
		/// If <c>true</c>, the use count will be added first.
		/// </summary>
		[ORKEditorHelp("Use Count First", "The use count will be added first, before all other use costs "
			+ "(e.g. status values).\n"
			+ "If disabled, the use count will be added last, after all other use costs.", "")]
		[ORKEditorInfo("Use Count Text", "The text used to display the use count of abilities.\n"
					   + "The use count costs represents how often an ability can be used - each use reduces the "
					   + "count by 1.\n"
					   + "This is an optional feature and can be set up per ability, abilities that don't use "
					   + "the use count feature will not display a use count.", "")]
		public bool useCountFirst = false;
		/// <summary>
		/// The use count text.
		/// </summary>
		[ORKEditorHelp("Use Count", "The text used to display an ability's use count.\n"
			+ "The use count costs represents how often an ability can be used - each use reduces the "
			+ "count by 1.\n"
			+ "This is an optional feature and can be set up per ability, abilities that don't use the use count feature "
			+ "will not display a use count.", "")]
		[ORKEditorInfo(separator = true, endFoldout = true, expandWidth = true, label = new string[] {
			"% = use count, %m = maximum use count"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] useCount = ArrayHelper.CreateArray(ORK.Languages.Count, "");


		/// <summary>
		/// If <c>true</c>, 0 action cost will be shown.
		/// </summary>
		[ORKEditorHelp("Show 0 Cost", "Show action costs of 0.\n"
			+ "If disabled, 0 action cost will not be added to the use cost text.", "")]
		[ORKEditorInfo("Action Cost Text", "The text used to display action costs.\n"
					   + "Action costs represent the actions per turn in 'Turn Based' and 'Phase' type battles, "
					   + "and the timebar cost in 'Active Time' battles.", "")]
		public bool showZeroActionCost = false;
		/// <summary>
		/// If <c>true</c>, the action cost will be added first.
		/// </summary>
		[ORKEditorHelp("Action Cost First", "Action costs will be added first, before all other use costs "
			+ "(e.g. status values).\n"
			+ "If disabled, the action costs will be added last, after all other use costs.", "")]
		public bool actionCostFirst = false;
		/// <summary>
		/// The action cost format.
		/// </summary>
		[ORKEditorHelp("Format", "Define the format that will be used for the action costs (float value).\n"
			+ "E.g.: 0.0 will display one decimal.", "")]
		public string actionCostFormat = "0";
		/// <summary>
		/// The action cost battle system type.
		/// </summary>
		[ORKEditorHelp("Battle System Type", "Select which battle system type is used for the action cost calculation "
			+ "outside of battle.\nUsing 'Real Time' will result in action costs of 0.", "")]
		public BattleSystemType actionCostBattleType = BattleSystemType.TurnBased;
		/// <summary>
		/// The action cost text.
		/// </summary>
		[ORKEditorHelp("Action Costs", "The text used to display action costs.\n"
					   + "Action costs represent the actions per turn in 'Turn Based' and 'Phase' type battles, "
					   + "and the timebar cost in 'Active Time' battles.", "")]
		[ORKEditorInfo(separator = true, endFoldout = true, expandWidth = true, label = new string[] {
			"% = value"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] actionCost = ArrayHelper.CreateArray(ORK.Languages.Count, "");


		/// <summary>
		/// The item cost text.
		/// </summary>
		[ORKEditorHelp("Item Costs", "The text used to display item costs.", "")]
		[ORKEditorInfo("Item Cost Text", "The text used to display item costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] itemCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");
		/// <summary>
		/// The weapon cost text.
		/// </summary>
		[ORKEditorHelp("Weapon Costs", "The text used to display weapon costs.", "")]
		[ORKEditorInfo("Weapon Cost Text", "The text used to display weapon costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] weaponCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");
		/// <summary>
		/// The armor cost text.
		/// </summary>
		[ORKEditorHelp("Armor Costs", "The text used to display armor costs.", "")]
		[ORKEditorInfo("Armor Cost Text", "The text used to display armor costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] armorCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");
		/// <summary>
		/// The currency cost text.
		/// </summary>
		[ORKEditorHelp("Currency Costs", "The text used to display currency costs.", "")]
		[ORKEditorInfo("Currency Cost Text", "The text used to display currency costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] currencyCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");

		/// <summary>
		/// The AI behaviour cost text.
		/// </summary>
		[ORKEditorHelp("AI Behaviour Costs", "The text used to display AI behaviour costs.", "")]
		[ORKEditorInfo("AI Behaviour Cost Text", "The text used to display AI behaviour costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] aiBehaviourCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");
		/// <summary>
		/// The AI ruleset cost text.
		/// </summary>
		[ORKEditorHelp("AI Ruleset Costs", "The text used to display AI ruleset costs.", "")]
		[ORKEditorInfo("AI Ruleset Cost Text", "The text used to display AI ruleset costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] aiRulesetCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");

		/// <summary>
		/// The crafting recipe cost text.
		/// </summary>
		[ORKEditorHelp("Crafting Recipe Costs", "The text used to display crafting recipe costs.", "")]
		[ORKEditorInfo("Crafting Recipe Cost Text", "The text used to display crafting recipe costs.", "", endFoldout = true,
					   expandWidth = true, label = new string[] {
			"%n = name, %sn = short name, %i = icon, % = quantity"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] craftingRecipeCost = ArrayHelper.CreateArray(ORK.Languages.Count, "%n %");



		/// <summary>
		/// Adds the seperator.
		/// </summary>
		/// <param name="builder">Builder.</param>
		public void AddSeparator(ref StringBuilder builder)
		{
			// Only a builder that already holds text gets a separator, so the first entry has no
			// leading separator. With the default separation " ", entries "MP -5" and then "HP -3"
			// give "MP -5 HP -3".
			if (builder.Length > 0)
			{
				// With lineSeparation on, a newline is used and the separation text is ignored.
				builder.Append(this.lineSeparation ? "\n" : this.separation);
			}
		}
		/// <summary>
		/// Gets the change text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="statusValue">Status value.</param>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Max.</param>
		private string GetChangeText(StatusValue statusValue, int min, int max)
		{
			// min and max differ only when AddValueChange used the random display path. For
			// example, min 3 and max 7 with the default template "%min ~ %max" give "3 ~ 7", each
			// side formatted by the status value's own FormatValue.
			if (min != max)
			{
				return this.minMaxRangeText[ORK.Game.Language].Replace
					("%min", statusValue.Setting.FormatValue(min)).Replace
						("%max", statusValue.Setting.FormatValue(max));
			}
			// When the values are equal, a single formatted value is shown and the range template
			// is not used.
			return statusValue.Setting.FormatValue(min);
		}
		/// <summary>
		/// Adds the value change.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="user">User.</param>
		/// <param name="valueChange">Value change.</param>
		/// <param name="localVariables">Local variables.</param>
		/// <param name="selectedData">Selected data.</param>
		public void AddValueChange(ref StringBuilder builder, Combatant user, ValueChange valueChange,
		                           VariableHandler localVariables, SelectedDataHandler selectedData)
		{
			// The status value is taken from the user's own status by statusID. Its setting
			// supplies the name, short name and icon, and it is also read for the %c and %m codes.
			StatusValue statusValue = user.Status[valueChange.statusID];

			var min = 0;
			var max = 0;

			// The range is computed only when range text is enabled and the change reports a
			// random display. Both bounds are evaluated with the user as both user and target and
			// with factors of 1.0.
			if (this.useMinMaxRangeText && valueChange.HasRandomDisplay())
			{
				min = valueChange.GetDisplayChangeMin(user, user, 1.0f, 1.0f, localVariables, selectedData);
				max = valueChange.GetDisplayChangeMax(user, user, 1.0f, 1.0f, localVariables, selectedData);
			}
			else
			{
				// Otherwise the change is evaluated once, and max is set equal to min, so
				// GetChangeText prints a single value.
				min = valueChange.GetChange(user, user, 1.0f, 1.0f, localVariables, selectedData, null, false);
				max = min;
			}
			// The template is chosen from the sign of min only. Negative is the default. Positive
			// is used for an add with min above 0, or for a subtraction of a negative amount: a
			// Sub with min -4 shows the positive text, while a Sub with min 5 shows the negative
			// text. Set is used only when the positive case did not match. An add of exactly 0
			// falls through to negative.
			var text = this.negativeChange[ORK.Game.Language];
			if ((valueChange.IsAdd && min > 0) ||
			    (valueChange.IsSub && min < 0))
			{
				text = this.positiveChange[ORK.Game.Language];
			}
			else if (valueChange.IsSet)
			{
				text = this.setChange[ORK.Game.Language];
			}
			// An empty template for the current language adds neither text nor separator.
			if (!string.IsNullOrEmpty(text))
			{
				this.AddSeparator(ref builder);
				// The bare % is replaced last, so it cannot corrupt %n, %sn, %i, %c or %m. The
				// range codes %min and %max are already resolved inside GetChangeText's result, so
				// the %m replacement never reaches them. %c and %m show the user's current and
				// maximum value of that status.
				builder.Append(text.Replace(
					"%n", statusValue.Setting.GetName()).Replace("%sn", 
					    statusValue.Setting.GetShortName()).Replace("%i",
					    statusValue.Setting.GetIconTextCode()).Replace("%c", 
					    statusValue.Setting.FormatValue(user.Status[valueChange.statusID].GetValue())
					).Replace("%m", statusValue.Setting.FormatValue(
					user.Status[valueChange.statusID].GetMaxValue())
					).Replace("%", GetChangeText(statusValue, min, max)));
			}
		}
		
		/// <summary>
		/// Adds the status value.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="statusID">Status identifier.</param>
		/// <param name="change">Change.</param>
		/// <param name="isAdd">If set to <c>true</c> is add.</param>
		public void AddStatusValue(ref StringBuilder builder, int statusID, int change,
		                           bool isAdd)
		{
			// Only the positive or the negative template is used here, chosen by the caller
			// through isAdd rather than by the sign of change. There is no set-text case.
			var text = isAdd ? this.positiveChange[ORK.Game.Language]: this.negativeChange[ORK.Game.Language];
			
			if (!string.IsNullOrEmpty(text))
			{
				this.AddSeparator(ref builder);
				// A statusID of -1 blanks the name, short name and icon codes. The change is then
				// formatted with the general integer number formatting.
				if (statusID == -1)
				{
					builder.Append(text.Replace("%n", "").Replace("%sn", "").Replace("%i", 
							"").Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(change)));
				}
				else
				{
					// Any other ID reads the status value definition from ORK.StatusValues, not a
					// combatant's status, so %c and %m are not supported here and are left in the
					// text. The change uses that definition's own FormatValue.
					var statusValue = ORK.StatusValues.Get(statusID);
					builder.Append(text.Replace(
						"%n", statusValue.GetName()).Replace("%sn", 
						    statusValue.GetShortName()).Replace("%i", 
						    statusValue.GetIconTextCode()).Replace("%", 
						    statusValue.FormatValue(change)));
				}
			}
		}
		/// <summary>
		/// Adds the item.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="id">References ID of the item, weapon, armor, currency, AI behaviour, AI ruleset or crafting recipe.</param>
		/// <param name="quantity">Quantity.</param>
		/// <param name="type">The type of the referenced content.</param>
		public void AddItem(ref StringBuilder builder, int id, int quantity,
		                ItemDropType type)
		{
			// The branch on type picks the matching ORK data list and cost template. The quantity
			// is formatted by that content's own FormatQuantity, and the private overload does the
			// text replacement. Any type not listed here appends nothing, not even a separator.
			if (type == ItemDropType.Item)
			{
				Item item = ORK.Items.Get(id);
				this.AddItem(ref builder, this.itemCost[ORK.Game.Language], item, item.FormatQuantity(quantity));
			}
			else if (ItemDropType.Weapon == type)
			{
				Weapon weapon = ORK.Weapons.Get(id);
				this.AddItem(ref builder, this.weaponCost[ORK.Game.Language], weapon, weapon.FormatQuantity(quantity));
			}
			else if (ItemDropType.Armor == type)
			{
				Armor armor = ORK.Armors.Get(id);
				this.AddItem(ref builder, this.armorCost[ORK.Game.Language], armor, armor.FormatQuantity(quantity));
			}
			else if (ItemDropType.Currency == type)
			{
				Currency currency = ORK.Currencies.Get(id);
				this.AddItem(ref builder, this.currencyCost[ORK.Game.Language], currency, currency.FormatQuantity(quantity));
			}
			else if (ItemDropType.AIBehaviour == type)
			{
				// AI behaviours and AI rulesets are handled the same way as items and use their
				// own templates, so these costs can be worded differently from item costs.
				var aibehaviour = ORK.AIBehaviours.Get(id);
				this.AddItem(ref builder, this.aiBehaviourCost[ORK.Game.Language], aibehaviour, aibehaviour.FormatQuantity(quantity));
			}
			else if (ItemDropType.AIRuleset == type)
			{
				var airuleset = ORK.AIRulesets.Get(id);
				this.AddItem(ref builder, this.aiRulesetCost[ORK.Game.Language], airuleset, airuleset.FormatQuantity(quantity));
			}
			else if (ItemDropType.CraftingRecipe == type)
			{
				// Crafting recipes are the last handled type and use craftingRecipeCost.
				var recipe = ORK.CraftingRecipes.Get(id);
				this.AddItem(ref builder, this.craftingRecipeCost[ORK.Game.Language], recipe, recipe.FormatQuantity(quantity));
			}
		}
		/// <summary>
		/// Adds the item.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="text">Text.</param>
		/// <param name="content">Content.</param>
		/// <param name="quantity">Quantity.</param>
		private void AddItem(ref StringBuilder builder, string text, IContentSimple content,
		                     string quantity)
		{
			// Shared by every branch of the public AddItem. An empty template skips the entry and
			// its separator.
			if (!string.IsNullOrEmpty(text))
			{
				this.AddSeparator(ref builder);
				// A null content blanks the name, short name and icon codes, but the quantity is
				// still inserted. The bare % is replaced after %n, %sn and %i, so those codes stay
				// intact.
				builder.Append(text.Replace("%n", content == null ? "" : content.GetName()
					).Replace("%sn", content == null ? "" : content.GetShortName()
					).Replace("%i", content == null ? "" : content.GetIconTextCode()
					).Replace("%", quantity));
			}
		}
		/// <summary>
		/// Adds the use count.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="ability">Ability.</param>
		public void AddUseCount(ref StringBuilder builder, AbilityShortcut ability)
		{
			// Use count text is added only for abilities that track a use count and only when the
			// template is not empty. %m is replaced before %, since otherwise "%m" would become
			// the current count followed by "m". For example, "% / %m" with 2 uses left out of 5
			// gives "2 / 5".
			if (ability.HasUseCount && !string.IsNullOrEmpty(this.useCount[ORK.Game.Language]))
			{
				this.AddSeparator(ref builder);
				builder.Append(this.useCount[ORK.Game.Language].Replace(
					"%m", ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.MaxUseCount)).Replace(
						"%", ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.UseCount)));
			}
		}
		/// <summary>
		/// Adds the action cost.
		/// </summary>
		/// <param name="builder">Builder.</param>
		/// <param name="actionCost">Action cost.</param>
		public void AddActionCost(ref StringBuilder builder, float actionCost)
		{
			// A cost of 0 is shown only with showZeroActionCost on. Mathf.Approximately lets a
			// float that is only nearly 0 count as zero. The value is formatted with
			// actionCostFormat, so a cost of 1.26 with format "0.0" appears as "1.3".
			if ((this.showZeroActionCost || !Mathf.Approximately(0.0f, actionCost)) &&
			    !string.IsNullOrEmpty(this.actionCost[ORK.Game.Language]))
			{
				this.AddSeparator(ref builder);
				builder.Append(this.actionCost[ORK.Game.Language].Replace(
					"%", actionCost.ToString(this.actionCostFormat)));
			}
		}
		/// <summary>
		/// Gets the action cost.
		/// Uses the actionCostFormat.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="actionCost">Action cost.</param>
		public string GetActionCost(float actionCost)
		{
			// Uses the same visibility rules as AddActionCost but returns the text without a
			// separator. It returns an empty string when zero costs are hidden or the template is
			// empty.
			if ((this.showZeroActionCost || !Mathf.Approximately(0.0f, actionCost)) &&
			    !string.IsNullOrEmpty(this.actionCost[ORK.Game.Language]))
			{
				return this.actionCost[ORK.Game.Language].Replace(
					"%", actionCost.ToString(this.actionCostFormat));
			}
			return "";
		}
	}
}
