namespace MivoDor.UI
{
	using System.Collections.Generic;
	
	using UnityEngine;
	
	/// <summary>
	/// A list of labels for representing a quest task.
	/// </summary>
	/// <seealso cref="MivoDor.UI.BaseLabel" />
	public class QuestTaskLabel : BaseLabel
	{
		/// <summary>
		/// The task.
		/// </summary>
		public QuestTask task;
		/// <summary>
		/// The labels.
		/// </summary>
		public List<BaseLabel> label;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.QuestTaskLabel"/> class.
		/// </summary>
		/// <param name="task">The task.</param>
		/// <param name="label">The labels.</param>
		public QuestTaskLabel(QuestTask task, List<BaseLabel> label)
			: base()
		{
			// Bounds are derived from the child labels, so construction goes through the same path
			// as later updates.
			this.Update(task, label);
		}
		
		/// <summary>
		/// Updates the label.
		/// </summary>
		/// <param name="task">The quest task.</param>
		/// <param name="label">The labels.</param>
		public void Update(QuestTask task, List<BaseLabel> label)
		{
			this.task = task;
			this.label = label;
			
			// With an empty list the bounds keep whatever value they had before.
			if (this.label.Count > 0)
			{
				this.bounds = this.label[0].bounds;
				
				for (int i = 1; i < this.label.Count; i++)
				{
					// The bounds become the RectCombine of every child's bounds, starting from the
					// first child.
					ValueHelper.RectCombine(ref this.bounds, this.label[i].bounds);
				}
			}
		}
		
		/// <summary>
		/// Gets the number of characters of this <see cref="MivoDor.UI.BaseLabel"/>.
		/// </summary>
		public override int Length
		{
			get
			{
				// Reports no characters, so length-limited display has nothing to count and
				// Show(int) shows everything.
				return 0;
			}
		}
		
		/// <summary>
		/// Shows the label.
		/// </summary>
		public override void Show()
		{
			for (int i = 0; i < this.label.Count; i++)
			{
				this.label[i].Show();
			}
		}
		
		/// <summary>
		/// Shows the label limited by the length.
		/// </summary>
		/// <param name="length">The length.</param>
		public override void Show(int length)
		{
			// The length is ignored; every child label is shown in full.
			this.Show();
		}
		
		/// <summary>
		/// Shows the label at the specified position.
		/// </summary>
		/// <param name="position">The position.</param>
		public override void ShowAt(Vector2 position)
		{
			for (int i = 0; i < this.label.Count; i++)
			{
				// Every child gets the same position; their offsets from one another are not kept.
				this.label[i].ShowAt(position);
			}
		}
		
		/// <summary>
		/// Moves the x-axis by the specified amount.
		/// </summary>
		/// <param name="add">The amount to add or subtract.</param>
		public override void ChangeX(float add)
		{
			// The own bounds move with the children so the combined rectangle stays in step with
			// them.
			this.bounds.x += add;
			
			for (int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeX(add);
			}
		}
		
		/// <summary>
		/// Moves the y-axis by the specified amount.
		/// </summary>
		/// <param name="add">The amount to add or subtract.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			
			for (int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeY(add);
			}
		}
		
		/// <summary>
		/// Sets the size of this <see cref="BaseLabel" />.
		/// </summary>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		public override void SetSize(float width, float height)
		{
			// When resizing is not allowed, neither the own bounds nor any child change.
			if (this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;

				for (int i = 0; i < this.label.Count; i++)
				{
					// Each child receives the full size, not a share of it.
					this.label[i].SetSize(width, height);
				}
			}
		}

		/// <summary>
		/// Sets the height of this <see cref="BaseLabel" />.
		/// </summary>
		/// <param name="height">The height.</param>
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
		/// Creates the UI objects of the labels.
		/// </summary>
		/// <param name="box">The box.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="addNoFlash">if set to <c>true</c> [add no flash].</param>
		/// <param name="poolUnregister">if set to <c>true</c> unregister from the pool.</param>
		public override void CreateObject(GUIBox box, GameObject parent, bool addNoFlash, bool poolUnregister)
		{
			// Does nothing when no label list is set.
			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].CreateObject(box, parent, addNoFlash, poolUnregister);
				}
			}
		}
		
		/// <summary>
		/// Caches the UI typing.
		/// </summary>
		/// <param name="length">The number of characters messages can reach.</param>
		/// <param name="show">If the full message should be shown.</param>
		public override void NewUITyping(int length, bool show)
		{
			
		}
	}
}
