namespace MivoDor.Formulas
{
	/// <summary>
	/// A formula: calculates a value from an initial value by running its steps from the start node.
	/// </summary>
	public class Formula : BaseNode
	{
		[ORKEditorHelp("Name", "The name of the formula.", "")]
		[ORKEditorInfo("Formula Settings", "Set the name and type of the formula.", "", expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Formula Type", "Select the type of the formula.", "")]
		[ORKEditorInfo(ORKDataType.FormulaTypes, endFoldout = true)]
		public int typeID = 0;

		/// <summary>
		/// The steps of the formula.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public BaseFormulaStep[] step = new BaseFormulaStep[0];


		/// <summary>
		/// Creates a new formula.
		/// </summary>
		public Formula()
		{
		}

		/// <summary>
		/// Creates a new formula.
		/// </summary>
		/// <param name="name">The name.</param>
		public Formula(string name)
		{
			this.name = name;
		}


		/// <summary>
		/// Gets the name of the node: the start node of the formula.
		/// </summary>
		public override string GetNodeName()
		{
			return "Start";
		}

		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			return index == 0 ? "Start" : "";
		}

		/// <summary>
		/// Gets a value indicating whether the node can be removed: the start node can't.
		/// </summary>
		public override bool IsRemovable()
		{
			return false;
		}

		/// <summary>
		/// Calculates the formula: runs the steps from the start node, each step changes the call's value.
		/// Disabled steps are passed over, an index outside the step list ends the formula.
		/// </summary>
		/// <param name="call">The formula call holding the initial value.</param>
		/// <returns>The result of the formula.</returns>
		public float Calculate(FormulaCall call)
		{
			int index = this.next;
			while(index >= 0 && index < this.step.Length && this.step[index] != null)
			{
				if(this.step[index].IsEnabled)
				{
					index = this.step[index].Calculate(call);
				}
				else
				{
					index = this.step[index].next;
				}
			}
			return call.result;
		}

		/// <summary>
		/// Calculates the formula for a preview (e.g. of status value changes in menus).
		/// </summary>
		/// <param name="call">The formula call holding the initial value.</param>
		/// <returns>The result of the formula.</returns>
		public float CalculatePreview(FormulaCall call)
		{
			call.isPreview = true;
			return this.Calculate(call);
		}
	}
}
