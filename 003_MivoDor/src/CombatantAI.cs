using System.Collections.Generic;
using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// The AI of a combatant: its AI behaviour and AI ruleset slots.
	/// </summary>
	public class CombatantAI : ISaveData
	{
		private Combatant owner;

		private MivoDor.AI.AIBehaviourSlot[] behaviourSlots = new MivoDor.AI.AIBehaviourSlot[0];

		private MivoDor.AI.AIRulesetSlot[] rulesetSlots = new MivoDor.AI.AIRulesetSlot[0];

		private NotifyCombatant changedHandler;

		private Notify simpleChangedHandler;

		/// <summary>
		/// Occurs when the equipped AI behaviours or rulesets changed.
		/// </summary>
		public event NotifyCombatant Changed
		{
			add { this.changedHandler += value; }
			remove { this.changedHandler -= value; }
		}

		/// <summary>
		/// Occurs when the equipped AI behaviours or rulesets changed.
		/// </summary>
		public event Notify SimpleChanged
		{
			add { this.simpleChangedHandler += value; }
			remove { this.simpleChangedHandler -= value; }
		}

		/// <summary>
		/// Creates the AI of the combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public CombatantAI(Combatant owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Creates the AI behaviour and ruleset slots of the combatant's settings.
		/// </summary>
		public void Init()
		{
			this.behaviourSlots = new MivoDor.AI.AIBehaviourSlot[0];
			this.rulesetSlots = new MivoDor.AI.AIRulesetSlot[0];
			this.AddAIBehaviourSlots(this.owner.Setting.aiBehaviourSlots);
			this.AddAIRulesetSlots(this.owner.Setting.aiRulesetSlots);
		}

		/// <summary>
		/// The AI behaviour slots.
		/// </summary>
		public MivoDor.AI.AIBehaviourSlot[] AIBehaviourSlot
		{
			get { return this.behaviourSlots; }
		}

		/// <summary>
		/// The AI ruleset slots.
		/// </summary>
		public MivoDor.AI.AIRulesetSlot[] AIRulesetSlot
		{
			get { return this.rulesetSlots; }
		}

		private void FireChanged()
		{
			if(this.changedHandler != null)
			{
				this.changedHandler(this.owner);
			}
			if(this.simpleChangedHandler != null)
			{
				this.simpleChangedHandler();
			}
			this.owner.FireChanged();
		}

		/// <summary>
		/// True if no status effect blocks the combatant's actions and no equipped AI ruleset blocks the action.
		/// </summary>
		/// <param name="action">The action.</param>
		public bool CanUseAction(BaseAction action)
		{
			if(action == null || this.owner.Status.Effects.BlockAllActions)
			{
				return false;
			}
			for(int i = 0; i < this.rulesetSlots.Length; i++)
			{
				if(this.rulesetSlots[i].Equipped &&
					!this.rulesetSlots[i].AIRuleset.Setting.CanUseAction(action))
				{
					return false;
				}
			}
			return true;
		}

		#region AI behaviours
		/// <summary>
		/// Adds AI behaviour slots.
		/// </summary>
		/// <param name="count">The number of slots.</param>
		public void AddAIBehaviourSlots(int count)
		{
			if(count > 0)
			{
				List<MivoDor.AI.AIBehaviourSlot> list = new List<MivoDor.AI.AIBehaviourSlot>(this.behaviourSlots);
				for(int i = 0; i < count; i++)
				{
					list.Add(new MivoDor.AI.AIBehaviourSlot());
				}
				this.behaviourSlots = list.ToArray();
				this.FireChanged();
			}
		}

		/// <summary>
		/// Adds AI behaviour slots, each set up by its slot setting.
		/// </summary>
		/// <param name="settings">The slot settings.</param>
		public void AddAIBehaviourSlots(MivoDor.AI.AIBehaviourSlotSetting[] settings)
		{
			int index = this.behaviourSlots.Length;
			this.AddAIBehaviourSlots(settings.Length);
			for(int i = 0; i < settings.Length; i++)
			{
				settings[i].Use(this.owner, index + i, false);
			}
		}

		/// <summary>
		/// Removes an AI behaviour slot, its AI behaviour is unequipped.
		/// </summary>
		/// <param name="index">The slot index.</param>
		/// <param name="toInventory">If set to <c>true</c> the AI behaviour goes into the inventory.</param>
		public void RemoveAIBehaviourSlot(int index, bool toInventory)
		{
			if(index >= 0 && index < this.behaviourSlots.Length)
			{
				this.UnequipAIBehaviourAccess(index, toInventory, false);
				List<MivoDor.AI.AIBehaviourSlot> list = new List<MivoDor.AI.AIBehaviourSlot>(this.behaviourSlots);
				list.RemoveAt(index);
				this.behaviourSlots = list.ToArray();
				this.FireChanged();
			}
		}

		/// <summary>
		/// Removes all AI behaviour slots.
		/// </summary>
		/// <param name="toInventory">If set to <c>true</c> the AI behaviours go into the inventory.</param>
		public void RemoveAllAIBehaviourSlots(bool toInventory)
		{
			for(int i = this.behaviourSlots.Length - 1; i >= 0; i--)
			{
				this.RemoveAIBehaviourSlot(i, toInventory);
			}
		}

		/// <summary>
		/// Equips an AI behaviour in a slot (-1 for the first free slot).
		/// </summary>
		/// <param name="id">The AI behaviour ID.</param>
		/// <param name="index">The slot index, -1 for the first free slot.</param>
		/// <param name="fromInventory">If set to <c>true</c> the AI behaviour is taken from the inventory.</param>
		/// <param name="toInventory">If set to <c>true</c> the replaced AI behaviour goes into the inventory.</param>
		/// <param name="notify">If set to <c>true</c> listeners are notified.</param>
		public bool EquipAIBehaviourAccess(int id, int index, bool fromInventory, bool toInventory, bool notify)
		{
			if(index < 0)
			{
				for(int i = 0; i < this.behaviourSlots.Length; i++)
				{
					if(!this.behaviourSlots[i].Equipped && !this.behaviourSlots[i].Blocked)
					{
						index = i;
						break;
					}
				}
			}
			if(index >= 0 && index < this.behaviourSlots.Length && !this.behaviourSlots[index].Blocked &&
				(!fromInventory || this.owner.Inventory.AIBehaviours.GetCount(id) > 0))
			{
				this.UnequipAIBehaviourAccess(index, toInventory, false);
				AIBehaviourShortcut shortcut = new AIBehaviourShortcut(id, 1);
				if(fromInventory)
				{
					this.owner.Inventory.AIBehaviours.Remove(shortcut, 1, false, false);
				}
				this.behaviourSlots[index].AIBehaviour = shortcut;
				if(notify)
				{
					this.FireChanged();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unequips the AI behaviour of a slot.
		/// </summary>
		/// <param name="index">The slot index.</param>
		/// <param name="toInventory">If set to <c>true</c> the AI behaviour goes into the inventory.</param>
		/// <param name="notify">If set to <c>true</c> listeners are notified.</param>
		public bool UnequipAIBehaviourAccess(int index, bool toInventory, bool notify)
		{
			if(index >= 0 && index < this.behaviourSlots.Length && this.behaviourSlots[index].Equipped &&
				!this.behaviourSlots[index].Blocked)
			{
				AIBehaviourShortcut shortcut = this.behaviourSlots[index].AIBehaviour;
				this.behaviourSlots[index].AIBehaviour = null;
				if(toInventory)
				{
					this.owner.Inventory.AIBehaviours.Add(shortcut, false, false, false);
				}
				if(notify)
				{
					this.FireChanged();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unequips all slots holding the AI behaviour.
		/// </summary>
		/// <param name="id">The AI behaviour ID.</param>
		/// <param name="toInventory">If set to <c>true</c> the AI behaviours go into the inventory.</param>
		/// <param name="notify">If set to <c>true</c> listeners are notified.</param>
		public void UnequipAIBehaviourID(int id, bool toInventory, bool notify)
		{
			for(int i = 0; i < this.behaviourSlots.Length; i++)
			{
				if(this.behaviourSlots[i].Equipped && this.behaviourSlots[i].AIBehaviour.ID == id)
				{
					this.UnequipAIBehaviourAccess(i, toInventory, notify);
				}
			}
		}
		#endregion

		#region AI rulesets
		/// <summary>
		/// Adds AI ruleset slots.
		/// </summary>
		/// <param name="count">The number of slots.</param>
		public void AddAIRulesetSlots(int count)
		{
			if(count > 0)
			{
				List<MivoDor.AI.AIRulesetSlot> list = new List<MivoDor.AI.AIRulesetSlot>(this.rulesetSlots);
				for(int i = 0; i < count; i++)
				{
					list.Add(new MivoDor.AI.AIRulesetSlot());
				}
				this.rulesetSlots = list.ToArray();
				this.FireChanged();
			}
		}

		/// <summary>
		/// Adds AI ruleset slots, each set up by its slot setting.
		/// </summary>
		/// <param name="settings">The slot settings.</param>
		public void AddAIRulesetSlots(MivoDor.AI.AIRulesetSlotSetting[] settings)
		{
			int index = this.rulesetSlots.Length;
			this.AddAIRulesetSlots(settings.Length);
			for(int i = 0; i < settings.Length; i++)
			{
				settings[i].Use(this.owner, index + i, false);
			}
		}

		/// <summary>
		/// Equips an AI ruleset in a slot (-1 for the first free slot).
		/// </summary>
		/// <param name="id">The AI ruleset ID.</param>
		/// <param name="index">The slot index, -1 for the first free slot.</param>
		/// <param name="fromInventory">If set to <c>true</c> the AI ruleset is taken from the inventory.</param>
		/// <param name="toInventory">If set to <c>true</c> the replaced AI ruleset goes into the inventory.</param>
		/// <param name="notify">If set to <c>true</c> listeners are notified.</param>
		public bool EquipAIRulesetAccess(int id, int index, bool fromInventory, bool toInventory, bool notify)
		{
			if(index < 0)
			{
				for(int i = 0; i < this.rulesetSlots.Length; i++)
				{
					if(!this.rulesetSlots[i].Equipped && !this.rulesetSlots[i].Blocked)
					{
						index = i;
						break;
					}
				}
			}
			if(index >= 0 && index < this.rulesetSlots.Length && !this.rulesetSlots[index].Blocked &&
				(!fromInventory || this.owner.Inventory.AIRulesets.GetCount(id) > 0))
			{
				this.UnequipAIRulesetAccess(index, toInventory, false);
				AIRulesetShortcut shortcut = new AIRulesetShortcut(id, 1);
				if(fromInventory)
				{
					this.owner.Inventory.AIRulesets.Remove(shortcut, 1, false, false);
				}
				this.rulesetSlots[index].AIRuleset = shortcut;
				if(notify)
				{
					this.FireChanged();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unequips the AI ruleset of a slot.
		/// </summary>
		/// <param name="index">The slot index.</param>
		/// <param name="toInventory">If set to <c>true</c> the AI ruleset goes into the inventory.</param>
		/// <param name="notify">If set to <c>true</c> listeners are notified.</param>
		public bool UnequipAIRulesetAccess(int index, bool toInventory, bool notify)
		{
			if(index >= 0 && index < this.rulesetSlots.Length && this.rulesetSlots[index].Equipped &&
				!this.rulesetSlots[index].Blocked)
			{
				AIRulesetShortcut shortcut = this.rulesetSlots[index].AIRuleset;
				this.rulesetSlots[index].AIRuleset = null;
				if(toInventory)
				{
					this.owner.Inventory.AIRulesets.Add(shortcut, false, false, false);
				}
				if(notify)
				{
					this.FireChanged();
				}
				return true;
			}
			return false;
		}
		#endregion

		#region Save game
		/// <summary>
		/// Saves the slots and their equipped AI behaviours and rulesets.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			int[] behaviours = new int[this.behaviourSlots.Length];
			for(int i = 0; i < behaviours.Length; i++)
			{
				behaviours[i] = this.behaviourSlots[i].Equipped ? this.behaviourSlots[i].AIBehaviour.ID : -1;
			}
			data.Set("aiBehaviours", behaviours);
			int[] rulesets = new int[this.rulesetSlots.Length];
			for(int i = 0; i < rulesets.Length; i++)
			{
				rulesets[i] = this.rulesetSlots[i].Equipped ? this.rulesetSlots[i].AIRuleset.ID : -1;
			}
			data.Set("aiRulesets", rulesets);
			return data;
		}

		/// <summary>
		/// Loads the slots and their equipped AI behaviours and rulesets.
		/// </summary>
		/// <param name="data">The save data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				this.behaviourSlots = new MivoDor.AI.AIBehaviourSlot[0];
				this.rulesetSlots = new MivoDor.AI.AIRulesetSlot[0];
				int[] behaviours = null;
				data.Get("aiBehaviours", out behaviours);
				if(behaviours != null)
				{
					this.AddAIBehaviourSlots(behaviours.Length);
					for(int i = 0; i < behaviours.Length; i++)
					{
						if(behaviours[i] >= 0)
						{
							this.behaviourSlots[i].AIBehaviour = new AIBehaviourShortcut(behaviours[i], 1);
						}
					}
				}
				int[] rulesets = null;
				data.Get("aiRulesets", out rulesets);
				if(rulesets != null)
				{
					this.AddAIRulesetSlots(rulesets.Length);
					for(int i = 0; i < rulesets.Length; i++)
					{
						if(rulesets[i] >= 0)
						{
							this.rulesetSlots[i].AIRuleset = new AIRulesetShortcut(rulesets[i], 1);
						}
					}
				}
			}
		}
		#endregion
	}
}
