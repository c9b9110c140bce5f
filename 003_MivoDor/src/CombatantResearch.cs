using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// The research trees of a combatant.
	/// </summary>
	public class CombatantResearch : ISaveData
	{
		private Combatant owner;

		private List<ResearchTree> trees = new List<ResearchTree>();

		private bool dataChanged = false;

		private bool dataChangedFire = false;

		private NotifyCombatant changedHandler;

		private Notify stateChangedHandler;

		/// <summary>
		/// Occurs when research trees were added or removed.
		/// </summary>
		public event NotifyCombatant Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the state or progress of a research item changed.
		/// </summary>
		public event Notify StateChanged
		{
			add { this.stateChangedHandler += value; }
			remove { this.stateChangedHandler -= value; }
		}

		/// <summary>
		/// Creates the research of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantResearch(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Adds the research trees of the combatant's settings.
		/// </summary>
		public void Init()
		{
			this.trees.Clear();
			for(int i = 0; i < this.owner.Setting.researchTreeID.Length; i++)
			{
				this.Add(this.owner.Setting.researchTreeID[i]);
			}
		}

		/// <summary>
		/// Adds a research tree, if the combatant doesn't have it.
		/// </summary>
		/// <param name="treeID">The research tree ID.</param>
		public bool Add(int treeID)
		{
			if(this.Get(treeID) == null)
			{
				ResearchTree tree = new ResearchTree(this.owner, treeID);
				tree.Changed += this.FireStateChanged;
				tree.MarkFirstAdd();
				this.trees.Add(tree);
				this.FireChanged();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets a research tree of the combatant, <c>null</c> if it doesn't have it.
		/// </summary>
		/// <param name="treeID">The research tree ID.</param>
		public ResearchTree Get(int treeID)
		{
			for(int i = 0; i < this.trees.Count; i++)
			{
				if(this.trees[i].ID == treeID)
				{
					return this.trees[i];
				}
			}
			return null;
		}

		/// <summary>
		/// True if the combatant has research trees.
		/// </summary>
		public bool HasResearch
		{
			get { return this.trees.Count > 0; }
		}

		private bool IsType(ResearchTree tree, bool checkParent, int typeID)
		{
			int treeType = tree.Setting.researchTypeID;
			return typeID == -1 || typeID == -2 || treeType == typeID ||
				(checkParent && ORK.ResearchTypes.Get(treeType).IsSubTypeOf(typeID));
		}

		/// <summary>
		/// Gets the research items of all trees that are displayed as one of the selected types.
		/// </summary>
		public List<ResearchItem> GetItems(bool addResearchable, bool addNotResearchableLimit,
			bool addNotResearchableCosts, bool addNotResearchableRequirements, bool addInResearch, bool addComplete)
		{
			List<ResearchItem> list = new List<ResearchItem>();
			for(int i = 0; i < this.trees.Count; i++)
			{
				this.trees[i].GetItems(ref list, addResearchable, addNotResearchableLimit,
					addNotResearchableCosts, addNotResearchableRequirements, addInResearch, addComplete);
			}
			return list;
		}

		/// <summary>
		/// True if a tree of the research type (-1 for any) has items displayed as one of the
		/// selected types.
		/// </summary>
		public bool HasType(bool checkParent, int typeID, bool addResearchable, bool addNotResearchableLimit,
			bool addNotResearchableCosts, bool addNotResearchableRequirements, bool addInResearch, bool addComplete)
		{
			List<ResearchTree> list = new List<ResearchTree>();
			this.GetTreesByType(typeID, checkParent, addResearchable, addNotResearchableLimit,
				addNotResearchableCosts, addNotResearchableRequirements, addInResearch, addComplete, ref list);
			return list.Count > 0;
		}

		/// <summary>
		/// Adds the trees of the research type (-1 for all) that have items displayed as one of the
		/// selected types to the list.
		/// </summary>
		public void GetTreesByType(int typeID, bool checkParent, bool addResearchable, bool addNotResearchableLimit,
			bool addNotResearchableCosts, bool addNotResearchableRequirements, bool addInResearch, bool addComplete,
			ref List<ResearchTree> list)
		{
			for(int i = 0; i < this.trees.Count; i++)
			{
				if(!list.Contains(this.trees[i]) && this.IsType(this.trees[i], checkParent, typeID))
				{
					List<ResearchItem> items = new List<ResearchItem>();
					this.trees[i].GetItems(ref items, addResearchable, addNotResearchableLimit,
						addNotResearchableCosts, addNotResearchableRequirements, addInResearch, addComplete);
					if(items.Count > 0)
					{
						list.Add(this.trees[i]);
					}
				}
			}
		}

		/// <summary>
		/// Gets the research types (below a parent type, -2 for all) of the trees that have items
		/// displayed as one of the selected types.
		/// </summary>
		public List<int> GetTypes(int parentTypeID, bool addResearchable, bool addNotResearchableLimit,
			bool addNotResearchableCosts, bool addNotResearchableRequirements, bool addInResearch, bool addComplete)
		{
			List<int> types = new List<int>();
			for(int i = 0; i < this.trees.Count; i++)
			{
				int typeID = this.trees[i].Setting.researchTypeID;
				if(!types.Contains(typeID) &&
					(parentTypeID == -2 || ORK.ResearchTypes.Get(typeID).ParentType == parentTypeID))
				{
					List<ResearchItem> items = new List<ResearchItem>();
					this.trees[i].GetItems(ref items, addResearchable, addNotResearchableLimit,
						addNotResearchableCosts, addNotResearchableRequirements, addInResearch, addComplete);
					if(items.Count > 0)
					{
						types.Add(typeID);
					}
				}
			}
			return types;
		}

		/// <summary>
		/// True if a tree of the research type is new (not yet viewed).
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> sub types count.</param>
		/// <param name="typeID">The research type ID.</param>
		public bool IsNewType(bool checkParent, int typeID)
		{
			for(int i = 0; i < this.trees.Count; i++)
			{
				if(this.trees[i].IsNewContent && this.IsType(this.trees[i], checkParent, typeID))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if a tree of one of the research types is new.
		/// </summary>
		/// <param name="checkParent">If set to <c>true</c> sub types count.</param>
		/// <param name="typeIDs">The research type IDs.</param>
		public bool HasNewTypes(bool checkParent, List<int> typeIDs)
		{
			for(int i = 0; i < typeIDs.Count; i++)
			{
				if(this.IsNewType(checkParent, typeIDs[i]))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Marks the research data as changed; the change is reported by <see cref="CheckDataChanged"/>.
		/// </summary>
		/// <param name="fireChanged">If set to <c>true</c> the Changed event is fired on the check.</param>
		/// <param name="fireState">If set to <c>true</c> the StateChanged event is fired now.</param>
		public void MarkDataChanged(bool fireChanged, bool fireState)
		{
			this.dataChanged = true;
			this.dataChangedFire = this.dataChangedFire || fireChanged;
			if(fireState)
			{
				this.FireStateChanged();
			}
		}

		/// <summary>
		/// Reports a marked data change.
		/// </summary>
		public void CheckDataChanged()
		{
			if(this.dataChanged)
			{
				this.dataChanged = false;
				if(this.dataChangedFire)
				{
					this.dataChangedFire = false;
					this.FireChanged();
				}
			}
		}

		private void FireChanged()
		{
			this.owner.Status.Effects.MarkAutoEffectCheck();
			if(this.changedHandler != null)
			{
				this.changedHandler(this.owner);
			}
		}

		private void FireStateChanged()
		{
			if(this.stateChangedHandler != null)
			{
				this.stateChangedHandler();
			}
		}

		/// <summary>
		/// Updates the research progress of the trees.
		/// </summary>
		/// <param name="time">The time since the last tick.</param>
		public void Tick(float time)
		{
			for(int i = 0; i < this.trees.Count; i++)
			{
				this.trees[i].Tick(time);
			}
		}

		/// <summary>
		/// Saves the research trees.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			DataObject[] list = new DataObject[this.trees.Count];
			for(int i = 0; i < list.Length; i++)
			{
				list[i] = this.trees[i].SaveGame();
			}
			data.Set("trees", list);
			return data;
		}

		/// <summary>
		/// Loads the research trees.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			this.trees.Clear();
			if(data != null)
			{
				DataObject[] list = data.GetFileArray("trees");
				if(list != null)
				{
					for(int i = 0; i < list.Length; i++)
					{
						int id = 0;
						list[i].Get("id", ref id);
						if(this.Add(id))
						{
							this.Get(id).LoadGame(list[i]);
						}
					}
				}
			}
		}
	}
}
