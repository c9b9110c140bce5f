using UnityEngine;

namespace MivoDor.Formulas.Steps
{
	/// <summary>
	/// Goes on with a randomly chosen next step.
	/// </summary>
	[ORKEditorHelp("Random", "Randomly executes one of the connected next steps.\n" +
		"Use the 'Add Step' and 'Remove Step' buttons to change the number of next steps.", "")]
	[ORKNodeInfo("Base")]
	public class RandomStep : BaseFormulaStep
	{
		/// <summary>
		/// The further next steps (the first next step is 'next').
		/// </summary>
		[ORKEditorInfo(hide = true, instanceCallback = "buttons:randomstep")]
		public int[] random = new int[] { -1 };

		/// <summary>
		/// Creates a random step.
		/// </summary>
		public RandomStep()
		{
		}

		/// <summary>
		/// Chooses a random next step.
		/// </summary>
		public int GetRandomNext()
		{
			int index = Random.Range(0, this.random.Length + 1);
			return index == 0 ? this.next : this.random[index - 1];
		}

		/// <summary>
		/// Leaves the result unchanged; returns a random next step.
		/// </summary>
		/// <param name="call">The formula call.</param>
		public override int Calculate(FormulaCall call)
		{
			return this.GetRandomNext();
		}

		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			return "Random " + index;
		}

		/// <summary>
		/// Gets the number of next slots.
		/// </summary>
		public override int GetNextCount()
		{
			return this.random.Length + 1;
		}

		/// <summary>
		/// Gets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override int GetNext(int index)
		{
			if(index == 0)
			{
				return this.next;
			}
			return index > 0 && index <= this.random.Length ? this.random[index - 1] : -1;
		}

		/// <summary>
		/// Sets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		/// <param name="next">The node index.</param>
		public override void SetNext(int index, int next)
		{
			if(index == 0)
			{
				this.next = next;
			}
			else if(index > 0 && index <= this.random.Length)
			{
				this.random[index - 1] = next;
			}
		}
	}
}
