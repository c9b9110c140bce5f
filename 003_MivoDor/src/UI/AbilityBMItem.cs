namespace MivoDor.UI
{
	/// <summary>
	/// A battle menu entry using an ability.
	/// </summary>
	public class AbilityBMItem : BMItem
	{
		private AbilityShortcut ability;

		/// <summary>
		/// Creates an ability entry.
		/// </summary>
		/// <param name="ability">The ability.</param>
		/// <param name="content">The button content.</param>
		public AbilityBMItem(AbilityShortcut ability, ChoiceContent content)
		{
			this.ability = ability;
			this.content = content;
		}

		/// <summary>
		/// The entry is active when the ability can be used.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool ActiveCheck(Combatant owner)
		{
			bool active = this.content.Active;
			this.content.Active = this.ability.CanUse(owner, true, true);
			return active != this.content.Active;
		}

		/// <summary>
		/// Shows the ability's use as tooltip and preview.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		public override void Selected(Combatant owner)
		{
			owner.Battle.BattleMenu.TargetHighlight.TooltipAction(this.ability);
			this.ActionPreview(owner, this.ability);
		}

		/// <summary>
		/// Uses the ability on the owner or starts selecting its target.
		/// </summary>
		/// <returns><c>true</c> if the ability was used or target selection started.</returns>
		/// <param name="owner">The combatant.</param>
		public override bool Accepted(Combatant owner)
		{
			if(this.ability.CanUse(owner, true, true))
			{
				TargetSettings targetSettings = TargetSettings.Get(this.ability);
				if(targetSettings != null && (targetSettings.TargetSelf() || this.ability.IsNoneTarget()))
				{
					System.Collections.Generic.List<Combatant> targets = new System.Collections.Generic.List<Combatant>();
					targets.Add(owner);
					owner.Battle.BattleMenu.Close();
					return this.ability.Use(owner, targets, true);
				}
				return owner.Battle.BattleMenu.StartTargetSelection(this.ability, false);
			}
			return false;
		}
	}
}
