using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;
using Makinom.Schematics;
using Makinom.Schematics.Nodes;

/// <summary>
/// Schematic Node defintion for ORK Game Events.
/// </summary>
namespace Makinom.Schematics.Nodes
{
	/// <summary>
	/// Schematic node that starts the event asset once for every pair of event object and starting
	/// object, in event-major order. With 2 event objects and 3 starting objects it starts 6
	/// events: all 3 starting objects on the first event object, then all 3 on the second.
	/// </summary>
	[EditorHelp("ORK Game Event",
	            "Starts an ORK Framework game event using a defined game event asset.",
	            "")]
	[NodeInfo("Plugin/ORK Framework")]
	public class ORKGameEventNode : BaseSchematicNode, IEventStarter
	{
		/// <summary>
		/// Game event asset that will be used.
		/// </summary>
		[EditorHelp("Event Asset", "The game event asset that will be used.", "")]
		public ORKGameEvent eventAsset;
		/// <summary>
		/// Object list of the event objects found.
		/// </summary>
		private List<GameObject> eventList;
		/// <summary>
		/// Object list of the starting objects found.
		/// </summary>
		private List<GameObject> startList;
		/// <summary>
		/// The schematic used to execute this node.
		/// </summary>
		private Schematic schematic;
		
		/// <summary>
		/// Single execution of one event at a time.
		/// </summary>
		[EditorHelp("Single Execution",
		            "Start one event at a time." +
		            "\nThe next event will be started after" +
		            " the previous event finished.", "")]
		public bool singleExecution = false;
		/// <summary>
		/// Determines if the event will be executed if the game is paused.
		/// </summary>
		[EditorHelp("In Pause", "The game event will also be executed" +
		            " when the game is paused.", "")]
		public bool inPause = false;
		
		/// <summary>
		/// Time between starting each event in seconds.
		/// </summary>
		[EditorInfo(separator=true)]
		[EditorHelp("Time Between (s)",
		            "The time in seconds between starting two events." +
		            "\nOnly used if greater than 0 and more" +
		            " than one event will be started.", "")]
		[EditorLimit(0)]
		public float timeBetween = 0;
		/// <summary>
		/// Wait for all events to start before executing the next node.
		/// </summary>
		[EditorHelp("Wait Between",
		            "Wait for all events to start before executing" +
		            " the next node." +
		            "\nIf disabled, the next node will execute" +
		            " immediately while this node continues.", "")]
		public bool waitBetween = true;
		/// <summary>
		/// Wait for the event to finish before executing the next node.
		/// </summary>
		[EditorHelp("Wait",
		            "Wait for all events to finish before executing" +
		            " the next node.", "")]
		[EditorLayout("waitBetween", true, endCheckGroup=true)]
		public bool wait = true;
		
		/// <summary>
		/// The object that will start the event.
		/// </summary>
		[EditorInfo(separator=true, titleLabel="Event Object")]
		public SchematicObjectSelection eventObject =
			new SchematicObjectSelection();
		/// <summary>
		/// The starting object of the event.
		/// </summary>
		[EditorInfo(separator=true, titleLabel="Starting Object")]
		public SchematicObjectSelection startingObject =
			new SchematicObjectSelection();
		/// <summary>
		/// Index of the next event to execute.
		/// </summary>
		private int eventIndex = 0;
		/// <summary>
		/// Index of the next starting object.
		/// </summary>
		private int startIndex = 0;
		/// <summary>
		/// Counter for running events.
		/// </summary>
		private int runningCounter = 0;
		
		/// <summary>
		/// Executes this ORK schematic node.
		/// </summary>
		/// <param name="schematic">Schematic.</param>
		public override void Execute(Schematic schematic)
		{
			if(this.eventAsset != null)
			{
				// Lists left over from an earlier run go back to the pool before being replaced,
				// so re-executing the node does not leak pooled lists.
				if(this.eventList != null)
					Makinom.Maki.Pooling.GameObjectLists.Add(this.eventList);
				this.eventList = eventObject.GetObjects(schematic);
				if(this.startList != null)
					Makinom.Maki.Pooling.GameObjectLists.Add(this.startList);
				this.startList = startingObject.GetObjects(schematic);
				eventIndex = 0;
				startIndex = 0;
				this.runningCounter = 0;
				// Both lists must be non-empty, because Continue indexes into each without
				// checking the count first.
				if(this.eventList.Count > 0 && this.startList.Count > 0)
				{
					this.schematic = schematic;
					if(this.waitBetween == false)
					{
						this.schematic.AddLockNode(this);
					}
					Continue(schematic);
					// With Wait Between off, the node locks itself in the schematic and passes
					// control on at once. CheckEnd releases the lock later instead of calling
					// NodeFinished a second time.
					if(this.waitBetween == false)
					{
						// do not wait, continue with the next node
						schematic.NodeFinished(this.next);
					}
				}
				else
				{
					// Empty selections end the node right away, and both lists still go back to
					// the pool.
					Makinom.Maki.Pooling.GameObjectLists.Add(this.eventList);
					this.eventList = null;
					Makinom.Maki.Pooling.GameObjectLists.Add(this.startList);
					this.startList = null;
					schematic.NodeFinished(this.next);
				}
			}
			else
			{
				schematic.NodeFinished(this.next);
			}
		}
		
