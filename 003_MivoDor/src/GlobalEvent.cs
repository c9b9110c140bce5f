using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A global event: a game event that is called from anywhere, started after a scene was loaded or timed.
	/// </summary>
	public class GlobalEvent : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the global event.", "")]
		[ORKEditorInfo("Base Settings", "Set the name, type and game event of the global event.", "", expandWidth = true)]
		public string name = "";

		[ORKEditorHelp("Event Type", "Select when the global event starts:\n" +
			"- Call: Only when it's called (e.g. by an item, ability or menu).\n" +
			"- Scene: After a scene was loaded.\n" +
			"- Timed: Repeatedly after a time.", "")]
		public GlobalEventType type = GlobalEventType.Call;

		[ORKEditorHelp("Time (s)", "The time in seconds between two starts of the global event.", "")]
		[ORKEditorLayout("type", GlobalEventType.Timed, endCheckGroup = true)]
		[ORKEditorLimit(0.0f, false)]
		public float time = 1;

		[ORKEditorHelp("In Pause", "The global event also runs while the game is paused.", "")]
		public bool inPause = false;

		[ORKEditorInfo(separator = true, labelText = "Game Event", endFoldout = true)]
		public AssetSource<ORKGameEvent> gameEvent = new AssetSource<ORKGameEvent>();

		[ORKEditorInfo("Variable Conditions", "The global event only starts if the game variable conditions are valid.", "",
			endFoldout = true)]
		public VariableCondition variables = new VariableCondition();


		// runtime
		private float timeout = 0;

		private bool running = false;


		/// <summary>
		/// Creates a global event.
		/// </summary>
		public GlobalEvent()
		{
		}

		/// <summary>
		/// Creates a global event with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public GlobalEvent(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Starts the global event's game event if it isn't running and the variable conditions are valid.
		/// </summary>
		/// <param name="startingObject">The starting object (e.g. the combatant calling the event), can be null.</param>
		/// <returns><c>true</c> if the game event started.</returns>
		public bool Call(object startingObject)
		{
			ORKGameEvent asset = this.gameEvent;
			if(!this.running && asset != null && this.variables.CheckVariables())
			{
				this.running = true;
				ORK.GameEventTicker.StartEvent(asset, null, startingObject, null, null, this.inPause, this.EventFinished);
				return true;
			}
			return false;
		}

		private void EventFinished()
		{
			this.running = false;
			this.timeout = this.time;
		}

		/// <summary>
		/// Counts down the time of a timed global event and starts it when the time passed.
		/// </summary>
		/// <param name="delta">The time since the last frame in seconds.</param>
		public void Tick(float delta)
		{
			if(GlobalEventType.Timed == this.type && !this.running &&
				(this.inPause || !ORK.Game.Paused))
			{
				this.timeout -= delta;
				if(this.timeout <= 0)
				{
					this.timeout = this.time;
					this.Call(null);
				}
			}
		}

		/// <summary>
		/// Resets the global event's time and running state.
		/// </summary>
		public void Reset()
		{
			this.timeout = this.time;
			this.running = false;
		}
	}
}
