namespace MivoDor
{
	/// <summary>
	/// Base of actions that use a shortcut with a target range (abilities, items).
	/// </summary>
	public abstract class TargetRangeAction : BaseAction
	{
		/// <summary>
		/// The action targets dead combatants.
		/// </summary>
		protected bool targetDead = false;

		/// <summary>
		/// The raycast targeting of the action.
		/// </summary>
		protected TargetRaycast targetRaycast;

		/// <summary>
		/// The action cost of the action.
		/// </summary>
		protected float actionCost = 1;

		/// <summary>
		/// The action cost when the action was created.
		/// </summary>
		protected float originalActionCost = 1;

		/// <summary>
		/// The damage multiplier of the action.
		/// </summary>
		protected float damageMultiplier = 1;

		/// <summary>
		/// The target range of the shortcut (single, group or none).
		/// </summary>
		protected ITargetRange targetRange;

		/// <summary>
		/// Gets the action cost of the action.
		/// </summary>
		public override float ActionCost
		{
			get { return this.actionCost; }
		}

		/// <summary>
		/// Sets the target range the action uses.
		/// </summary>
		/// <param name="range">The target range.</param>
		protected void SetTargetRange(ITargetRange range)
		{
			this.targetRange = range;
		}

		/// <summary>
		/// Checks if the action targets none.
		/// </summary>
		/// <returns><c>true</c> if no target is used.</returns>
		public override bool TargetNone()
		{
			return this.targetRange != null && this.targetRange.IsNoneTarget();
		}
	}
}
