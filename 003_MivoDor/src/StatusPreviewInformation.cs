using System;
using System.Collections.Generic;
namespace MivoDor
{
	/// <summary>
	/// Status preview information.
	/// </summary>
	public class StatusPreviewInformation
	{
		/// <summary>
		/// Preview combatant.
		/// </summary>
		public Combatant combatant;
		/// <summary>
		/// The preview equipment.
		/// </summary>
		public EquipPartSlot[] equipment;
		/// <summary>
		/// The preview status values.
		/// </summary>
		public int[] statusValue;
		/// <summary>
		/// The preview status value percentage additions.
		/// </summary>
		public float[] statusValuePercentAdd;
		/// <summary>
		/// The preview status value percentage multiplier.
		/// </summary>
		public float[] statusValuePercentMultiply;
		/// <summary>
		/// The preview chance bonuses.
		/// </summary>
		public float[] chanceBonus;
		/// <summary>
		/// The combatants active effect list.
		/// </summary>
		public List<int> effectAuto = new List<int>();
		/// <summary>
		/// The combatants vanish and immunity effect list.
		/// </summary>
		public List<int> effectImmunity = new List<int>();
		/// <summary>
		/// The attack attribute bonuses.
		/// </summary>
		public AttributeChange[] atkAttr;
		/// <summary>
		/// The defence attribute bonuses.
		/// </summary>
		public AttributeChange[] defAttr;
		/// <summary>
		/// The defence attribute IDs.
		/// </summary>
		public int[] defIDs;
		/// <summary>
		/// The positive change (from 0 to 100%) list.
		/// </summary>
		public float[] positiveChange;
		/// <summary>
		/// The negative change (from 0 previousy positive to 100%) list.
		/// </summary>
		public float[] negativeChange;
		
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="MivoDor.StatusPreviewInformation"/> class.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public StatusPreviewInformation(Combatant combatant)
		{
			this.combatant = combatant;
			
			this.atkAttr = AttributeChange.CreateAttackAttribute ();
			this.defAttr = AttributeChange.CreateDefenceAttribute ();
			if (combatant != null)
			{
				// With a combatant, the defence IDs come from its current defence attributes;
				// without one, every entry is -1.
				this.defIDs = new int[ORK.DefenceAttributes.Count];
				for (int i = 0; i < this.defIDs.Length; ++i)
				{
					this.defIDs[i] = combatant.Status.GetDefenceAttributeID(i).GetBaseID();
				}
			}
			else
			{
				this.defIDs = ArrayHelper.CreateArray<int> (ORK.DefenceAttributes.Count, -1);
			}
			// The chance bonus array has a fixed length of 14.
			this.chanceBonus = new float[14];
			
			this.statusValue = new int[ORK.StatusValues.Count];
			this.statusValuePercentAdd = new float[ORK.StatusValues.Count];
			// Multipliers start at 1 and the change rates at 100 so an untouched preview leaves
			// values unchanged.
			this.statusValuePercentMultiply = ArrayHelper.CreateArray<float>(ORK.StatusValues.Count, 1.0f);
			this.positiveChange = ArrayHelper.CreateArray<float>(ORK.StatusValues.Count, 100.0f);
			this.negativeChange = ArrayHelper.CreateArray<float>(ORK.StatusValues.Count, 100.0f);
		}
		/// <summary>
		/// CLears this instance.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < this.atkAttr.Length; ++i)
			{
				for (int j = 0; j < this.atkAttr[i].bonus.Length; ++j)
				{
					this.atkAttr[i].bonus[j] = 0.0f;
				}
			}
			for (int i = 0; i < this.defAttr.Length; ++i)
			{
				for (int j = 0; j < this.defAttr[i].bonus.Length; ++j)
				{
					this.defAttr[i].bonus[j] = 0.0f;
				}
			}
			// Clear restores the same starting state as the constructor without allocating new
			// arrays; the effect lists are not cleared.
			if (this.combatant != null)
			{
				for (int i = 0; i < this.defIDs.Length; ++i)
				{
					this.defIDs[i] = this.combatant.Status.GetDefenceAttributeID(i).GetBaseID();
				}
			}
			else
			{
				for (int i = 0; i < this.defIDs.Length; ++i)
				{
					this.defIDs[i] = -1;
				}
			}
			for (int i = 0; i < this.chanceBonus.Length; ++i)
			{
				this.chanceBonus[i] = 0.0f;
			}
			
			for (int i = 0; i < this.statusValue.Length; ++i)
			{
				this.statusValue[i] = 0;
				this.statusValuePercentAdd[i] = 0.0f;
				this.statusValuePercentMultiply[i] = 1.0f;
			}
			for (int i = 0; i < this.positiveChange.Length; ++i)
			{
				this.positiveChange[i] = 100.0f;
			}
			for (int i = 0; i < this.negativeChange.Length; ++i)
			{
				this.negativeChange[i] = 100.0f;
			}
		}
		
		/// <summary>
		/// Gets the total status value modifier.
		/// </summary>
		/// <returns>The total status value modifier.</returns>
		/// <param name="index">Index.</param>
		public float GetTotalStatusValueModifier(int index)
		{
			// Percent add is applied first and then scaled by the multiplier: add 20 and multiply
			// 1.5 give (1 + 0.2) * 1.5 = 1.8.
			return (1.0f + this.statusValuePercentAdd[index] / 100.0f) * this.statusValuePercentMultiply[index];
		}
		
		/// <summary>
		/// Gets the bonus texts.
		/// </summary>
		/// <returns>The bonus texts.</returns>
		/// <param name="text">Text.</param>
		public string GetBonusTexts(string text)
		{
			// Only the "%bonus" placeholder is replaced with the bonus text for this preview.
			return text.Replace ("%bonus", ORK.TextDisplaySettings.bonusDisplay.GetText (this));
		}
		
		/// <summary>
		/// Adds a auto effect to the list.
		/// </summary>
		/// <param name="effectID"></param>
		public void AddAutoEffect(int effectID)
		{
			// Effects are kept once each; adding the same ID again has no effect.
			if (!this.effectAuto.Contains (effectID))
			{
				this.effectAuto.Add(effectID);
			}
		}
		/// <summary>
		/// Adds a immunity effect to the list.
		/// </summary>
		/// <param name="effectID">Effect ID.</param>
		public void AddImmunityEffect(int effectID)
		{
			if (!this.effectImmunity.Contains (effectID))
			{
				this.effectImmunity.Add(effectID);
			}
		}
	}
}
