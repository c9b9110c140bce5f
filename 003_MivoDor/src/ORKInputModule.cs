using UnityEngine;
using UnityEngine.EventSystems;

namespace MivoDor
{
	/// <summary>
	/// Forwards the input keys to the event system.
	/// </summary>
	public class ORKInputModule : StandaloneInputModule
	{
	}
}
