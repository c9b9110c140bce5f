using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor
{
	/// <summary>
	/// Calls engine functions.
	/// </summary>
	public static class UnityWrapper
	{
	}
}
