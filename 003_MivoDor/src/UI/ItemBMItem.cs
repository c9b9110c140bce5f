namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry using an item.
	/// </summary>
	public class ItemBMItem : BMItem
	{
		private ItemShortcut item;

		/// <summary>
		/// Creates an item entry.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="content">The button content.</param>
		public ItemBMItem(ItemShortcut item, ChoiceContent content)
		{
			this.item = item;
			this.content = content;
		}

		/// <summary>
		/// The entry is active when the item can be used.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			bool active = this.content.Active;
			this.content.Active = this.item.CanUse(owner, true, true);
			return active != this.content.Active;
		}

		/// <summary>
		/// Shows the item's use as tooltip and preview.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public override void Selected(Combatant owner)
		{
			owner.Battle.BattleMenu.TargetHighlight.TooltipAction(this.item);
			this.ActionPreview(owner, this.item);
		}

		/// <summary>
		/// Uses the item on the owner or starts selecting its target.
		/// </summary>
		/// <returns><c>true</c> if the item was used or target selection started.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			if(this.item.CanUse(owner, true, true))
			{
				TargetSettings targetSettings = TargetSettings.Get(this.item);
				if(targetSettings != null && (targetSettings.TargetSelf() || this.item.IsNoneTarget()))
				{
					System.Collections.Generic.List<Combatant> targets = new System.Collections.Generic.List<Combatant>();
					targets.Add(owner);
					owner.Battle.BattleMenu.Close();
					return this.item.Use(owner, targets, true);
				}
				return owner.Battle.BattleMenu.StartTargetSelection(this.item, false);
			}
			return false;
		}
	}
}
