using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Quest label.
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
		/// The show tasks.
		/// </summary>
		public bool showTasks = true;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="QuestLabel"/> class.
		/// </summary>
		/// <param name="setting">Setting.</param>
		/// <param name="header">Header.</param>
		/// <param name="tasks">Tasks.</param>
		public QuestLabel(
			HUDQuest setting,
			QuestHeaderLabel header,
			List<QuestTaskLabel> tasks)
		{
			// Layout needs the header bounds and the task list, so both must be non-null here; an
			// empty task list leaves the bounds equal to the header's.
			this.Update(
				setting,
				header,
				tasks);
		}
		
		/// <summary>
		/// Update the label.
		/// </summary>
		/// <param name="setting">Setting.</param>
		/// <param name="header">Header.</param>
		/// <param name="tasks">Tasks.</param>
		public void Update(
			HUDQuest setting,
			QuestHeaderLabel header,
			List<QuestTaskLabel> tasks)
		{
			this.setting = setting;
			this.header = header;
			this.tasks = tasks;
			this.UpdateSize();
		}
		
		/// <summary>
		/// Update the size.
		/// </summary>
		private void UpdateSize()
		{
			// Restarts from the header each time, so folding tasks in shrinks the bounds back to
			// the header alone.
			this.bounds = this.header.bounds;
			if(this.tasks.Count > 0 && this.showTasks)
			{
				// Tasks start right under the header's bottom-left corner, whatever direction they
				// fill in.
				Vector2 position = new Vector2(
					this.bounds.x,
					this.bounds.y+this.bounds.height);
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].SetPosition(position);
					// BottomToTop and RightToLeft step the same way as their forward counterparts;
					// the task list is never reversed here, unlike the quest list in
					// MultiQuestHUDContent.
					if(HUDBarFilling.TopToBottom == this.setting.taskFilling ||
					   HUDBarFilling.BottomToTop == this.setting.taskFilling)
					{
						position.y += this.tasks[n].bounds.height
							+this.setting.taskSpacing;
					}
					else if(HUDBarFilling.LeftToRight == this.setting.taskFilling ||
					        HUDBarFilling.RightToLeft == this.setting.taskFilling)
					{
						position.x += this.tasks[n].bounds.width
							+this.setting.taskSpacing;
					}
					// Grows the quest bounds to cover each placed task, so hit tests on the quest
					// reach every visible task.
					ValueHelper.RectCombine(ref this.bounds, this.tasks[n].bounds);
				}
			}
		}
		
		/// <summary>
		/// Gets the length.
		/// </summary>
		/// <value>The length.</value>
		public override int Length {
			// Returns zero; the header and tasks take the length passed to Show(int) themselves.
			get { return 0; }
		}
		
		/// <summary>
		/// Show the label.
		/// </summary>
		public override void Show()
		{
			this.header.Show();
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].Show();
				}
			}
		}
		
		/// <summary>
		/// Show the label using the given length.
		/// </summary>
		/// <param name="length">Length.</param>
		public override void Show(int length)
		{
			this.header.Show(length);
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].Show(length);
				}
			}
		}
		
		/// <summary>
		/// Show the label at the position.
		/// </summary>
		/// <param name="position">Position.</param>
		public override void ShowAt(Vector2 position)
		{
			this.header.ShowAt(position);
			if(this.showTasks)
			{
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].ShowAt(position);
				}
			}
		}
		
		/// <summary>
		/// Change the x value by the given amount.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeX(float add)
		{
			this.bounds.x += add;
			this.header.ChangeX(add);
			// Hidden tasks are moved too, so they are in place when unfolded.
			for(int n = 0; n < this.tasks.Count; n++)
			{
				this.tasks[n].ChangeX(add);
			}
		}
		
		/// <summary>
		/// Change the y value by the given amount.
		/// </summary>
		/// <param name="add">Add.</param>
		public override void ChangeY(float add)
		{
			this.bounds.y += add;
			this.header.ChangeY(add);
			for(int n = 0; n < this.tasks.Count; n++)
			{
				this.tasks[n].ChangeY(add);
			}
		}
		
		/// <summary>
		/// Set size of the label.
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public override void SetSize(float width, float height)
		{
			// The same width and height go to the header and to every task, not split among them.
			if(this.allowResize)
			{
				this.bounds.width = width;
				this.bounds.height = height;
				this.header.SetSize(width, height);
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].SetSize(width, height);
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
				this.header.SetHeight(height);
				for(int n = 0; n < this.tasks.Count; n++)
				{
					this.tasks[n].SetHeight(height);
				}
			}
		}
		
		/// <summary>
		/// Gets the drag info of the label object.
		/// </summary>
		/// <returns>The drag on position.</returns>
		/// <param name="box">Box.</param>
		/// <param name="position">Position.</param>
		public override DragInfo GetDragOnPosition(GUIBox box, Vector2 position)
		{
			// The outer bounds check skips the per-part checks for clicks outside this quest.
			if(this.bounds.Contains(position))
			{
				if(this.header.bounds.Contains(position))
				{
					if(HUDQuestClickType.ToggleTasks == this.setting.questClickType)
					{
						// Bounds change here, so the caller must lay out the following quests
						// again; MultiQuestHUDContent does this when a non-null result comes back.
						this.showTasks = !this.showTasks;
						this.UpdateSize();
						// The index of -1 and the empty content mark the click as consumed without
						// choosing anything.
						return new DragInfo(new ChoiceContent(), box, -1);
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
								// The marker flag alone is not enough; the quest markers are
								// rebuilt so the change shows right away.
								ORK.Game.Quests.ResetNavigationMarkers();
								return new DragInfo(new ChoiceContent(), box, -1);
							}
						}
					}
				}
			}
			// Null means this label did not use the click, so the caller goes on to the next
			// label.
			return null;
		}
		
		/// <summary>
		/// Gets the tooltip.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">Position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			if(this.bounds.Contains(position))
			{
				if(this.header.bounds.Contains(position))
				{
					// A hit on the header gives the quest itself as the tooltip content; folded
					// tasks are never hit.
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
			// Null checks guard the UI object creation only; the other methods expect header and
			// tasks to be set.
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
		/// Sets the typingLength and visibility.
		/// </summary>
		public override void NewUITyping(int length, bool show){}
	}
}
