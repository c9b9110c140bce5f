using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Display
{
	/// <summary>
	/// A quest task label.
	/// </summary>
	public class QuestTaskLabel : BaseLabel
	{
		/// <summary>
		/// The quest task.
		/// </summary>
		public QuestTask task;
	
		/// <summary>
		/// The different content objects.
		/// </summary>
		public List<BaseLabel> label;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.QuestTaskLabel"/> class.
		/// </summary>
		/// <param name="task">Task.</param>
		/// <param name="label">Label.</param>
		public QuestTaskLabel(QuestTask task, List<BaseLabel> label)
		{
			// An empty list leaves bounds as inherited. Otherwise the bounds become the union of
			// all part labels.
			this.task = task;
			this.label = label;
			
			if(this.label.Count > 0)
			{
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
					
					// While looping, width and height hold the right and bottom edges. For
					// example, parts at x 5 width 10 and x 40 width 20 give an edge of 60, minus x
					// 5, so the width is 55.
					if(this.bounds.width < (this.label[n].bounds.x+this.label[n].bounds.width))
					{
						this.bounds.width = this.label[n].bounds.x+this.label[n].bounds.width;
					}
					
					if(this.bounds.height < (this.label[n].bounds.y+this.label[n].bounds.height))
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
		public override int Length
		{
			get
			{
				// Length is 0, so length-based typing does not apply to the parts.
				return 0;
			}
		}
		
		/// <summary>
		/// Shows the label at its position.
		/// </summary>
		/// <param name="guiStyle">GUI style.</param>
		public override void Show(GUIStyle guiStyle)
		{
			for(int n = 0; n < this.label.Count; n++)
			{
				this.label[n].Show(guiStyle);
			}
		}
		
		/// <summary>
		/// Shows the label at its position with custom length.
		/// </summary>
		/// <param name="guiStyle">GUI style.</param>
		/// <param name="length">Strings length.</param>
		public override void Show(GUIStyle guiStyle, int length)
		{
			// length is ignored, and parts are always drawn in full.
			this.Show(guiStyle);
		}
		
		/// <summary>
		/// Shows the label at custom position.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="guiStyle">GUI style.</param>
		public override void ShowAt(Vector2 position, GUIStyle guiStyle)
		{
			for(int n = 0; n < this.label.Count; n++)
			{
				// Every part is drawn at the same given position.
				this.label[n].ShowAt(position, guiStyle);
			}
		}
		
		/// <summary>
		/// Changes the X position of all bounds.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeX(float add)
		{
			// Bounds and every part move together so hit tests stay aligned.
			this.bounds.x += add;

			for (int n = 0; n < this.label.Count; n++)
			{
				this.label[n].ChangeX(add);
			}
		}
		
		/// <summary>
		/// Changes the Y position of all bounds.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;

			for (int n = 0; n < this.label.Count; n++)
			{
				this.label[n].ChangeY(add);
			}
		}
		
		/// <summary>
		/// Creates an canvas elements for this label object.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="parent">Parent object.</param>
		/// <param name="addNoFlash">Additional no flashing elements.</param>
		/// <param name="poolUnregister">Pool unregister elements.</param>
		public override void CreateObject(GUIBox box, GameObject parent, 
			bool addNoFlash, bool poolUnregister)
		{
			// label is only checked for null here; other methods assume it is set.
			if(this.label != null)
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].CreateObject(box, parent, addNoFlash, poolUnregister);
				}
			}
		}
		
		/// <summary>
		/// Updates as typing label.
		/// </summary>
		/// <param name="length">Length.</param>
		/// <param name="show">Show.</param>
		public override void NewUITyping (int length, bool show)
		{
		}
	}
}
