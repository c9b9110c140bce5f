using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An ability for selection.
	/// </summary>
	[Serializable]
	public class AbilitySelection : BaseData, IPortraitContent
	{
		[ORKEditorHelp("Ability", "Select the ability that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.Ability)]
		public int abilityID = 0;
		
		[ORKEditorHelp("Ability Level", "Define the level of the ability that will be used.", "")]
		[ORKEditorLimit(min = 1)]
		public int level = 1;
		
		
		/// <summary>
		/// Gets if the combatant has learned the ability.
		/// </summary>
		/// <returns><c>true</c>, if has an learned the ability, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="isGroupAbility">If set to <c>true</c> is a group ability.</param>
		public bool HasLearned(Combatant combatant, bool isGroupAbility)
		{
			// Group abilities are checked on the combatant's group, not on the combatant itself.
			if (isGroupAbility)
			{
				return combatant.Group.Abilities.HasLearned(this.abilityID, this.level);
			}
			return combatant.Abilities.HasLearned(this.abilityID, this.level);
		}
		
		/// <summary>
		/// Checks the drop interact.
		/// </summary>
		/// <returns><c>true</c>, if drop interact was checked, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool CheckDropInteract(IShortcut shortcut)
		{
			// Link shortcuts are resolved to their target ability; any other shortcut type gives
			// null and fails the check.
			AbilityShortcut abilityShort = shortcut is AbilityLinkShortcut ? ((AbilityLinkShortcut)shortcut).Shortcut : shortcut as AbilityShortcut;
			
			// A higher ability level passes; a lower one does not.
			return abilityShort != null && abilityShort.ID == this.abilityID && abilityShort.Level >= this.level;
		}
		
		/// <summary>
		/// Creates the shortcut.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="state">State.</param>
		public AbilityShortcut CreateShortcut(AbilityState state)
		{
			return new AbilityShortcut(this.abilityID, this.level, state);
		}
		
		/// <summary>
		/// Gets the ability of the combatant.
		/// </summary>
		/// <returns>The ability.</returns>
		/// <param name="combatant">The combatant.</param>
		public AbilityShortcut GetAbility(Combatant combatant)
		{
			return combatant.Abilities.Get(this.abilityID, this.level);
		}

		public AbilityShortcut GetAbilityAtUseLevel(Combatant combatant)
		{
			// Gets the useable ability by ID alone, then changes its use level to this selection's
			// level on the returned shortcut.
			AbilityShortcut ability = combatant.Abilities.GetUseable(abilityID);
			if (ability != null)
			{
				ability.UseLevel = level;
			}
			return ability;
		}
		
		/// <summary>
		/// Gets the target settings.
		/// </summary>
		/// <param name="targetSettings">Target settings.</param>
		public void GetTargetSettings(ref TargetSettings targetSettings)
		{
			// Levels start at 1, so level 1 reads index 0.
			Ability a = ORK.Abilities.Get(this.abilityID);
			// Left unchanged when the ability can't be used or its level has no active part.
			if (!a.IsUseable(UseableIn.None))
			{
				ActiveAbility activeAbility = a.GetLevel(this.level - 1).active;
				if (activeAbility != null)
				{
					targetSettings = activeAbility.targetSettings;
				}
			}
		}
		
		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			Ability a = ORK.Abilities.Get(this.abilityID);
			if (a != null)
			{
				return TypeImagePortrait.GetPortrait(typeID, a.portrait);
			}
			return null;
		}

		/// <summary>
		/// Learn the specified ability.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="isGroupAbility">If set to <c>true</c> is a group ability.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void Learn(Combatant combatant, bool isGroupAbility,
			bool showNotification, bool showConsole)
		{
			ORK.Access.Combatant.LearnAbility(combatant, isGroupAbility, this.abilityID, this.level, showNotification, showConsole);
		}
		
		/// <summary>
		/// Forget the specified ability.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="isGroupAbility">If set to <c>true</c> is a group ability.</param>
		/// <param name="showNotification">If set to <c>true</c> show notification.</param>
		/// <param name="showConsole">If set to <c>true</c> show console.</param>
		public void Forget(Combatant combatant, bool isGroupAbility,
			bool showNotification, bool showConsole)
		{
			// Forgetting goes by ability ID only; the level plays no part.
			ORK.Access.Combatant.ForgetAbility(combatant, isGroupAbility, this.abilityID,
				showNotification, showConsole);
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText()
		{
			// Gets the name for this level.
			return ORK.Abilities.Get(this.abilityID).GetName(this.level);
		}
	}
}
