using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// The base of all events: a node graph of event steps.
	/// The event itself is the start node, its 'next' is the first step.
	/// While running, the event executes a step, the step continues the event with 'StepFinished'
	/// (at once or later), until a step's next index leads out of the step list and the event ends.
	/// </summary>
	public abstract class BaseEvent : BaseNode, IEventStarter
	{
		/// <summary>
		/// The steps of the event.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public BaseEventStep[] step = new BaseEventStep[0];

		/// <summary>
		/// The prefabs used by the event.
		/// </summary>
		[ORKEditorArray(false, "Add Prefab", "Adds a prefab to the event.", "",
			"Remove", "Removes this prefab from the event.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Prefab", "Define the prefab that will be used.", ""})]
		[ORKEditorInfo(separator = true, labelText = "Prefabs")]
		public EventPrefab[] prefab = new EventPrefab[0];

		/// <summary>
		/// The audio clips used by the event.
		/// </summary>
		[ORKEditorArray(false, "Add Audio Clip", "Adds an audio clip to the event.", "",
			"Remove", "Removes this audio clip from the event.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Audio Clip", "Define the audio clip that will be used.", ""})]
		[ORKEditorInfo(separator = true, labelText = "Audio Clips")]
		public EventAudioClip[] audioClip = new EventAudioClip[0];


		// runtime
		/// <summary>
		/// The starter that is notified when the event ended.
		/// </summary>
		protected IEventStarter starter = null;

		/// <summary>
		/// Called when the event ended.
		/// </summary>
		protected Notify finishedCallback = null;

		/// <summary>
		/// The object the event runs on.
		/// </summary>
		protected GameObject eventObject = null;

		/// <summary>
		/// The object that started the event.
		/// </summary>
		protected GameObject startingObject = null;

		/// <summary>
		/// True while the event runs.
		/// </summary>
		protected bool executing = false;

		/// <summary>
		/// True after the event was stopped: only steps that execute on stop are used.
		/// </summary>
		protected bool stopped = false;

		/// <summary>
		/// True if the event's waiting times also pass while the game is paused.
		/// </summary>
		protected bool inPause = false;

		/// <summary>
		/// The index of the step that is executed.
		/// </summary>
		protected int currentStep = -1;

		private int nextStep = -1;

		private bool stepDone = false;

		private bool inLoop = false;

		private int storedNext = -1;

		private float waitTime = 0;

		private bool waiting = false;

		private int waitNext = -1;

		private BaseEventStep continueStep = null;

		private bool ticking = false;

		private VariableHandler variables = null;

		private SelectedDataHandler selectedData = null;

		private Dictionary<string, List<GameObject>> foundObjects = new Dictionary<string, List<GameObject>>();

		private Dictionary<int, List<GameObject>> spawnedPrefabs = new Dictionary<int, List<GameObject>>();

		private List<GUIBox> guiBoxes = new List<GUIBox>();


		#region Node
		/// <summary>
		/// Gets the name of the node: the start node of the event.
		/// </summary>
		public override string GetNodeName()
		{
			return "Start";
		}

		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public override string GetNextName(int index)
		{
			return index == 0 ? "Start" : "";
		}

		/// <summary>
		/// Gets a value indicating whether the node can be removed: the start node can't.
		/// </summary>
		public override bool IsRemovable()
		{
			return false;
		}
		#endregion


		#region Start and end
		/// <summary>
		/// Loads the event's data from an event asset.
		/// </summary>
		/// <param name="asset">The event asset.</param>
		public virtual void LoadEvent(ORKEventAsset asset)
		{
			if(asset != null && asset.GetData() != null)
			{
				this.SetData(asset.GetData().ToDataObject());
			}
		}

		/// <summary>
		/// Gets a value indicating whether the event is running.
		/// </summary>
		public bool Executing
		{
			get { return this.executing; }
		}

		/// <summary>
		/// Starts the event from its start node.
		/// </summary>
		/// <param name="starter">The starter that is notified when the event ends, can be null.</param>
		/// <param name="eventObject">The object the event runs on, can be null.</param>
		/// <param name="startingObject">The object that started the event, can be null.</param>
		/// <param name="selectedData">The selected data, null creates new selected data.</param>
		/// <param name="localVariables">The local variables, null creates new local variables.</param>
		/// <param name="inPause">Waiting times also pass while the game is paused.</param>
		/// <param name="finishedCallback">Called when the event ended, can be null.</param>
		protected virtual void Start(IEventStarter starter, GameObject eventObject, GameObject startingObject,
			SelectedDataHandler selectedData, VariableHandler localVariables, bool inPause, Notify finishedCallback)
		{
			this.inPause = inPause;
			this.starter = starter;
			this.eventObject = eventObject;
			this.startingObject = startingObject;
			this.finishedCallback = finishedCallback;
			this.variables = localVariables != null ? localVariables : new VariableHandler(false);
			this.selectedData = selectedData != null ? selectedData : new SelectedDataHandler();
			this.foundObjects.Clear();
			this.spawnedPrefabs.Clear();
			this.guiBoxes.Clear();
			this.stopped = false;
			this.StopWaiting();
			this.storedNext = -1;
			this.currentStep = -1;
			this.executing = true;
			this.StepFinished(this.next);
		}

		/// <summary>
		/// Stops the event: open boxes are closed, waiting steps are cancelled and
		/// only the following steps that execute on stop are used.
		/// </summary>
		public virtual void StopEvent()
		{
			if(this.executing && !this.stopped)
			{
				this.stopped = true;
				this.StopWaiting();
				bool running = this.currentStep >= 0 && this.currentStep < this.step.Length &&
					this.step[this.currentStep] != null;
				// a step or box finishing here only sets the next step, the event goes on once below
				bool inLoop = this.inLoop;
				this.inLoop = true;
				if(running)
				{
					this.step[this.currentStep].EventStopped();
				}
				for(int i = this.guiBoxes.Count - 1; i >= 0; i--)
				{
					if(this.guiBoxes[i] != null)
					{
						this.guiBoxes[i].InitOut();
					}
				}
				this.guiBoxes.Clear();
				this.inLoop = inLoop;
				this.StepFinished(this.stepDone ? this.nextStep :
					(running ? this.step[this.currentStep].next : -1));
			}
		}

		/// <summary>
		/// Called when the last step finished.
		/// Notifies the starter and the finished callback.
		/// </summary>
		protected virtual void Ended()
		{
			this.executing = false;
			this.StopWaiting();
			this.guiBoxes.Clear();

			IEventStarter tmpStarter = this.starter;
			Notify tmpCallback = this.finishedCallback;
			this.starter = null;
			this.finishedCallback = null;
			if(tmpStarter != null)
			{
				tmpStarter.EventEnded();
			}
			if(tmpCallback != null)
			{
				tmpCallback();
			}
		}
		#endregion


		#region Step execution
		/// <summary>
		/// Called by a step when it finished: the step with the index 'next' is executed next.
		/// An index outside the step list ends the event.
		/// </summary>
		/// <param name="next">The index of the next step.</param>
		public virtual void StepFinished(int next)
		{
			if(this.executing)
			{
				this.nextStep = next;
				this.stepDone = true;
				// steps that finish at once are executed in the loop, not recursively
				if(!this.inLoop)
				{
					this.ExecuteSteps();
				}
			}
		}

		private void ExecuteSteps()
		{
			this.inLoop = true;
			while(this.executing && this.stepDone)
			{
				this.stepDone = false;
				int index = this.nextStep;
				if(index >= 0 && index < this.step.Length && this.step[index] != null)
				{
					this.currentStep = index;
					if(this.step[index].IsEnabled &&
						(!this.stopped || this.step[index].ExecuteOnStop))
					{
						this.step[index].Execute(this);
					}
					else
					{
						this.nextStep = this.step[index].next;
						this.stepDone = true;
					}
				}
				else
				{
					this.currentStep = -1;
					this.Ended();
				}
			}
			this.inLoop = false;
		}

		/// <summary>
		/// Stores the next step for a step that waits for something the event started
		/// (e.g. a menu screen), which calls 'EventEnded' when it's done.
		/// </summary>
		/// <param name="next">The index of the next step.</param>
		public virtual void SetNextStep(int next)
		{
			this.storedNext = next;
		}

		/// <summary>
		/// Waits for a time, then the step with the index 'next' is executed.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		/// <param name="next">The index of the next step.</param>
		public virtual void StartTime(float time, int next)
		{
			if(time > 0)
			{
				this.waitNext = next;
				this.StartWaiting(time, null);
			}
			else
			{
				this.StepFinished(next);
			}
		}

		/// <summary>
		/// Waits for a time, then the step's 'Continue' is called.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		/// <param name="step">The step that continues.</param>
		public virtual void StartContinue(float time, BaseEventStep step)
		{
			if(time > 0)
			{
				this.StartWaiting(time, step);
			}
			else
			{
				step.Continue(this);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the event waits for a time.
		/// </summary>
		public bool IsWaiting
		{
			get { return this.waiting; }
		}

		private void StartWaiting(float time, BaseEventStep step)
		{
			this.waitTime = time;
			this.continueStep = step;
			this.waiting = true;
			if(!this.ticking)
			{
				this.ticking = true;
				ORKCore.Instance.Tick += this.TickWait;
			}
		}

		private void StopWaiting()
		{
			this.waiting = false;
			this.continueStep = null;
			if(this.ticking)
			{
				this.ticking = false;
				ORKCore.Instance.Tick -= this.TickWait;
			}
		}

		private void TickWait()
		{
			if(this.executing && this.waiting &&
				(this.inPause || !ORK.Game.Paused))
			{
				this.waitTime -= this.inPause ? Time.deltaTime : ORK.Game.DeltaTime;
				if(this.waitTime <= 0)
				{
					BaseEventStep tmp = this.continueStep;
					this.StopWaiting();
					if(tmp != null)
					{
						tmp.Continue(this);
					}
					else
					{
						this.StepFinished(this.waitNext);
					}
				}
			}
		}
		#endregion


		#region IEventStarter
		/// <summary>
		/// Called when something the event started and waited for ended (e.g. a menu screen or shop):
		/// the event continues with the step stored by 'SetNextStep'.
		/// </summary>
		public virtual void EventEnded()
		{
			int tmp = this.storedNext;
			this.storedNext = -1;
			this.StepFinished(tmp);
		}

		/// <summary>
		/// The event is kept when the scene changes.
		/// </summary>
		public virtual void DontDestroy()
		{
			if(this.starter != null)
			{
				this.starter.DontDestroy();
			}
		}

		/// <summary>
		/// Called after a scene was loaded if the event is kept.
		/// </summary>
		public virtual void OnSceneLoaded()
		{
			if(this.starter != null)
			{
				this.starter.OnSceneLoaded();
			}
		}

		/// <summary>
		/// Gets the game object of the event: the event object or the starter's game object.
		/// </summary>
		public virtual GameObject GameObject
		{
			get
			{
				if(this.eventObject != null)
				{
					return this.eventObject;
				}
				else if(this.starter != null)
				{
					return this.starter.GameObject;
				}
				return null;
			}
		}
		#endregion


		#region Variables and selected data
		/// <summary>
		/// Gets the local variables of the event.
		/// </summary>
		public VariableHandler Variables
		{
			get
			{
				if(this.variables == null)
				{
					this.variables = new VariableHandler(false);
				}
				return this.variables;
			}
		}

		/// <summary>
		/// Gets the selected data of the event.
		/// </summary>
		public SelectedDataHandler SelectedData
		{
			get
			{
				if(this.selectedData == null)
				{
					this.selectedData = new SelectedDataHandler();
				}
				return this.selectedData;
			}
		}
		#endregion


		#region Actors and objects
		/// <summary>
		/// Gets the game objects of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public abstract List<GameObject> GetActorObject(int index);

		/// <summary>
		/// Gets the game objects of a waypoint.
		/// </summary>
		/// <param name="index">The index of the waypoint.</param>
		public abstract List<GameObject> GetWaypoint(int index);

		/// <summary>
		/// Gets the combatants of an actor.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public virtual List<Combatant> GetActorCombatant(int index)
		{
			return ComponentHelper.GetCombatants(this.GetActorObject(index));
		}

		/// <summary>
		/// Gets the name of an actor: the first combatant's or object's name.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public virtual string GetActorName(int index)
		{
			List<GameObject> list = this.GetActorObject(index);
			Combatant combatant = ComponentHelper.GetFirstCombatant(list);
			if(combatant != null)
			{
				return combatant.GetName();
			}
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i] != null)
				{
					return list[i].name;
				}
			}
			return "";
		}

		/// <summary>
		/// Gets the short name of an actor: the first combatant's short name or the actor's name.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		public virtual string GetActorShortName(int index)
		{
			Combatant combatant = ComponentHelper.GetFirstCombatant(this.GetActorObject(index));
			if(combatant != null)
			{
				return combatant.GetShortName();
			}
			return this.GetActorName(index);
		}

		/// <summary>
		/// Gets a portrait of the actor's first combatant.
		/// </summary>
		/// <param name="index">The index of the actor.</param>
		/// <param name="portraitType">The portrait type.</param>
		public virtual IPortrait GetActorPortrait(int index, int portraitType)
		{
			Combatant combatant = ComponentHelper.GetFirstCombatant(this.GetActorObject(index));
			if(combatant != null)
			{
				return combatant.UI.GetPortrait(portraitType);
			}
			return null;
		}

		/// <summary>
		/// Replaces the custom text codes of an actor in a text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="index">The index of the actor.</param>
		public virtual void ReplaceActorTextCodes(ref string text, int index)
		{
			ICustomTextCodes textCodes = ComponentHelper.GetFirstTextCodes(this.GetActorObject(index));
			if(textCodes != null)
			{
				textCodes.ReplaceCustomTextCodes(ref text);
			}
		}

		/// <summary>
		/// Gets a prefab of the event.
		/// </summary>
		/// <param name="index">The index of the prefab.</param>
		public virtual GameObject GetPrefab(int index)
		{
			if(index >= 0 && index < this.prefab.Length)
			{
				return this.prefab[index].prefab;
			}
			return null;
		}

		/// <summary>
		/// Spawns a prefab of the event; the instance is kept as the prefab's next spawned instance.
		/// </summary>
		/// <returns>The spawned instance, or null.</returns>
		/// <param name="index">The index of the prefab.</param>
		/// <param name="position">The position.</param>
		/// <param name="rotation">The rotation.</param>
		public GameObject SpawnPrefab(int index, Vector3 position, Quaternion rotation)
		{
			GameObject original = this.GetPrefab(index);
			if(original == null)
			{
				return null;
			}
			List<GameObject> spawned = null;
			if(!this.spawnedPrefabs.TryGetValue(index, out spawned))
			{
				spawned = new List<GameObject>();
				this.spawnedPrefabs.Add(index, spawned);
			}
			GameObject instance = GameObject.Instantiate(original, position, rotation);
			spawned.Add(instance);
			return instance;
		}

		/// <summary>
		/// Gets the spawned instances of a prefab.
		/// </summary>
		/// <param name="index">The index of the prefab.</param>
		/// <param name="spawnID">The spawn ID of the instance, -1 for all instances.</param>
		public virtual List<GameObject> GetSpawnedPrefab(int index, int spawnID)
		{
			List<GameObject> list = new List<GameObject>();
			List<GameObject> spawned = null;
			if(this.spawnedPrefabs.TryGetValue(index, out spawned))
			{
				if(spawnID < 0)
				{
					list.AddRange(spawned);
				}
				else if(spawnID < spawned.Count)
				{
					list.Add(spawned[spawnID]);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets an audio clip of the event.
		/// </summary>
		/// <param name="index">The index of the audio clip.</param>
		public virtual AudioClip GetAudioClip(int index)
		{
			if(index >= 0 && index < this.audioClip.Length)
			{
				return this.audioClip[index].audioClip;
			}
			return null;
		}
		#endregion


		#region Found objects
		/// <summary>
		/// Gets the found objects stored with a key.
		/// </summary>
		/// <param name="key">The key.</param>
		public List<GameObject> GetFoundObjects(string key)
		{
			List<GameObject> list = null;
			if(this.foundObjects.TryGetValue(key, out list))
			{
				return new List<GameObject>(list);
			}
			return new List<GameObject>();
		}

		/// <summary>
		/// Gets the number of found objects stored with a key.
		/// </summary>
		/// <param name="key">The key.</param>
		public int FoundObjectsCount(string key)
		{
			List<GameObject> list = null;
			if(this.foundObjects.TryGetValue(key, out list))
			{
				return list.Count;
			}
			return 0;
		}

		/// <summary>
		/// Changes the found objects stored with a key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="list">The objects, not used by 'Clear'.</param>
		/// <param name="changeType">How the objects change the stored objects.</param>
		public void ChangeFoundObjects(string key, List<GameObject> list, ListChangeType changeType)
		{
			List<GameObject> stored = null;
			if(!this.foundObjects.TryGetValue(key, out stored))
			{
				stored = new List<GameObject>();
				this.foundObjects.Add(key, stored);
			}
			if(ListChangeType.Clear == changeType ||
				ListChangeType.Set == changeType)
			{
				stored.Clear();
			}
			if(list != null && ListChangeType.Clear != changeType)
			{
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i] != null)
					{
						if(ListChangeType.Remove == changeType)
						{
							stored.Remove(list[i]);
						}
						else
						{
							stored.Add(list[i]);
						}
					}
				}
			}
		}
		#endregion


		#region GUI boxes
		/// <summary>
		/// Adds a GUI box opened by a step, closed when the event is stopped.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		public void AddGUIBox(GUIBox box)
		{
			if(box != null && !this.guiBoxes.Contains(box))
			{
				this.guiBoxes.Add(box);
			}
		}

		/// <summary>
		/// Removes a GUI box that was closed.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		public void RemoveGUIBox(GUIBox box)
		{
			this.guiBoxes.Remove(box);
		}
		#endregion
	}
}
