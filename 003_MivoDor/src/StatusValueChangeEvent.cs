/*
 * Holds the settings that decide whether a game event starts when a combatant's status value
 * changes, and the code that applies them. StartGameEvent first picks the user from the change
 * source. It then tests, in order, an optional chance roll, the source kind via CheckSource, an
 * optional check on the change amount, and the status requirements on the target. If all pass and
 * an event asset is set, it stores the change, old and new values as float local variables and
 * hands the event to the game event ticker.
 */
using MivoDor.Events;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Status value change event.
	/// </summary>
	public class StatusValueChangeEvent : BaseData
	{
		[ORKEditorHelp("Game Event", "Select the game event asset that will be used.\n" +
			"The combatant who caused the change (if available) will be used as event object, " +
			"the combatant who's status value was changed will be used as starting object.\n" +
			"The change value is available as a local float game variable via the variable key " +
			"'change', the old value as 'oldValue' and the new value as 'newValue'.", "")]
		public AssetSource<ORKGameEvent> gameEvent = new AssetSource<ORKGameEvent>();
		/// <summary>
		/// When enabled, the chance value is evaluated with only user and target, without local
		/// variables or selected data.
		/// </summary>
		[ORKEditorHelp("Use Chance", "A chance is used to determine if the game event is used.", "")]
		[ORKEditorInfo("Chance (%)", "Optionally use a chance check to determine if the game " +
			"event is used.\nThe game event will be performed if a random float number between " +
			"two values (default 0 and 100, you can change this in the game settings) is less or " +
			"equal to this value", "")]
		public bool useChance = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useChance", true, endCheckGroup = true, autoInit = true)]
		public FloatValue chance;
		/// <summary>
		/// When enabled, the check is run against the raw change amount passed to StartGameEvent,
		/// not against the old or new value.
		/// </summary>
		[ORKEditorHelp("Use Change Check", "Check the status value's change to determine if the game event is used.\n" +
			"E.g. only use the game event if the change was negative (less than 0).", "")]
		[ORKEditorInfo("Value Change Check", "Optionally check the status value's change to determine if the game " +
			"event is used.\nE.g. only use the game event if the change was negative (less than 0).", "")]
		public bool useChangeCheck = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useChangeCheck", true, endCheckGroup = true)]
		public ValueCheck check = new ValueCheck();
		[ORKEditorHelp("Needed", "Either all or only one requirement must be met.", "")]
		[ORKEditorInfo("Status Requirements", "Optionally use status requirements to determine if the game event will be used.\n" +
			"The requirements check the combatant who's status value was changed.", "")]
		public Needed needed = Needed.All;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(false,
			"Add Status Requirement", "Add a status requirement.", "",
			"Remove", "Remove the status requirement", "",
			isCopy=true, isMove=true, foldout=true,
			foldoutText=new string[]{ "Status Requirement",
				"Define the status requirement that must be met to use this event." +
				"\nThe requirements check the combatant who's status value was changed.", ""})]
		public StatusRequirement[] requirement = new StatusRequirement[0];


		/// <summary>
		/// Each of these Consider flags is matched in CheckSource against the runtime type of the
		/// change source; Ignore skips that test.
		/// </summary>
		[ORKEditorHelp("From Ability", "Select if the status value change comes from an ability:\n" +
			"- Yes: The change comes from an ability.\n" +
			"- No: The change doesn't come from an ability.\n" +
			"- Ignore: The ability source is ignored.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50f, separator = true)]
		public Consider fromAbility = Consider.Ignore;
		[ORKEditorHelp("From Item", "Select if the status value change comes from an item:\n" +
			"- Yes: The change comes from an item.\n" +
			"- No: The change doesn't come from an item.\n" +
			"- Ignore: The item source is ignored.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50f)]
		public Consider fromItem = Consider.Ignore;
		[ORKEditorHelp("From Status Effect", "Select if the status value change comes from a status effect:\n" +
			"- Yes: The change comes from a status effect.\n" +
			"- No: The change doesn't come from a status effect.\n" +
			"- Ignore: The status effect source is ignored.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50f)]
		public Consider fromStatusEffect = Consider.Ignore;
		[ORKEditorHelp("From Event", "Select if the status value change comes from the event system:\n" +
			"- Yes: The change comes from the event system.\n" +
			"- No: The change doesn't come from the event system.\n" +
			"- Ignore: The event system source is ignored.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 50f)]
		public Consider fromEvent = Consider.Ignore;


		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void SetData(DataObject data)
		{
			// Base loading runs first, then the value check is given the same data with the keys
			// check, checkValue and checkValue2 to upgrade its float values.
			base.SetData(data);
			check.UpgradeFloatValue(data, "check", "checkValue", "checkValue2");
		}

		/// <summary>
		/// Offers the event to the game event system.
		/// </summary>
		/// <param name="value">The status value change.</param>
		/// <param name="oldValue">The status value before the change.</param>
		/// <param name="newValue">The status value after the change.</param>
		/// <param name="source">The change source, or null.</param>
		/// <param name="target">The target combatant (combatant with the status value change).</param>
		public void StartGameEvent(int value, int oldValue, int newValue,
			StatusValueChangeSource source, Combatant target)
		{
			// The source's combatant becomes the user; without a source the target is used as its
			// own user.
			Combatant user = source != null
				? source.combatant
				: target;
			// A source whose combatant is null also falls back to the target.
			if (user == null)
			{
				user = target;
			}
			// The conditions short-circuit from left to right, so a failed chance roll skips the
			// other checks; a null source passes null to CheckSource, which matches none of the
			// four source kinds.
			if ((!this.useChance
					|| ORK.GameSettings.CheckRandom(this.chance.GetValue(user, target)))
				&& this.CheckSource(source != null ? source.source : null)
				&& (!this.useChangeCheck || this.check.Check(value, user, target))
				&& StatusRequirement.Check(target, this.requirement, this.needed))
			{
				// The asset source is converted to the event asset; if that yields null, nothing
				// is started.
				ORKGameEvent evnt = this.gameEvent;
				if (evnt != null)
				{
					// When the source has local variables, the three values below are written into
					// that same handler; otherwise a new handler is created just for this event.
					VariableHandler variables = (source != null && source.localVariables != null
						? source.localVariables
						: new VariableHandler(false));
					// Stored as floats, so if called with value -20, oldValue 50 and newValue 30,
					// the event reads -20, 50 and 30 under these keys.
					variables.Set("change", (float)value);
					variables.Set("oldValue", (float)oldValue);
					variables.Set("newValue", (float)newValue);
					// The user is passed as event object and the target as starting object;
					// selected data comes from the source when one is given.
					ORK.GameEventTicker.StartEvent(
						evnt,
						user,
						target,
						source != null ? source.selectedData : null,
						variables,
						true,
						null);
				}
			}
		}

		/// <summary>
		/// Checks the source.
		/// </summary>
		/// <returns><c>true</c>, if source was checked, <c>false</c> otherwise.</returns>
		/// <param name="source">Source.</param>
		public bool CheckSource(IStatusValueChangeSource source)
		{
			// Each flag passes on Ignore, on Yes when the source is of that type, and on No when
			// it is not. E.g. fromItem Yes with an AbilityShortcut source fails, and with a null
			// source every Yes fails while every No passes.
			return (
				(Consider.Ignore == this.fromAbility || (this.fromAbility == Consider.Yes) == (source is AbilityShortcut)) &&
				(Consider.Ignore == this.fromItem || (this.fromItem == Consider.Yes) == (source is ItemShortcut)) &&
				(Consider.Ignore == this.fromStatusEffect || (this.fromStatusEffect == Consider.Yes) == (source is StatusEffect)) &&
				(Consider.Ignore == this.fromEvent || (this.fromEvent == Consider.Yes) == (source is BaseEvent)));
		}
	}
}
