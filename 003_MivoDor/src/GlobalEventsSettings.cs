using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The global events of the project: called by ID, started on scene changes or timed.
	/// </summary>
	public class GlobalEventsSettings : BaseLanguageSettings<GlobalEvent>
	{
		/// <summary>
		/// Loads the entries from the project.
		/// </summary>
		/// <param name="project">The project.</param>
		public GlobalEventsSettings(ORKProjectAsset project) : base()
		{
			this.LoadProject(project);
			BaseIndexData[] clb = this.data;
			this.SetRealIDs(clb);
		}

		/// <summary>
		/// The file name of the data.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "globalEvents";
			}
		}

		/// <summary>
		/// The data type of the entries.
		/// </summary>
		public override ORKDataType DataType
		{
			get
			{
				return ORKDataType.GlobalEvents;
			}
		}

		/// <summary>
		/// Calls a global event.
		/// </summary>
		/// <param name="id">The ID of the global event.</param>
		/// <param name="startingObject">The starting object (e.g. the combatant calling the event), can be null.</param>
		public void CallGlobalEvent(int id, object startingObject)
		{
			if(id >= 0 && id < this.data.Length)
			{
				this.data[id].Call(startingObject);
			}
		}

		/// <summary>
		/// Counts down the timed global events, called every frame.
		/// </summary>
		public void Tick()
		{
			if(ORK.Game.Running)
			{
				float delta = ORK.Game.Paused ? Time.deltaTime : ORK.Game.DeltaTime;
				for(int i = 0; i < this.data.Length; i++)
				{
					this.data[i].Tick(delta);
				}
			}
		}

		/// <summary>
		/// Starts the scene global events after a scene was loaded (after the screen faded in).
		/// </summary>
		/// <param name="inOldScene">True while the old scene is still loaded.</param>
		/// <param name="beforeFade">True before the screen fades.</param>
		/// <param name="loadType">Why the scene was loaded.</param>
		public void SceneChangeEvents(bool inOldScene, bool beforeFade, SceneLoadType loadType)
		{
			if(!inOldScene && !beforeFade)
			{
				for(int i = 0; i < this.data.Length; i++)
				{
					if(GlobalEventType.Scene == this.data[i].type)
					{
						this.data[i].Call(null);
					}
				}
			}
		}

		/// <summary>
		/// Sets up the global events for a new or loaded game: the timed events start counting down.
		/// </summary>
		public void InitGlobalEvents()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].Reset();
			}
		}

		/// <summary>
		/// Clears the global events' times and running states (e.g. when the game is closed).
		/// </summary>
		public void ClearGlobalEvents()
		{
			for(int i = 0; i < this.data.Length; i++)
			{
				this.data[i].Reset();
			}
		}
	}
}
