using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a durability change.
	/// </summary>
	public class DurabilityNotification : BaseNotification
	{
	}
}
