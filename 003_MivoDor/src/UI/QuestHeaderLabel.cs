using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Quest header label.
	/// </summary>
	public class QuestHeaderLabel : BaseLabel
	{
		/// <summary>
		/// The quest.
		/// </summary>
		public Quest quest;
		/// <summary>
		/// The label.
		/// </summary>
		public List<BaseLabel> label;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="QuestHeaderLabel"/> class.
		/// </summary>
		/// <param name="quest">Quest.</param>
		/// <param name="label">Label.</param>
		public QuestHeaderLabel(Quest quest,
		                  		List<BaseLabel> label)
		{
			this.Update(
				quest,
				label);
		}
		
		/// <summary>
		/// Update the label.
		/// </summary>
		/// <param name="quest">Quest.</param>
		/// <param name="label">Label.</param>
		public void Update(Quest quest,
		                   List<BaseLabel> label)
		{
			this.quest = quest;
			this.label = label;
			// An empty list keeps the bounds as they were.
			if(this.label.Count > 0)
			{
				// Width and height are used as right and bottom edges while the loop runs and are
				// turned back into sizes after it. E.g. labels at (10,5,20,8) and (4,12,10,6) give
				// edges x 4, y 5, right 30, bottom 20, so the bounds become (4,5,26,15).
				this.bounds = this.label[0].bounds;
				this.bounds.width += this.bounds.x;
				this.bounds.height += this.bounds.y;
				for(int n = 1; n < this.label.Count; n++)
				{
					if(this.bounds.x > this.label[n].bounds.x)
					{
						this.bounds.x = this.label[n].bounds.x;
					}
					if(this.bounds.y > this.label[n].bounds.y)
					{
						this.bounds.y = this.label[n].bounds.y;
					}
					if(this.bounds.width < this.label[n].bounds.x+this.label[n].bounds.width)
					{
						this.bounds.width = this.label[n].bounds.x+this.label[n].bounds.width;
					}
					if(this.bounds.height < this.label[n].bounds.y+this.label[n].bounds.height)
					{
						this.bounds.height = this.label[n].bounds.y+this.label[n].bounds.height;
					}
				}
				this.bounds.width -= this.bounds.x;
				this.bounds.height -= this.bounds.y;
			}
		}
		
		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <value>The length.</value>
		public override int Length {
			get { return 0; }
		}
		
		/// <summary>
		/// Show the label.
		/// </summary>
		public override void Show()
		{
			for(int n = 0; n < this.label.Count; n++)
			{
				this.label[n].Show();
			}
		}
		
		/// <summary>
		/// Show the label using the given length.
		/// </summary>
		/// <param name="length">Length.</param>
		public override void Show(int length)
		{
			// The length is ignored; header labels always show in full.
			this.Show();
		}
		
		/// <summary>
		/// Show the label at the position.
		/// </summary>
		/// <param name="position">Position.</param>
		public override void ShowAt(Vector2 position)
		{
			// Every part label is drawn at the same position given, not offset from one another.
			for(int n = 0; n < this.label.Count; n++)
			{
				this.label[n].ShowAt(position);
			}
		}
		
		/// <summary>
		/// Change the x value by the given amount.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;
			for(int n = 0; n < this.label.Count; n++)
			{
				this.label[n].ChangeX(add);
			}
		}
		
		/// <summary>
		/// Change the y value by the given amount.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			for(int n = 0; n < this.label.Count; n++)
			{
				this.label[n].ChangeY(add);
			}
		}
		
		/// <summary>
		/// Set the size of the label.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public override void SetSize(float width, float height)
		{
			// The same size goes to each part label, not the combined size of all of them.
			if(this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].SetSize(width, height);
				}
			}
		}
		
		/// <summary>
		/// Set the height.
		/// </summary>
		/// <param name="height">Height.</param>
		public override void SetHeight(float height)
		{
			if(this.allowResize)
			{
				this.bounds.height = height;
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].SetHeight(height);
				}
			}
		}
		
		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="parent">Parent.</param>
		/// <param name="addNoFlash">If set to <c>true</c> add no flash.</param>
		public override void CreateObject(GUIBox box,
		                                  GameObject parent,
		                                  bool addNoFlash,
		                                  bool poolUnregister)
		{
			if(this.label != null)
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].CreateObject(box, parent, addNoFlash, poolUnregister);
				}
			}
		}
		
		/// <summary>
		/// Sets the typingLength and visibility.
		/// </summary>
		public override void NewUITyping(int length, bool show){}
	}
}
