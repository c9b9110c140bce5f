using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A notification of a quest change.
	/// </summary>
	public class QuestNotification : BaseNotification
	{
	}
}
