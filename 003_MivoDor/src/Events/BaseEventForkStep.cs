namespace MivoDor.Events
{
	/// <summary>
	/// An event step with a list of next nodes: the first chosen node's next step is executed,
	/// 'next' ("Failed") when no node is chosen.
	/// </summary>
	public abstract class BaseEventForkStep : BaseEventStep
	{
		/// <summary>
		/// Gets the number of next nodes.
		/// </summary>
		protected abstract int NodeCount
		{
			get;
		}

		/// <summary>
		/// Checks if a next node is chosen.
		/// </summary>
		/// <param name="index">The index of the node.</param>
		/// <param name="baseEvent">The event.</param>
		protected abstract bool IsChosen(int index, BaseEvent baseEvent);

		/// <summary>
		/// Gets the step index a next node links to.
		/// </summary>
		/// <param name="index">The index of the node.</param>
		protected abstract int GetNodeNext(int index);

		/// <summary>
		/// Sets the step index a next node links to.
		/// </summary>
		/// <param name="index">The index of the node.</param>
		/// <param name="next">The step index.</param>
		protected abstract void SetNodeNext(int index, int next);

		/// <summary>
		/// Gets the info text of a next node.
		/// </summary>
		/// <param name="index">The index of the node.</param>
		protected abstract string GetNodeInfo(int index);

		/// <summary>
		/// Executes the next step of the first chosen node, 'next' if none is chosen.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			int next = this.next;
			for(int i = 0; i < this.NodeCount; i++)
			{
				if(this.IsChosen(i, baseEvent))
				{
					next = this.GetNodeNext(i);
					break;
				}
			}
			baseEvent.StepFinished(next);
		}

		/// <summary>
		/// Gets the name of a next slot: slot 0 is "Failed", slot n the node n-1.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return "Failed";
			}
			return index > 0 && index <= this.NodeCount ? (index - 1) + ": " + this.GetNodeInfo(index - 1) : "";
		}

		/// <summary>
		/// Gets the number of next slots.
		/// </summary>
		public override int GetNextCount()
		{
			return this.NodeCount + 1;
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
			return index > 0 && index <= this.NodeCount ? this.GetNodeNext(index - 1) : -1;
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
			else if(index > 0 && index <= this.NodeCount)
			{
				this.SetNodeNext(index - 1, next);
			}
		}
	}
}
