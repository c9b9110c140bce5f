using System.Collections.Generic;

namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry of equipment parts: lists the parts (part index -1) or the equipment of a part.
	/// </summary>
	public class EquipmentPartBMItem : BMItem
	{
		private int partIndex = -1;

		private Consider onlyContributing = Consider.Ignore;

		private BattleMenuItem parent;

		/// <summary>
		/// Creates an equipment part entry.
		/// </summary>
		/// <param name="content">The button content.</param>
		/// <param name="partIndex">The equipment part, -1 lists all parts.</param>
		/// <param name="onlyContributing">Which parts are listed by their contribution to the status.</param>
		/// <param name="parent">The battle menu item the entry belongs to.</param>
		public EquipmentPartBMItem(ChoiceContent content, int partIndex, Consider onlyContributing, BattleMenuItem parent)
		{
			this.content = content;
			this.partIndex = partIndex;
			this.onlyContributing = onlyContributing;
			this.parent = parent;
		}

		/// <summary>
		/// The part entry is active when the part isn't locked.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			bool active = this.content.Active;
			this.content.Active = this.partIndex < 0 || !owner.Equipment.IsPartLocked(this.partIndex);
			return active != this.content.Active;
		}

		/// <summary>
		/// Lists the parts or the equipment of the part.
		/// </summary>
		/// <returns><c>true</c> if the list was shown.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			if(owner.Battle.BattleMenu == null)
			{
				return false;
			}
			EquipmentBattleMenuItem settings = (EquipmentBattleMenuItem)this.parent.settings;
			List<BMItem> list = new List<BMItem>();
			if(this.partIndex < 0)
			{
				List<int> parts = owner.Equipment.GetAvailableParts(this.onlyContributing);
				for(int i = 0; i < parts.Count; i++)
				{
					list.Add(new EquipmentPartBMItem(settings.GetChoiceContent(owner, parts[i]),
						parts[i], this.onlyContributing, this.parent));
				}
			}
			else
			{
				List<EquipShortcut> equipment = owner.Inventory.GetEquipmentByPart(this.partIndex, true, true);
				ContentLayout layout = owner.Battle.BattleMenu.Settings.contentLayout;
				for(int i = 0; i < equipment.Count; i++)
				{
					list.Add(new EquipmentBMItem(this.partIndex, equipment[i], layout.GetChoiceContent(equipment[i], owner)));
				}
				if(owner.Equipment[this.partIndex].Equipped &&
					(!settings.unequipOnlyAllowed || !owner.Equipment.IsPartLocked(this.partIndex)))
				{
					if(settings.unequipButton.UnequipFirst)
					{
						list.Insert(0, new EquipmentBMItem(this.partIndex, null, settings.unequipButton.GetButton(layout)));
					}
					else if(settings.unequipButton.UnequipLast)
					{
						list.Add(new EquipmentBMItem(this.partIndex, null, settings.unequipButton.GetButton(layout)));
					}
				}
			}
			owner.Battle.BattleMenu.Settings.AddBack(list);
			owner.Battle.BattleMenu.Show(list, 0, BattleMenuMode.Equipment);
			return true;
		}
	}
}
