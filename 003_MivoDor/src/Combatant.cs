using System.Collections.Generic;
using UnityEngine;
using MivoDor.Combatants;

namespace MivoDor
{
	/// <summary>
	/// A combatant of the game: its status, battle state, abilities, equipment and inventory.
	/// </summary>
	public class Combatant : IGUID, IContent, IContentSimple, IVariableSource, IRenameable, ISaveData, ICustomTextCodes
	{
		private int realID = 0;

		private CombatantSetting setting;

		private Group group;

		private string guid = "";

		private string renamedName = "";

		private string renamedDescription = "";

		private bool initialized = false;

		private bool markedChanged = false;

		private VariableHandler variables;

		private SelectedDataHandler selectedData;

		private SelectedTargets selectedTargets;

		private CombatantStatus status;

		private CombatantBattle battle;

		private CombatantAbilities abilities;

		private CombatantAI ai;

		private CombatantResearch research;

		private CombatantObject obj;

		private CombatantShortcuts shortcuts;

		private CombatantAnimations animations;

		private CombatantClass combatantClass;

		private CombatantGrid grid;

		private CombatantUI ui;

		private CombatantActions actions;

		private ConsoleHandler console;

		private Inventory inventory;

		private CombatantEquipment equipment;

		private BestiaryEntry bestiary;

		private List<int> controlMaps;

		private NotifyCombatant changedHandler;

		/// <summary>
		/// Occurs when the combatant changed.
		/// </summary>
		public event NotifyCombatant Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Creates a combatant of the combatant setting with the real ID, joining the group.
		/// The combatant is set up from its settings by <see cref="Init"/>.
		/// </summary>
		/// <param name="realID">The real ID (index) of the combatant setting.</param>
		/// <param name="group">The group the combatant belongs to.</param>
		public Combatant(int realID, Group group)
		{
			this.realID = realID;
			this.setting = ORK.Combatants.Get(realID);
			this.group = group;
			this.CreateParts();
		}

		/// <summary>
		/// Creates a combatant from save data, joining the group.
		/// </summary>
		/// <param name="data">The save data of the combatant.</param>
		/// <param name="showNotification">If set to <c>true</c> the group join notification is shown.</param>
		/// <param name="group">The group the combatant belongs to.</param>
		public Combatant(DataObject data, bool showNotification, Group group)
		{
			data.Get("realID", ref this.realID);
			this.setting = ORK.Combatants.Get(this.realID);
			this.group = group;
			this.CreateParts();
			this.LoadGame(data);
			this.group.Join(this, showNotification, false);
		}

		private void CreateParts()
		{
			this.variables = new VariableHandler(false);
			this.selectedData = new SelectedDataHandler();
			this.selectedTargets = new SelectedTargets();
			this.console = new ConsoleHandler(true);
			this.status = new CombatantStatus(this);
			this.combatantClass = new CombatantClass(this);
			this.abilities = new CombatantAbilities(this);
			this.battle = new CombatantBattle(this);
			this.ai = new CombatantAI(this);
			this.research = new CombatantResearch(this);
			this.obj = new CombatantObject(this);
			this.shortcuts = new CombatantShortcuts(this);
			this.animations = new CombatantAnimations(this);
			this.grid = new CombatantGrid(this);
			this.ui = new CombatantUI(this);
			this.actions = new CombatantActions(this);
			this.inventory = ORK.InventorySettings.IsGroup() ? this.group.Inventory : new Inventory(this);
			this.equipment = new CombatantEquipment(this);
		}

		/// <summary>
		/// Sets the combatant up from its settings: level, class, status values, abilities,
		/// equipment, inventory, AI and research.
		/// </summary>
		public void Init()
		{
			this.Init(this.setting.startLevel, this.setting.startClassLevel);
		}

		/// <summary>
		/// Sets the combatant up from its settings with the given levels.
		/// </summary>
		/// <param name="level">The start level.</param>
		/// <param name="classLevel">The start class level.</param>
		public void Init(int level, int classLevel)
		{
			this.combatantClass.Init(this.setting.startClassID, classLevel);
			this.status.Init(level);
			this.abilities.Init();
			this.equipment.Init();
			this.inventory.Add(this.setting.startInventory, false, false);
			this.ai.Init();
			this.research.Init();
			this.shortcuts.Init();
			this.status.ResetStatus(false);
			this.status.InitConsumables();
			this.status.Effects.RegisterAutoEffects();
			this.initialized = true;
			FactionEventSetting events = this.setting.eventSettings.InitEvents;
			if(events != null)
			{
				events.StartEvent(this, null);
			}
		}

