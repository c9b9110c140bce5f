namespace MivoDor
{
	/// <summary>
	/// Routes combatant changes (abilities, status values, regeneration, research) to the combatant.
	/// </summary>
	public class CombatantAccessHandler
	{
		private bool statusAuthority = true;

		/// <summary>
		/// Creates the handler.
		/// </summary>
		public CombatantAccessHandler()
		{
		}

		/// <summary>
		/// Status changes (e.g. status effects) are calculated here and not only displayed.
		/// </summary>
		public virtual bool HasStatusAuthority
		{
			get { return this.statusAuthority; }
			set { this.statusAuthority = value; }
		}

		/// <summary>
		/// Learns an ability (for the combatant or its group).
		/// </summary>
		/// <returns><c>true</c> if the ability was learned.</returns>
		public virtual bool LearnAbility(Combatant combatant, bool isGroupAbility, int abilityID, int level,
			bool showNotification, bool showConsole)
		{
			if(isGroupAbility)
			{
				return combatant.Group.Abilities.Learn(abilityID, level, showNotification, showConsole);
			}
			return combatant.Abilities.Learn(abilityID, level, showNotification, showConsole);
		}

		/// <summary>
		/// Forgets an ability (of the combatant or its group).
		/// </summary>
		public virtual void ForgetAbility(Combatant combatant, bool isGroupAbility, int abilityID,
			bool showNotification, bool showConsole)
		{
			if(isGroupAbility)
			{
				combatant.Group.Abilities.Forget(abilityID, showNotification, showConsole);
			}
			else
			{
				combatant.Abilities.Forget(abilityID, showNotification, showConsole);
			}
		}

		/// <summary>
		/// Sets a status value.
		/// </summary>
		public virtual void SetStatusValue(Combatant combatant, int statusID, int value, bool isCritical,
			bool ignoreBarrier, bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			combatant.Status[statusID].SetValue(value, isCritical, ignoreBarrier, showFlyingText, showConsole, source);
		}

		/// <summary>
		/// Adds to a status value.
		/// </summary>
		public virtual void AddStatusValue(Combatant combatant, int statusID, int value, bool isCritical,
			bool checkDeath, bool checkLevelUp, bool ignoreBarrier, bool showFlyingText, bool showConsole,
			StatusValueChangeSource source)
		{
			combatant.Status[statusID].AddValue(value, isCritical, checkDeath, checkLevelUp, ignoreBarrier,
				showFlyingText, showConsole, source);
		}

		/// <summary>
		/// Sets the base value of a status value.
		/// </summary>
		public virtual void SetBaseStatusValue(Combatant combatant, int statusID, int value)
		{
			combatant.Status[statusID].SetBaseValue(value);
		}

		/// <summary>
		/// Adds to the base value of a status value.
		/// </summary>
		public virtual void AddBaseStatusValue(Combatant combatant, int statusID, int value)
		{
			combatant.Status[statusID].AddBaseValue(value);
		}

		/// <summary>
		/// Regenerates the combatant (dead combatants stay dead).
		/// </summary>
		public virtual void Regenerate(Combatant combatant)
		{
			this.Regenerate(combatant, false);
		}

		/// <summary>
		/// Regenerates the combatant, optionally reviving it.
		/// </summary>
		public virtual void Regenerate(Combatant combatant, bool reviveDead)
		{
			combatant.Status.Regenerate(reviveDead);
		}

		/// <summary>
		/// Starts researching a research item.
		/// </summary>
		public virtual bool StartResearch(ResearchItem item)
		{
			return item.StartResearch();
		}

		/// <summary>
		/// Cancels researching a research item.
		/// </summary>
		public virtual bool CancelResearch(ResearchItem item)
		{
			return item.CancelResearch();
		}
	}
}
