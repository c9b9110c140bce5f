namespace MivoDor
{
	/// <summary>
	/// The status requirements a combatant must meet to equip an equipment.
	/// </summary>
	public class EquipRequirements : BaseData
	{
		/// <summary>
		/// Whether the equipment is unequipped when the requirements are no longer met.
		/// </summary>
		[ORKEditorHelp("Auto Unequip", "The equipment is unequipped automatically when the requirements are no longer met.", "")]
		[ORKEditorInfo("Equip Requirements", "The requirements a combatant must meet to equip this equipment.", "")]
		public bool autoUnequip = false;

		/// <summary>
		/// Whether all or one of the requirements must be met.
		/// </summary>
		[ORKEditorHelp("Needed", "Either all or only one requirement must be met.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public Needed needed = Needed.All;

		/// <summary>
		/// The status requirements.
		/// </summary>
		[ORKEditorArray(false, "Add Status Requirement", "Add a status requirement.", "",
			"Remove", "Remove the status requirement.", "",
			isCopy = true, isMove = true, foldout = true,
			foldoutText = new string[] { "Status Requirement", "Define the status requirement that must be met.", "" })]
		[ORKEditorInfo(endFoldout = true)]
		public StatusRequirement[] statusRequirement = new StatusRequirement[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.EquipRequirements"/> class.
		/// </summary>
		public EquipRequirements()
		{
		}

		/// <summary>
		/// Checks whether the combatant meets the requirements.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public bool Check(Combatant combatant)
		{
			return StatusRequirement.Check(combatant, this.statusRequirement, this.needed);
		}

		/// <summary>
		/// Registers the listener for the status changes the requirements check.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="listener">Listener.</param>
		public void RegisterChanges(Combatant combatant, IStatusChanged listener)
		{
			for(int i = 0; i < this.statusRequirement.Length; i++)
			{
				this.statusRequirement[i].RegisterStatusChanges(combatant, listener);
			}
		}

		/// <summary>
		/// Unregisters the listener from the status changes.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="listener">Listener.</param>
		public void UnregisterChanges(Combatant combatant, IStatusChanged listener)
		{
			for(int i = 0; i < this.statusRequirement.Length; i++)
			{
				this.statusRequirement[i].UnregisterStatusChanges(combatant, listener);
			}
		}
	}
}
