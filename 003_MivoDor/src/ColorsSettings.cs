using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The colors of the project; the first is the default text color, the second the default
	/// text shadow color.
	/// </summary>
	public class ColorsSettings : BaseLanguageSettings<ColorSetting>
	{
		/// <summary>
		/// Creates the color settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public ColorsSettings(ORKProjectAsset project)
		{
			this.data = new ColorSetting[]
			{
				new ColorSetting("Text", Color.white),
				new ColorSetting("Shadow", Color.black)
			};
			this.LoadProject(project);
			this.SetRealIDs();
		}

		/// <summary>
		/// The file name of the color settings.
		/// </summary>
		public override string FILENAME
		{
			get { return "colors"; }
		}

		/// <summary>
		/// The data type of the colors.
		/// </summary>
		public override ORKDataType DataType
		{
			get { return ORKDataType.Colors; }
		}

		/// <summary>
		/// Adds a new color.
		/// </summary>
		public override int Add()
		{
			return this.AddEntry(ref this.data, new ColorSetting("New", Color.white));
		}
	}
}
