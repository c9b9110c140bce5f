/*
 * Holds FactionBenefit entries through the language-settings base: the constructor loads the
 * project first, then passes the loaded data array to SetRealIDs.
 */
namespace MivoDor
{
	public class FactionBenefitsSettings : BaseLanguageSettings<FactionBenefit>
	{
		public FactionBenefitsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}
		

		public override string FILENAME
		{
			get
			{
				return "factionBenefits";
			}
		}
		
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.FactionBenefits;
			}
		}
	}
}
