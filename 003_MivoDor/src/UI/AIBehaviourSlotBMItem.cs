/*
 * Builds the next battle menu page when an AI behaviour slot entry is accepted, and picks one of
 * three pages from slotIndex and the parent's settings. The pages are a list of slots, a list of
 * AI types, or the behaviours that can be equipped into the chosen slot. Each slot entry is a new
 * instance of this class that carries its own index, so accepting it moves on to the type page or
 * the behaviour page for that slot. Every page gets a back entry and is shown from index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using MivoDor;
using MivoDor.AI;

namespace MivoDor.UI
{
	public class AIBehaviourSlotBMItem : BMItem
	{
		private BattleMenuItem parent;
		/// <summary>
		/// A value of -1 marks the entry that opens the slot list. A value of 0 or above indexes
		/// owner.AI.AIBehaviourSlot.
		/// </summary>
		private int slotIndex = -1;
		
		public AIBehaviourSlotBMItem(ChoiceContent content, int slotIndex, BattleMenuItem parent) : base()
		{
			this.content = content;
			this.slotIndex = slotIndex;
			this.parent = parent;
		}
		
		public override bool Accepted(Combatant owner)
		{
			if (owner.Battle.BattleMenu != null)
			{			
				AIBehaviourBattleMenuItem settings = (AIBehaviourBattleMenuItem)parent.settings;
				BattleMenuMode mode = BattleMenuMode.List;
				List<BMItem> content = new List<BMItem>();
				
				// For example, with three behaviour slots this page holds entries for slots 0, 1
				// and 2, plus the back entry added below.
				if (this.slotIndex == -1)
				{
					mode = BattleMenuMode.AIBehaviourSlot;
					for (int i = 0; i < owner.AI.AIBehaviourSlot.Length; i++)
					{
						content.Add(new AIBehaviourSlotBMItem(settings.GetChoiceContent(owner, i), i, parent));
					}
				}
				else if (settings.showTypes)
				{
					mode = BattleMenuMode.AIType;
					// When limitAIType is set, only types under settings.typeID are listed; -1
					// requests all types.
					List<int> types = owner.Inventory.AIBehaviours.GetAITypes(
					    settings.limitAIType ? settings.typeID : -1);
					settings.typeSorter.Sort(ref types, ORKDataType.AIType);
					
					for (int i = 0; i < types.Count; i++)
					{
						AIType type = ORK.AITypes.Get(types[i]);
						
						TypeBMItem typeItem = new TypeBMItem(type, 
						    owner.Battle.BattleMenu.Settings.contentLayout.GetChoiceContent(type), 
						    types[i], parent, false);
						
						// The type entry keeps the slot index, so the chosen slot is carried into
						// the type page.
						typeItem.slotIndex = this.slotIndex;
						typeItem.hasSubTypes = type.HasSubTypes();
						
						content.Add(typeItem);
					}
				}
				else
				{
					mode = BattleMenuMode.AIBehaviour;
					List<AIBehaviourShortcut> goaList = owner.Inventory.AIBehaviours.GetByAIType(-1, true);
					settings.contentSorter.Sort(owner, ref goaList);
					
					for (int i = 0; i < goaList.Count; i++)
					{
						content.Add(new AIBehaviourBMItem(this.slotIndex, goaList[i], 
						    owner.Battle.BattleMenu.Settings.contentLayout.GetChoiceContent(goaList[i])));
					}
					// The unequip entry has a null behaviour. It goes at the top or the bottom,
					// and is left out when neither flag is set.
					if (settings.unequipButton.UnequipFirst)
					{
						content.Insert(0, new AIBehaviourBMItem(this.slotIndex, null, 
						    settings.unequipButton.GetButton(owner.Battle.BattleMenu.Settings.contentLayout)));
					}
					else if (settings.unequipButton.UnequipLast)
					{
						content.Add(new AIBehaviourBMItem(this.slotIndex, null, 
						    settings.unequipButton.GetButton(owner.Battle.BattleMenu.Settings.contentLayout)));
					}
				}
				owner.Battle.BattleMenu.Settings.AddBack(content);
				owner.Battle.BattleMenu.Show(content, 0, mode);
				return true;
			}
			// When the combatant's battle has no battle menu, nothing is shown and the result is
			// false.
			return false;
		}
	}
}