		/// <summary>
		/// True if <see cref="Init"/> was called or the combatant was loaded.
		/// </summary>
		public bool Initialized
		{
			get { return this.initialized; }
		}

		/// <summary>
		/// Updates the combatant's timed parts.
		/// </summary>
		/// <param name="time">The game time since the last tick.</param>
		/// <param name="battleTime">The battle time since the last tick.</param>
		public void Tick(float time, float battleTime)
		{
			this.status.Tick(time, battleTime);
			this.battle.Tick(time, battleTime);
			this.research.Tick(time);
			this.ui.Tick();
			// the inventory's changes are handed on once a tick
			this.inventory.FireChanged();
			if(this.markedChanged)
			{
				this.FireChanged(true);
			}
			// the changes marked for the HUDs are handed on once a tick
			this.ui.FireChanged();
		}

		#region IDs
		/// <summary>
		/// The combatant's unique ID in the running game, created on first use.
		/// </summary>
		public string GUID
		{
			get
			{
				if(this.guid == "")
				{
					this.guid = ORK.Game.Combatants.CreateGUID();
				}
				return this.guid;
			}
			set
			{
				if(this.guid != value)
				{
					string old = this.guid;
					this.guid = value;
					ORK.Game.Combatants.GUIDChanged(this, old);
				}
			}
		}

		/// <summary>
		/// The index of the combatant setting.
		/// </summary>
		public int ID
		{
			get { return this.realID; }
		}

		/// <summary>
		/// The real ID of the combatant setting.
		/// </summary>
		public int RealID
		{
			get { return this.setting.RealID; }
		}

		/// <summary>
		/// The combatant type ID.
		/// </summary>
		public int TypeID
		{
			get { return this.setting.typeID; }
		}

		/// <summary>
		/// The combatant setting.
		/// </summary>
		public CombatantSetting Setting
		{
			get { return this.setting; }
		}
		#endregion

		#region Parts
		/// <summary>
		/// The group the combatant belongs to.
		/// </summary>
		public Group Group
		{
			get { return this.group; }
			set { this.group = value; }
		}

		/// <summary>
		/// The combatant's status values, effects, bonuses and level.
		/// </summary>
		public CombatantStatus Status
		{
			get { return this.status; }
		}

		/// <summary>
		/// The combatant's battle state.
		/// </summary>
		public CombatantBattle Battle
		{
			get { return this.battle; }
		}

		/// <summary>
		/// The combatant's abilities.
		/// </summary>
		public CombatantAbilities Abilities
		{
			get { return this.abilities; }
		}

		/// <summary>
		/// The combatant's AI behaviours and rulesets.
		/// </summary>
		public CombatantAI AI
		{
			get { return this.ai; }
		}

		/// <summary>
		/// The combatant's research trees.
		/// </summary>
		public CombatantResearch Research
		{
			get { return this.research; }
		}

		/// <summary>
		/// The combatant's game object and spawning.
		/// </summary>
		public CombatantObject Object
		{
			get { return this.obj; }
		}

		/// <summary>
		/// The combatant's shortcut lists.
		/// </summary>
		public CombatantShortcuts Shortcuts
		{
			get { return this.shortcuts; }
		}

		/// <summary>
		/// The combatant's animations.
		/// </summary>
		public CombatantAnimations Animations
		{
			get { return this.animations; }
		}

		/// <summary>
		/// The combatant's class.
		/// </summary>
		public CombatantClass Class
		{
			get { return this.combatantClass; }
		}

		/// <summary>
		/// The combatant's battle grid state.
		/// </summary>
		public CombatantGrid Grid
		{
			get { return this.grid; }
		}

		/// <summary>
		/// The combatant's UI state.
		/// </summary>
		public CombatantUI UI
		{
			get { return this.ui; }
		}

		/// <summary>
		/// The combatant's actions.
		/// </summary>
		public CombatantActions Actions
		{
			get { return this.actions; }
		}

