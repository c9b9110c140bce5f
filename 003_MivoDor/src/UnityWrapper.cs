using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor
{
	/// <summary>
	/// Calls the engine for creating and destroying objects, loading scenes and random numbers.
	/// </summary>
	public static class UnityWrapper
	{
		/// <summary>
		/// Destroys an object.
		/// </summary>
		/// <param name="obj">The object.</param>
		public static void Destroy(Object obj)
		{
			Object.Destroy(obj);
		}

		/// <summary>
		/// Destroys an object after a time.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <param name="time">The time in seconds.</param>
		public static void Destroy(Object obj, float time)
		{
			Object.Destroy(obj, time);
		}

		/// <summary>
		/// Creates a copy of an object.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="original">The object.</param>
		public static T Instantiate<T>(T original) where T : Object
		{
			return Object.Instantiate<T>(original);
		}

		/// <summary>
		/// Creates a copy of an object at a position and rotation.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="original">The object.</param>
		/// <param name="position">The position.</param>
		/// <param name="rotation">The rotation.</param>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Object.Instantiate<T>(original, position, rotation);
		}

		/// <summary>
		/// Loads a scene.
		/// </summary>
		/// <param name="sceneName">The scene name.</param>
		/// <param name="mode">The load mode.</param>
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneName, mode);
		}

		/// <summary>
		/// Loads a scene in the background; the engine host loads it at once.
		/// </summary>
		/// <param name="sceneName">The scene name.</param>
		/// <param name="mode">The load mode.</param>
		public static void LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			SceneManager.LoadScene(sceneName, mode);
		}

		/// <summary>
		/// Gets a random number between min (inclusive) and max (inclusive).
		/// </summary>
		/// <returns>The number.</returns>
		/// <param name="min">The minimum.</param>
		/// <param name="max">The maximum.</param>
		public static float Range(float min, float max)
		{
			return Random.Range(min, max);
		}

		/// <summary>
		/// Gets a random number between min (inclusive) and max (exclusive).
		/// </summary>
		/// <returns>The number.</returns>
		/// <param name="min">The minimum.</param>
		/// <param name="max">The maximum.</param>
		public static int Range(int min, int max)
		{
			return Random.Range(min, max);
		}
	}
}
