using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// GUI layout selection.
	/// </summary>
	public class GUILayoutSelection : BaseData
	{
		[
			ORKEditorHelp("GUI Layout",
			              "Select the GUI layout that will be used.", ""),
			ORKEditorInfo(ORKDataType.GUILayouts)
		]
		public int layoutID = 0;
		[
			ORKEditorHelp("Shared Layout", "Use the shared layout.\n" +
			              "If disabled, creates a new instance of the selected layout.", ""),
			ORKEditorInfo(indent = true)
		]
		public bool sharedLayout = false;

		/// <summary>
		/// Gets the screen layout.
		/// </summary>
		/// <returns>The screen.</returns>
		public UI.GUIBaseLayout GetScreen()
		{
			// Layout bounds cover the whole default screen size, starting at the origin.
			return this.Get(new Rect(Vector2.zero, ORKCore.Instance.DefaultScreenSize));
		}

		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <returns>The layout.</returns>
		/// <param name="bounds">Bounds.</param>
		public UI.GUIBaseLayout Get(Rect bounds)
		{
			// A shared layout is one instance held by the GUI handler for this ID, so all users
			// arrange their boxes together; otherwise each call builds a new layout from the
			// database settings.
			if (this.sharedLayout)
			{
				return ORK.GUI.GetLayout(this.layoutID);
			}
			return ORK.GUILayouts.Get(this.layoutID).settings.Create(bounds);
		}

		/// <summary>
		/// Always builds a new instance, ignoring the shared setting.
		/// </summary>
		public UI.GUIBaseLayout Create(Rect bounds)
		{
			return ORK.GUILayouts.Get(this.layoutID).settings.Create(bounds);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUILayoutSelection"/> class.
		/// </summary>
		public GUILayoutSelection()
		{
		}
	}
}
