using MivoDor.Shop;

namespace MivoDor
{
	/// <summary>
	/// Shop settings.
	/// </summary>
	public class ShopsSettings : BaseLanguageSettings<ShopSetting>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShopsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public ShopsSettings(ORKProjectAsset project) : base()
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
				return "shops";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.Shops;
			}
		}
	}
}
