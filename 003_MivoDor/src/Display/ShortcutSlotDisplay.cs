using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Display 
{
	/// <summary>
	/// The shortcut slot display value container.
	/// </summary>
	public class ShortcutSlotDisplay : BaseData
	{
		/// <summary>
		/// The image is only shown and edited when useImage is set.
		/// </summary>
		[ORKEditorLayout("useImage", true, endCheckGroup=true, autoInit=true)]
		/// <summary>
		/// The slot image.
		/// </summary>
		public BaseImage image;
		
		[ORKEditorHelp ("Use Background", "Display a background image in the slot's bounds.", "")]
		[ORKEditorInfo (labelText = "Slot Background Image")]
		/// <summary>
		/// Display the background image?
		/// </summary>
		public bool useImage = false;
		[ORKEditorArray(false, "Add Content Text", "Adds a content text.\nUse multiple content texts to create more complex shortcut informations.", "", "Remove", "Removes this content text.", "", isMove=true, isCopy=true, 
			foldout=true, foldoutText=new string[]{"Content Text", "The content of the shortcut slot (e.g. icon, name or use costs).\nUse multiple content texts to create more complex shortcut informations.", ""})]
		/// <summary>
		/// The shortcut slot content.
		/// </summary>
		public ShortcutSlotText[] content = new ShortcutSlotText[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.ShortcutSlotDisplay"/> class.
		/// </summary>
		public ShortcutSlotDisplay()
		{
		}

		/// <summary>
		/// Creates this shortcut slot display information.
		/// </summary>
		/// <returns>The shortcut slot display information containing labels.</returns>
		/// <param name="combatant">The user combatant.</param>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="bounds">The slot bounds.</param>
		/// <param name="index">The shortcut slot index.</param>
		public List<BaseLabel> Create (Combatant combatant, IShortcut shortcut, Rect bounds, int index)
		{
			List<BaseLabel> sdlabel = new List<BaseLabel> ();
			if (this.useImage) {
				// The background image goes first in the list, so it is drawn below the content
				// texts.
				var iml = this.image.Create (bounds);
				if (iml != null) {
					sdlabel.Add (iml);
				}
			}
			for (int i = 0; i < this.content.Length; i++) {
				// A content text with empty text in the current language adds no labels.
				if (this.content [i].text.text [ORK.Game.Language] != "") {
					// Labels are appended to the same list, keeping the order of the content
					// array.
					this.content [i].Create (ref sdlabel, combatant, shortcut, bounds, index);
				}
			}
			return sdlabel;
		}
	}
}
