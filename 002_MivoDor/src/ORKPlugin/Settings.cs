using System;
using MivoDor;
using MivoDor.Behaviours;
using MakinomPlugin;
using Makinom;

namespace ORKPlugin
{
	/// <summary>
	/// Connecting Makinom with ORK Framework - settings for Makinom
	/// </summary>
	public class Settings : Makinom.CorePlugin, MivoDor.ISaveData
	{
		#region Plugin Settings
		#region Base
		
		/// <summary>
		/// Single Settings instance
		/// </summary>
		private static Settings instance;
		
		/// <summary>
		/// Gets the single settings instance.
		/// Initializes if it doesn't exist yet
		/// </summary>
		public static Settings Instance
		{
			get
			{
				// Stays null until Makinom has initialized; the first lookup after that is cached.
				if (Settings.instance == null && Maki.Initialized)
				{
					Settings.instance = Maki.Plugins.Get (typeof(Settings)) as Settings;
				}
				
				return Settings.instance;
			}
		}
		#endregion
		
		#region General
		/// <summary>
		/// Gets the version number
		/// </summary>
		/// <value>The version number</value>
		public override string Version
		{
			get
			{
				return "1.0.10";
			}
		}

		/// <summary>
		/// Save ORK Framework
		/// </summary>
		[Makinom.EditorHelp ("Save ORK","Save ORK Framework save game data with Makinom save games.\n" +
				"This registers ORK Framework's save game data as a custom save handler.\n" +
				"When loading a save game, ORK Framework will also load the stored data.\n" +
				"Warning: When using this option, don't use the same option in ORK Framework, " +
				"or you'll create a save data loop.", "")]
		[Makinom.EditorInfo ("ORK Framework Settings",
		                "Settings regarding ORK Framework functionality.", "")]
		public bool saveORK = false;
		
		/// <summary>
		/// Forward player control block changes to ORK Framework
		/// </summary>
		[Makinom.EditorHelp ("Forward Block Player",
		               "Forward player control block changes to ORK Framework.", "")]
		public bool forwardBlockPlayer = false;
		
		/// <summary>
		/// Forward camera control block changes to ORK Framework
		/// </summary>
		[Makinom.EditorHelp ("Forward Block Camera",
		               "Forward camera control block changes to ORK Framework.", "")]
		[Makinom.EditorInfo (endFoldout = true)]
		public bool forwardBlockCamera = false;
		#endregion
		
		#endregion
		
		#region Methods
		/// <summary>
		/// Registers the save data.
		/// </summary>
		public void RegisterSaveTick ()
		{
			// Runs each Makinom tick until both frameworks exist, then registers once and unhooks
			// itself.
			if (this.saveORK && Maki.Instantiated && ORK.Instantiated)
			{
				// Registers the ORK-side plugin as the save handler, so ORK save data rides inside
				// Makinom save games under the key "MivoDor".
				Maki.SaveGame.RegisterCustomData ("MivoDor", MakinomPlugin.Settings.Instance, true);
				
				Maki.Core.Tick -= this.RegisterSaveTick;
			}
		}
		
		/// <summary>
		/// Handling block player changes.
		/// </summary>
		/// <param name="change">The amount of change.</param>
		public void BlockPlayerChanged (int change)
		{
			if (ORK.Instantiated)
			{
				ORK.Control.SetBlockPlayer (change, false);
			}
		}
		
		/// <summary>
		/// Handling block camera changes.
		/// </summary>
		/// <param name="change">The amount of change.</param>
		public void BlockCameraChanged (int change)
		{
			if (ORK.Instantiated)
			{
				ORK.Control.SetBlockCamera (change, false);
			}
		}
		
		/// <summary>
		/// Handling scene change info.
		/// </summary>
		/// <param name="inOldScene">Whether the scene is the old scene or the newly loaded scene.</param>
		/// <param name="beforeFade">If set to <c>true</c> is before scene change fade-out.</param>
		public void SceneChangeInfo (bool inOldScene, bool beforeFade)
		{
			if (ORK.Instantiated)
			{
				// Detaches ORK's forwarding handler while firing, otherwise ORK would pass the
				// notice back to Makinom and the two would call each other endlessly.
				ORK.Control.SceneChangeInfo -= MakinomPlugin.Settings.Instance.SceneChangeInfo;
				
				// Makinom gives no load type, so every forwarded notice is reported to ORK as a
				// scene change.
				ORK.Control.FireSceneChangeInfo (inOldScene, beforeFade, MivoDor.SceneLoadType.SceneChange);
				
				// Reattaches even if it was not attached before, so the handler is subscribed
				// after the first forwarded notice.
				ORK.Control.SceneChangeInfo += MakinomPlugin.Settings.Instance.SceneChangeInfo;
			}
		}
		#endregion

		#region Plugin Functions
		public override void OnInitialize()
		{
			if (this.saveORK)
			{
				//register save data tick
				Maki.Core.Tick += this.RegisterSaveTick;
			}
			
			if (this.forwardBlockPlayer)
			{
				Maki.Control.BlockPlayerChanged += this.BlockPlayerChanged;
			}
			
			if (this.forwardBlockCamera)
			{
				Maki.Control.BlockCameraChanged += this.BlockCameraChanged;
			}
			
			// Scene change forwarding is always on; only the block forwarding depends on the
			// settings.
			Maki.Control.SceneChangeInfo += this.SceneChangeInfo;
		}

		public override void OnNewGame ()
		{
		}

		public override void OnLoadGame ()
		{
		}

		public override void Tick ()
		{
		}
		
		public override void GUITick ()
		{
		}

		public override void SceneLoaded ()
		{
		}

		public override bool Call (string info)
		{
			return false;
		}
		#endregion
		
		/// <summary>
		/// Saves the custom game data.
		/// </summary>
		/// <returns>The game data.</returns>
		public MivoDor.DataObject SaveGame ()
		{
			MivoDor.DataObject data = new MivoDor.DataObject ();
			
			// Makinom's full save data is stored as one string entry, passed through Makinom's
			// security handler so LoadGame can reverse it.
			Makinom.DataObject dataObj = Maki.SaveGame.GetSaveData ();
			
			data.Set<string> ("MakinomSaveData",
			                 Makinom.MakiCore.SecurityHandler.SaveGame (
					dataObj.GetDataFile ("MakinomSaveData", false).GetXML ()));
			
			return data;
		}
		
		/// <summary>
		/// Loads the custom game data.
		/// </summary>
		/// <param name="data">The game data.</param>
		public void LoadGame (MivoDor.DataObject data)
		{
			if (data != null)
			{
				string saveData = "";
				
				// If the key is missing, saveData stays empty and that is what gets parsed.
				data.Get<string> ("MakinomSaveData", ref saveData);
				
				Makinom.XML.XMLParser parser =
					new Makinom.XML.XMLParser (
							Makinom.MakiCore.SecurityHandler.LoadGame (saveData), null);
				
				// Hands the parsed data to Makinom as pending load data rather than applying it
				// here.
				Maki.SaveGame.SetLoadData (parser.Parse ());
			}
		}
	}
}
