namespace MivoDor
{
	/// <summary>
	/// A barrier of a consumable status value: another consumable status value that takes a
	/// loss first.
	/// </summary>
	public class BarrierStatusValue : BaseData
	{
		/// <summary>
		/// The barrier status value.
		/// </summary>
		[ORKEditorHelp("Barrier Status Value", "Select the consumable status value that takes the loss first.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		/// <summary>
		/// Creates a barrier.
		/// </summary>
		public BarrierStatusValue()
		{
		}

		/// <summary>
		/// The barrier takes as much of the loss as it can; the change is reduced by it.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="change">The (negative) change, reduced by what the barrier takes.</param>
		/// <param name="isCritical">If set to <c>true</c> the change is critical.</param>
		/// <param name="checkDeath">If set to <c>true</c> death is checked.</param>
		/// <param name="checkLevelUp">If set to <c>true</c> level ups are checked.</param>
		/// <param name="showFlyingText">If set to <c>true</c> flying texts are shown.</param>
		/// <param name="showConsole">If set to <c>true</c> console texts are shown.</param>
		/// <param name="source">The source of the change.</param>
		public void Consume(Combatant combatant, ref int change, bool isCritical, bool checkDeath, bool checkLevelUp,
			bool showFlyingText, bool showConsole, StatusValueChangeSource source)
		{
			if(change < 0)
			{
				int potential = combatant.Status[this.statusID].GetConsumePotential();
				int taken = -change < potential ? change : -potential;
				if(taken != 0)
				{
					combatant.Status[this.statusID].AddValue(taken, isCritical, checkDeath, checkLevelUp, false,
						showFlyingText, showConsole, source);
					change -= taken;
				}
			}
		}

		/// <summary>
		/// The preview of <see cref="Consume"/> on preview values.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="change">The (negative) change, reduced by what the barrier takes.</param>
		/// <param name="statusValue">The preview values.</param>
		public void ConsumePreview(Combatant combatant, ref int change, ref int[] statusValue)
		{
			if(change < 0)
			{
				int potential = statusValue[this.statusID] - combatant.Status[this.statusID].GetPreviewMinValue();
				if(potential > 0)
				{
					int taken = -change < potential ? change : -potential;
					combatant.Status[this.statusID].AddValuePreview(taken, ref statusValue, false);
					change -= taken;
				}
			}
		}
	}
}