		/// <summary>
		/// The combatant's console.
		/// </summary>
		public ConsoleHandler Console
		{
			get { return this.console; }
		}

		/// <summary>
		/// The combatant's inventory (the group's inventory if the combatant uses it).
		/// </summary>
		public Inventory Inventory
		{
			get { return this.inventory; }
		}

		/// <summary>
		/// The combatant's equipment.
		/// </summary>
		public CombatantEquipment Equipment
		{
			get { return this.equipment; }
		}

		/// <summary>
		/// The combatant's bestiary entry, found by <see cref="FindBestiaryEntry"/>.
		/// </summary>
		public BestiaryEntry Bestiary
		{
			get { return this.bestiary; }
		}

		/// <summary>
		/// The faction of the combatant's group.
		/// </summary>
		public FactionSetting Faction
		{
			get { return ORK.Factions.Get(this.group.FactionID); }
		}

		/// <summary>
		/// The combatant's selected targets.
		/// </summary>
		public SelectedTargets SelectedTargets
		{
			get { return this.selectedTargets; }
		}

		/// <summary>
		/// The combatant's game object.
		/// </summary>
		public GameObject GameObject
		{
			get { return this.obj.GameObject; }
			set { this.obj.GameObject = value; }
		}

		/// <summary>
		/// Finds the bestiary entry of the combatant.
		/// </summary>
		public void FindBestiaryEntry()
		{
			this.bestiary = ORK.Game.Bestiary.GetEntry(this);
		}
		#endregion

		#region Level
		/// <summary>
		/// The combatant's level.
		/// </summary>
		public int Level
		{
			get { return this.status.Level; }
		}

		/// <summary>
		/// The combatant's class ID.
		/// </summary>
		public int ClassID
		{
			get { return this.combatantClass.ID; }
		}

		/// <summary>
		/// The combatant's class level.
		/// </summary>
		public int ClassLevel
		{
			get { return this.combatantClass.Level; }
		}
		#endregion

		#region Control
		/// <summary>
		/// True if the combatant is a member of the player's active group.
		/// </summary>
		public bool IsPlayerControlled()
		{
			return this.group != null && this.group.IsPlayerControlled();
		}

		/// <summary>
		/// True if the combatant acts by its AI: not player controlled, set to AI control or
		/// forced by a status effect.
		/// </summary>
		public bool IsAIControlled()
		{
			return !this.IsPlayerControlled() ||
				this.setting.aiControlled ||
				this.status.Effects.ForceAIControlled;
		}

		/// <summary>
		/// True if the combatant is an enemy of the other combatant (their factions are enemies).
		/// </summary>
		/// <param name="combatant">The other combatant.</param>
		public bool IsEnemy(Combatant combatant)
		{
			if(combatant == null || combatant.Group == this.group)
			{
				return false;
			}
			return ORK.Game.Faction.IsEnemy(this.group.FactionID, combatant.Group.FactionID);
		}

		/// <summary>
		/// Runs the control maps of the combatant (its own and its class').
		/// </summary>
		public void ControlMapTick()
		{
			if(this.controlMaps == null)
			{
				this.controlMaps = new List<int>(this.setting.controlMapID);
				Class current = this.combatantClass.Current;
				if(current != null)
				{
					this.controlMaps.AddRange(current.controlMapID);
				}
			}
			for(int i = 0; i < this.controlMaps.Count; i++)
			{
				ORK.ControlMaps.Get(this.controlMaps[i]).Tick(this);
			}
		}

		/// <summary>
		/// Clears the cached control maps, they are collected again on the next tick.
		/// </summary>
		public void ClearControlMaps()
		{
			this.controlMaps = null;
		}
		#endregion

		#region Content
		/// <summary>
		/// The name used instead of the setting's name, empty to use the setting's name.
		/// </summary>
		public string RenameableName
		{
			get { return this.renamedName != "" ? this.renamedName : this.setting.GetName(); }
			set
			{
				this.renamedName = value == null ? "" : value;
				this.FireChanged();
			}
		}

