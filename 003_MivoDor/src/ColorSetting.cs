using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A named color, used by text color codes.
	/// </summary>
	public class ColorSetting : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the color.", "")]
		[ORKEditorInfo("Color Settings", "The name and the color.", "", expandWidth=true,
			callbackBefore="label:indexCheck")]
		public string name = "";

		[ORKEditorHelp("Color", "The color.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public Color color = Color.white;

		/// <summary>
		/// Creates a color.
		/// </summary>
		public ColorSetting()
		{
		}

		/// <summary>
		/// Creates a named color.
		/// </summary>
		public ColorSetting(string name, Color color)
		{
			this.name = name;
			this.color = color;
		}
	}
}
