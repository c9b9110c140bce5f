namespace MivoDor
{
	/// <summary>
	/// A named set of status requirements that can be used in place of own requirements.
	/// </summary>
	public class StatusRequirementTemplate : BaseIndexData
	{
		/// <summary>
		/// The name of the template.
		/// </summary>
		[ORKEditorHelp("Name", "The name of this template.", "")]
		[ORKEditorInfo("Template Settings", "Define the name and requirements of this template.", "", expandWidth = true)]
		public string name = "";

		/// <summary>
		/// All or one of the requirements must be met.
		/// </summary>
		[ORKEditorHelp("Needed", "Select if all or only one of the requirements must be met.", "")]
		public Needed needed = Needed.All;

		/// <summary>
		/// The requirements.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public StatusRequirement[] requirement = new StatusRequirement[0];

		/// <summary>
		/// Creates a template.
		/// </summary>
		public StatusRequirementTemplate()
		{
		}

		/// <summary>
		/// Creates a template with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public StatusRequirementTemplate(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Checks the requirements on a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool Check(Combatant combatant)
		{
			return StatusRequirement.Check(combatant, this.requirement, this.needed);
		}
	}
}