		/// <summary>
		/// The description used instead of the setting's description, empty to use the setting's.
		/// </summary>
		public string RenameableDescription
		{
			get { return this.renamedDescription != "" ? this.renamedDescription : this.setting.GetDescription(); }
			set
			{
				this.renamedDescription = value == null ? "" : value;
				this.FireChanged();
			}
		}

		/// <summary>
		/// Gets the combatant's name.
		/// </summary>
		public string GetName()
		{
			return this.RenameableName;
		}

		/// <summary>
		/// Gets the combatant's short name.
		/// </summary>
		public string GetShortName()
		{
			return this.renamedName != "" ? this.renamedName : this.setting.GetShortName();
		}

		/// <summary>
		/// Gets the combatant's description.
		/// </summary>
		public string GetDescription()
		{
			return this.RenameableDescription;
		}

		/// <summary>
		/// Gets the text code of the combatant's icon.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.setting.GetIconTextCode();
		}

		/// <summary>
		/// Gets the combatant's icon.
		/// </summary>
		public Texture GetIcon()
		{
			return this.setting.GetIcon();
		}

		/// <summary>
		/// Gets the combatant's name and icon.
		/// </summary>
		public GUIContent GetContent()
		{
			return new GUIContent(this.GetName(), this.GetIcon());
		}

		/// <summary>
		/// Gets the information text of the combatant (its level).
		/// </summary>
		/// <param name="c">The combatant the information is shown to.</param>
		public string GetInfo(Combatant c)
		{
			return this.status.LevelFormatted;
		}

