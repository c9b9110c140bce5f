// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// The hub of the framework: its plug-ins, core, control, game, save games, pools and editor settings.
	/// </summary>
	public static class Maki
	{
		private static PluginHandler plugins;

		private static MakiCore core;

		private static ControlHandler control;

		private static GameHandler game;

		private static SaveGameHandler saveGame;

		private static PoolingHandler pooling;

		private static EditorSettings editorSettings = new EditorSettings();

		/// <summary>
		/// Starts the framework (done by the host next to the game): creates its handlers and the core
		/// object that runs its frames and machines, registers the plug-ins and initializes them.
		/// </summary>
		/// <param name="plugins">The plug-ins of the framework.</param>
		public static void Initialize(params CorePlugin[] plugins)
		{
			Maki.control = new ControlHandler();
			Maki.game = new GameHandler();
			Maki.saveGame = new SaveGameHandler();
			Maki.pooling = new PoolingHandler();
			GameObject gameObject = new GameObject("Makinom");
			GameObject.DontDestroyOnLoad(gameObject);
			Maki.core = gameObject.AddComponent<MakiCore>();
			Maki.plugins = new PluginHandler(plugins);
			Maki.plugins.Initialize(Maki.core);
		}

		/// <summary>
		/// True once the framework is started and its plug-ins are registered.
		/// </summary>
		public static bool Initialized
		{
			get { return Maki.plugins != null && Maki.Instantiated; }
		}

		/// <summary>
		/// True while the framework's core object exists.
		/// </summary>
		public static bool Instantiated
		{
			get { return Maki.core != null; }
		}

		/// <summary>
		/// The registered plug-ins.
		/// </summary>
		public static PluginHandler Plugins
		{
			get { return Maki.plugins; }
		}

		/// <summary>
		/// The core: frame ticks and running machines.
		/// </summary>
		public static MakiCore Core
		{
			get { return Maki.core; }
		}

		/// <summary>
		/// Control blocks, scene change notices and the input ID.
		/// </summary>
		public static ControlHandler Control
		{
			get { return Maki.control; }
		}

		/// <summary>
		/// The game: global and object variables.
		/// </summary>
		public static GameHandler Game
		{
			get { return Maki.game; }
		}

		/// <summary>
		/// The save game data and custom save data.
		/// </summary>
		public static SaveGameHandler SaveGame
		{
			get { return Maki.saveGame; }
		}

		/// <summary>
		/// The pools of reused lists.
		/// </summary>
		public static PoolingHandler Pooling
		{
			get { return Maki.pooling; }
		}

		/// <summary>
		/// The editor settings (node colours).
		/// </summary>
		public static EditorSettings EditorSettings
		{
			get { return Maki.editorSettings; }
		}
	}
}
