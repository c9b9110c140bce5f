// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;

namespace Makinom
{
	/// <summary>
	/// The registered plug-ins: serves them by type and passes the framework's calls on to them.
	/// </summary>
	public class PluginHandler
	{
		private CorePlugin[] plugins;

		/// <summary>
		/// Creates the registry of the plug-ins.
		/// </summary>
		/// <param name="plugins">The plug-ins.</param>
		public PluginHandler(CorePlugin[] plugins)
		{
			this.plugins = plugins != null ? plugins : new CorePlugin[0];
		}

		/// <summary>
		/// Returns the plug-in of the type, or null.
		/// </summary>
		/// <param name="type">The plug-in's settings type.</param>
		public CorePlugin Get(Type type)
		{
			for(int i = 0; i < this.plugins.Length; i++)
			{
				if(this.plugins[i] != null && type == this.plugins[i].GetType())
				{
					return this.plugins[i];
				}
			}
			return null;
		}

		/// <summary>
		/// Initializes each plug-in, then registers its frame, GUI and scene calls with the core.
		/// </summary>
		internal void Initialize(MakiCore core)
		{
			for(int i = 0; i < this.plugins.Length; i++)
			{
				if(this.plugins[i] != null)
				{
					this.plugins[i].OnInitialize();
				}
			}
			for(int i = 0; i < this.plugins.Length; i++)
			{
				if(this.plugins[i] != null)
				{
					core.Tick += this.plugins[i].Tick;
					core.GUITick += this.plugins[i].GUITick;
					core.SceneLoaded += this.plugins[i].SceneLoaded;
				}
			}
		}

		/// <summary>
		/// Tells each plug-in that a game is loaded.
		/// </summary>
		internal void OnLoadGame()
		{
			for(int i = 0; i < this.plugins.Length; i++)
			{
				if(this.plugins[i] != null)
				{
					this.plugins[i].OnLoadGame();
				}
			}
		}
	}
}
