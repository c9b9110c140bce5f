using System.Collections.Generic;
using MivoDor.AI;

namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry of an AI type: lists the sub types or the AI behaviours or rulesets of the type.
	/// </summary>
	public class TypeBMItem : BMItem
	{
		/// <summary>
		/// The AI slot the chosen behaviour or ruleset is equipped to.
		/// </summary>
		public int slotIndex = -1;

		/// <summary>
		/// The type has sub types.
		/// </summary>
		public bool hasSubTypes = false;

		private AIType type;

		private int typeID;

		private BattleMenuItem parent;

		private bool isSubType;

		/// <summary>
		/// Creates an AI type entry.
		/// </summary>
		/// <param name="type">The AI type.</param>
		/// <param name="content">The button content.</param>
		/// <param name="typeID">The AI type ID.</param>
		/// <param name="parent">The battle menu item the entry belongs to.</param>
		/// <param name="isSubType">The entry is listed as a sub type of another type.</param>
		public TypeBMItem(AIType type, ChoiceContent content, int typeID, BattleMenuItem parent, bool isSubType)
		{
			this.type = type;
			this.content = content;
			this.typeID = typeID;
			this.parent = parent;
			this.isSubType = isSubType;
		}

		/// <summary>
		/// Lists the sub types, or the AI behaviours or rulesets of the type.
		/// </summary>
		/// <returns><c>true</c> if the list was shown.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			if(owner.Battle.BattleMenu == null)
			{
				return false;
			}
			List<BMItem> list = new List<BMItem>();
			BattleMenuMode mode;
			ContentLayout layout = owner.Battle.BattleMenu.Settings.contentLayout;
			bool behaviours = this.parent.settings is AIBehaviourBattleMenuItem;
			if(this.hasSubTypes)
			{
				mode = BattleMenuMode.AIType;
				for(int i = 0; i < ORK.AITypes.Count; i++)
				{
					AIType sub = ORK.AITypes.Get(i);
					if(i != this.typeID && sub.ParentType == this.typeID)
					{
						TypeBMItem item = new TypeBMItem(sub, layout.GetChoiceContent(sub), i, this.parent, true);
						item.slotIndex = this.slotIndex;
						item.hasSubTypes = sub.HasSubTypes();
						list.Add(item);
					}
				}
			}
			else if(behaviours)
			{
				mode = BattleMenuMode.AIBehaviour;
				List<AIBehaviourShortcut> shortcuts = owner.Inventory.AIBehaviours.GetByAIType(this.typeID, false);
				for(int i = 0; i < shortcuts.Count; i++)
				{
					list.Add(new AIBehaviourBMItem(this.slotIndex, shortcuts[i], layout.GetChoiceContent(shortcuts[i])));
				}
			}
			else
			{
				mode = BattleMenuMode.AIRuleset;
				List<AIRulesetShortcut> shortcuts = owner.Inventory.AIRulesets.GetByAIType(this.typeID, false);
				for(int i = 0; i < shortcuts.Count; i++)
				{
					list.Add(new AIRulesetBMItem(this.slotIndex, shortcuts[i], layout.GetChoiceContent(shortcuts[i])));
				}
			}
			owner.Battle.BattleMenu.Settings.AddBack(list);
			owner.Battle.BattleMenu.Show(list, 0, mode);
			return true;
		}
	}
}
