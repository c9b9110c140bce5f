using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Shows a flying text at a game object.
	/// </summary>
	public class FlyingText : MonoBehaviour
	{
	}
}
