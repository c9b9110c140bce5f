namespace MivoDor
{
	/// <summary>
	/// A requirement on a combatant's status: a status value, status effect, level, class level,
	/// ability, class, death, combatant or type.
	/// </summary>
	public class StatusRequirement : BaseData
	{
		/// <summary>
		/// What is checked.
		/// </summary>
		[ORKEditorHelp("Type", "Select what will be checked.", "")]
		public StatusNeeded type = StatusNeeded.StatusValue;

		/// <summary>
		/// The ID of the checked status value, status effect, ability, class, combatant or type.
		/// </summary>
		[ORKEditorHelp("ID", "The ID of the checked status value, status effect, ability, class, combatant or type.", "")]
		public int id = 0;

		/// <summary>
		/// The check of the value (status value, level).
		/// </summary>
		public ValueCheck check = new ValueCheck();

		/// <summary>
		/// The status effect or ability must be (or, if disabled, must not be) applied or learned,
		/// the combatant must be (not) dead, the class or combatant must (not) match.
		/// </summary>
		[ORKEditorHelp("Is Valid", "If enabled, the checked thing must be given, otherwise it must not be given.", "")]
		public bool isValid = true;

		/// <summary>
		/// Check the class level instead of the base level.
		/// </summary>
		[ORKEditorHelp("Class Level", "The class level is checked instead of the base level.", "")]
		public bool classLevel = false;

		/// <summary>
		/// Creates a status requirement.
		/// </summary>
		public StatusRequirement()
		{
		}

		/// <summary>
		/// Checks the requirements on a combatant: all or one of them must be met. No
		/// requirements are always met.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="requirements">The requirements.</param>
		/// <param name="needed">All or one of the requirements must be met.</param>
		public static bool Check(Combatant combatant, StatusRequirement[] requirements, Needed needed)
		{
			if(requirements == null || requirements.Length == 0)
			{
				return true;
			}
			for(int i = 0; i < requirements.Length; i++)
			{
				bool met = requirements[i].Check(combatant);
				if(met && Needed.One == needed)
				{
					return true;
				}
				else if(!met && Needed.All == needed)
				{
					return false;
				}
			}
			return Needed.All == needed;
		}

		/// <summary>
		/// Checks the requirement on a combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public bool Check(Combatant combatant)
		{
			if(combatant == null)
			{
				return false;
			}
			if(StatusNeeded.StatusValue == this.type)
			{
				return this.check.Check(combatant.Status[this.id].GetValue(), combatant, combatant);
			}
			else if(StatusNeeded.Level == this.type)
			{
				return this.check.Check(this.classLevel ? combatant.Class.Level : combatant.Status.Level,
					combatant, combatant);
			}
			else if(StatusNeeded.StatusEffect == this.type)
			{
				return combatant.Status.Effects.IsApplied(this.id) == this.isValid;
			}
			else if(StatusNeeded.Ability == this.type)
			{
				return combatant.Abilities.Has(this.id, 1) == this.isValid;
			}
			else if(StatusNeeded.Class == this.type)
			{
				return (combatant.Class.ID == this.id) == this.isValid;
			}
			else if(StatusNeeded.Death == this.type)
			{
				return combatant.Status.IsDead == this.isValid;
			}
			else if(StatusNeeded.Combatant == this.type)
			{
				return (combatant.ID == this.id) == this.isValid;
			}
			else if(StatusNeeded.CombatantType == this.type)
			{
				return (combatant.TypeID == this.id ||
					ORK.CombatantTypes.Get(combatant.TypeID).IsSubTypeOf(this.id)) == this.isValid;
			}
			else if(StatusNeeded.GroupLeader == this.type)
			{
				return (combatant.Group.Leader == combatant) == this.isValid;
			}
			else if(StatusNeeded.GroupSize == this.type)
			{
				return this.check.Check(combatant.Group.Size, combatant, combatant);
			}
			return false;
		}

		/// <summary>
		/// Registers a listener to the combatant's changes the requirement depends on.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="listener">The listener.</param>
		public void RegisterStatusChanges(Combatant combatant, IStatusChanged listener)
		{
			if(StatusNeeded.StatusValue == this.type)
			{
				combatant.Status[this.id].ValueChanged += listener.StatusValueChanged;
			}
			else if(StatusNeeded.Level == this.type)
			{
				if(this.classLevel)
				{
					combatant.Class.LevelChanged += listener.ClassLevelChanged;
				}
				else
				{
					combatant.Status.LevelChanged += listener.LevelChanged;
				}
			}
			else if(StatusNeeded.StatusEffect == this.type)
			{
				combatant.Status.Effects.Changed += listener.StatusEffectChanged;
			}
			else if(StatusNeeded.Class == this.type)
			{
				combatant.Class.Changed += listener.ClassChanged;
			}
			else if(StatusNeeded.Death == this.type)
			{
				combatant.Status.DeathStateChanged += listener.CombatantDeathStateChanged;
			}
		}

		/// <summary>
		/// Unregisters a listener registered by <see cref="RegisterStatusChanges"/>.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="listener">The listener.</param>
		public void UnregisterStatusChanges(Combatant combatant, IStatusChanged listener)
		{
			if(StatusNeeded.StatusValue == this.type)
			{
				combatant.Status[this.id].ValueChanged -= listener.StatusValueChanged;
			}
			else if(StatusNeeded.Level == this.type)
			{
				if(this.classLevel)
				{
					combatant.Class.LevelChanged -= listener.ClassLevelChanged;
				}
				else
				{
					combatant.Status.LevelChanged -= listener.LevelChanged;
				}
			}
			else if(StatusNeeded.StatusEffect == this.type)
			{
				combatant.Status.Effects.Changed -= listener.StatusEffectChanged;
			}
			else if(StatusNeeded.Class == this.type)
			{
				combatant.Class.Changed -= listener.ClassChanged;
			}
			else if(StatusNeeded.Death == this.type)
			{
				combatant.Status.DeathStateChanged -= listener.CombatantDeathStateChanged;
			}
		}
	}
}
