using Makinom;
using Makinom.Behaviours;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;

namespace MakinomPlugin
{
	/// <summary>
	/// Connecting ORK Framework with Makinom - settings for ORK Framework
	/// </summary>
	public class Settings : MivoDor.CorePlugin, Makinom.ISaveData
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
				// Stays null until ORK has initialized, so callers reached before then must handle
				// a null result; after the first lookup the cached instance is reused.
				if (Settings.instance == null && ORK.Initialized)
				{
					Settings.instance = ORK.Plugins.Get (typeof(Settings)) as Settings;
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
		/// Save Makinom
		/// </summary>
		[ORKEditorHelp("Save Makinom",
		               "Save Makinom save game data with ORK Framework save games.\n" +
		               "This registers Makinom's save game data as a custom save handler.\n" +
		               "When loading a save game, Makinom will also load the stored data.\n" +
		               "Warning: When using this option, don't use the same option in Makinom, " +
		               "or you'll create a save data loop.", "")]
		[ORKEditorInfo("Makinom Settings",
		               "Settings regarding Makinom functionality.", "")]
		public bool saveMakinom = false;
		
		/// <summary>
		/// Forward player control block changes to Makinom
		/// </summary>
		[ORKEditorHelp("Forward Block Player",
		               "Forward player control block changes to Makinom.", "")]
		public bool forwardBlockPlayer = false;
		
		/// <summary>
		/// Forward camera control block changes to Makinom
		/// </summary>
		[ORKEditorHelp("Forward Block Camera",
		               "Forward camera control block changes to Makinom.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public bool forwardBlockCamera = false;
		#endregion
		
		#endregion
		
		/// <summary>
		/// Registers the save tick.
		/// </summary>
		public void RegisterSaveTick()
		{
			// Runs on every ORK tick until both frameworks exist, then registers once and unhooks
			// itself so the registration happens a single time.
			if (this.saveMakinom && ORK.Instantiated && Maki.Instantiated)
			{
				// Registers the Makinom-side plugin as the save handler, so its SaveGame and
				// LoadGame run inside ORK save games under the key "Makinom".
				ORK.SaveGame.RegisterCustomData("Makinom", ORKPlugin.Settings.Instance, true);
				
				ORK.Core.Tick -= this.RegisterSaveTick;
			}
		}
		
		/// <summary>
		/// Handling block player changes.
		/// </summary>
		/// <param name="change">The amount of change.</param>
		public void BlockPlayerChanged(int change)
		{
			// Block changes can arrive before Makinom exists; they are dropped rather than queued.
			if (Maki.Instantiated)
			{
				// Passes false as the second argument here and in the camera handler below.
				Maki.Control.SetBlockPlayer(change, false);
			}
		}
		
		/// <summary>
		/// Handling block camera changes.
		/// </summary>
		/// <param name="change">The amount of change.</param>
		public void BlockCameraChanged(int change)
		{
			if (Maki.Instantiated)
			{
				Maki.Control.SetBlockCamera(change, false);
			}
		}
		
		public void SceneChangeInfo(bool inOldScene, bool beforeFade, MivoDor.SceneLoadType loadType)
		{
			// Scene change notices reaching this handler before Makinom exists are dropped.
			if (Maki.Instantiated)
			{
				//make sure no loop happens
				Maki.Control.SceneChangeInfo -= ORKPlugin.Settings.Instance.SceneChangeInfo;
				
				Maki.Control.FireSceneChangeInfo(inOldScene, beforeFade);
				
				// Reattaches the handler even if it was not attached before the call, so it is
				// subscribed after the first forwarded notice.
				Maki.Control.SceneChangeInfo += ORKPlugin.Settings.Instance.SceneChangeInfo;
			}
		}

		#region Plugin Functions
		public override void OnInitializeORK()
		{
			// Registration is deferred to a tick because Makinom may not be instantiated yet when
			// ORK initializes.
			if (this.saveMakinom)
			{
				//register save data tick
				ORK.Core.Tick += this.RegisterSaveTick;
			}
			
			if (this.forwardBlockPlayer)
			{
				ORK.Control.BlockPlayerChanged += this.BlockPlayerChanged;
			}
			
			if (this.forwardBlockCamera)
			{
				ORK.Control.BlockCameraChanged += this.BlockCameraChanged;
			}

			// Scene change forwarding is always on; only the block forwarding is optional.
			ORK.Control.SceneChangeInfo += this.SceneChangeInfo;
		}

		public override void OnNewGame()
		{
		}

		public override void OnLoadGame()
		{
		}

		public override void Tick()
		{
		}
		
		public override void GUITick()
		{
		}

		public override void SceneLoaded()
		{
		}

		public override bool Call(string info)
		{
			return false;
		}
		#endregion
		
		/// <summary>
		/// Saves the custom game data.
		/// </summary>
		/// <returns>The game data.</returns>
		public Makinom.DataObject SaveGame()
		{
			Makinom.DataObject data = new Makinom.DataObject();
			
			// Packs ORK's full save data into one string entry of a Makinom data object, passed
			// through ORK's security handler so it can be read back by LoadGame.
			MivoDor.DataObject dataObj = ORK.SaveGame.GetSaveData();
			
			data.Set<string>("MivoDorSaveData",
			                 MivoDor.ORKCore.SecurityHandler.SaveGame(
					dataObj.GetDataFile("MivoDorSaveData", false).GetXML()));
			
			return data;
		}
		
		/// <summary>
		/// Loads the custom game data.
		/// </summary>
		/// <param name="data">The game data.</param>
		public void LoadGame(Makinom.DataObject data)
		{
			if (data != null)
			{
				string saveData = "";
				
				// If the key is missing, saveData keeps the empty string and that is what gets
				// parsed.
				data.Get<string>("MivoDorSaveData", ref saveData);
				
				MivoDor.XML.XMLParser parser =
					new MivoDor.XML.XMLParser(MivoDor.ORKCore.SecurityHandler.LoadGame(saveData), null);

				// Hands the parsed data to ORK as pending load data rather than applying it here.
				ORK.SaveGame.SetLoadData(parser.Parse());
			}
		}
	}
}
