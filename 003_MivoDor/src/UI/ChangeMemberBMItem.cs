namespace MivoDor.UI
{
	using System.Collections.Generic;
	
	using UnityEngine;
	
	/// <summary>
	/// Battle menu item used for change member battle menu item.
	/// </summary>
	/// <seealso cref="MivoDor.UI.BMItem" />
	public class ChangeMemberBMItem : BMItem
	{
		/// <summary>
		/// The combatant.
		/// </summary>
		private Combatant combatant;
		/// <summary>
		/// The parent battle menu item.
		/// </summary>
		private ChangeMemberBattleMenuItem parent;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeMemberBMItem"/> class.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="combatant">The combatant.</param>
		/// <param name="parent">The parent battle menu item.</param>
		public ChangeMemberBMItem(ChoiceContent content, Combatant combatant, ChangeMemberBattleMenuItem parent)
			: base()
		{
			// A null combatant makes this the entry that opens the reserve list; otherwise it
			// stands for one reserve member to swap in.
			this.content = content;
			this.combatant = combatant;
			this.parent = parent;
		}

		/// <summary>
		/// Creates the drag and drop information of this <see cref="BMItem" />.
		/// <para>Sets the combatant's portrait if change portraits are shown.</para>
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public override void CreateDrag(Combatant owner)
		{
			// Only fills a missing portrait, so a portrait already in the content is kept.
			if (this.content.portrait == null && this.combatant != null && owner.Battle.BattleMenu.Settings.showChangePortraits)
			{
				this.content.portrait = this.combatant.UI.GetPortrait(owner.Battle.BattleMenu.Settings.changePortraitTypeID);
			}
		}

		/// <summary>
		/// Check if this <see cref="BMItem" /> is active.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		/// <returns>True, if the active status changed.</returns>
		public override bool ActiveCheck(Combatant owner)
		{
			// The old state is remembered so the return value can report a change.
			bool active = this.content.Active;
			if (this.combatant == null)
			{
				// The opening entry needs a battle reserve and an affordable member-change cost.
				this.content.Active = owner.Group.HasBattleReserve() && owner.Battle.CanUse(ORK.Battle.GetChangeMemberActionCost(owner));
			}
			else
			{
				// Dead members cannot be swapped in.
				this.content.Active = !this.combatant.Status.IsDead && owner.Group.CanChangeBattle(owner, this.combatant);
			}
			// True only when the active state flipped.
			return !(active == this.content.Active);
		}

		/// <summary>
		/// This item was selected.
		/// <para>Use this to show a preview or tooltip for instance.</para>
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public override void Selected(Combatant owner)
		{
			owner.Battle.BattleMenu.TargetHighlight.SelectTarget(this.combatant, null);
			if (ORK.GUI.Settings.preview.changeMemberActionCost)
			{
				PreviewValues pv = new PreviewValues();
				// A fresh preview holds only the change cost.
				pv.usedActionBarChange += ORK.Battle.GetChangeMemberActionCost(owner);
				ORK.GUI.Tooltip.ForcedPreview = new PreviewSelection(owner, pv);
			}
			else
			{
				// Cleared so an earlier item's forced preview does not stay shown.
				ORK.GUI.Tooltip.ForcedPreview = null;
			}
		}
		
		/// <summary>
		/// This item was accepted.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			if (owner.Battle.BattleMenu != null)
			{
				if (this.combatant == null)
				{
					List<BMItem> choices = new List<BMItem>();
					List<Combatant> battleReserve = owner.Group.GetBattleReserve();
					for (int i = 0; i < battleReserve.Count; i++)
					{
						// The owner is left out of its own swap list.
						if (battleReserve[i] != owner)
						{
							choices.Add(new ChangeMemberBMItem(parent.ownCombatantChoice ? this.parent.combatantChoice.GetChoiceContent(battleReserve[i]) : 
								owner.Battle.BattleMenu.GetCombatantChoice(battleReserve[i]), battleReserve[i], this.parent));
						}
					}
					owner.Battle.BattleMenu.Settings.AddBack(choices);
					owner.Battle.BattleMenu.Show(choices, 0, BattleMenuMode.ChangeMember);
				}
				else
				{
					// A chosen member queues the swap as an action.
					owner.Battle.BattleMenu.AddAction(new ChangeMemberAction(owner, this.combatant));
				}
				return true;
			}
			// Without a battle menu the accept is not handled.
			return false;
		}
	}
}
