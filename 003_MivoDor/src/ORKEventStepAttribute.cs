using System;

namespace MivoDor
{
	/// <summary>
	/// The event types an event step can be used in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class ORKEventStepAttribute : Attribute
	{
		/// <summary>
		/// The event types.
		/// </summary>
		public Type[] types;

		/// <summary>
		/// The step can be used in the event types.
		/// </summary>
		public ORKEventStepAttribute(params Type[] types)
		{
			this.types = types;
		}
	}
}
