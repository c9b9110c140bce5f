using MivoDor.Shop;

namespace MivoDor
{
	/// <summary>
	/// Shop layout settings.
	/// </summary>
	public class ShopLayoutsSettings : BaseLanguageSettings<ShopLayout>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShopLayoutsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ShopLayoutsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "shopLayouts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.ShopLayouts;
			}
		}
	}
}