		/// <summary>
		/// Continue execution of this node.
		/// </summary>
		/// <param name="schematic">Schematic.</param>
		public override void Continue(Schematic schematic)
		{
			// bEnd is only set once the last pair has been consumed. bStarted stays false when
			// either object of the pair is null.
			bool bEnd = false;
			bool bStarted = false;
			// check for game event
			if(this.eventList[this.eventIndex] != null)
			{
				// The pair is captured before the indices advance, so the indices already point at
				// the next pair when StartEvent runs.
				int si = this.startIndex;
				int ei = this.eventIndex;
				
				// update indices
				this.startIndex++;
				// The starting index wraps to 0 whenever the event index advances. A null event
				// object skips all of its starting objects at once.
				if(this.startIndex >= this.startList.Count)
				{
					this.eventIndex++;
					this.startIndex = 0;
					bEnd = this.eventIndex >= this.eventList.Count;
				}
				// check for starting object
				if(this.startList[si] != null)
				{
					// start game event
					bStarted = true;
					StartEvent(this.eventList[ei], this.startList[si]);
				}
			}
			else
			{
				// game event was null
				this.eventIndex++;
				bEnd = this.eventIndex >= this.eventList.Count;
			}
			// continue to the next event (if there are any)
			// a null exception means schematic was destroyed
			if(this.eventList != null)
			{
				// check the wait attributes
				if(bStarted == false || this.singleExecution == false ||
				   (this.wait == false &&
				   this.eventIndex >= this.eventList.Count))
				{
					// not started or executing in parallel
					CheckEnd(bStarted);
				}
				else if((bStarted && this.singleExecution &&
				         (this.wait == false && bEnd)) ||
				        (bStarted && !this.singleExecution &&
				         (this.wait == false || bEnd)))
				{
					// end of node, next is executed in "CheckEnd"
					CheckEnd(bStarted);
				}
			}
		}
		
		/// <summary>
		/// Starts the ORK game event.
		/// </summary>
		/// <param name="evt">Event.</param>
		/// <param name="start">The starting object.</param>
		private void StartEvent(GameObject evt, GameObject start)
		{
			// The counter is raised before the event starts, so an event that ends at once and
			// calls EventEnded cannot drive the counter below zero early.
			this.runningCounter++;
			// add ticker component to event object
			evt.AddComponent<MivoDor.Behaviours.GameEventTicker>().
				StartEvent(this.eventAsset, this,
				           start, null, this.inPause);
		}
		
		/// <summary>
		/// Check if the node is finished and whether to continue or not.
		/// </summary>
		/// <param name="doWait">If set to <c>true</c> do wait.</param>
		private void CheckEnd(bool doWait)
		{
			// a null exception means schematic was destroyed
			if(this.schematic != null && this.eventList != null)
			{
				// Pairs are still left, so the node either waits Time Between or recurses straight
				// into Continue. Time Between is only applied after a pair that actually started.
				if(this.eventIndex < this.eventList.Count)
				{
					// not at end yet, continue
					if(doWait == true && this.timeBetween > 0)
					{
						// start countdown for next execution
						this.schematic.StartContinue(this.timeBetween, this);
					}
					else
					{
						// continue now
						Continue(this.schematic);
					}
				}
				else if(this.wait == false || this.runningCounter == 0)
				{
					// end
					Makinom.Maki.Pooling.GameObjectLists.Add(this.eventList);
					this.eventList = null;
					this.eventIndex = 0;
					Makinom.Maki.Pooling.GameObjectLists.Add(this.startList);
					this.startList = null;
					this.startIndex = 0;
					// The end path has to match how Execute began: NodeFinished when Wait Between
					// held the schematic, and RemoveLockNode when the node had locked itself.
					if(this.waitBetween == true)
					{
						// continue
						this.schematic.NodeFinished(this.next);
					}
					else
					{
						// end node execution
						this.schematic.RemoveLockNode(this);
					}
				}
			}
		}
		
		/// <summary>
		/// Call to notify that the event is finished.
		/// </summary>
		public void EventEnded()
		{
			// Only two cases resume the node here. With single execution, the next pair waits for
			// this end. With Wait, the last running event decides the finish.
			this.runningCounter--;
			// check if the schematic is destroyed
			// or was stopped
			if(this.eventList != null && (
				(this.singleExecution && this.eventIndex < this.eventList.Count) ||
				(this.wait && this.eventIndex >= this.eventList.Count)))
			{
				CheckEnd(true);
			}
		}
		
		/// <summary>
		/// Determines that the schematic is not destroyed after the scene changes.
		/// </summary>
		public void DontDestroy()
		{
			if(this.schematic != null)
			{
				this.schematic.DontDestroy();
			}
		}
		
		/// <summary>
		/// Call after the scene was loaded if DontDestroy is used.
		/// </summary>
		public void OnSceneLoaded()
		{
		}
		
		/// <summary>
		/// Gets the GameObject of this starter.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject GameObject
		{
			get
			{
				if(this.schematic != null)
				{
					return this.schematic.GameObject;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Shows "(wait)" only when both Wait Between and Wait are set, since Wait is hidden
			// and ignored otherwise.
			return (this.eventAsset != null ? this.eventAsset.name : "") +
				(this.waitBetween && this.wait ? " (wait)" : "");
		}
		
		/// <summary>
		/// Gets the color of the node in the schematic editor.
		/// </summary>
		/// <value>The color of the editor.</value>
		public override Color EditorColor
		{
			get
			{
				return Makinom.Maki.EditorSettings.machineNodeColor;
			}
		}
	}
}
