using UnityEngine;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Goes on with the chance range that holds a random chance.
	/// </summary>
	[ORKEditorHelp("Chance Fork", "A random chance (within the random range of the game settings) decides the next step.\n" +
		"The first chance range that holds the chance is executed (both ends count).\n" +
		"If no range holds it, 'Failed' will be executed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Base")]
	public class ChanceForkStep : BaseEventForkStep
	{
		/// <summary>
		/// The chance ranges and their next steps.
		/// </summary>
		[ORKEditorArray(false, "Add Range", "Adds a chance range.", "",
			"Remove", "Removes this chance range.", "",
			noRemoveCount = 1, isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] { "Chance Range", "Define the range of the chance.", "" })]
		public ChanceEventNextNode[] range = new ChanceEventNextNode[] { new ChanceEventNextNode() };

		private float chance = 0;

		/// <summary>
		/// Creates a chance fork step.
		/// </summary>
		public ChanceForkStep()
		{
		}

		/// <summary>
		/// Draws the chance, then executes the first range holding it.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			this.chance = Random.Range(ORK.GameSettings.minRandomRange, ORK.GameSettings.maxRandomRange);
			base.Execute(baseEvent);
		}

		/// <summary>
		/// Gets the number of chance ranges.
		/// </summary>
		protected override int NodeCount
		{
			get { return this.range.Length; }
		}

		/// <summary>
		/// Checks if a chance range holds the drawn chance.
		/// </summary>
		protected override bool IsChosen(int index, BaseEvent baseEvent)
		{
			return this.range[index].Contains(this.chance, baseEvent);
		}

		/// <summary>
		/// Gets the next step of a chance range.
		/// </summary>
		protected override int GetNodeNext(int index)
		{
			return this.range[index].next;
		}

		/// <summary>
		/// Sets the next step of a chance range.
		/// </summary>
		protected override void SetNodeNext(int index, int next)
		{
			this.range[index].next = next;
		}

		/// <summary>
		/// Gets the info text of a chance range.
		/// </summary>
		protected override string GetNodeInfo(int index)
		{
			return this.range[index].GetInfoText();
		}
	}
}
