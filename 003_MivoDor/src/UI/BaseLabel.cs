using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A label of a GUI box content: a text, an image or a group of labels.
	/// </summary>
	public abstract class BaseLabel
	{
		/// <summary>
		/// The bounds of the label.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// The rect transform of the label's new UI object.
		/// </summary>
		public RectTransform rectTransform;

		/// <summary>
		/// The label can be resized.
		/// </summary>
		public bool allowResize = true;

		/// <summary>
		/// Gets the text length of the label, 0 for labels without text.
		/// </summary>
		public abstract int Length
		{
			get;
		}

		/// <summary>
		/// Shows the label.
		/// </summary>
		public abstract void Show();

		/// <summary>
		/// Shows the label with the first characters of its text.
		/// </summary>
		/// <param name="length">The number of characters.</param>
		public abstract void Show(int length);

		/// <summary>
		/// Shows the label moved by a position.
		/// </summary>
		/// <param name="position">The position.</param>
		public abstract void ShowAt(Vector2 position);

		/// <summary>
		/// Moves the label horizontally.
		/// </summary>
		/// <param name="add">The value added.</param>
		public abstract void ChangeX(float add);

		/// <summary>
		/// Moves the label vertically.
		/// </summary>
		/// <param name="add">The value added.</param>
		public abstract void ChangeY(float add);

		/// <summary>
		/// Creates the new UI object of the label.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="parent">The parent object.</param>
		/// <param name="addNoFlash">The object doesn't flash with the box.</param>
		/// <param name="poolUnregister">The object is removed from the pool.</param>
		public abstract void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister);

		/// <summary>
		/// Shows the first characters of the new UI object's text.
		/// </summary>
		/// <param name="length">The number of characters, -1 for all.</param>
		/// <param name="show">Show the text, otherwise it's emptied.</param>
		public abstract void NewUITyping(int length, bool show);

		/// <summary>
		/// Sets the position of the label.
		/// </summary>
		/// <param name="position">The position.</param>
		public virtual void SetPosition(Vector2 position)
		{
			this.ChangeX(position.x - this.bounds.x);
			this.ChangeY(position.y - this.bounds.y);
		}

		/// <summary>
		/// Sets the size of the label.
		/// </summary>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		public virtual void SetSize(float width, float height)
		{
			if(this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;
			}
		}

		/// <summary>
		/// Sets the height of the label.
		/// </summary>
		/// <param name="height">The height.</param>
		public virtual void SetHeight(float height)
		{
			if(this.allowResize)
			{
				this.bounds.height = height;
			}
		}

		/// <summary>
		/// Grows the bounds to enclose the bounds of another label.
		/// </summary>
		/// <param name="label">The label.</param>
		protected void CheckLabelBounds(BaseLabel label)
		{
			float xMax = Mathf.Max(this.bounds.x + this.bounds.width, label.bounds.x + label.bounds.width);
			float yMax = Mathf.Max(this.bounds.y + this.bounds.height, label.bounds.y + label.bounds.height);
			this.bounds.x = Mathf.Min(this.bounds.x, label.bounds.x);
			this.bounds.y = Mathf.Min(this.bounds.y, label.bounds.y);
			this.bounds.width = xMax - this.bounds.x;
			this.bounds.height = yMax - this.bounds.y;
		}

		/// <summary>
		/// Gets the drag started at a position of the label.
		/// </summary>
		/// <returns>The drag, or null.</returns>
		/// <param name="box">The GUI box.</param>
		/// <param name="position">The position.</param>
		public virtual DragInfo GetDragOnPosition(GUIBox box, Vector2 position)
		{
			return null;
		}

		/// <summary>
		/// Gets the tooltip at a position of the label.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		/// <param name="position">The position.</param>
		public virtual IContentSimple GetTooltip(Vector2 position)
		{
			return null;
		}

		/// <summary>
		/// Checks a drop on a position of the label.
		/// </summary>
		/// <returns><c>true</c> if the drop was used.</returns>
		/// <param name="combatant">The combatant of the label.</param>
		/// <param name="drag">The drag.</param>
		/// <param name="position">The position.</param>
		public virtual bool CheckDrop(Combatant combatant, DragInfo drag, Vector2 position)
		{
			return false;
		}
	}
}
