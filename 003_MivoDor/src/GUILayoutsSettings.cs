using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// GUI layout settings.
	/// </summary>
	public class GUILayoutsSettings : BaseLanguageSettings<ORKGUILayout>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUILayoutsSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public GUILayoutsSettings(ORKProjectAsset project) : base()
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
				return "guiLayouts";
			}
		}

		/// <summary>
		/// Gets the type of the data.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.GUILayouts;
			}
		}

		/// <summary>
		/// Creates the layouts of the GUI layouts.
		/// </summary>
		/// <returns>The layouts, one for each GUI layout.</returns>
		public GUIBaseLayout[] CreateLayouts()
		{
			GUIBaseLayout[] layouts = new GUIBaseLayout[this.data.Length];
			for(int i = 0; i < layouts.Length; i++)
			{
				layouts[i] = this.data[i].settings.Create(new Rect(0, 0,
					ORK.GameSettings.defaultScreen.x, ORK.GameSettings.defaultScreen.y));
			}
			return layouts;
		}
	}
}
