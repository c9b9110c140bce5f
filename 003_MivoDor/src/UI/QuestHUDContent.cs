using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a quest HUD: the active quests and their tasks.
	/// </summary>
	public class QuestHUDContent : GUIBoxContent
	{
		private HUDSetting hud;

		private QuestHUDSetting setting;

		private List<BaseLabel> labels;

		private bool registered = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.QuestHUDContent"/> class.
		/// </summary>
		/// <param name="hud">The HUD.</param>
		/// <param name="setting">The quest HUD settings.</param>
		public QuestHUDContent(HUDSetting hud, QuestHUDSetting setting)
		{
			this.hud = hud;
			this.setting = setting;
		}

		/// <summary>
		/// Lays the quest elements out in the box.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			this.RegisterChanges();
			this.SetName(this.setting.GetTitle(null));
			this.labels = new List<BaseLabel>();
			float height = 0;
			Rect previous = new Rect(0, 0, this.contentBounds.width, this.contentBounds.height);
			for(int i = 0; i < this.setting.element.Length; i++)
			{
				MultiQuestHUDContent content = new MultiQuestHUDContent(this.box, this.setting.element[i],
					ORK.Game.ActiveGroup.Leader, new Rect(0, 0, this.contentBounds.width, this.contentBounds.height), previous);
				if(content.label != null)
				{
					this.labels.AddRange(content.label);
					previous = content.bounds;
					height = Mathf.Max(height, content.bounds.y + content.bounds.height);
				}
			}
			this.box.Hidden = this.setting.hideEmptyHUD && this.labels.Count == 0;
			this.FitHeight(height);
		}

		/// <summary>
		/// Follows the changes of the quests.
		/// </summary>
		public override void RegisterChanges()
		{
			if(!this.registered)
			{
				this.registered = true;
				ORK.Game.Quests.Changed += this.QuestsChanged;
			}
		}

		/// <summary>
		/// Stops following the changes of the quests.
		/// </summary>
		public override void UnregisterChanges()
		{
			if(this.registered)
			{
				this.registered = false;
				ORK.Game.Quests.Changed -= this.QuestsChanged;
			}
		}

		private void QuestsChanged()
		{
			this.NewContent = true;
		}

		/// <summary>
		/// Gets the tooltip of the quest or task under a position.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		/// <param name="position">The position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			this.GetInBoxPosition(ref position);
			for(int i = 0; this.labels != null && i < this.labels.Count; i++)
			{
				IContentSimple tooltip = this.labels[i].GetTooltip(position);
				if(tooltip != null)
				{
					return tooltip;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks a click on a quest or task.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="position">The click position.</param>
		/// <param name="releasedAfter">The time the button was held.</param>
		/// <param name="clickConsumed">Set to true if the click must not be used by others.</param>
		/// <param name="toForeground">Set to true if the box comes to the foreground.</param>
		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			this.GetInBoxPosition(ref position);
			for(int i = 0; this.labels != null && i < this.labels.Count; i++)
			{
				if(this.labels[i].GetDragOnPosition(this.box, position) != null)
				{
					clickConsumed = true;
					this.NewContent = true;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Draws the labels.
		/// </summary>
		public override void ShowWindow()
		{
			this.box.SetGUIColor(false);
			this.ShowLabels(this.labels);
		}

		/// <summary>
		/// Creates the new UI objects of the labels.
		/// </summary>
		public override void CreateNewUI()
		{
			this.CreateLabelObjects(this.labels);
		}
	}
}
