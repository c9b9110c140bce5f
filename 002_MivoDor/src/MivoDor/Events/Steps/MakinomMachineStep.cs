using UnityEngine;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Events;
using Makinom;
using Makinom.Schematics;

/// <summary>
/// ORK event step defintion for starting a Makinom machine.
/// </summary>
namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step that starts the schematic asset as a new machine for each pair of machine object
	/// and starting object. It can also start one machine without any objects.
	/// </summary>
	[ORKEditorHelp("Makinom Machine",
	               "Starts a Makinom machine using a defined" +
	               " schematic asset.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Plugin/Makinom")]
	public class MakinomMachineStep :
		BaseEventStep, IExecutionStarter
	{
		/// <summary>
		/// The schematic asset that will be used.
		/// </summary>
		[ORKEditorHelp("Schematic Asset",
		               "The schematic asset that will be used.", "")]
		public MakinomSchematicAsset schematicAsset;
		/// <summary>
		/// Object list of the schematic objects found.
		/// </summary>
		private List<GameObject> machineList;
		/// <summary>
		/// Object list of the starting objects found.
		/// </summary>
		private List<GameObject> startList;
		/// <summary>
		/// The event using this step.
		/// </summary>
		private BaseEvent baseEvent;
		
		/// <summary>
		/// The execution type of this schematic.
		/// </summary>
		[ORKEditorHelp("Execution Type",
		               "Select how the machine will be executed:\n" +
		               "- Single: The machine can be executed once" +
		               " at the same time, i.e. it can't be executed" +
		               " again while it's already running.\n" +
		               "- Multi: The machine can be executed" +
		               " multiple times at the same time.\n" +
		               "- Blocking: The machine can be executed" +
		               " once at the same time, other 'Blocking'" +
		               " machines can't be executed while" +
		               " the machine is running.", "")]
		public MachineExecutionType executionType = 
			MachineExecutionType.Single;
		/// <summary>
		/// The update type of the started machine.
		/// </summary>
		[ORKEditorHelp("Update Type",
		               "Select in which frame update function the machine" +
		               " will be updated.", "")]
		public MachineUpdateType updateType =
			MachineUpdateType.Update;
		/// <summary>
		/// Determines if the machine will be started with a priority.
		/// </summary>
		[ORKEditorHelp("Set Priority",
		               "Set a priority for the started machine.", "")]
		public bool setPriority = false;
		/// <summary>
		/// The priority of the machine.
		/// </summary>
		[ORKEditorHelp("Priority",
		               "The priority of the started machine.\n" +
		               "The priority of machines decides which machine" +
		               " will be performed before other machines.\n" +
		               "Machines are sorted descending by their priority," +
		               " i.e. the highest priority number will be" +
		               " the first machine to execute.", "")]
		[ORKEditorLayout("setPriority", true, endCheckGroup=true)]
		public int priority = 0;
		
		/// <summary>
		/// Start without object.
		/// </summary>
		[ORKEditorHelp("Start Without Objects",
		               "Start the machine without using machine object" +
		               " and starting object.", "")]
		public bool startWithoutObjects = false;
		
		/// <summary>
		/// Overrides the input ID.
		/// </summary>
		[ORKEditorHelp("Override Input ID",
		               "Override the global input ID with a defined input ID.",
		               "")]
		[ORKEditorInfo(separator=true)]
		public bool overrideInputID = false;
		/// <summary>
		/// The input ID.
		/// </summary>
		[ORKEditorHelp("Input ID",
		               "Define the input ID that will be used by the machine.",
		               "")]
		[ORKEditorLimit(0)]
		[ORKEditorLayout("overrideInputID", true, endCheckGroup=true)]
		public int inputID = 0;
		
		/// <summary>
		/// Time between starting each machine in seconds.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorHelp("Time Between (s)",
		               "The time in seconds between starting two machines." +
		               "\nOnly used if greater than 0 and more" +
		               " than one machine will be started.",
		               "")]
		[ORKEditorLimit(0)]
		[ORKEditorLayout("startWithoutObjects", false)]
		public float timeBetween = 0;
		/// <summary>
		/// Wait for all machines to start before executing the next node.
		/// </summary>
		[ORKEditorHelp("Wait Between", 
		               "Wait for all machines to start before executing the" +
		               " next node." +
		               "\nIf disabled, the next node will execute immediately" +
		               " while this node continues.", "")]
		public bool waitBetween = true;
		/// <summary>
		/// Wait for all machines to finish before executing the next node.
		/// </summary>
		[ORKEditorHelp("Wait",
		               "Wait for all machines to finish before executing" +
		               " the next node.", "")]
		[ORKEditorLayout("waitBetween", true, endCheckGroup=true)]
		public bool wait = true;
		
		/// <summary>
		/// The object that will be the schematic object.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Machine Object")]
		public EventObjectSetting machineObject = new EventObjectSetting();
		/// <summary>
		/// The starting object for the schematic.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Starting Object")]
		public EventObjectSetting startingObject = new EventObjectSetting();
		
		/// <summary>
		/// Wait for the machine to finish before executing the next node.
		/// </summary>
		[ORKEditorHelp("Wait",
		               "Wait for the machine to finish before executing" +
		               " the next node.", "")]
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public bool waitWithoutObjects = true;
		
		/// <summary>
		/// Index of the next schematic object to execute.
		/// </summary>
		private int machineIndex = 0;
		/// <summary>
		/// Index of the next starting object.
		/// </summary>
		private int startIndex = 0;
		/// <summary>
		/// Counter for running machines.
		/// </summary>
		private int runningCounter = 0;
		
		/// <summary>
		/// Executes this ORK event step.
		/// </summary>
		/// <param name="baseEvent">Game event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The event is stored first, because ExecutionEnded and DontDestroy use it even on the
			// object-less path.
			this.baseEvent = baseEvent;
			if(this.schematicAsset != null)
			{
				if(this.startWithoutObjects)
				{
					// One machine is started with no objects. With Wait set, ExecutionEnded
					// finishes the step later instead of Execute.
					StartMachine(null, null);
					// do not wait, continue
					if(!this.waitWithoutObjects)
						baseEvent.StepFinished(this.next);
				}
				else
				{
					this.machineList = machineObject.GetObject(baseEvent);
					this.startList = startingObject.GetObject(baseEvent);
					this.machineIndex = 0;
					this.startIndex = 0;
					this.runningCounter = 0;
					// Continue indexes both lists without bounds checks, so an empty selection
					// skips straight to the next step.
					if(this.machineList.Count > 0 && this.startList.Count > 0)
					{
						Continue(baseEvent);
						if(this.waitBetween == false)
						{
							// do not wait, continue with the next node
							baseEvent.StepFinished(this.next);
						}
					}
					else
					{
						baseEvent.StepFinished(this.next);
					}
				}
			}
			else
			{
				baseEvent.StepFinished(this.next);
			}
		}

		/// <summary>
		/// Continue execution of this node.
		/// </summary>
		/// <param name="baseEvent">Game event.</param>
		public override void Continue(BaseEvent baseEvent)
		{
			bool bEnd = false;
			bool bStarted = false;
			// check for machine
			if(this.machineList[this.machineIndex] != null)
			{
				int si = this.startIndex;
				int mi = this.machineIndex;
				
				// update indices
				this.startIndex++;
				// Pairs run in machine-major order, with the starting index wrapping to 0 when the
				// machine index advances. Example: 2 machines and 2 starts give the order (0,0),
				// (0,1), (1,0), (1,1).
				if(this.startIndex >= this.startList.Count)
				{
					this.machineIndex++;
					this.startIndex = 0;
					bEnd = this.machineIndex >= this.machineList.Count;
				}
				// check for starting object
				if(this.startList[si] != null)
				{
					// start machine
					bStarted = true;
					StartMachine(this.machineList[mi], this.startList[si]);
				}
			}
			else
			{
				// object was null
				this.machineIndex++;
				bEnd = this.machineIndex >= this.machineList.Count;
			}
			// continue to the next object (if there are any)
			// a null exception means schematic was destroyed
			if(this.machineList != null)
			{
				// check the wait attributes
				if(bStarted == false || this.executionType ==
				   MachineExecutionType.Multi ||
				   (this.wait == false &&
				    this.machineIndex >= this.machineList.Count))
				{
					// not started or executing in parallel
					CheckEnd(bStarted);
				}
				else if((bStarted && this.executionType !=
				         MachineExecutionType.Multi &&
				         (this.wait == false && bEnd)) ||
				        (bStarted && this.executionType ==
				         MachineExecutionType.Multi &&
				         (this.wait == false || !bEnd)))
				{
					// end of node, next is executed in "CheckEnd"
					CheckEnd(bStarted);
				}
			}
		}
		
		/// <summary>
		/// Starts the machine.
		/// </summary>
		/// <param name="machine">Machine.</param>
		/// <param name="start">The starting object.</param>
		private void StartMachine(GameObject machine, GameObject start)
		{
			// Each start builds a fresh Schematic from the asset, and the counter counts machines
			// that are still running.
			this.runningCounter++;
			Schematic schematic = new
				Schematic(this.schematicAsset);
			// Blocking is passed as a flag. The input ID falls back to the global Makinom input ID
			// unless it is overridden.
			if(this.setPriority)
			{
				schematic.PlaySchematic(this.priority, this,
				                        machine, start,
				                        this.executionType ==
				                        MachineExecutionType.Blocking,
				                        this.updateType,
				                        this.overrideInputID ?
				                        this.inputID :
				                        Makinom.Maki.Control.InputID);
			}
			else
			{
				schematic.PlaySchematic(this, machine, start,
				                        this.executionType ==
				                        MachineExecutionType.Blocking,
				                        this.updateType,
				                        this.overrideInputID ?
				                        this.inputID :
				                        Makinom.Maki.Control.InputID);
			}
		}
		
		/// <summary>
		/// Executions the ended.
		/// </summary>
		/// <param name="startingObject">Starting object.</param>
		public void ExecutionEnded(GameObject startingObject)
		{
			// The counter drops on every end. Only the listed cases resume the step.
			this.runningCounter--;
			// check if the machine is destroyed
			// or was stopped
			if(this.startWithoutObjects)
			{
				// On the object-less path only one machine runs, so its end finishes the step when
				// Wait is set.
				if(this.waitWithoutObjects && this.baseEvent != null)
				{
					this.baseEvent.StepFinished(this.next);
				}
			}
			else if(this.machineList != null && (
				(this.executionType != MachineExecutionType.Multi &&
				 this.machineIndex < this.machineList.Count) ||
				(this.wait && this.machineIndex >= this.machineList.Count)))
			{
				CheckEnd(true);
			}
		}
		
		/// <summary>
		/// Determines that the schematic is not destroyed
		/// after the scene changes.
		/// </summary>
		public void DontDestroy()
		{
			if(this.baseEvent != null)
			{
				this.baseEvent.DontDestroy();
			}
		}
		
		/// <summary>
		/// Gets the hidden GameObject of this starter.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject GameObject
		{
			get
			{
				if(this.baseEvent != null)
				{
					return this.baseEvent.GameObject;
				}
				return null;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="Makinom.Schematics.IExecutionStarter"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool Enabled
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Check if the step is finished and whether to continue or not.
		/// </summary>
		/// <param name="doWait">If set to <c>true</c> do wait.</param>
		private void CheckEnd(bool doWait)
		{
			// a null exception means schematic was destroyed
			if(this.baseEvent != null && this.machineList != null)
			{
				// A countdown starts only after a pair that actually started and only when Time
				// Between is above 0; otherwise the next pair runs now.
				if(this.machineIndex < this.machineList.Count)
				{
					// not at end yet, continue
					if(doWait == true && this.timeBetween > 0)
					{
						// start countdown for next execution
						this.baseEvent.StartContinue(this.timeBetween,
						                             this);
					}
					else
					{
						// continue now
						Continue(this.baseEvent);
					}
				}
				else if(this.wait == false || this.runningCounter == 0)
				{
					// end
					this.machineList = null;
					this.machineIndex = 0;
					this.startList = null;
					this.startIndex = 0;
					// With Wait Between off, Execute has already finished the step, so nothing
					// more happens here.
					if(this.waitBetween == true)
					{
						// continue
						this.baseEvent.StepFinished(this.next);
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Shows "(wait)" only when both Wait Between and Wait apply.
			return (this.schematicAsset != null ?
			        this.schematicAsset.name : "") +
				(this.waitBetween && this.wait ? " (wait)" : "");
		}
	}
}
