// Stand-in for the engine: a UI button that calls its listeners when the host clicks it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	/// <summary>A callback without arguments.</summary>
	public delegate void UnityAction();

	/// <summary>A list of callbacks without arguments.</summary>
	public class UnityEvent
	{
		private List<UnityAction> listeners = new List<UnityAction>();

		/// <summary>Adds a callback.</summary>
		public void AddListener(UnityAction call)
		{
			this.listeners.Add(call);
		}

		/// <summary>Calls all callbacks.</summary>
		public void Invoke()
		{
			foreach(UnityAction call in this.listeners.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>A button: a click calls onClick.</summary>
	public class Button : Selectable
	{
		/// <summary>Called when the button is clicked.</summary>
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}
