using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Routes battle gains (loot, experience, status value rewards) to the battle loot and shows
	/// the battle flying texts.
	/// </summary>
	public class BattleAccessHandler
	{
		/// <summary>
		/// Creates the handler.
		/// </summary>
		public BattleAccessHandler()
		{
		}

		/// <summary>
		/// Adds loot to the battle gains.
		/// </summary>
		public virtual void AddLoot(IShortcut shortcut)
		{
			ORK.Battle.Loot.AddLoot(shortcut);
		}

		/// <summary>
		/// Adds experience of an experience status value to the battle gains (for a combatant, or
		/// for the group with null).
		/// </summary>
		public virtual void AddExperience(int statusID, int experience, int baseLevel, int classLevel,
			Combatant combatant)
		{
			ORK.Battle.Loot.AddExperience(statusID,
				new ExperienceLoot(experience, baseLevel, classLevel, combatant));
		}

		/// <summary>
		/// Changes the experience gains of a status value (of a combatant, or all with null).
		/// </summary>
		public virtual void ChangeExperience(int statusID, float value, FormulaOperator formulaOperator,
			Combatant combatant)
		{
			System.Collections.Generic.List<ExperienceLoot> list = null;
			if(ORK.Battle.Loot.Experience.TryGetValue(statusID, out list))
			{
				for(int i = 0; i < list.Count; i++)
				{
					if(combatant == null || list[i].forCombatant == combatant)
					{
						float experience = list[i].experience;
						ValueHelper.UseOperator(ref experience, value, formulaOperator);
						list[i].experience = (int)experience;
					}
				}
			}
		}

		/// <summary>
		/// Changes the gain of a normal status value.
		/// </summary>
		public virtual void ChangeNormalStatusValue(int statusID, float value, FormulaOperator formulaOperator)
		{
			int current = 0;
			ORK.Battle.Loot.NormalStatusValue.TryGetValue(statusID, out current);
			float result = current;
			ValueHelper.UseOperator(ref result, value, formulaOperator);
			ORK.Battle.Loot.NormalStatusValue[statusID] = (int)result;
		}

		/// <summary>
		/// Collects the gains of a defeated combatant.
		/// </summary>
		public virtual void GetGainsFrom(Combatant combatant)
		{
			ORK.Battle.Loot.GetGainsFrom(combatant);
		}

		/// <summary>
		/// Shows the block flying text on a combatant (unless the combatant blocks them).
		/// </summary>
		public virtual void ShowBlockFlyingText(string text, Combatant combatant, GameObject flyingTextTargetObject,
			IContent content)
		{
			if(!combatant.Setting.blockFlyingTextsBlocking)
			{
				BattleAccessHandler.ShowText(ORK.BattleTexts.blockFlyingText, text, combatant,
					flyingTextTargetObject, content);
			}
		}

		/// <summary>
		/// Shows the miss flying text on a combatant (unless the combatant blocks them).
		/// </summary>
		public virtual void ShowMissFlyingText(string text, Combatant combatant, GameObject flyingTextTargetObject,
			IContent content)
		{
			if(!combatant.Setting.blockFlyingTextsMiss)
			{
				BattleAccessHandler.ShowText(ORK.BattleTexts.missFlyingText, text, combatant,
					flyingTextTargetObject, content);
			}
		}

		/// <summary>
		/// Shows the class level up flying text on a combatant (unless the combatant blocks them).
		/// </summary>
		public virtual void ShowClassLevelUpFlyingText(string text, Combatant combatant, GameObject flyingTextTargetObject)
		{
			if(!combatant.Setting.blockFlyingTextsLevelUp)
			{
				BattleAccessHandler.ShowText(ORK.BattleTexts.classLevelUpFlyingText, text, combatant,
					flyingTextTargetObject, null);
			}
		}

		private static void ShowText(FlyingTextGroup<FlyingTextSettings>[] groups, string text,
			Combatant combatant, GameObject flyingTextTargetObject, IContent content)
		{
			int group = FlyingTextGroup<FlyingTextSettings>.GetGroup(combatant);
			for(int i = 0; i < groups.Length; i++)
			{
				if(groups[i].CheckCombatant(group))
				{
					groups[i].settings.ShowText(text, combatant, flyingTextTargetObject, content);
					break;
				}
			}
		}
	}
}
