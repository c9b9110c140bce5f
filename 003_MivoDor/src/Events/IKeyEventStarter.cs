namespace MivoDor.Events
{
	/// <summary>
	/// Something that starts custom events by key (e.g. abilities, items and equipment with custom events).
	/// </summary>
	public interface IKeyEventStarter
	{
		/// <summary>
		/// Starts the custom event of a key, the finished callback is called when it ended
		/// (or at once if there is no event for the key).
		/// </summary>
		/// <param name="eventKey">The event key.</param>
		/// <param name="eventObject">The event object.</param>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="localVariables">The local variables.</param>
		/// <param name="finishedCallback">The finished callback, can be null.</param>
		void StartKeyEvent(string eventKey, object eventObject, object startingObject,
			VariableHandler localVariables, Notify finishedCallback);
	}
}
