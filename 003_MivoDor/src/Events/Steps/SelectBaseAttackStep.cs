using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step that selects the base attacks of all used combatants as selected data.
	/// </summary>
	[ORKEditorHelp("Select Base Attack", "Uses base attacks of combatants as selected data.", "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Combatant/Ability")]
	public class SelectBaseAttackStep : BaseEventStep
	{
		/// <summary>
		/// Sets up the event data. This method is called in editor time several times.
		/// Use it to load the data.
		/// </summary>
		/// <param name="data">The data file with the node's event data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The selected data key is stored under its own entry, so it is read here after the
			// base data; steps saved without that entry keep the default key.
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
			// Clear ignores every other setting and only uses the key, so no combatant is looked
			// up.
			if (ListChangeType.Clear == this.changeType) {
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else {
				if (this.allCombatants) {
					System.Collections.Generic.List<Combatant>
						combatants = this.usedObject.GetCombatant(baseEvent);
					System.Collections.Generic.List<AbilityShortcut>
						baseAttacks = new System.Collections.Generic.List<AbilityShortcut>();
					// Each source combatant adds its group members to one shared list, so two
					// combatants in the same group put the same members in twice; the Contains
					// checks further down are what keep the result free of duplicates.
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
							// All appends every base attack as returned, with no duplicate check,
							// unlike the Current and Index branches.
							if (BaseAttackScope.All == this.attackScope) {
								combatants[i].Abilities.GetBaseAttacks(ref baseAttacks);
							}
							else {
								AbilityShortcut 
									baseAttack = null;
								if (this.attackScope == BaseAttackScope.Current) {
									baseAttack = combatants[i].Abilities.GetCurrentBaseAttack();
								}
								else if (BaseAttackScope.Index == this.attackScope) {
									// The index is read from the event each time, once per
									// combatant, so it can change while the event runs.
									baseAttack = combatants[i]
										.Abilities.GetBaseAttack(
										this.attackIndex.GetValue(baseEvent));
								}
								// A combatant without a current attack or without an attack at
								// that index adds nothing; the others still count.
								if (baseAttack != null 
									&& !baseAttacks.Contains(baseAttack)) {
									baseAttacks.Add(baseAttack);
								}
							}
						}
					}
					// The list is passed even when empty, so Set with no matches still replaces
					// the previous data.
					this.selectedData.Change(baseEvent, baseAttacks, this.changeType);
				}
				else {
					Combatant 
						combatant = this.usedObject.GetFirstCombatant(baseEvent);
					if (combatant != null) {
						if (BaseAttackScope.All == this.attackScope) {
							System.Collections.Generic.List<AbilityShortcut> 
								baseAttacks = new System.Collections.Generic.List<AbilityShortcut>();
							combatant.Abilities.GetBaseAttacks(ref baseAttacks);
							this.selectedData.Change(baseEvent, baseAttacks, 
								this.changeType);
						}
						else {
							AbilityShortcut 
								baseAttack = null;
							if (this.attackScope == BaseAttackScope.Current) {
								baseAttack = combatant.Abilities.GetCurrentBaseAttack();
							}
							else if (BaseAttackScope.Index == this.attackScope) {
								baseAttack = combatant.Abilities.GetBaseAttack(
									this.attackIndex.GetValue(baseEvent));
							}
							// With a single combatant, a missing attack leaves the selected data
							// unchanged, even for Set.
							if (baseAttack != null) {
								this.selectedData.Change(baseEvent, baseAttack, 
									this.changeType);
							}
						}
					}
				}
			}
			// The step always continues with the next step, whatever was found.
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Returns a summary that is displayed in the node.
		/// </summary>
		/// <returns>The displayed node summary.</returns>
		public override string GetNodeDetails()
		{
			// For Clear only the key and change type are shown, since no other setting is used.
			return this.selectedData.GetInfoText() + " " + this.changeType
				+ (ListChangeType.Clear == this.changeType
				? "" : (" " + 
				this.usedObject.GetInfoText()
				+ (this.allCombatants ? " (all) " : " ") 
				+ this.attackScope.ToString()
					));
		}

		/// <summary>
		/// The attack scope that will be applied.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Base Attack Settings")]
		[ORKEditorHelp("Base Attack Scope", "Select the scope of the base attack that will be used:" 
			+ "\n- Current: Use the current base attack of the combatant."
			+ "\n- Index: Use a base attack at a defined index."
			+ "\n- All: Use all base attacks of the combatant.", "")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public BaseAttackScope attackScope = BaseAttackScope.Current;
		/// <summary>
		/// The index of the base attack in the base attack scope.
		/// </summary>
		[ORKEditorLayout("attackScope", BaseAttackScope.Index, endCheckGroup = true, autoInit = true)]
		public Events.EventInteger attackIndex;
		/// <summary>
		/// Use the base attacks of all available combatants.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatant Settings")]
		[ORKEditorHelp("Use All Combatants", "The base attacks of all combatants will be set as selected data." +
				"\nIf disabled, only the first available base attack will be set as selected data.", "")]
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
				"\n- Add: The base attacks will be added to the selected data." +
				"\n- Remove: The base attacks will be removed from the selected data." +
				"\n- Clear: The selected data will be cleared." +
				"\n- Set: The base attacks will be set as selected data, removing previous data.", "")]
		public ListChangeType changeType = ListChangeType.Set;

		/// <summary>
		/// The selected data to set the base attack(s) on.
		/// </summary>
		public Events.EventSelectedData selectedData = new Events.EventSelectedData();
	}
}
