using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a quest task change.
	/// </summary>
	public class QuestTaskNotification : BaseNotification
	{
	}
}
