/*
 * Groups the Ok and Cancel buttons of a GUI box with the alpha used for inactive buttons. Each
 * button's settings are laid out in the editor under its own use flag.
 */
using UnityEngine;


namespace MivoDor
{
	public class GUIBoxButtons : BaseData   
	{
		[ORKEditorHelpAttribute("Inactive Alpha", "The alpha value (0-1) to use when displaying an inactive button (e.g. when a recipe can't be created due to missing ingredients).", "")]
		[ORKEditorLimitAttribute(0f, 1f)]
		public float inactiveAlpha = 0.5f;

		[ORKEditorHelpAttribute("Use Ok Button", "An 'Ok' button will be displayed in the GUI box.", "")]
		[ORKEditorInfoAttribute("Ok Settings",
			"Define the settings of the 'Ok' button.", "")]
		public bool useOk = true;

		[ORKEditorInfoAttribute(endFoldout=true)][ORKEditorLayoutAttribute("useOk", true, endCheckGroup=true, autoInit=true)]
		public GUIBoxButton ok = new GUIBoxButton(new Rect(-150, -30, 150, 30), "Ok");

		[ORKEditorHelpAttribute("Use Cancel Button", "A 'Cancel' button will be displayed in the GUI box.", "")]
		[ORKEditorInfoAttribute("Cancel Settings",
			"Define the settings of the 'Cancel' button.", "")]
		public bool useCancel = true;
		
		/// <summary>
		/// Both default buttons are 150 wide at y -30. Cancel spans x -300 to -150 and Ok spans
		/// -150 to 0, so Cancel sits directly beside Ok without overlapping.
		/// </summary>
		[ORKEditorInfoAttribute(endFoldout=true)][ORKEditorLayoutAttribute("useCancel", true, endCheckGroup=true, autoInit=true)]
		public GUIBoxButton cancel = new GUIBoxButton(new Rect(-300, -30, 150, 30), "Cancel");

	}
}
