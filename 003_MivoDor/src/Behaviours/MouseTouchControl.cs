using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Base of the components controlled by mouse or touch input: only one of them uses the input at
	/// a time (the control handler's blocking mouse/touch control).
	/// </summary>
	public abstract class MouseTouchControl : MonoBehaviour
	{
	}
}
