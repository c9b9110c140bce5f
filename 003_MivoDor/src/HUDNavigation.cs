using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element of a navigation HUD: labels placed at a direction on the navigation bar.
	/// </summary>
	public class HUDNavigation : BaseData
	{
		[ORKEditorHelp("Navigation Type", "Select the direction the element is placed at.", "")]
		public HUDNavigationType type = HUDNavigationType.North;

		[ORKEditorHelp("Bounds", "The size (W, H) of the element, X and Y are set by the navigation bar.", "")]
		[ORKEditorInfo(separator = true)]
		public Rect bounds = new Rect(0, 0, 100, 30);

		[ORKEditorHelp("Force Size", "The element keeps the size of its bounds.", "")]
		public bool forceSize = false;

		[ORKEditorHelp("Outside Bounds", "The labels can be displayed outside the element bounds.", "")]
		public bool outsideBounds = false;

		[ORKEditorHelp("Show Box", "A box is displayed behind the element.", "")]
		public bool box = false;

		[ORKEditorHelp("No Flash", "The element doesn't flash with its GUI box.", "")]
		public bool noFlash = false;

		[ORKEditorHelp("Show Background", "A background image is displayed behind the element.", "")]
		[ORKEditorInfo(separator = true)]
		public bool showBackground = false;

		[ORKEditorHelp("Expand Bounds", "The element bounds grow to the background image.", "")]
		[ORKEditorLayout("showBackground", true)]
		public bool expandBoundsBG = false;

		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public DisplayImage bg;

		[ORKEditorArray(false, "Add Label", "Adds a label to the element.", "",
			"Remove", "Removes this label.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"Label", "A text or image label of the element.", ""})]
		public NavigationLabelHUD[] content = new NavigationLabelHUD[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDNavigation"/> class.
		/// </summary>
		public HUDNavigation()
		{
		}

		/// <summary>
		/// Gets the angle of the element's direction (0 = north).
		/// </summary>
		public float Angle
		{
			get
			{
				return 90 * (int)this.type;
			}
		}

		/// <summary>
		/// Creates the labels of the element's texts.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		public void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds)
		{
			label = new List<BaseLabel>();
			for(int i = 0; i < this.content.Length; i++)
			{
				this.content[i].Create(box, ref label, bounds);
			}
		}
	}
}
