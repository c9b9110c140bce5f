/// <summary>
/// ORK Framework namespace.
/// </summary>
namespace MivoDor.Events.Steps
{
	using System.Collections.Generic;
	using UnityEngine;
	using MivoDor;
    using MivoDor.Events;

	/// <summary>
	/// Event Step Changing the use level of an ability.
	/// </summary>
	[ORKEditorHelp("Change Ability Use Level", "Changes the use level of an ability.", "")]
	[ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Combatant/Ability")]
	public class ChangeAbilityUseLevelStep : BaseEventStep
	{
		/// <summary>
		/// Chooses between abilities from selected data and looking up abilityID on each combatant
		/// from usedObject.
		/// </summary>
		[ORKEditorHelp("Use Selected Data", "Use abilities stored in selected data.", "")]
		[ORKEditorInfo(separator = true, labelText = "Ability Settings")]
		public bool useSelectedData = false;
		[ORKEditorLayout("useSelectedData", true, autoInit = true)]
		public EventSelectedData selectedData;

        /// <summary>
        /// Only read when useSelectedData is off; combatants that do not have this ability are
        /// skipped.
        /// </summary>
        [ORKEditorHelp("Ability", "Select the ability that will be used.", "")]
		[ORKEditorInfo(ORKDataType.Ability)]
		[ORKEditorLayout(elseCheckGroup = true)]
		public int abilityID = 0;

		/// <summary>
		/// Either the absolute level to set or, with add on, a signed offset applied to the current
		/// level.
		/// </summary>
		[ORKEditorHelp("Use Level", "Define the use level that the ability will be set to.", "")]
		public int useLevel = 1;

		[ORKEditorHelp("Add To Current", "Add the defined use level to the current use level.\nPositive values will increase, "
			+ "negative decrease the use level.", "")]
		public bool add = false;

		/// <summary>
		/// Passed to ChangeUseLevel only when add is on; a plain set ignores it.
		/// </summary>
		[ORKEditorHelp("Loop", "The use level will loop when exceeding the min/max level.", "")]
        [ORKEditorLayout("add", true, endCheckGroup=true)]
		public bool loop = false;

		[ORKEditorInfo(separator = true, labelText = "Combatant")]
		[ORKEditorLayout(endCheckGroup=true)]
		public EventObjectSetting usedObject = new EventObjectSetting();

		public ChangeAbilityUseLevelStep()
			: base()
		{
		}

		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
            if (this.useSelectedData)
            {
                List<AbilityShortcut> abilities = new List<AbilityShortcut>();

                // Abilities from all handlers, read with the key resolved now, are gathered into
                // one list passed by ref.
                List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
                for (int i = 0; i < selected.Count; i++)
                {
                    if (selected[i] != null)
                    {
                        SelectedDataHelper.GetAbilities(selected[i].Get(
                            this.selectedData.key.GetValue(baseEvent)), ref abilities);
                    }
                }
                // Each collected ability is changed the same way; this path ignores abilityID and
                // usedObject.
                for (int i = 0; i < abilities.Count; i++)
                {
                    if (this.add)
                    {
                        abilities[i].ChangeUseLevel(this.useLevel, this.loop);
                    }
                    else
                    {
                        // Direct assignment replaces the level regardless of its current value,
                        // and loop has no effect here.
                        abilities[i].UseLevel = this.useLevel;
                    }
                }
            }
            else
            {
                List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
                for (int i = 0; i < combatants.Count; i++)
                {
                    if (combatants[i] != null)
                    {
                        // Looks up the single ability by ID; a null result means this combatant
                        // does not have it.
                        AbilityShortcut abilityShortcut = combatants[i].Abilities.Get(this.abilityID);
                        if (abilityShortcut != null)
                        {
                            if (this.add)
                            {
                                abilityShortcut.ChangeUseLevel(this.useLevel, this.loop);
                            }
                            else
                            {
                                abilityShortcut.UseLevel = this.useLevel;
                            }
                        }
                    }
                }
            }
            // The step has a single output and continues there on every path.
            baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Produces text such as '<combatant info>, <ability name>: 2 (add)' or '<selected data
			// info>: 2'.
			return (this.useSelectedData
                        ? this.selectedData.GetInfoText()
                        : this.usedObject.GetInfoText() + ", " + ORK.Abilities.GetName(this.abilityID))
				+ ": " + this.useLevel + (this.add ? " (add)" : "");
		}
	}
}
