/*
 * A named status bonus entry whose bonus values live in its setting; the name-taking constructor
 * sets only the name.
 */
namespace MivoDor.Bonus
{
	public class StatusBonus : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of this status bonus.", "")]
		[ORKEditorInfo("Base Settings", "Set the name and base settings of this status bonus.", "",
			expandWidth = true, endFoldout = true)]
		public string name = "";

		public StatusBonusSetting setting = new StatusBonusSetting();

		public StatusBonus()
		{
		}

		public StatusBonus(string name)
		{
			this.name = name;
		}
	}
}
