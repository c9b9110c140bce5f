using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor
{
	/// <summary>
	/// The component on the core's game object: runs the core's frame and GUI ticks, reports
	/// loaded scenes and screen size changes, and runs coroutines.
	/// </summary>
	public class ORKHandler : MonoBehaviour
	{
		private int screenWidth = 0;

		private int screenHeight = 0;

		void Awake()
		{
			this.screenWidth = Screen.width;
			this.screenHeight = Screen.height;
			SceneManager.sceneLoaded += this.OnSceneLoaded;
		}

		void OnDestroy()
		{
			SceneManager.sceneLoaded -= this.OnSceneLoaded;
		}

		void Update()
		{
			if(this.screenWidth != Screen.width || this.screenHeight != Screen.height)
			{
				this.screenWidth = Screen.width;
				this.screenHeight = Screen.height;
				ORKCore.Instance.CallScreenSizeChanged();
			}
			ORKCore.Instance.CallTick();
		}

		void OnGUI()
		{
			ORKCore.Instance.CallGUITick();
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			ORKCore.Instance.CallSceneLoaded(scene.name, LoadSceneMode.Single == mode);
		}
	}
}
