namespace MivoDor.UI
{
	/// <summary>
	/// An entry of a combatant's battle menu: its button content and what accepting it does.
	/// </summary>
	public abstract class BMItem
	{
		/// <summary>
		/// The button content of the entry.
		/// </summary>
		public ChoiceContent content;

		/// <summary>
		/// Creates an entry.
		/// </summary>
		public BMItem()
		{
		}

		/// <summary>
		/// Fills content that is only needed when the entry is shown (e.g. portraits).
		/// </summary>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual void CreateDrag(Combatant owner)
		{
		}

		/// <summary>
		/// Updates the active state of the entry.
		/// </summary>
		/// <returns><c>true</c> if the active state changed.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual bool ActiveCheck(Combatant owner)
		{
			return false;
		}

		/// <summary>
		/// Called when the entry is selected (not yet accepted); an entry without an action ends the
		/// preview of the entry selected before.
		/// </summary>
		/// <param name="owner">The combatant using the battle menu.</param>
		public virtual void Selected(Combatant owner)
		{
			this.ActionPreview(owner, null);
		}

		/// <summary>
		/// Previews the entry's action for the combatants, if the action selection previews.
		/// </summary>
		/// <param name="owner">The combatant using the battle menu.</param>
		/// <param name="action">The action, <c>null</c> ends the preview.</param>
		protected void ActionPreview(Combatant owner, IPreviewable action)
		{
			if(ORK.GUI.Settings.preview.actionSelectionPreview)
			{
				ORK.GUI.Tooltip.ForcedPreview = action != null ?
					new PreviewSelection(owner, null, action, false, owner.Battle.BattleMenu.Box) : null;
			}
		}

		/// <summary>
		/// Called when the entry is accepted.
		/// </summary>
		/// <returns><c>true</c> if the entry handled the accept.</returns>
		/// <param name="owner">The combatant using the battle menu.</param>
		public abstract bool Accepted(Combatant owner);
	}
}
