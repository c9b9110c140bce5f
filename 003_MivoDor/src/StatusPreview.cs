using UnityEngine;
using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// A status preview.
	/// </summary>
	public class StatusPreview
	{
		/// <summary>
		/// The change for status values.
		/// </summary>
		public StatusValueChangeInformation statusValue
			= new StatusValueChangeInformation();
		/// <summary>
		/// The attack attribute change array.
		/// </summary>
		public AttributeChange[] atkAttr;
		/// <summary>
		/// The defence attribute change array.
		/// </summary>
		public AttributeChange[] defAttr;
		/// <summary>
		/// The defence attribute IDs.
		/// </summary>
		public int[] defIDs;
		/// <summary>
		/// Determines whether a chance is available.
		/// </summary>
		public bool isChanceAvailable = false;
		/// <summary>
		/// Determines if a hit chance is used.
		/// </summary>
		public bool useHitChance = false;
		/// <summary>
		/// The hit chance.
		/// </summary>
		public float hitChance = 100f;
		/// <summary>
		/// Determines whether anything turn related removed.
		/// </summary>
		public bool removeTurn = false;
		/// <summary>
		/// The change for the turn value.
		/// </summary>
		public float turnValueChange = 0;
		/// <summary>
		/// Determines if is critical.
		/// </summary>
		public bool hasCritical = false;
		/// <summary>
		/// The critical chance.
		/// </summary>
		public float criticalChance = 0f;
		/// <summary>
		/// The used action bar.
		/// </summary>
		public float usedActionBar = 0f;
		/// <summary>
		/// The grid range for moving.
		/// </summary>
		public float gridMoveRange = 0f;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusPreview"/> class.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview, or null.</param>
		public StatusPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			// Starts the preview from the combatant's current values, so minValue and maxValue
			// both hold absolute values here rather than changes. The object is only updated
			// later.
			for (int i = 0; i < ORK.StatusValues.Count; i++)
			{
				// Combined status values take the base value rather than the full value. Otherwise
				// the combined part would be counted in as well.
				this.statusValue.minValue[i]
					= (combatant.Status[i].IsCombined()
					? combatant.Status[i].GetBaseValue()
					: combatant.Status[i].GetValue());
				// Min and max start out equal. The range only widens once a preview applies its
				// changes.
				this.statusValue.maxValue[i] = this.statusValue.minValue[i];
			}
			// Each attack attribute gets its own array sized by that attribute's sub-attribute
			// count, so the inner lengths can differ.
			this.atkAttr = new AttributeChange[ORK.AttackAttributes.Count];
			for (int i = 0; i < this.atkAttr.Length; i++)
			{
				AttackAttribute atkAttr = combatant.Status.GetAttackAttribute(i);
				// Each bonus slot is filled with the combatant's current attribute value, not with
				// a change.
				this.atkAttr[i] = new AttributeChange(atkAttr.Count);
				for (int j = 0; j < atkAttr.Count; j++)
				{
					this.atkAttr[i].bonus[j] = atkAttr.GetValue(j);
				}
			}
			// Built the same way as the attack attributes, one AttributeChange per defence
			// attribute.
			this.defAttr = new AttributeChange[ORK.DefenceAttributes.Count];
			for (int i = 0; i < this.defAttr.Length; i++)
			{
				DefenceAttribute defAttr = combatant.Status.GetDefenceAttribute(i);
				this.defAttr[i] = new AttributeChange(defAttr.Count);
				for (int j = 0; j < defAttr.Count; j++)
				{
					this.defAttr[i].bonus[j] = defAttr.GetValue(j);
				}
			}
			// Stores the ID of each defence attribute, index for index with defAttr.
			this.defIDs = new int[ORK.DefenceAttributes.Count];
			for (int i = 0; i < this.defIDs.Length; i++)
			{
				this.defIDs[i] = combatant.Status.GetDefenceAttributeID(i).GetID();
			}

			// Action bar usage and grid move range are copied as they stand now.
			this.usedActionBar = combatant.Battle.UsedActionBar;
			this.gridMoveRange = combatant.Battle.GridMoveRange;
			// The selected action's own costs are only added when this combatant is the one using
			// it. Targets keep their current values.
			if (selectedPreview != null
				&& selectedPreview.UserValues != null
				&& combatant == selectedPreview.User)
			{
				this.usedActionBar += selectedPreview.UserValues.usedActionBarChange;
				this.gridMoveRange += selectedPreview.UserValues.gridMoveRangeChange;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.StatusPreview"/> class.
		/// </summary>
		/// <param name="info">The status preview information.</param>
		public StatusPreview(StatusPreviewInformation info)
		{
			// The arrays are assigned rather than copied, so this preview and info share them.
			// Status values and the other fields keep their defaults.
			this.atkAttr = info.atkAttr;
			this.defAttr = info.defAttr;
			this.defIDs = info.defIDs;
		}
	}

	/// <summary>
	/// Describes a change of status values.
	/// </summary>
	public class StatusValueChangeInformation
	{
		/// <summary>
		/// The minimum value of the change.
		/// </summary>
		public int[] minValue = new int[ORK.StatusValues.Count];
		/// <summary>
		/// The maximum value of the change.
		/// </summary>
		public int[] maxValue = new int[ORK.StatusValues.Count];

		/// <summary>
		/// Gets a value indicating whether a change is available.
		/// </summary>
		/// <value><c>true</c> if has changes; otherwise, <c>false</c>.</value>
		public bool HasChanges
		{
			get
			{
				// An all-zero pair counts as no change. For example, min 0 and max 0 at every
				// index gives false.
				for (int i = 0; i < this.minValue.Length; i++)
				{
					if (this.minValue[i] != 0 || this.maxValue[i] != 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Ordering of min and max values.
		/// </summary>
		public void CheckValues()
		{
			// Swaps each pair so that min holds the smaller magnitude and max the larger. For
			// example, min -8 and max 3 become min 3 and max -8. Signs are kept, so min is not
			// always the smaller number.
			for (int i = 0; i < this.minValue.Length; i++)
			{
				if (Mathf.Abs(this.minValue[i]) > Mathf.Abs(this.maxValue[i]))
				{
					int temp = this.minValue[i];
					this.minValue[i] = this.maxValue[i];
					this.maxValue[i] = temp;
				}
			}
		}

		/// <summary>
		/// Gets the minimum changed value.
		/// </summary>
		/// <returns>The minimum value.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="index">The status value index.</param>
		public int GetValueMin(Combatant combatant, int index)
		{
			// Adds the stored change to the current value, then clamps it to the status value's
			// range. For example, value 90 + 20 with max 100 gives 100.
			int temp = combatant.Status[index].GetValue() + this.minValue[index];
			ValueHelper.Limit(
				ref temp,
				combatant.Status[index].GetMinValue(),
				combatant.Status[index].GetMaxValue());
			return temp;
		}

		/// <summary>
		/// Gets the maximum changed value.
		/// </summary>
		/// <returns>The maximum value.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="index">The status value index.</param>
		public int GetValueMax(Combatant combatant, int index)
		{
			int temp = combatant.Status[index].GetValue() + this.maxValue[index];
			ValueHelper.Limit(
				ref temp,
				combatant.Status[index].GetMinValue(),
				combatant.Status[index].GetMaxValue());
			return temp;
		}
	}
}
