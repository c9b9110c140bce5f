using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.Editor
{
	/// <summary>
	/// The game variable keys used in the project: in the settings and in the saved events.
	/// The editor's variable fields offer them in their popups.
	/// </summary>
	public sealed class EditorVariables
	{
		private static EditorVariables instance;

		private List<string> settings = new List<string>();

		private List<string> events = new List<string>();

		private EditorVariables()
		{
			this.events.AddRange(ORKAssetHelper.LoadEditorAsset(true).Variables);
			this.UpdateSettings();
		}

		/// <summary>
		/// The editor variables (the keys of the editor asset and the loaded settings).
		/// </summary>
		public static EditorVariables Instance
		{
			get
			{
				if(EditorVariables.instance == null)
				{
					EditorVariables.instance = new EditorVariables();
				}
				return EditorVariables.instance;
			}
		}

		/// <summary>
		/// All game variable keys, sorted, each once.
		/// </summary>
		public string[] Variables
		{
			get
			{
				List<string> list = new List<string>(this.settings);
				for(int i = 0; i < this.events.Count; i++)
				{
					if(!list.Contains(this.events[i]))
					{
						list.Add(this.events[i]);
					}
				}
				list.Sort();
				return list.ToArray();
			}
		}

		/// <summary>
		/// Reads the game variable keys of all settings again.
		/// </summary>
		public void UpdateSettings()
		{
			this.settings.Clear();
			if(ORK.Instantiated)
			{
				CoreSettings[] all = ORK.Data.All;
				for(int i = 0; i < all.Length; i++)
				{
					DataSerializer.GetGameVariables(all[i], ref this.settings);
				}
			}
		}

		/// <summary>
		/// Adds the game variable keys of a saved event.
		/// </summary>
		public void UpdateEvent(BaseEvent baseEvent)
		{
			DataSerializer.GetGameVariables(baseEvent, ref this.events);
		}

		/// <summary>
		/// Reads the game variable keys of all event assets in the project (replacing the known event keys).
		/// </summary>
		public void UpdateEvents()
		{
			this.events.Clear();
			ORKAssetHelper.GetEventGameVariables(ref this.events, "");
		}

		/// <summary>
		/// Stores the game variable keys in the editor asset.
		/// </summary>
		public void SaveVariables(ORKEditorAsset asset)
		{
			asset.Variables = this.Variables;
		}
	}
}
