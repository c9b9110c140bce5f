namespace MivoDor
{
	/// <summary>
	/// The highlight of the target selected in a battle menu.
	/// </summary>
	public class TargetHighlight
	{
		private Combatant selected;

		private IShortcut tooltipShortcut;

		/// <summary>
		/// Creates the highlight.
		/// </summary>
		public TargetHighlight()
		{
		}

		/// <summary>
		/// Gets the shortcut whose use on the target is shown.
		/// </summary>
		public IShortcut TooltipShortcut
		{
			get { return this.tooltipShortcut; }
		}

		/// <summary>
		/// Highlights a target (and ends the highlight of the previous one).
		/// </summary>
		/// <param name="target">The target, <c>null</c> ends the highlight.</param>
		/// <param name="shortcut">The shortcut used on the target, or <c>null</c>.</param>
		public void SelectTarget(Combatant target, IShortcut shortcut)
		{
			if(this.selected != target)
			{
				if(this.selected != null)
				{
					TargetHelper.Blink(this.selected, false);
				}
				this.selected = target;
				if(this.selected != null)
				{
					TargetHelper.Blink(this.selected, true);
				}
			}
			if(shortcut != null)
			{
				this.tooltipShortcut = shortcut;
			}
			else if(target == null)
			{
				this.tooltipShortcut = null;
			}
		}

		/// <summary>
		/// Sets the shortcut whose use on the target is shown in the tooltip.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public void TooltipAction(IShortcut shortcut)
		{
			this.tooltipShortcut = shortcut;
		}
	}
}
