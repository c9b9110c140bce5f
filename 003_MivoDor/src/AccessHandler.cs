namespace MivoDor
{
	/// <summary>
	/// The access layer: game changes (combatants, inventories, groups, battle gains, actions) are
	/// routed through its handlers, and it creates the control, save game and combatant handlers.
	/// Derive from it to change how the game is accessed.
	/// </summary>
	public class AccessHandler : BaseData
	{
		private CombatantAccessHandler combatant = new CombatantAccessHandler();

		private InventoryAccessHandler inventory = new InventoryAccessHandler();

		private GroupAccessHandler group = new GroupAccessHandler();

		private BattleAccessHandler battle = new BattleAccessHandler();

		private ActionAccessHandler action = new ActionAccessHandler();

		/// <summary>
		/// Creates the access handler.
		/// </summary>
		public AccessHandler()
		{
		}

		/// <summary>
		/// Combatant changes: abilities, status values, regeneration, research.
		/// </summary>
		public virtual CombatantAccessHandler Combatant
		{
			get { return this.combatant; }
		}

		/// <summary>
		/// Inventory changes: items, money, crafting.
		/// </summary>
		public virtual InventoryAccessHandler Inventory
		{
			get { return this.inventory; }
		}

		/// <summary>
		/// Group changes: joining, regeneration, spawning.
		/// </summary>
		public virtual GroupAccessHandler Group
		{
			get { return this.group; }
		}

		/// <summary>
		/// Battle gains and battle flying texts.
		/// </summary>
		public virtual BattleAccessHandler Battle
		{
			get { return this.battle; }
		}

		/// <summary>
		/// Using abilities, items and shortcuts, and spending experience.
		/// </summary>
		public virtual ActionAccessHandler Action
		{
			get { return this.action; }
		}

		/// <summary>
		/// Creates the control handler.
		/// </summary>
		public virtual ControlHandler CreateControlHandler()
		{
			return new ControlHandler();
		}

		/// <summary>
		/// Creates the save game handler.
		/// </summary>
		public virtual SaveGameHandler CreateSaveGameHandler()
		{
			return new SaveGameHandler();
		}

		/// <summary>
		/// Creates the combatant handler.
		/// </summary>
		public virtual CombatantHandler CreateCombatantHandler()
		{
			return new CombatantHandler();
		}

		/// <summary>
		/// Called during ORK's initialization before the handlers are registered with the frame
		/// ticks and scene loads; override to set up custom access.
		/// </summary>
		public virtual void InitBeforeRegister()
		{
		}

		/// <summary>
		/// Called during ORK's initialization after the handlers were registered with the frame
		/// ticks and scene loads; override to set up custom access.
		/// </summary>
		public virtual void InitAfterRegister()
		{
		}
	}
}
