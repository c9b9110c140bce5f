namespace MivoDor.Events
{
	/// <summary>
	/// A step of an event: executed by the event, it continues the event with 'StepFinished'.
	/// </summary>
	public abstract class BaseEventStep : BaseNode
	{
		/// <summary>
		/// Executes the step.
		/// The step must call 'StepFinished' on the event (now or later) to continue the event.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public abstract void Execute(BaseEvent baseEvent);

		/// <summary>
		/// Continues a step that has been paused by 'StartContinue' of the event.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public virtual void Continue(BaseEvent baseEvent)
		{
		}

		/// <summary>
		/// Called when the event is stopped while this step runs: the step ends what it waits for.
		/// </summary>
		public virtual void EventStopped()
		{
		}

		/// <summary>
		/// Gets a value indicating whether this step is still executed when the event is stopped.
		/// </summary>
		public virtual bool ExecuteOnStop
		{
			get { return false; }
		}
	}
}
