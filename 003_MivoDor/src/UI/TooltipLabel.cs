using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// Label with a tooltip.
	/// </summary>
	public class TooltipLabel : BaseLabel
	{
		/// <summary>
		/// Returned by GetTooltip for any position inside the combined bounds, so hovering any
		/// child shows this one tooltip.
		/// </summary>
		public IContentSimple tooltip;

		/// <summary>
		/// Label list of the label.
		/// </summary>
		public List<BaseLabel> label;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.TooltipLabel"/> class.
		/// </summary>
		/// <param name="tooltip">Tooltip.</param>
		/// <param name="label">Label.</param>
		public TooltipLabel(IContentSimple tooltip, List<BaseLabel> label)
		{
			// Same path as a later update, so the constructor also needs a non-null label list.
			this.Update(tooltip, label);
		}

		/// <summary>
		/// Updates the label.
		/// </summary>
		/// <param name="tooltip">Tooltip.</param>
		/// <param name="label">Label.</param>
		public void Update(IContentSimple tooltip, List<BaseLabel> label)
		{
			this.tooltip = tooltip;
			this.label = label;
			// With an empty list the bounds keep their previous value; a null list throws here,
			// although other members check for null.
			if (this.label.Count > 0)
			{
				// Seeding from the first child lets CheckLabelBounds grow the rectangle to enclose
				// every child; index 0 is checked again in the loop.
				this.bounds = this.label[0].bounds;
				for (int i = 0; i < this.label.Count; i++)
				{
					this.CheckLabelBounds(this.label[i]);
				}
			}
		}
		
		/// <summary>
		/// The length.
		/// </summary>
		public override int Length
		{
			get
			{
				// The group adds no characters of its own, so typing-length counts only come from
				// the children.
				return 0;
			}
		}

		/// <summary>
		/// Shows all characters.
		/// </summary>
		public override void Show()
		{
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].Show();
				}
			}
		}

		/// <summary>
		/// Shows the length of the characters.
		/// </summary>
		/// <param name="length">Length.</param>
		public override void Show(int length)
		{
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].Show(length);
				}
			}
		}

		/// <summary>
		/// Shows all characters on the given position.
		/// </summary>
		/// <param name="position">Position.</param>
		public override void ShowAt(Vector2 position)
		{
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ShowAt(position);
				}
			}
		}

		/// <summary>
		/// Changes the X position.
		/// </summary>
		/// <param name="add">Added X.</param>
		public override void ChangeX(float add)
		{
			// The group bounds and every child move by the same amount, keeping the children
			// inside the bounds used for hit testing.
			this.bounds.x += add;
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeX(add);
				}
			}
		}

		/// <summary>
		/// Changes the Y position.
		/// </summary>
		/// <param name="add">Added Y.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeY(add);
				}
			}
		}

		/// <summary>
		/// Sets the size of the label.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public override void SetSize(float width, float height)
		{
			// Each child gets the full group size rather than a share of it, and no null check is
			// made here, unlike the show and move members.
			if (this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].SetSize(width, height);
				}
			}
		}

		/// <summary>
		/// Sets the height of the label.
		/// </summary>
		/// <param name="height">Height.</param>
		public override void SetHeight(float height)
		{
			if (this.allowResize)
			{
				this.bounds.height = height;
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].SetHeight(height);
				}
			}
		}

		/// <summary>
		/// Gets information for drag and drop.
		/// </summary>
		/// <returns>The drag on position.</returns>
		/// <param name="box">Box.</param>
		/// <param name="position">Position.</param>
		public override DragInfo GetDragOnPosition(GUIBox box, Vector2 position)
		{
			// Checking the group bounds first skips every child when the position is outside; the
			// first child with a non-null drag result wins.
			if (this.label != null && this.bounds.Contains(position))
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					if (this.label[i].bounds.Contains(position))
					{
						DragInfo result = this.label[i].GetDragOnPosition(box, position);
						if (result != null)
						{
							return result;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the tooltip of the label.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">Position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			// Child tooltips are never asked; the group's tooltip covers the whole area.
			if (this.bounds.Contains(position))
			{
				return this.tooltip;
			}
			return null;
		}

		/// <summary>
		/// Creates the GameObject.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="addNoFlash">If set to <c>true</c>, a <see cref="MivoDor.Behaviours.NoFlash"/> component will be added.</param>
		/// <param name="poolUnregister">If set to <c>true</c>, unregister from pool.</param>
		public override void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].CreateObject(box, parent, addNoFlash, poolUnregister);
				}
			}
		}

		/// <summary>
		/// Shows all characters with the typing effect.
		/// </summary>
		/// <param name="length">Character length in the characters list.</param>
		/// <param name="show">If set to <c>true</c>, the label will be shown.</param>
		public override void NewUITyping(int length, bool show)
		{
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].NewUITyping(length, show);
				}
			}
		}
	}
}