		/// <summary>
		/// Gets the combatant type.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.CombatantTypes.Get(this.setting.typeID);
		}
		#endregion

		#region Variables and selected data
		/// <summary>
		/// True, the combatant always has its own variables.
		/// </summary>
		public bool HasVariables
		{
			get { return this.variables != null; }
		}

		/// <summary>
		/// The combatant's object variables.
		/// </summary>
		public VariableHandler Variables
		{
			get { return this.variables; }
		}

		/// <summary>
		/// Replaces the variable text codes in a text with the combatant's object variables
		/// (e.g. in dialogues the combatant speaks).
		/// </summary>
		/// <param name="text">The text.</param>
		public void ReplaceCustomTextCodes(ref string text)
		{
			TextHelper.ReplaceVariables(ref text, this.variables);
		}

		/// <summary>
		/// Called when game variables changed, marks the status for a new check.
		/// </summary>
		public void VariablesHaveChanged()
		{
			this.status.MarkResetStatus();
		}

		/// <summary>
		/// True if the combatant's selected data holds anything.
		/// </summary>
		public bool HasSelectedData
		{
			get { return this.selectedData.Count > 0; }
		}

		/// <summary>
		/// The combatant's selected data.
		/// </summary>
		public SelectedDataHandler SelectedData
		{
			get { return this.selectedData; }
		}
		#endregion

		#region Inventory
		/// <summary>
		/// Gets the inventory space the combatant adds (base space and status value bonus).
		/// </summary>
		public int GetInventoryLimit()
		{
			return (int)this.setting.inventorySpace + this.status.GetInventorySpaceBonus();
		}

		/// <summary>
		/// Notifies listeners that the combatant's inventory changed.
		/// </summary>
		public void FireInventoryChanged()
		{
			this.ui.MarkChangeInventory();
			this.FireChanged();
		}

		/// <summary>
		/// Adds the loot of the combatant (its loot tables) to the list.
		/// </summary>
		/// <param name="looter">The combatant collecting the loot.</param>
		/// <param name="list">The list the loot is added to.</param>
		/// <param name="useChance">If set to <c>true</c> the drop chances are used.</param>
		public void GetLoot(Combatant looter, ref List<IShortcut> list, bool useChance)
		{
			for(int i = 0; i < this.setting.lootID.Length; i++)
			{
				ORK.Loot.Get(this.setting.lootID[i]).Get(ref list, this, looter, useChance);
			}
		}
		#endregion

		/// <summary>
		/// Notifies listeners that the combatant changed.
		/// </summary>
		public void FireChanged()
		{
			this.FireChanged(true);
		}

		/// <summary>
		/// Notifies listeners that the combatant changed, now or with the next tick (to collect
		/// frequent changes like counting status values).
		/// </summary>
		/// <param name="immediately">If set to <c>true</c> the listeners are notified now.</param>
		public void FireChanged(bool immediately)
		{
			this.ui.MarkChange();
			if(immediately)
			{
				this.markedChanged = false;
				if(this.changedHandler != null)
				{
					this.changedHandler(this);
				}
			}
			else
			{
				this.markedChanged = true;
			}
		}

		/// <summary>
		/// Adds the battle events of a battle command's animation to the list.
		/// </summary>
		/// <param name="type">The battle animation type.</param>
		/// <param name="events">The list the battle events are added to.</param>
		/// <returns><c>true</c> if the combatant animates the command.</returns>
		public bool GetBattleAnimation(BattleAnimationType type, ref List<ORKBattleEvent> events)
		{
			int index = (int)type;
			if(index < this.setting.battleAnimation.Length && this.setting.battleAnimation[index].animate)
			{
				events.AddRange(this.setting.battleAnimation[index].animation);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds the battle events the combatant uses for an ability to the list.
		/// </summary>
		/// <param name="abilityID">The ability ID.</param>
		/// <param name="events">The list the battle events are added to.</param>
		/// <returns><c>true</c> if the combatant has its own battle events for the ability.</returns>
		public bool GetAbilityAnimation(int abilityID, ref List<ORKBattleEvent> events)
		{
			for(int i = 0; i < this.setting.abilityAnimation.Length; i++)
			{
				if(this.setting.abilityAnimation[i].abilityID == abilityID && this.setting.abilityAnimation[i].animate)
				{
					this.setting.abilityAnimation[i].GetBattleAnimation(this, ref events);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the battle events the combatant uses for an item to the list.
		/// </summary>
		/// <param name="itemID">The item ID.</param>
		/// <param name="events">The list the battle events are added to.</param>
		/// <returns><c>true</c> if the combatant has its own battle events for the item.</returns>
		public bool GetItemAnimation(int itemID, ref List<ORKBattleEvent> events)
		{
			for(int i = 0; i < this.setting.itemAnimation.Length; i++)
			{
				if(this.setting.itemAnimation[i].itemID == itemID && this.setting.itemAnimation[i].animate)
				{
					this.setting.itemAnimation[i].GetBattleAnimation(this, ref events);
					return true;
				}
			}
			return false;
		}

		#region Save game
		/// <summary>
		/// Saves the combatant.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("realID", this.realID);
			data.Set("guid", this.GUID);
			data.Set("name", this.renamedName);
			data.Set("description", this.renamedDescription);
			data.Set("class", this.combatantClass.SaveGame());
			data.Set("status", this.status.SaveGame());
			data.Set("abilities", this.abilities.SaveGame());
			data.Set("equipment", this.equipment.SaveGame());
			if(!ORK.InventorySettings.IsGroup())
			{
				data.Set("inventory", this.inventory.SaveGame());
			}
			data.Set("ai", this.ai.SaveGame());
			data.Set("research", this.research.SaveGame());
			data.Set("shortcuts", this.shortcuts.SaveGame());
			data.Set("battle", this.battle.SaveGame());
			data.Set("variables", this.variables.SaveGame());
			return data;
		}

		/// <summary>
		/// Loads the combatant.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				string tmpGUID = "";
				data.Get("guid", ref tmpGUID);
				if(tmpGUID != "")
				{
					this.GUID = tmpGUID;
				}
				data.Get("name", ref this.renamedName);
				data.Get("description", ref this.renamedDescription);
				this.combatantClass.LoadGame(data.GetFile("class"));
				this.status.LoadGame(data.GetFile("status"));
				this.abilities.LoadGame(data.GetFile("abilities"));
				this.equipment.LoadGame(data.GetFile("equipment"));
				if(!ORK.InventorySettings.IsGroup())
				{
					this.inventory.LoadGame(data.GetFile("inventory"));
				}
				this.ai.LoadGame(data.GetFile("ai"));
				this.research.LoadGame(data.GetFile("research"));
				this.shortcuts.LoadGame(data.GetFile("shortcuts"));
				this.battle.LoadGame(data.GetFile("battle"));
				this.variables.LoadGame(data.GetFile("variables"));
				this.status.ResetStatus(true);
				this.status.Effects.RegisterAutoEffects();
				this.initialized = true;
			}
		}
		#endregion
	}
}
