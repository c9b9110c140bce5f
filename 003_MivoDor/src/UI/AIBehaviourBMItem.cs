namespace MivoDor.UI
{
	/// <summary>
	/// Allows for switching the AI Behaviours of teammates in battle.
	/// </summary>
	public class AIBehaviourBMItem : BMItem
	{
		private AIBehaviourShortcut behaviour;
		private int slotIndex = -1;


		/// <summary>
		/// Creates the AI Behaviour menu item.
		/// </summary>
		public AIBehaviourBMItem(int slotIndex, AIBehaviourShortcut behaviour, ChoiceContent content)
		{
			this.slotIndex = slotIndex;
			this.behaviour = behaviour;
			this.content = content;
		}

		
		/// <summary>
		/// Gets the correct portrait to display in the drag skin.
		/// </summary>
		public override void CreateDrag(Combatant owner)
		{
			// The portrait is filled once, only when none is set and the settings ask for
			// behaviour portraits.
			if (this.behaviour != null && this.content.portrait == null
			    && owner.Battle.BattleMenu.Settings.showAIBehaviourPortraits)
			{
				this.content.portrait = this.behaviour.GetPortrait(owner.Battle.BattleMenu.Settings.
					aiBehaviourPortraitTypeID);
			}
		}

		/// <summary>
		/// Active check.
		/// </summary>
		public override bool ActiveCheck(Combatant owner)
		{
			// Keep the previous state, because the return value reports only whether Active
			// changed, not its new value.
			var active = this.content.Active;
			// The entry without a behaviour clears the slot, so it is active only while that slot
			// has something equipped.
			if (this.behaviour == null)
			{
				// no AI (do-nothing)
				this.content.Active = owner.AI.AIBehaviourSlot[this.slotIndex].Equipped;
			}
			else
			{
				this.content.Active = this.behaviour.CanUse(owner, false, true);
			}
			return (active != this.content.Active);
		}

		/// <summary>
		/// When the item has been selected.
		/// </summary>
		public override bool Accepted(Combatant owner)
		{
			if (owner.Battle.BattleMenu != null)
			{
				if (this.behaviour == null)
				{
					// no AI (do-nothing)
					owner.AI.UnequipAIBehaviourAccess(this.slotIndex, true, true);
				}
				else
				{
					owner.AI.EquipAIBehaviourAccess(this.behaviour.ID, this.slotIndex, true, true, true);
				}
				// switch the AI and close menu (with command)
				if (owner.Battle.BattleMenu.CommandedBy != null)
				{
					owner.Battle.EndBattleMenu(true);
				}
				else
				{
					owner.Battle.BattleMenu.Show(true);
				}

				return true;
			}
			// Without a battle menu nothing is changed and false is returned.
			return false;
		}
	}
}
