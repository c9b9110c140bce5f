using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A label of a shortcut slot, holding the labels of the slot's content.
	/// </summary>
	public class ShortcutLabel : BaseLabel
	{
		/// <summary>
		/// The user of the shortcut.
		/// </summary>
		public Combatant user;

		/// <summary>
		/// The shortcut, <c>null</c> for an empty slot.
		/// </summary>
		public IShortcut shortcut;

		/// <summary>
		/// The color used when the shortcut can't be used.
		/// </summary>
		public Color inactiveColor;

		/// <summary>
		/// The labels of the slot's content.
		/// </summary>
		public List<BaseLabel> label;

		/// <summary>
		/// The tooltip content of the slot.
		/// </summary>
		public IContent tooltip;

		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutLabel"/> class.
		/// The bounds are widened to enclose all labels.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="label">The labels.</param>
		/// <param name="inactiveColor">The color of an unusable shortcut.</param>
		/// <param name="bounds">The slot bounds.</param>
		/// <param name="tooltip">The tooltip content.</param>
		public ShortcutLabel(Combatant user, IShortcut shortcut, List<BaseLabel> label,
			Color inactiveColor, Rect bounds, IContent tooltip)
		{
			this.user = user;
			this.shortcut = shortcut;
			this.label = label;
			this.inactiveColor = inactiveColor;
			this.bounds = bounds;
			this.tooltip = tooltip;
			for(int i = 0; i < this.label.Count; i++)
			{
				this.CheckLabelBounds(this.label[i]);
			}
		}

		/// <summary>
		/// The text length of the label, shortcut labels aren't typed.
		/// </summary>
		public override int Length
		{
			get { return 0; }
		}

		private bool Inactive
		{
			get
			{
				return this.shortcut != null &&
					!this.shortcut.CanUse(this.user, true, true);
			}
		}

		/// <summary>
		/// Shows the labels, an unusable shortcut uses the inactive color.
		/// </summary>
		public override void Show()
		{
			Color color = GUI.color;
			if(this.Inactive)
			{
				GUI.color = this.inactiveColor;
			}
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].Show();
			}
			GUI.color = color;
		}

		/// <summary>
		/// Shows the labels, the length is ignored.
		/// </summary>
		/// <param name="length">The length.</param>
		public override void Show(int length)
		{
			this.Show();
		}

		/// <summary>
		/// Shows the labels offset by a position.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt(Vector2 position)
		{
			Color color = GUI.color;
			if(this.Inactive)
			{
				GUI.color = this.inactiveColor;
			}
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ShowAt(position);
			}
			GUI.color = color;
		}

		/// <summary>
		/// Moves the label and its labels on the X-axis.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeX(add);
			}
		}

		/// <summary>
		/// Moves the label and its labels on the Y-axis.
		/// </summary>
		/// <param name="add">The value added.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeY(add);
			}
		}

		/// <summary>
		/// Creates the UI objects of the labels.
		/// </summary>
		public override void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].CreateObject(box, parent, addNoFlash, poolUnregister);
			}
		}

		/// <summary>
		/// Shortcut labels are shown at once.
		/// </summary>
		public override void NewUITyping(int length, bool show)
		{
			for(int i = 0; i < this.label.Count; i++)
			{
				this.label[i].NewUITyping(this.label[i].Length, show);
			}
		}

		/// <summary>
		/// Gets the tooltip of the slot at a position.
		/// </summary>
		/// <param name="position">The position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			if(this.tooltip != null && this.bounds.Contains(position))
			{
				return this.tooltip;
			}
			return null;
		}
	}
}
