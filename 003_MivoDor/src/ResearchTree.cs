using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A research tree of a combatant, holding the research items of the tree's settings.
	/// </summary>
	public class ResearchTree : IContent, IMarkNewContent, ISaveData
	{
		private Combatant owner;

		private int id = 0;

		private List<ResearchItem> items = new List<ResearchItem>();

		private bool isNewContent = false;

		private Notify changedHandler;

		/// <summary>
		/// Occurs when the state or progress of a research item changed.
		/// </summary>
		public event Notify Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchTree"/> class.
		/// </summary>
		/// <param name="owner">The combatant researching the tree.</param>
		/// <param name="id">The research tree ID.</param>
		public ResearchTree(Combatant owner, int id)
		{
			this.owner = owner;
			this.id = id;
			for(int i = 0; i < this.Setting.item.Length; i++)
			{
				this.items.Add(new ResearchItem(this, i));
			}
		}

		/// <summary>
		/// Gets the combatant researching the tree.
		/// </summary>
		public Combatant Owner
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Gets the settings.
		/// </summary>
		public ResearchTreeSetting Setting
		{
			get { return ORK.ResearchTrees.Get(this.id); }
		}

		/// <summary>
		/// Gets the research items.
		/// </summary>
		public List<ResearchItem> GetItems()
		{
			return new List<ResearchItem>(this.items);
		}

		/// <summary>
		/// Adds the research items that are displayed as one of the selected types to the list.
		/// </summary>
		public void GetItems(ref List<ResearchItem> list, bool addResearchable, bool addNotResearchableLimit,
			bool addNotResearchableCosts, bool addNotResearchableRequirements, bool addInResearch, bool addComplete)
		{
			for(int i = 0; i < this.items.Count; i++)
			{
				ResearchDisplayType type = this.items[i].GetResearchDisplayType();
				if((addResearchable && ResearchDisplayType.Researchable == type) ||
					(addNotResearchableLimit && ResearchDisplayType.LimitFail == type) ||
					(addNotResearchableCosts && ResearchDisplayType.CostsFail == type) ||
					(addNotResearchableRequirements && ResearchDisplayType.RequirementsFail == type) ||
					(addInResearch && ResearchDisplayType.InResearch == type) ||
					(addComplete && ResearchDisplayType.Complete == type))
				{
					list.Add(this.items[i]);
				}
			}
		}

		/// <summary>
		/// Gets the number of items being researched.
		/// </summary>
		public int InResearchCount
		{
			get
			{
				int count = 0;
				for(int i = 0; i < this.items.Count; i++)
				{
					if(ResearchItemState.InResearch == this.items[i].State)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Determines whether no further item can be researched at the same time.
		/// </summary>
		public bool IsResearchLimitReached()
		{
			return this.Setting.limitResearch && this.InResearchCount >= this.Setting.researchLimit;
		}

		/// <summary>
		/// Adds the passed time to the items with time based research.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		public void Tick(float time)
		{
			for(int i = 0; i < this.items.Count; i++)
			{
				this.items[i].Tick(time);
			}
		}

		/// <summary>
		/// Fires the changed event.
		/// </summary>
		public void FireChanged()
		{
			if(this.changedHandler != null)
			{
				this.changedHandler();
			}
		}

		#region IContent
		/// <summary>
		/// Gets the research tree ID.
		/// </summary>
		public int ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Gets the research type ID.
		/// </summary>
		public int TypeID
		{
			get { return this.Setting.researchTypeID; }
		}

		/// <summary>
		/// Gets the research type.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.ResearchTypes.Get(this.TypeID);
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string GetName()
		{
			return ORK.ResearchTrees.GetName(this.id);
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		public string GetShortName()
		{
			return ORK.ResearchTrees.GetShortName(this.id);
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string GetDescription()
		{
			return ORK.ResearchTrees.GetDescription(this.id);
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.Setting.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public Texture GetIcon()
		{
			return ORK.ResearchTrees.GetIcon(this.id);
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}
		#endregion

		#region IMarkNewContent
		/// <summary>
		/// Unmarks the ID (research trees have no IDs to unmark).
		/// </summary>
		/// <param name="id">ID.</param>
		public void UnmarkID(int id)
		{
		}

		/// <summary>
		/// Gets or sets whether the tree is new content.
		/// </summary>
		public bool IsNewContent
		{
			get { return this.isNewContent; }
			set { this.isNewContent = value; }
		}

		/// <summary>
		/// Marks the tree on first add.
		/// </summary>
		public bool MarkFirstAdd()
		{
			return MarkNewContent.ResearchTree.MarkFirstAdd(this);
		}
		#endregion

		#region ISaveData
		/// <summary>
		/// Saves to a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("id", this.id);
			data.Set("newContent", this.isNewContent);
			DataObject[] itemData = new DataObject[this.items.Count];
			for(int i = 0; i < itemData.Length; i++)
			{
				itemData[i] = this.items[i].SaveGame();
			}
			data.Set("items", itemData);
			return data;
		}

		/// <summary>
		/// Loads from a data object. Items are matched by their index in the tree.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("newContent", ref this.isNewContent);
				DataObject[] itemData = data.GetFileArray("items");
				if(itemData != null)
				{
					for(int i = 0; i < itemData.Length && i < this.items.Count; i++)
					{
						this.items[i].LoadGame(itemData[i]);
					}
				}
			}
		}
		#endregion
	}
}
