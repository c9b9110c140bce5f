using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The display of shortcut slots.
	/// </summary>
	public class ShortcutSlotDisplay : BaseData
	{
		[ORKEditorHelp("Use Background", "Display a background image in the slot's bounds.", "")]
		[ORKEditorInfo(labelText = "Slot Background Image")]
		public bool useImage = false;

		[ORKEditorLayout("useImage", true, endCheckGroup = true, autoInit = true)]
		public BaseImage image;

		[ORKEditorArray(false, "Add Content", "Adds a content label.\nUse multiple labels to create more complex shortcut informations.", "",
			"Remove", "Removes this content label.", "", isMove = true, isCopy = true,
			foldout = true, foldoutText = new string[] {"Content", "The content of the shortcut slot (e.g. icon, name or use costs).", ""})]
		public ShortcutSlotLabel[] label = new ShortcutSlotLabel[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutSlotDisplay"/> class.
		/// </summary>
		public ShortcutSlotDisplay()
		{
		}

		/// <summary>
		/// Creates the label of a shortcut slot.
		/// </summary>
		/// <returns>The shortcut label.</returns>
		/// <param name="settings">The shortcut HUD settings.</param>
		/// <param name="box">The GUI box.</param>
		/// <param name="combatant">The user combatant.</param>
		/// <param name="shortcut">The shortcut, <c>null</c> for an empty slot.</param>
		/// <param name="bounds">The slot bounds.</param>
		/// <param name="index">The slot index.</param>
		/// <param name="tooltip">The tooltip content of the slot.</param>
		public ShortcutLabel Create(ShortcutHUD settings, GUIBox box, Combatant combatant,
			IShortcut shortcut, Rect bounds, int index, IContent tooltip)
		{
			List<BaseLabel> list = new List<BaseLabel>();
			if(this.useImage)
			{
				ImageLabel imageLabel = this.image.Create(bounds);
				if(imageLabel != null)
				{
					list.Add(imageLabel);
				}
			}
			for(int i = 0; i < this.label.Length; i++)
			{
				if(this.label[i].CheckRequirements(shortcut))
				{
					this.label[i].Create(box, ref list, combatant, shortcut, bounds, index);
				}
			}
			return new ShortcutLabel(combatant, shortcut, list, settings.inactiveColor, bounds, tooltip);
		}

		/// <summary>
		/// Registers the notify for changes the slot's labels display.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="notify">The notify.</param>
		public void RegisterChanges(Combatant combatant, Notify notify)
		{
			for(int i = 0; i < this.label.Length; i++)
			{
				this.label[i].RegisterChanges(combatant, notify);
			}
		}

		/// <summary>
		/// Unregisters the notify registered by <see cref="RegisterChanges"/>.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="notify">The notify.</param>
		public void UnregisterChanges(Combatant combatant, Notify notify)
		{
			for(int i = 0; i < this.label.Length; i++)
			{
				this.label[i].UnregisterChanges(combatant, notify);
			}
		}
	}
}
