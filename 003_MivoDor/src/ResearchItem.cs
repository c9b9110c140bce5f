using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A research item of a combatant's research tree: its state, progress and how often it was
	/// researched.
	/// </summary>
	public class ResearchItem : IPreviewable, IMarkNewContent, ISaveData
	{
		private ResearchTree tree;

		private int index = 0;

		private ResearchItemState state = ResearchItemState.Unresearched;

		private float progress = 0;

		private float duration = 0;

		private int researchCount = 0;

		private int paidCost = -1;

		private bool isNewContent = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchItem"/> class.
		/// </summary>
		/// <param name="tree">The research tree.</param>
		/// <param name="index">The index of the item in the tree's settings.</param>
		public ResearchItem(ResearchTree tree, int index)
		{
			this.tree = tree;
			this.index = index;
			if(tree.Owner != null && this.Setting.settings.InitialFinishedCheck(tree.Owner))
			{
				this.researchCount = 1;
				this.state = this.Setting.IsResearchTimeLimited && this.researchCount >= this.Setting.ResearchTimes ?
					ResearchItemState.Complete : ResearchItemState.Researched;
			}
		}

		/// <summary>
		/// Gets the settings of the item.
		/// </summary>
		public ResearchItemSetting Setting
		{
			get { return this.tree.Setting.item[this.index]; }
		}

		/// <summary>
		/// Gets the research tree.
		/// </summary>
		public ResearchTree ResearchTree
		{
			get { return this.tree; }
		}

		/// <summary>
		/// Gets the state.
		/// </summary>
		public ResearchItemState State
		{
			get { return this.state; }
		}

		/// <summary>
		/// Gets the progress needed to finish the research.
		/// </summary>
		public float DurationValue
		{
			get { return this.duration; }
		}

		/// <summary>
		/// Gets the current progress.
		/// </summary>
		public float ProgressValue
		{
			get { return this.progress; }
		}

		/// <summary>
		/// Gets how often the item was researched.
		/// </summary>
		public int ResearchCount
		{
			get { return this.researchCount; }
		}

		#region Research
		/// <summary>
		/// Gets how the item is displayed: being researched, complete, or whether it can be
		/// researched (requirements, costs and the tree's research limit are checked).
		/// </summary>
		public ResearchDisplayType GetResearchDisplayType()
		{
			Combatant owner = this.tree.Owner;
			if(ResearchItemState.InResearch == this.state)
			{
				return ResearchDisplayType.InResearch;
			}
			else if(ResearchItemState.Complete == this.state)
			{
				return ResearchDisplayType.Complete;
			}
			else if(!this.Setting.CheckRequirements(owner))
			{
				return ResearchDisplayType.RequirementsFail;
			}
			else if(!this.Setting.CheckCosts(owner))
			{
				return ResearchDisplayType.CostsFail;
			}
			else if(this.tree.IsResearchLimitReached())
			{
				return ResearchDisplayType.LimitFail;
			}
			return ResearchDisplayType.Researchable;
		}

		/// <summary>
		/// Determines whether the research can be started.
		/// </summary>
		public bool CanResearch()
		{
			return ResearchDisplayType.Researchable == this.GetResearchDisplayType();
		}

		/// <summary>
		/// Determines whether the research can be canceled.
		/// </summary>
		public bool CanCancel()
		{
			return ResearchItemState.InResearch == this.state;
		}

		/// <summary>
		/// Starts the research: consumes the costs and finishes at once when it has no duration.
		/// </summary>
		/// <returns><c>true</c> if the research was started.</returns>
		public bool StartResearch()
		{
			if(this.CanResearch())
			{
				Combatant owner = this.tree.Owner;
				this.paidCost = this.Setting.ConsumeCosts(owner);
				this.state = ResearchItemState.InResearch;
				this.progress = 0;
				this.duration = ResearchItemDuration.None == this.Setting.durationType ? 0 :
					this.Setting.duration.GetValue(owner, owner);
				this.StartEvent(this.Setting.eventSettings.startGameEvent);
				if(owner.IsPlayerControlled())
				{
					ORK.InventorySettings.notifications.researchStarted.Show(owner, this);
				}
				this.tree.FireChanged();
				this.CheckFinished();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cancels the research and gives the costs back.
		/// </summary>
		/// <returns><c>true</c> if the research was canceled.</returns>
		public bool CancelResearch()
		{
			if(this.CanCancel())
			{
				Combatant owner = this.tree.Owner;
				this.Setting.RefundCosts(owner, this.paidCost);
				this.state = this.researchCount > 0 ? ResearchItemState.Researched : ResearchItemState.Unresearched;
				this.progress = 0;
				this.StartEvent(this.Setting.eventSettings.cancelGameEvent);
				if(owner.IsPlayerControlled())
				{
					ORK.InventorySettings.notifications.researchCanceled.Show(owner, this);
				}
				this.tree.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds progress to the research (e.g. by events for manual research).
		/// </summary>
		/// <param name="value">The progress.</param>
		public void AddProgress(float value)
		{
			if(ResearchItemState.InResearch == this.state)
			{
				this.progress += value;
				this.tree.FireChanged();
				this.CheckFinished();
			}
		}

		/// <summary>
		/// Adds the passed time to time based research.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		public void Tick(float time)
		{
			if(ResearchItemState.InResearch == this.state &&
				ResearchItemDuration.Time == this.Setting.durationType)
			{
				this.AddProgress(time);
			}
		}

		private void CheckFinished()
		{
			if(ResearchItemState.InResearch == this.state && this.progress >= this.duration)
			{
				Combatant owner = this.tree.Owner;
				this.progress = this.duration;
				this.researchCount++;
				this.state = this.Setting.IsResearchTimeLimited && this.researchCount >= this.Setting.ResearchTimes ?
					ResearchItemState.Complete : ResearchItemState.Researched;
				this.Setting.settings.ResearchFinished(owner, this.Setting.eventSettings.finishGameEvent);
				if(owner.IsPlayerControlled())
				{
					ORK.InventorySettings.notifications.researchFinished.Show(owner, this);
				}
				this.MarkEachChange();
				this.tree.FireChanged();
			}
		}

		private void StartEvent(ORKGameEvent gameEvent)
		{
			if(gameEvent != null)
			{
				ORK.GameEventTicker.StartEvent(gameEvent, this.tree.Owner, null, true, null);
			}
		}
		#endregion

		#region IContent
		/// <summary>
		/// Gets the ID of the researched content.
		/// </summary>
		public int ID
		{
			get { return this.Setting.settings.ID; }
		}

		/// <summary>
		/// Gets the type ID of the researched content.
		/// </summary>
		public int TypeID
		{
			get { return this.Setting.settings.TypeID; }
		}

		/// <summary>
		/// Gets the type content.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return this.Setting.settings.GetTypeContent();
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string GetName()
		{
			return this.Setting.settings.GetName();
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		public string GetShortName()
		{
			return this.Setting.settings.GetShortName();
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string GetDescription()
		{
			return this.Setting.settings.GetDescription();
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.Setting.settings.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public Texture GetIcon()
		{
			return this.Setting.settings.GetIcon();
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		public GUIContent GetContent()
		{
			return this.Setting.settings.GetContent();
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return this.Setting.settings.GetInfo(c);
		}

		/// <summary>
		/// Gets the preview of the research costs.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return this.Setting.settings.GetPreview(this.Setting, combatant, selectedPreview);
		}
		#endregion

		#region IMarkNewContent
		/// <summary>
		/// Unmarks the ID (research items have no IDs to unmark).
		/// </summary>
		/// <param name="id">ID.</param>
		public void UnmarkID(int id)
		{
		}

		/// <summary>
		/// Gets or sets whether the item is new content.
		/// </summary>
		public bool IsNewContent
		{
			get { return this.isNewContent; }
			set { this.isNewContent = value; }
		}

		/// <summary>
		/// Marks the item on each change.
		/// </summary>
		public bool MarkEachChange()
		{
			return MarkNewContent.ResearchTree.MarkEachChange(this);
		}
		#endregion

		#region ISaveData
		/// <summary>
		/// Saves to a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("state", (int)this.state);
			data.Set("progress", this.progress);
			data.Set("duration", this.duration);
			data.Set("count", this.researchCount);
			data.Set("paidCost", this.paidCost);
			data.Set("newContent", this.isNewContent);
			return data;
		}

		/// <summary>
		/// Loads from a data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				int tmpState = (int)this.state;
				data.Get("state", ref tmpState);
				this.state = (ResearchItemState)tmpState;
				data.Get("progress", ref this.progress);
				data.Get("duration", ref this.duration);
				data.Get("count", ref this.researchCount);
				data.Get("paidCost", ref this.paidCost);
				data.Get("newContent", ref this.isNewContent);
			}
		}
		#endregion
	}
}
