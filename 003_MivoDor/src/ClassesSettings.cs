/*
 * Holds Class entries through the language-settings base: the constructor loads the project first,
 * then hands the loaded data to SetRealIDs.
 */
namespace MivoDor
{
	public class ClassesSettings : BaseLanguageSettings<Class>
	{
		public ClassesSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}
		

		public override string FILENAME
		{
			get
			{
				return "classes";
			}
		}
		
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Classes;
			}
		}
	}
}
