// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// The base of a plug-in of the framework: called when the framework is initialized, a game
	/// starts or is loaded, every frame, every GUI call and when a scene loads.
	/// </summary>
	public abstract class CorePlugin : BaseData
	{
		/// <summary>
		/// The version of the plug-in.
		/// </summary>
		public abstract string Version
		{
			get;
		}

		/// <summary>
		/// Called after the framework was initialized.
		/// </summary>
		public abstract void OnInitialize();

		/// <summary>
		/// Called when a new game starts.
		/// </summary>
		public abstract void OnNewGame();

		/// <summary>
		/// Called when a game is loaded.
		/// </summary>
		public abstract void OnLoadGame();

		/// <summary>
		/// Called every frame.
		/// </summary>
		public abstract void Tick();

		/// <summary>
		/// Called every GUI call.
		/// </summary>
		public abstract void GUITick();

		/// <summary>
		/// Called when a scene was loaded.
		/// </summary>
		public abstract void SceneLoaded();

		/// <summary>
		/// Calls the plug-in with an information text.
		/// </summary>
		/// <returns>The plug-in's result.</returns>
		/// <param name="info">The information.</param>
		public abstract bool Call(string info);
	}
}
