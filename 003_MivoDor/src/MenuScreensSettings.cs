using MivoDor.Menu;

namespace MivoDor
{
	/// <summary>
	/// Menu screen settings.
	/// </summary>
	public class MenuScreensSettings : BaseLanguageSettings<MenuScreen>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MenuScreensSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public MenuScreensSettings(ORKProjectAsset project) : base()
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
				return "menuScreens";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.MenuScreens;
			}
		}
	}
}
