namespace MivoDor
{
	/// <summary>
	/// Describes the auto effects settings.
	/// </summary>
	public class AutoEffects : BaseData
	{
		
		[ORKEditorInfo("Auto Status Effects", 
		               "Auto status effects can automatically change status effects on a combatant." + 
		               "\nUsing the 'Remove' change type will grant immunity to the selected status effect.", 
		               "", endFoldout = true)]
		[ORKEditorArray(false, "Add Status Effect", "Add a status effect cast to the list.", 
		                "", "Remove", "Remove this status effect cast from the list.", "",
		                 isMove = true, isCopy = true, foldout = true, 
		                 foldoutText = new string[]{"Status Effect",
			 "Select the status effect and how it will be changed.", ""})]
		public StatusEffectCast[] effect = new StatusEffectCast[0];
		
		[ORKEditorInfo("Attack Status Effects", 
		               "Attack status effects can automatically change status effects on a combatant that" +
		               " is targeted by an ability or item." +
		               "\nThe attack status effects are applied to the target of the ability/item.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Status Effect", "Add a status effect cast to the list.", 
		                "", "Remove", "Remove this status effect cast from the list.", "",
		                 isMove = true, isCopy = true, foldout = true, 
		                 foldoutText = new string[]{"Status Effect",
			 "Select the status effect and how it will be changed.", ""})]
		public StatusEffectCast[] attackEffect = new StatusEffectCast[0];
		
		[ORKEditorInfo("Defence Status Effects", 
		               "Defence status effects can automatically change status effects on a combatant that" +
		               " attacks another combatant using an ability or item." +
		               "\nThe defence status effects are applied to the user of the ability/item.", "", endFoldout = true)]
		[ORKEditorArray(false, "Add Status Effect", "Add a status effect cast to the list.", 
		                "", "Remove", "Remove this status effect cast from the list.", "",
		                 isMove = true, isCopy = true, foldout = true, 
		                 foldoutText = new string[]{"Status Effect",
			 "Select the status effect and how it will be changed.", ""})]
		public StatusEffectCast[] defenceEffect = new StatusEffectCast[0];
		
		
		/// <summary>
		/// Returns true, if the given combatant is not immune to all effects of this cast.
		/// </summary>
		/// <returns><c>true</c> if this effect can be applied, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="effectID">The ID of the status effect.</param>
		/// <param name="handler">The variable handler used to get the local variables (text fields for seals).</param>
		public bool CanApplyEffect(Combatant combatant, int effectID, VariableHandler handler)
		{
			for(int i = 0; i < this.effect.Length; ++i)
			{
				if(!this.effect[i].CanApplyEffect(combatant, effectID, handler))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns true, if the given combatant is not immune to any of the effects of this cast.
		/// </summary>
		/// <returns><c>true</c>, if can remove this effect, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="effectID">The ID of the status effect.</param>
		/// <param name="handler">The variable handler used to get the local variables (text fields for seals).</param>
		public bool CanRemoveEffect(Combatant combatant, int effectID, VariableHandler handler)
		{
			for(int i = 0; i < this.effect.Length; ++i)
			{
				if(!this.effect[i].CanRemoveEffect(combatant, effectID, handler))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Changes the effect's based on the cast type on the given Combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The target combatant to change the status effects of.</param>
		/// <param name="source">The source of the status effect.</param>
		/// <param name="handler">The variable handler used to get the local variables (text fields for seals).</param>
		/// <param name="castLocalVariables">Local variables of the cast battle event.</param>
		/// <param name="castSelectedData">Selected data of the cast battle event.</param>
		public void ChangeEffects(Combatant user,
		                          Combatant target, 
		                          object source,
		                          VariableHandler handler,
		                          VariableHandler castLocalVariables,
		                          SelectedDataHandler castSelectedData)
		{
			for(int i = 0; i < this.effect.Length; ++i)
			{
				// Auto effects pass true and a source so they can later be found and taken off by
				// RemoveEffects; attack and defence effects pass false and no source.
				this.effect[i].ChangeEffect(user, target, true, source, handler, 
				                            castLocalVariables, castSelectedData);
			}
		}
		
		/// <summary>
		/// Removes the given effects from the combatant
		/// </summary>
		/// <param name="target">The combatant to remove the effects from.</param>
		/// <param name="source">The source used to identify added ORK bonus.</param>
		public void RemoveEffects(Combatant target, object source)
		{
			for(int i = 0; i < this.effect.Length; ++i)
			{
				// The source has to be the same object given to ChangeEffects for the matching
				// effects to be removed.
				this.effect[i].RemoveEffect(target, source);
			}
		}
		
		/// <summary>
		/// Changes the attack effects on the given User and Target.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The combatant to change the attack status effects of.</param>
		/// <param name="handler">The variable handler used to get the local variables (text fields for seals).</param>
		/// <param name="castLocalVariables">Local variables of the cast battle event.</param>
		/// <param name="castSelectedData">Selected data of the cast battle event.</param>
		public void UseAttackEffects(Combatant user,
		                             Combatant target, 
		                             VariableHandler handler,
		                             VariableHandler castLocalVariables,
		                             SelectedDataHandler castSelectedData)
		{
			for(int i = 0; i < this.attackEffect.Length; ++i)
			{
				this.attackEffect[i].ChangeEffect(user, target, false, null, handler, castLocalVariables, castSelectedData);
			}
		}
		
		/// <summary>
		/// Changes the defence effects on the given User and Target.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="target">The combatant to change the defence status effects of.</param>
		/// <param name="handler">The variable handler used to get the local variables (text fields for seals).</param>
		/// <param name="castLocalVariables">Local variables of the cast battle event.</param>
		/// <param name="castSelectedData">Selected data of the cast battle event.</param>
		public void UseDefenceEffects(Combatant user,
		                              Combatant target, 
		                              VariableHandler handler,
		                              VariableHandler castLocalVariables,
		                              SelectedDataHandler castSelectedData)
		{
			for(int i = 0; i < this.defenceEffect.Length; ++i)
			{
				// Defence effects are applied to the attacking user, with the arguments kept in
				// the same order as for attack effects.
				this.defenceEffect[i].ChangeEffect(user, target, false, null, handler, castLocalVariables, castSelectedData);
			}
		}

		/// <summary>
		/// Populates the status preview information data object.
		/// </summary>
		/// <param name="info">The status preview information data object.</param>
		public void GetBonus(ref StatusPreviewInformation info)
		{
			for(int i = 0; i < this.effect.Length; ++i)
			{
				this.effect[i].GetBonus(ref info);
			}
		}
	}
}
