/*
 * Adjusts a status value change by attack and defence attributes. GetAttackAttributes builds one
 * slot per attack attribute, holding a selected sub-attribute index or -1 for unset, and merges in
 * the user's effect attributes according to useEffectAttributes. GetChange scales the change first
 * by attack factors read from the target, then by defence factors read from the user, each step
 * using its own calculation type. GetSetChange does no scaling and only forces the change to 0
 * when a factor is 0. Both methods record attribute info in the bestiary and can set
 * source.attackAttribute. SetData converts data saved in an older layout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Status value attribute change.
	/// </summary>
	public class StatusValueAttributeChange : BaseData
	{
		/// <summary>
		/// Read only by GetAttackAttributes; None leaves the attributes defined here as they are.
		/// </summary>
		[ORKEditorHelp("Use Effect Attributes",
			"Select if attack attributes from status effects and equipment will change the attack attributes defined here:"
			+ "\n- None: Doesn't use status effect attributes."
			+ "\n- Add: Only adds not defined attributes."
			+ "\n- Replace: Only replaces defined attributes."
			+ "\n- Add Replace: Adds not defined attributes and replaces defined attributes."
			+ "\n\nNote: Replacing will only replace a defined attribute if an effect sets that attribute.", "")]
		[ORKEditorInfo(labelText = "Set Attack Attributes")]
		public EffectAttributeUseType		useEffectAttributes = EffectAttributeUseType.None;
		/// <summary>
		/// Factors are percentages, so each one is divided by 100 before it scales the change.
		/// </summary>
		[ORKEditorHelp("Damage Calculation Type",
			   "Select how attack attribute damage is calculated (e.g. 100 damage, 1 attribute with 150% > * 1.5, one with 50% > * 0.5):"
			   + "\n- Continuously: Damage is calculated on the same value, e.g.: 100 * 1.5 * 0.5 = 75"
			   + "\n- Per Attribute: Damage is calculated per attribute, e.g.: 100 * 1.5 + 100 * 0.5 = 200"
			   + "\n- Per Attribute Divided: Like 'Per Attribute', but divided by the number of used attributes"
				+ ", e.g.: (100 * 1.5 + 100 * 0.5) / 2 = 100"
				+ "\n- Highest: Uses the highest value attribute (i.e. highest change value), e.g.: 100 * 1.5 = 150"
				+ "\n- Lowest: Uses the lowest value attribute (i.e. lowest change value), e.g.: 100 * 0.5 = 50", "")]
		public AttributeCalculationType		atkCalculationType = AttributeCalculationType.Continuously;
		/// <summary>
		/// Each entry's index picks the attack attribute slot and subIndex picks the sub-attribute;
		/// if two entries share an index, the later one wins.
		/// </summary>
		[ORKEditorArray(false, "Add Attack Attribute", "Adds an attack attribute to the status value change.",
			"", "Remove", "Removes this attack attribute", "",
			 isCopy = true, isMove = true, removeType = ORKDataType.AttackAttribute,
		 	removeCheckField = "index",
			foldoutText = new string[]{"Attack Attribute", "Select the attack attribute and sub-attribute that will be used.", ""}, foldout = true)]
		public AttackAttributeSelection[]	atkAttribute = new AttackAttributeSelection[0];
		/// <summary>
		/// Applied after the attack step, to the value that step produced.
		/// </summary>
		[ORKEditorHelp("Damage Calculation Type",
			   "Select how defence attribute damage is calculated (e.g. 100 damage after attack attributes, 1 attribute with 150% > * 1.5, one with 50% > * 0.5):"
			   + "\n- Continuously: Damage is calculated on the same value, e.g.: 100 * 1.5 * 0.5 = 75"
			   + "\n- Per Attribute: Damage is calculated per attribute, e.g.: 100 * 1.5 + 100 * 0.5 = 200"
			   + "\n- Per Attribute Divided: Like 'Per Attribute', but divided by the number of used attributes"
				+ ", e.g.: (100 * 1.5 + 100 * 0.5) / 2 = 100"
				+ "\n- Highest: Uses the highest value attribute (i.e. highest change value), e.g.: 100 * 1.5 = 150"
				+ "\n- Lowest: Uses the lowest value attribute (i.e. lowest change value), e.g.: 100 * 0.5 = 50", "")]
		[ORKEditorInfo(separator = true, labelText = "Ignore Defence Attributes")]
		public AttributeCalculationType		defCalculationType = AttributeCalculationType.Continuously;
		/// <summary>
		/// Defence attribute indices that GetChange and GetSetChange skip, found by IgnoreDefID.
		/// </summary>
		[ORKEditorHelp("Defence Attribute",
			"Select the defence attribute that will be ignored.", "")]
		[ORKEditorInfo(ORKDataType.DefenceAttribute, noAutoAdd = true)]
		[ORKEditorArray(false, "Add Defence Attribute", "Adds a defence attribute that will be ignored by the status value change.",
			"", "Remove", "Removes this defence attribute", "",
			isHorizontal = true)]
		public int[]						ignoreDefAttributeID = new int[0];
		
		/************************************************************************************************************/
		
		/// <summary>
		/// Creates the status value attribute change.
		/// </summary>
		public StatusValueAttributeChange()
		{
		}

		/// <summary>
		/// Sets the object data.
		/// </summary>
		/// <param name="data">The object data.</param>
		public override void SetData(DataObject data)
		{
			// The base load runs first, so the legacy conversion below can overwrite fields that
			// base loaded.
			base.SetData(data);
			// An "attackAttribute" array marks the old layout; its old bool defence flags are
			// converted only inside this branch.
			if (data.ContainsArray<DataObject>("attackAttribute"))
			{
				this.atkAttribute = AttackAttributeSelection.UpgradeData(data, "attackAttribute");
				bool[]		oldDef = null;
				data.Get("ignoreDefenceAttribute", out oldDef);
				if (oldDef != null
					&& oldDef.Length != 0)
				{
					// Each true flag position becomes an ID, e.g. {false, true, true} gives {1,
					// 2}; an all-false array gives an empty list.
					List<int>	defIDs = new List<int>();
					for (int n = 0; n < oldDef.Length; n++)
					{
						if (oldDef[n])
						{
							defIDs.Add(n);
						}
					}
					this.ignoreDefAttributeID = defIDs.ToArray();
				}
			}
			// A bool stored under this key is the old format: true maps to Add and false to None.
			if (data.Contains<bool>("useEffectAttributes"))
			{
				bool				oldUse = false;
				data.Get("useEffectAttributes", ref oldUse);
				this.useEffectAttributes = oldUse ?
					EffectAttributeUseType.Add
					: EffectAttributeUseType.None;
			}
		}
		/// <summary>
		/// Gets the attack attributes.
		/// </summary>
		/// <returns>The attack attributes.</returns>
		/// <param name="user">User.</param>
		private int[] GetAttackAttributes(Combatant user)
		{
			// The array length equals the attack attribute count, and -1 marks an unset slot.
			int[]		atk = ArrayHelper.CreateArray(ORK.AttackAttributes.Count, -1);
			for (int n = 0; n < this.atkAttribute.Length; n++)
			{
				// index must be below the attack attribute count, or this assignment throws.
				atk[this.atkAttribute[n].index] = this.atkAttribute[n].subIndex;
			}
			if (EffectAttributeUseType.Add == this.useEffectAttributes)
			{
				// Add fills only unset slots, e.g. own {2, -1} with effects {0, 1} gives {2, 1}.
				int[]		effAtk = user.Status.GetAttackAttributes();
				for (int n = 0; n < effAtk.Length; n++)
				{
					if (effAtk[n] != -1
						&& atk[n] == -1)
					{
						atk[n] = effAtk[n];
					}
				}
			}
			else if (EffectAttributeUseType.Replace == this.useEffectAttributes)
			{
				// Replace only overwrites set slots, e.g. own {2, -1} with effects {0, 1} gives
				// {0, -1}.
				int[]		effAtk = user.Status.GetAttackAttributes();
				for (int n = 0; n < effAtk.Length; n++)
				{
					if (effAtk[n] != -1
						&& atk[n] != -1)
					{
						atk[n] = effAtk[n];
					}
				}
			}
			else if (EffectAttributeUseType.AddReplace == this.useEffectAttributes)
			{
				// AddReplace takes every set effect slot, e.g. own {2, -1} with effects {0, 1}
				// gives {0, 1}.
				int[]		effAtk = user.Status.GetAttackAttributes();
				for (int n = 0; n < effAtk.Length; n++)
				{
					if (effAtk[n] != -1)
					{
						atk[n] = effAtk[n];
					}
				}
			}
			return atk;
		}
		#region Get Change
		/// <summary>
		/// Gets the change.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public void GetChange(ref float change, Combatant user, Combatant target,
											StatusValueChangeSource source, bool showImmunityNotification)
		{
			// Starting value per mode: Continuously starts from change, the per-attribute modes
			// start from 0, Highest starts from negative infinity and Lowest from positive
			// infinity.
			int[]			atk = this.GetAttackAttributes(user);
			float			newChange = 
				AttributeCalculationType.Continuously == this.atkCalculationType ? change : 0;
			if (AttributeCalculationType.Highest == this.atkCalculationType)
			{
				newChange = float.NegativeInfinity;
			}
			else if (AttributeCalculationType.Lowest == this.atkCalculationType)
			{
				newChange = float.PositiveInfinity;
			}
			// beginCount counts the attributes used in non-continuous modes; destSet tracks the
			// highest factor seen for source.
			int				beginCount = 0;
			float			destSet = float.NegativeInfinity;
			for (int n = 0; n < atk.Length; n++)
			{
				if (atk[n] >= 0)
				{
					if (user.IsPlayerControlled())
					{
						ORK.Game.Bestiary.SetAttackAttribute(target, n, atk[n]);
					}
					AttackAttributeSetting	set = ORK.AttackAttributes.Get(n);
					float					factor = target.Status.GetAttackAttribute(n).GetValue(atk[n]);
					// Because the test is strict, a tie keeps the earlier attribute, so source
					// ends with the first sub-attribute that has the highest factor.
					if (source != null
						&& destSet < factor)
					{
						destSet = factor;
						source.attackAttribute = set.attribute[atk[n]];
					}
					if (showImmunityNotification
						&& factor == 0)
					{
						set.ShowImmunityFlyingText(target, 
							source != null ? source.flyingTextTargetObject : null, atk[n]);
					}
					if (this.atkCalculationType == AttributeCalculationType.Continuously)
					{
						// With change 100 and factors 150 and 50: 100 * 1.5 * 0.5 = 75.
						newChange *= factor / 100;
					}
					else
					{
						beginCount += 1;
						if (AttributeCalculationType.Highest == this.atkCalculationType)
						{
							if (newChange < factor)
							{
								newChange = factor;
							}
						}
						else if (AttributeCalculationType.Lowest == this.atkCalculationType)
						{
							if (newChange > factor)
							{
								newChange = factor;
							}
						}
						else
						{
							// Both per-attribute modes add one share per attribute: 100 * 1.5 +
							// 100 * 0.5 = 200.
							newChange += (change * (factor / 100));
						}
					}
				}
			}
			if (AttributeCalculationType.Continuously != this.atkCalculationType)
			{
				// With no attribute used, the change passes through unchanged instead of staying 0
				// or infinite.
				if (beginCount == 0)
				{
					newChange = change;
				}
				else if (AttributeCalculationType.PerAttributeDivided == this.atkCalculationType)
				{
					// Continuing the example, 200 / 2 = 100.
					newChange /= beginCount;
				}
				else if (AttributeCalculationType.Highest == this.atkCalculationType
					|| AttributeCalculationType.Lowest == this.atkCalculationType)
				{
					// Highest and Lowest hold a raw percentage until here, e.g. Highest 150 turns
					// 100 into 150.
					newChange = change * (newChange / 100);
				}
			}
			// The attack result is the input to the defence step.
			change = newChange;
			// defence attributes
			newChange =
				AttributeCalculationType.Continuously == this.defCalculationType ? change : 0;
			if (AttributeCalculationType.Highest == this.defCalculationType)
			{
				newChange = float.NegativeInfinity;
			}
			else if (AttributeCalculationType.Lowest == this.defCalculationType)
			{
				newChange = float.PositiveInfinity;
			}
			beginCount = 0;
			// Unlike the attack step, there is no -1 check here, so every defence attribute that
			// is not ignored counts.
			int[]			def = target.Status.GetDefenceAttributeIDs();
			for (int n = 0; n < def.Length; n++)
			{
				if (!this.IgnoreDefID(n))
				{
					if (target.IsPlayerControlled())
					{
						ORK.Game.Bestiary.SetDefenceAttribute(user, n, def[n]);
					}
					// The factor comes from the user, looked up with the target's sub-attribute
					// index.
					float				factor = user.Status.GetDefenceAttribute(n).GetValue(def[n]);
					if (showImmunityNotification
						&& factor == 0)
					{
						ORK.DefenceAttributes.Get(n).ShowImmunityFlyingText(target, 
							source != null ? source.flyingTextTargetObject : null, def[n]);
					}
					if (this.defCalculationType == AttributeCalculationType.Continuously)
					{
						newChange *= factor / 100;
					}
					else
					{
						beginCount += 1;
						if (AttributeCalculationType.Highest == this.defCalculationType)
						{
							if (newChange < factor)
							{
								newChange = factor;
							}
						}
						else if (AttributeCalculationType.Lowest == this.defCalculationType)
						{
							if (newChange > factor)
							{
								newChange = factor;
							}
						}
						else
						{
							newChange += (change * (factor / 100));
						}
					}
				}
			}
			if (AttributeCalculationType.Continuously != this.defCalculationType)
			{
				// Same fallback as the attack step, so an empty or fully ignored defence list
				// leaves the change as it is.
				if (beginCount == 0)
				{
					newChange = change;
				}
				else if (AttributeCalculationType.PerAttributeDivided == this.defCalculationType)
				{
					newChange /= beginCount;
				}
				else if (AttributeCalculationType.Highest == this.defCalculationType
					|| AttributeCalculationType.Lowest == this.defCalculationType)
				{
					// Same percentage conversion as the attack step.
					newChange = change * (newChange / 100);
				}
			}
			// The final value is written back through the ref parameter.
			change = newChange;
		}
		/// <summary>
		/// Ignores the defence ID.
		/// </summary>
		/// <returns><c>true</c>, if def ID was ignored, <c>false</c> otherwise.</returns>
		/// <param name="id">Identifier.</param>
		protected virtual bool IgnoreDefID(int id)
		{
			// Linear search; an empty ignore list ignores nothing.
			for (int n = 0; n < this.ignoreDefAttributeID.Length; n++)
			{
				if (this.ignoreDefAttributeID[n] == id)
				{
					return true;
				}
			}
			return false;
		}
		#endregion
		#region Get Set'ed Change
		/// <summary>
		/// Gets the set'ed change.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public void GetSetChange(ref float change, Combatant user, Combatant target,
											StatusValueChangeSource source, bool showImmunityNotification)
		{
			// attack attributes
			int[]			atk = this.GetAttackAttributes(user);
			// This method keeps the change except that any zero factor makes it 0; other factors
			// only affect which attribute source records.
			float			destSet = float.NegativeInfinity;
			for (int n = 0; n < atk.Length; n++)
			{
				if (atk[n] >= 0)
				{
					if (user.IsPlayerControlled())
					{
						ORK.Game.Bestiary.SetAttackAttribute(target, n, atk[n]);
					}
					AttackAttributeSetting	set = ORK.AttackAttributes.Get(n);
					float					factor = target.Status.GetAttackAttribute(n).GetValue(atk[n]);
					if (source != null
						&& destSet < factor)
					{
						destSet = factor;
						source.attackAttribute = set.attribute[atk[n]];
					}
					if (factor == 0)
					{
						if (showImmunityNotification)
						{
							set.ShowImmunityFlyingText(target, 
								source != null ? source.flyingTextTargetObject : null, atk[n]);
						}
						// A zero factor resets change to 0; the text shows only when immunity notifications are on.
						change = 0;
					}

				}
			}
			// defence attributes
			int[]			def = target.Status.GetDefenceAttributeIDs();
			// Defence attributes are checked even when an attack factor has already zeroed the
			// change, so bestiary info and immunity texts still appear for them.
			for (int n = 0; n < def.Length; n++)
			{
				if (!this.IgnoreDefID(n))
				{
					if (target.IsPlayerControlled())
					{
						ORK.Game.Bestiary.SetDefenceAttribute(user, n, def[n]);
					}
					float				factor = user.Status.GetDefenceAttribute(n).GetValue(def[n]);
					if (factor == 0)
					{
						if (showImmunityNotification)
						{
							ORK.DefenceAttributes.Get(n).ShowImmunityFlyingText(target, 
								source != null ? source.flyingTextTargetObject : null, def[n]);
						}
						// The defence step follows the same rule.
						change = 0;
					}
				}
			}
		}
		#endregion
	}
}
