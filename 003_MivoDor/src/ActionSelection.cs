using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A selected action (ability, item, defend, escape) that is created for a combatant.
	/// </summary>
	public class ActionSelection : BaseData
	{
		/// <summary>
		/// The kind of action.
		/// </summary>
		[ORKEditorHelp("Action Type", "Select the action that is used.", "")]
		public ActionType type = ActionType.Ability;

		/// <summary>
		/// The ability.
		/// </summary>
		[ORKEditorLayout("type", ActionType.Ability, endCheckGroup = true, autoInit = true)]
		public AbilitySelection ability;

		/// <summary>
		/// The item.
		/// </summary>
		[ORKEditorHelp("Item", "Select the item that is used.", "")]
		[ORKEditorInfo(ORKDataType.Item)]
		[ORKEditorLayout("type", ActionType.Item, endCheckGroup = true)]
		public int itemID = 0;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public ActionSelection()
		{
		}

		/// <summary>
		/// Creates the action for a combatant.
		/// </summary>
		/// <returns>The action, or <c>null</c> if it can't be used.</returns>
		/// <param name="user">The combatant.</param>
		/// <param name="checkUse">Only an action that can be used is returned.</param>
		/// <param name="setTargets">The targets are chosen from the battle's combatants.</param>
		/// <param name="preferLastTargets">The user's last targets are preferred.</param>
		/// <param name="blockBattleCamera">The action doesn't move the battle camera.</param>
		public BaseAction GetAction(Combatant user, bool checkUse, bool setTargets, bool preferLastTargets, bool blockBattleCamera)
		{
			BaseAction action = null;
			if(ActionType.Ability == this.type && this.ability != null)
			{
				AbilityShortcut shortcut = this.ability.GetAbility(user);
				if(shortcut != null)
				{
					action = new AbilityAction(user, shortcut);
				}
			}
			else if(ActionType.Item == this.type)
			{
				action = new ItemAction(user, new ItemShortcut(this.itemID, 1));
			}
			else if(ActionType.Defend == this.type)
			{
				action = new DefendAction(user);
			}
			else if(ActionType.Escape == this.type)
			{
				action = new EscapeAction(user);
			}
			if(action != null)
			{
				action.blockBattleCamera = blockBattleCamera;
				if(setTargets)
				{
					List<Combatant> allies = new List<Combatant>();
					List<Combatant> enemies = new List<Combatant>();
					List<Combatant> combatants = ORK.Battle.Combatants;
					for(int i = 0; i < combatants.Count; i++)
					{
						if(user.IsEnemy(combatants[i]))
						{
							enemies.Add(combatants[i]);
						}
						else
						{
							allies.Add(combatants[i]);
						}
					}
					action.AutoTarget(preferLastTargets ? user.Battle.LastTargets : null, allies, enemies);
				}
				if(checkUse && !action.CanUse())
				{
					return null;
				}
			}
			return action;
		}
	}
}
