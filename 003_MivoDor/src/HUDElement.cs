using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// An element of a HUD: its bounds and background; the labels it shows are created by the
	/// element types.
	/// </summary>
	public class HUDElement : BaseData
	{
		[ORKEditorInfo("Bounds", "The position and size of the element.", "", endFoldout = true)]
		public HUDElementBounds bounds = new HUDElementBounds();

		[ORKEditorHelp("Force Size", "The element keeps the size of its bounds.", "")]
		public bool forceSize = false;

		[ORKEditorHelp("Outside Bounds", "The labels can be displayed outside the element bounds.", "")]
		public bool outsideBounds = false;

		[ORKEditorHelp("Own Box", "The element is displayed in its own content box (new UI).", "")]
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

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDElement"/> class.
		/// </summary>
		public HUDElement()
		{
		}

		/// <summary>
		/// Creates the labels of the element; the base element has none.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		public virtual void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds)
		{
			label = new List<BaseLabel>();
		}

		/// <summary>
		/// Creates the labels of the element for a combatant.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public virtual void CreateLabels(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			this.CreateLabels(box, out label, bounds);
		}

		/// <summary>
		/// Creates the labels of the element in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		public virtual void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds)
		{
			this.CreateLabels(box, out label, bounds);
		}

		/// <summary>
		/// Creates the labels of the element for a combatant in the editor.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="label">The created labels.</param>
		/// <param name="bounds">The bounds of the element.</param>
		/// <param name="combatant">The combatant.</param>
		public virtual void CreateLabelsEditor(GUIBox box, out List<BaseLabel> label, Rect bounds, Combatant combatant)
		{
			this.CreateLabelsEditor(box, out label, bounds);
		}

		/// <summary>
		/// Checks a click on the element.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="combatant">The combatant of the HUD.</param>
		/// <param name="position">The click position.</param>
		/// <param name="releasedAfter">The time the button was held.</param>
		/// <param name="clickConsumed">Set to true if the click must not be used by others.</param>
		public virtual bool CheckClick(Combatant combatant, Vector2 position, float releasedAfter, ref bool clickConsumed)
		{
			return false;
		}
	}
}
