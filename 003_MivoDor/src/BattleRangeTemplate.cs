namespace MivoDor
{
	/// <summary>
	/// A battle range template of the project.
	/// </summary>
	public class BattleRangeTemplate : BaseLanguageData
	{
		/// <summary>
		/// The range.
		/// </summary>
		[ORKEditorInfo("Range Settings", "The range of the template.", "", endFoldout = true)]
		public BattleRangeSetting range = new BattleRangeSetting();

		/// <summary>
		/// Creates a template.
		/// </summary>
		public BattleRangeTemplate()
		{
		}

		/// <summary>
		/// Creates a template with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public BattleRangeTemplate(string name) : base(name)
		{
		}
	}
}
