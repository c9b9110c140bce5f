namespace MivoDor.Formulas
{
	/// <summary>
	/// A formula step with two outcomes: 'next' when the check succeeds, 'nextFail' when it fails.
	/// </summary>
	public abstract class BaseFormulaCheckStep : BaseFormulaStep
	{
		/// <summary>
		/// The index of the step that is used when the check fails.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public int nextFail = -1;


		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return "Success";
			}
			else if(index == 1)
			{
				return "Failed";
			}
			return "";
		}

		/// <summary>
		/// Gets the number of next slots.
		/// </summary>
		public override int GetNextCount()
		{
			return 2;
		}

		/// <summary>
		/// Gets the step index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override int GetNext(int index)
		{
			if(index == 0)
			{
				return this.next;
			}
			else if(index == 1)
			{
				return this.nextFail;
			}
			return -1;
		}

		/// <summary>
		/// Sets the step index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		/// <param name="next">The step index.</param>
		public override void SetNext(int index, int next)
		{
			if(index == 0)
			{
				this.next = next;
			}
			else if(index == 1)
			{
				this.nextFail = next;
			}
		}
	}
}
