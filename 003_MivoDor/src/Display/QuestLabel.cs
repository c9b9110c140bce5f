using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Display
{
	/// <summary>
	/// A strictured quest label with header and tasks.
	/// </summary>
	public class QuestLabel : BaseLabel
	{
		/// <summary>
		/// The setting.
		/// </summary>
		public HUDQuest setting;
		/// <summary>
		/// The header.
		/// </summary>
		public QuestHeaderLabel header;
		/// <summary>
		/// The tasks.
		/// </summary>
		public List<QuestTaskLabel> tasks;
		/// <summary>
		/// True, if tasks should be shown.
		/// </summary>
		public bool showTasks = true;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.QuestLabel"/> class.
		/// </summary>
		/// <param name="setting">Setting.</param>
		/// <param name="header">Header.</param>
		/// <param name="tasks">Tasks.</param>
		public QuestLabel(HUDQuest setting, QuestHeaderLabel header, List<QuestTaskLabel> tasks)
		{
			// header and tasks must not be null; only CreateObject checks for null.
			this.setting = setting;
			this.header = header;
			this.tasks = tasks;
			
			UpdateSize();
		}
		
		/// <summary>
		/// Updates the size.
		/// </summary>
		void UpdateSize()
		{
			// Bounds start from the header. With no tasks, or tasks hidden, they equal the
			// header's bounds.
			this.bounds = this.header.bounds;
			
			if(this.tasks.Count > 0 && this.showTasks)
			{
				// The first task is placed directly below the header whatever the filling.
				var pos = new Vector2(this.bounds.x, this.bounds.y+this.bounds.height);
				this.bounds.width += this.bounds.x;
				this.bounds.height += this.bounds.y;
				
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].SetPosition(pos);
					
					// Both vertical fillings stack tasks downward, and both horizontal ones go
					// rightward. Any other filling leaves every task at the same position.
					if(HUDBarFilling.TopToBottom == this.setting.taskFilling
						||
						HUDBarFilling.BottomToTop == this.setting.taskFilling)
					{
						pos.y += this.tasks[n].bounds.height + this.setting.taskSpacing;
					}
					else if(HUDBarFilling.LeftToRight == this.setting.taskFilling
						|| 
						HUDBarFilling.RightToLeft == this.setting.taskFilling)
					{
						pos.x += this.tasks[n].bounds.width + this.setting.taskSpacing;
					}
				
					if(this.bounds.x > this.tasks[n].bounds.x)
					{
						this.bounds.x = this.tasks[n].bounds.x;
					}
					
					if(this.bounds.y > this.tasks[n].bounds.y)
					{
						this.bounds.y = this.tasks[n].bounds.y;
					}
					
					// During the loop, width and height are compared with task right and bottom
					// edges. Subtracting x and y afterwards turns them back into sizes. For
					// example, a task edge of 150 with x 10 gives a width of 140.
					if(this.bounds.width < (this.tasks[n].bounds.x+this.tasks[n].bounds.width))
					{
						this.bounds.width = this.tasks[n].bounds.x+this.tasks[n].bounds.width;
					}
					
					if(this.bounds.height < (this.tasks[n].bounds.y+this.tasks[n].bounds.height))
					{
						this.bounds.height = this.tasks[n].bounds.y+this.tasks[n].bounds.height;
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
				// The grouped label has no text length of its own.
				return 0;
			}
		}
		
		/// <summary>
		/// Shows the label at its position.
		/// </summary>
		/// <param name="guiStyle">GUI style.</param>
		public override void Show(GUIStyle guiStyle)
		{       
			this.header.Show(guiStyle);
			
			// Hidden tasks are neither drawn nor hit by clicks or tooltips.
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].Show(guiStyle);
				}
			}
		}
		
		/// <summary>
		/// Shows the label at its position with custom length.
		/// </summary>
		/// <param name="guiStyle">GUI style.</param>
		/// <param name="length">Strings length.</param>
		public override void Show(GUIStyle guiStyle, int length)
		{
			this.header.Show(guiStyle, length);
			
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].Show(guiStyle, length);
				}
			}
		}
		
		/// <summary>
		/// Shows the label at custom position.
		/// </summary>
		/// <param name="position">Position.</param>
		/// <param name="guiStyle">GUI style.</param>
		public override void ShowAt(Vector2 position, GUIStyle guiStyle)
		{
			this.header.ShowAt(position, guiStyle);
			
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					// Every task is drawn at the same given position, as the header is.
					this.tasks[n].ShowAt(position, guiStyle);
				}
			}
		}
		
		/// <summary>
		/// Changes the X position of all bounds.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;

			this.header.ChangeX(add);
			
			// Hidden tasks are moved too, so they stay aligned when shown again.
			for (int n = 0; n < this.tasks.Count; n++)
			{
				this.tasks[n].ChangeX(add);
			}
		}
		
		/// <summary>
		/// Changes the Y position of all bounds.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;

			this.header.ChangeY(add);

			for (int n = 0; n < this.tasks.Count; n++)
			{
				this.tasks[n].ChangeY(add);
			}
		}
	
		/// <summary>
		/// Gets the length of this object at the drag on position.
		/// </summary>
		/// <param name="position">Position.</param>
		public override ChoiceContent GetDragOnPosition(Vector2 position)
		{
			// A handled click returns an empty ChoiceContent, while null means this label did not
			// take the click. Clicks only act for the configured click types.
			if(this.bounds.Contains(position))
			{
				if(this.header.bounds.Contains(position))
				{
					if(HUDQuestClickType.ToggleTasks == this.setting.questClickType)
					{
						this.showTasks = !this.showTasks;
						
						// Bounds are recomputed so hidden tasks stop counting for hits and size.
						this.UpdateSize();
						
						return new ChoiceContent();
					}
				}
				else if(this.showTasks)
				{
					for(int n = 0; n < this.tasks.Count; n++)
					{
						if(this.tasks[n].bounds.Contains(position))
						{
							if(HUDQuestTaskClickType.ToggleMarkers == this.setting.taskClickType)
							{
								this.tasks[n].task.showMarker = !this.tasks[n].task.showMarker;
								// Navigation markers are rebuilt so the toggled task's marker
								// follows at once.
								ORK.Game.Quests.ResetNavigationMarkers();
								
								return new ChoiceContent();
							}
						}
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Gets the tooltip object in this position.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">Position.</param>
		public override IContent GetTooltip(Vector2 position)
		{
			if(this.bounds.Contains(position))
			{
				if(this.header.bounds.Contains(position))
				{
					// The header's tooltip is its quest, and a task's tooltip is its task.
					return this.header.quest;
				}
				else if(this.showTasks)
				{
					for(int n = 0; n < this.tasks.Count; n++)
					{
						if(this.tasks[n].bounds.Contains(position))
						{
							return this.tasks[n].task;
						}
					}
				}
			}
			
			return null;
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
			// Only here are header and tasks checked for null.
			if(this.header != null)
			{
				this.header.CreateObject(box, parent, addNoFlash, poolUnregister);
			}
			
			if(this.tasks != null)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].CreateObject(box, parent, addNoFlash, poolUnregister);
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
