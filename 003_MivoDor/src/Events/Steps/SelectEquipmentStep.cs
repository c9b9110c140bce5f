/*
 * Copies equipment into an event's selected data, taken either from equipment linker components
 * found on game objects or from the items equipped on one or more combatants. Execute picks one of
 * three paths: Clear empties the selected data at its key; the game-object path gathers every
 * linked equipment; and the combatant path reads equipment parts, filters them by item type and
 * variable conditions, and can swap each piece for its spawned viewer object. Every path then
 * hands control to the next step through StepFinished, so the step completes in one call.
 * GetNodeDetails builds the editor summary from the same settings.
 */
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step that adds/sets the current equipment of combatants as selected data.
	/// </summary>
	[ORKEditorHelp("Select Equipment", "Uses the equipment currently equipped on combatants or from a game object " +
		"(spawned equipment via equipment viewer) as selected data.", "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Combatant/Equipment")]
	public class SelectEquipmentStep : BaseEventStep
	{
		/// <summary>
		/// Sets the defaults a new node starts with: the Set change type, equipment part and item
		/// type 0, sub-types included, only the first combatant, and no variable filter.
		/// </summary>
		public SelectEquipmentStep()
			: base()
		{
			this.selectedData = new Events.EventSelectedData();
			this.changeType = ListChangeType.Set;
			this.fromGameObject = false;
			this.selectViewerObject = false;
			this.allEquipment = false;
			this.equipmentPartID = 0;
			this.limitItemType = false;
			this.itemTypeID = 0;
			this.useSubTypes = true;
			this.allCombatants = false;
			this.combatantScope = MenuCombatantScope.Current;
			this.usedObject = new Events.EventObjectSetting();
			this.useFilter = false;
		}
		
		/// <summary>
		/// Sets up the event data. This method is called in editor time several times.
		/// Use it to load the data.
		/// </summary>
		/// <param name="data">The data file with the node's event data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The selected data key has its own "selectedKey" entry and is only loaded when that
			// entry exists; otherwise the key is left as it is.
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
			// Clear ignores every other setting and only resolves the key from the running event,
			// so no objects or combatants are looked up.
			if (ListChangeType.Clear == this.changeType) {
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else if (this.fromGameObject) {
				// Game-object path: combatant settings, item type limits, the variable filter and
				// the viewer option are not applied here, and nothing is deduplicated, so two
				// linker components pointing to the same equipment add it twice.
				System.Collections.Generic.List<EquipShortcut>
					equipment = new System.Collections.Generic.List<EquipShortcut>();
				System.Collections.Generic.List<UnityEngine.GameObject>
					objects = this.fromObject.GetObject(baseEvent);
				for (int i = 0; i < objects.Count; ++i) {
					if (objects[i] != null) {
						// The search covers the object itself and its children; with Unity's
						// default arguments, inactive children are not searched.
						Behaviours.EquipShortcutLinkerComponent[]
							linkerComponents = objects[i]
							.GetComponentsInChildren<Behaviours.EquipShortcutLinkerComponent>();
						for (int j = 0; j < linkerComponents.Length; ++j) {
							if (linkerComponents[j] != null 
								&& linkerComponents[j].Equipment != null) {
								equipment.Add(linkerComponents[j].Equipment);
							}
						}
					}
				}
				// The collected list is handed over in one Change call, so the change type applies
				// to all found equipment together.
				this.selectedData.Change(baseEvent, equipment, this.changeType);
			}
			else {
				// With all combatants, equipment from every resolved combatant is collected into
				// one list and applied with a single Change call.
				if (this.allCombatants) {
					System.Collections.Generic.List<Combatant>
						combatants = this.usedObject.GetCombatant(baseEvent);
					System.Collections.Generic.List<EquipShortcut>
						equipments = new System.Collections.Generic.List<EquipShortcut>();
					// Each resolved combatant appends its group members of the chosen scope to one
					// shared list. For example, two members of the same party with the Battle
					// scope add the battle group twice; the Contains checks on the equipment below
					// keep each piece from being added twice.
					if (MenuCombatantScope.Current != this.combatantScope) {
						System.Collections.Generic.List<Combatant>
							scopeCombatants = new System.Collections.Generic.List<Combatant>();
						for (int r = 0; r < combatants.Count; ++r) {
							combatants[r].Group.GetMembers(this.combatantScope, ref scopeCombatants);
						}
						combatants = scopeCombatants;
					}
					// Entries in the resolved list can be null and are skipped, so a missing
					// combatant doesn't stop the others.
					for (int i = 0; i < combatants.Count; ++i) {
						if (combatants[i] != null) {
							if (this.allEquipment) {
								// Walks every configured equipment part index; a part only counts
								// when it is both available and has something equipped.
								for (int j = 0; j < ORK.EquipmentParts.Count; ++j) {
									if (combatants[i].Equipment[j].Available 
										&& combatants[i].Equipment[j].Equipped) {
										EquipShortcut 
											equip = combatants[i].Equipment[j].Equipment;
										// Equipment passes when it isn't collected yet, its item
										// type fits and the filter holds. For the type check, with
										// limit on, itemTypeID 2 and sub-types on, an item of type
										// 5 that is a sub-type of 2 passes, but fails once
										// sub-types are off. With the filter on, equipment without
										// variables always fails.
										if (equip != null 
											&& !equipments.Contains(equip)
											&& ((!this.limitItemType
												|| equip.TypeID == this.itemTypeID 
												|| (this.useSubTypes 
												&& ORK.ItemTypes
												.Get(equip.TypeID)
												.IsSubTypeOf(this.itemTypeID))))
											&& (!this.useFilter 
												|| (equip.HasVariables 
												&& this.condition.CheckVariables(
												equip.Variables)))) {
											equipments.Add(equip);
										}
									}
								}
							}
							else {
								// Only the single configured part is read, using equipmentPartID
								// directly as the index into the combatant's equipment.
								if (combatants[i].Equipment[this.equipmentPartID].Available 
									&& combatants[i].Equipment[this.equipmentPartID].Equipped) {
									EquipShortcut
										equip = combatants[i]
										.Equipment[this.equipmentPartID].Equipment;
									if (equip != null 
										&& !equipments.Contains(equip)
										&& ((!this.limitItemType
										|| equip.TypeID == this.itemTypeID 
										|| (this.useSubTypes 
										&& ORK.ItemTypes
										.Get(equip.TypeID)
										.IsSubTypeOf(this.itemTypeID))))
										&& (!this.useFilter 
										|| (equip.HasVariables 
										&& this.condition.CheckVariables(
										equip.Variables)))) {
										equipments.Add(equip);
									}
								}
							}
						}
					}
					// Swaps the collected equipment for their spawned viewer instances, so the
					// selected data receives game objects. Equipment without a spawned instance is
					// dropped, and an instance shared by several pieces is added once.
					if (this.selectViewerObject) {
						System.Collections.Generic.List<UnityEngine.GameObject>
							viewerObjects = new System.Collections.Generic.List<UnityEngine.GameObject>();
						for (int i = 0; i < equipments.Count; ++i) {
							if (equipments[i] != null
								&& equipments[i].ViewerPrefabInstance != null
								&& !viewerObjects.Contains(equipments[i].ViewerPrefabInstance)) {
								viewerObjects.Add(equipments[i].ViewerPrefabInstance);
							}
						}
						this.selectedData.Change(baseEvent, viewerObjects, this.changeType);
					}
					else {
						this.selectedData.Change(baseEvent, equipments, this.changeType);
					}
				}
				else {
					// Only the first resolved combatant is used here; the combatant scope is not
					// applied, and no combatant means no change at all.
					Combatant
						combatant = this.usedObject.GetFirstCombatant(baseEvent);
					if (combatant != null) {
						if (this.allEquipment) {
							System.Collections.Generic.List<EquipShortcut>
								equipments = new System.Collections.Generic.List<EquipShortcut>();
							// Same part walk and filter as the multi-combatant path, deduplicated
							// within this one combatant's equipment.
							for (int i = 0; i < ORK.EquipmentParts.Count; ++i) {
								if (combatant.Equipment[i].Available 
									&& combatant.Equipment[i].Equipped) {
									EquipShortcut 
										equip = combatant.Equipment[i].Equipment;
									if (equip != null 
										&& !equipments.Contains(equip)
										&& ((!this.limitItemType
										|| equip.TypeID == this.itemTypeID 
										|| (this.useSubTypes 
										&& ORK.ItemTypes
										.Get(equip.TypeID)
										.IsSubTypeOf(this.itemTypeID))))
										&& (!this.useFilter 
										|| (equip.HasVariables 
										&& this.condition.CheckVariables(
										equip.Variables)))) {
										equipments.Add(equip);
									}
								}
							}
							// As above, the equipment list is replaced by the distinct viewer
							// instances before the change is applied.
							if (this.selectViewerObject) {
								System.Collections.Generic.List<UnityEngine.GameObject>
									viewerObjects = new System.Collections.Generic.List<UnityEngine.GameObject>();
								for (int i = 0; i < equipments.Count; ++i) {
									if (equipments[i] != null
										&& equipments[i].ViewerPrefabInstance != null
										&& !viewerObjects.Contains(equipments[i].ViewerPrefabInstance)) {
										viewerObjects.Add(equipments[i].ViewerPrefabInstance);
									}
								}
								this.selectedData.Change(baseEvent, viewerObjects, this.changeType);
							}
							else {
								this.selectedData.Change(baseEvent, equipments, this.changeType);
							}
						}
						else {
							// Single part of a single combatant: one object is passed instead of a
							// list. If the part is empty, the equipment fails the type or variable
							// checks, or the viewer option is on but no instance exists, Change is
							// not called, so even with Set the earlier selected data stays
							// untouched.
							if (combatant.Equipment[this.equipmentPartID].Available 
								&& combatant.Equipment[this.equipmentPartID].Equipped) {
								EquipShortcut 
									equipment = combatant.Equipment[this.equipmentPartID].Equipment;
								if (equipment != null
									&& ((!this.limitItemType
									|| equipment.TypeID == this.itemTypeID 
									|| (this.useSubTypes 
									&& ORK.ItemTypes
									.Get(equipment.TypeID)
									.IsSubTypeOf(this.itemTypeID))))
									&& (!this.useFilter 
									|| (equipment.HasVariables 
									&& this.condition.CheckVariables(
									equipment.Variables)))) {
									if (this.selectViewerObject) {
										if (equipment.ViewerPrefabInstance != null) {
											this.selectedData.Change(
												baseEvent, 
												equipment.ViewerPrefabInstance, 
												this.changeType);
										}
									}
									else {
										this.selectedData.Change(baseEvent, equipment, 
											this.changeType);
									}
								}
							}
						}
					}
				}
			}
			// Reached after every branch, so the event always continues with the next step once
			// the selected data has been changed.
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Returns a summary that is displayed in the node.
		/// </summary>
		/// <returns>The displayed node summary.</returns>
		public override string GetNodeDetails()
		{
			// Builds text such as the key info, the change type, the object info, "(all)" when all
			// combatants are used, and either "all equipment" or the part name. For Clear, only
			// the key info and change type are shown, because the other settings are not used.
			return this.selectedData.GetInfoText() + " " + this.changeType
				+ (ListChangeType.Clear == this.changeType
				? "" : (" " + 
				this.usedObject.GetInfoText()
				+ (this.allCombatants ? " (all) " : " ") 
				+ (this.allEquipment ? "all equipment" 
				: ORK.EquipmentParts.GetName(this.equipmentPartID))
					));
		}

		/// <summary>
		/// The type of change that will be applied on the selected equipment.
		/// </summary>
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:" +
				"\n- Add: The equipment will be added to the selected data." +
				"\n- Remove: The equipment will be removed from the selected data." +
				"\n- Clear: The selected data will be cleared." +
				"\n- Set: The equipment will be set as selected data, removing previous data.", "")]
		[ORKEditorInfo(separator = true)]
		public ListChangeType changeType;
		/// <summary>
		/// Select from game object.
		/// </summary>
		[ORKEditorHelp("From Game Object", "Select equipment from a game object." +
				"\nThis uses equipment spawned by equipment viewers." +
				"\nSearches for the equipment on the used game object and it's child objects.", "")]
		[ORKEditorInfo(separator = true, labelText = "From Game Object")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup = true)]
		public bool fromGameObject;
		/// <summary>
		/// The game object the equipment will be selected from.
		/// </summary>
		[ORKEditorLayout("fromGameObject", true, autoInit = true)]
		public Events.EventObjectSetting fromObject;
		/// <summary>
		/// Select viewer object.
		/// </summary>
		[ORKEditorHelp("Select Viewer Object", "Select the equipment's spawned prefab from the equipment viewer." +
				"\nThis will select a game object instead of the equipment." +
				"\nIf disabled, the equipment itself will be selected.", "")]
		[ORKEditorInfo(separator = true, labelText = "Equipment Settings")]
		[ORKEditorLayout(elseCheckGroup = true)]
		public bool selectViewerObject;

		/// <summary>
		/// Add all currently equipped weapons and armors, or just the current equipment form
		/// a given equipment part.
		/// </summary>
		[ORKEditorHelp("All Equipment", "Use all currently equipped weapons and armors of the combatant." +
				"\nIf disabled, only the equipment of a defined equipment part will be used.", "")]
		public bool allEquipment;
		/// <summary>
		/// The equipment part, of which the currently equipped weapon or armor has to be used.
		/// </summary>
		[ORKEditorHelp("Equipment Part", "Select the equipment part which's " +
				"current equipment will be used.", "")]
		[ORKEditorLayout("allEquipment", false, endCheckGroup = true)]
		[ORKEditorInfo(ORKDataType.EquipmentParts)]
		public int equipmentPartID;
		/// <summary>
		/// Limit the item type ID.
		/// </summary>
		[ORKEditorHelp("Limit Item Type", "Limit the equipment to a defined item type and its sub-types.", "")]
		public bool limitItemType;
		/// <summary>
		/// The item type equipment will be limited by.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type that will be used to limit the equipment.", "")]
		[ORKEditorLayout("limitItemType", true)]
		public int itemTypeID;
		/// <summary>
		/// Also use sub-types.
		/// </summary>
		[ORKEditorHelp("Use Sub-Types", "The sub-types of the defined item type will also be used.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool useSubTypes;
		
		/// <summary>
		/// Use all available combatants.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatant Settings")]
		[ORKEditorHelp("Use All Combatants", "The equipment of all combatants will be set as selected data." +
				"\nIf disabled, only the first available equipment will be set as selected data.", "")]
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
		public MenuCombatantScope combatantScope;
		/// <summary>
		/// The combatant to use.
		/// </summary>
		public Events.EventObjectSetting usedObject;

		/// <summary>
		/// Select the used equipment by using equipment variable conditions on them.
		/// </summary>
		[ORKEditorHelp("Use Filter", "Use equipment variable conditions on the equipment." +
				"\nEquipment that doesn't match the conditions will not be used.", "")]
		[ORKEditorInfo("Filter Settings", "Optionally filter the used equipment by using " +
			"equipment variable conditions on them.", "")]
		public bool useFilter;
		/// <summary>
		/// The variable conditions the equipment has to match to be used.
		/// </summary>
		[ORKEditorInfo(separator = true, endFoldout = true)]
		[ORKEditorLayout("useFilter", true, endCheckGroup = true, endGroups = 3, autoInit = true)]
		public VariableCondition condition;
		
		/// <summary>
		/// The selected data to set the equipment on.
		/// </summary>
		public Events.EventSelectedData selectedData;
	}
}
