using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Marks a UI object that keeps its color when its GUI box flashes.
	/// </summary>
	public class NoFlashComponent : MonoBehaviour
	{
	}
}
