using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step that selects the counter attacks of all used combatants as selected data.
	/// </summary>
	[ORKEditorHelp("Select Counter Attack", "Uses counter attacks of combatants as selected data.", "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Combatant/Ability")]
	public class SelectCounterAttackStep : BaseEventStep
	{
		/// <summary>
		/// Sets up the event data. This method is called in editor time several times.
		/// Use it to load the data.
		/// </summary>
		/// <param name="data">The data file with the node's event data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Older data may lack the selectedKey entry; the default key is kept then.
			if (data.Contains<DataObject>("selectedKey")) {
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		/// <summary>
		/// Executes the step.
		/// </summary>
		/// <param name="baseEvent">The base event object that holds all data of the currently running event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Clear only needs the key; no combatant is resolved.
			if (ListChangeType.Clear == this.changeType) {
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else {
				if (this.allCombatants) {
					System.Collections.Generic.List<Combatant>
						combatants = this.usedObject.GetCombatant(baseEvent);
					System.Collections.Generic.List<AbilityShortcut>
						baseAttacks = new System.Collections.Generic.List<AbilityShortcut>();
					// Members of several source combatants are collected into one list, so shared
					// groups give repeats; the Contains check below drops repeated counter
					// attacks.
					if (MenuCombatantScope.Current != this.combatantScope) {
						System.Collections.Generic.List<Combatant>
							scopeCombatants = new System.Collections.Generic.List<Combatant>();
						for (int r = 0; r < combatants.Count; ++r) {
							combatants[r].Group.GetMembers(this.combatantScope, ref scopeCombatants);
						}
						combatants = scopeCombatants;
					}
					for (int i = 0; i < combatants.Count; ++i) {
						if (combatants[i] != null) {
							// Each combatant has at most one counter attack, so there is no scope
							// or index setting here.
							AbilityShortcut
								counterAttack = combatants[i].Abilities.GetCounterAttack();
							if (counterAttack != null && !baseAttacks.Contains(counterAttack)) {
								baseAttacks.Add(counterAttack);
							}
						}
					}
					// Passed even when empty, so Set with no counter attacks empties the selected
					// data.
					this.selectedData.Change(baseEvent, baseAttacks, this.changeType);
				}
				else {
					Combatant
						combatant = this.usedObject.GetFirstCombatant(baseEvent);
					if (combatant != null) {
						// Unlike the all-combatants path, a null counter attack is passed on
						// without a check.
						this.selectedData.Change(baseEvent, 
							combatant.Abilities.GetCounterAttack(), this.changeType);
					}
				}
			}
			// The step always moves on to the next step.
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Returns a summary that is displayed in the node.
		/// </summary>
		/// <returns>The displayed node summary.</returns>
		public override string GetNodeDetails()
		{
			return this.selectedData.GetInfoText() + " " + this.changeType
				+ (ListChangeType.Clear == this.changeType
				? "" : (" " + 
				this.usedObject.GetInfoText()
				+ (this.allCombatants ? " (all)" : "") 
					));
		}

		/// <summary>
		/// Use the counter attacks of all available combatants.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatant Settings")]
		[ORKEditorHelp("Use All Combatants", "The counter attacks of all combatants will be set as selected data." +
				"\nIf disabled, only the first available counter attack will be set as selected data.", "")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public bool allCombatants = false;
		/// <summary>
		/// The combatant scope to use.
		/// </summary>
		[ORKEditorHelp("Combatant Scope", "Select the scope that will be used:" +
				"\n- Current: The combatant itself." +
				"\n- Battle: The members of the combatant's battle group." +
				"\n- Group: All members of the combatant's group (in the order they joined)." +
				"\n- Non Battle: The members not in the combatant's battle group." +
				"\n- Battle Reserve: The members in the combatant group's battle reserve " +
				"(same as 'Non Battle' for non-player groups)." +
				"\n- Group Battle Sorted: All members of the combatant's group, but first " +
				"listing battle members, followed by battle reserve and finally the rest " +
				"of the members.", "")]
		[ORKEditorLayout("allCombatants", true, endCheckGroup = true)]
		public MenuCombatantScope combatantScope = MenuCombatantScope.Current;
		/// <summary>
		/// The combatant to use.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true)]
		public Events.EventObjectSetting usedObject = new Events.EventObjectSetting();
		
		/// <summary>
		/// The type of change that will be applied on the selected data.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:" +
				"\n- Add: The counter attacks will be added to the selected data." +
				"\n- Remove: The counter attacks will be removed from the selected data." +
				"\n- Clear: The selected data will be cleared." +
				"\n- Set: The counter attacks will be set as selected data, removing previous data.", "")]
		public ListChangeType changeType = ListChangeType.Set;

		/// <summary>
		/// The selected data to set the counter attack(s) on.
		/// </summary>
		public Events.EventSelectedData selectedData = new Events.EventSelectedData();
	}
}
