using MivoDor;
using MivoDor.Events;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Makinom;
using Makinom.Behaviours;

/// <summary>
/// ORK event step defintion for starting a tagged machine.
/// </summary>
namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event step that starts tagged machines whose tags match, once per starting object. Started
	/// and ended machines are counted separately.
	/// </summary>
	[ORKEditorHelp("Makinom Tagged Machine",
	               "Starts a Makinom tagged machine on a game object" +
	               " using defined tags.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Plugin/Makinom")]
	public class MakinomTaggedMachineStep : BaseEventStep
	{
		/// <summary>
		/// Object list of the machine objects found.
		/// </summary>
		private List<TaggedMachineComponent> machineList;
		/// <summary>
		/// Object list of the starting objects found.
		/// </summary>
		private List<GameObject> startList;
		/// <summary>
		/// The event using this step.
		/// </summary>
		private BaseEvent baseEvent;
		/// <summary>
		/// The notification call that stops this step.
		/// </summary>
		private MachineEnded machineEndedCall;
		
		/// <summary>
		/// Time between starting each machine in seconds.
		/// </summary>
		[ORKEditorHelp("Time Between (s)",
		               "The time in seconds between starting two machines." +
		               "\nOnly used if greater than 0 and more" +
		               " than one machine will be started.", "")]
		[ORKEditorLimit(0)]
		public float timeBetween = 0;
		/// <summary>
		/// Wait for all machines to start before executing the next node.
		/// </summary>
		[ORKEditorHelp("Wait Between",
		               "Wait for all machines to start before executing" +
		               " the next node." +
		               "\nIf disabled, the next node will execute" +
		               " immediately while this node continues.", "")]
		public bool waitBetween = true;
		/// <summary>
		/// Wait for the machine to finish before executing the next node.
		/// </summary>
		[ORKEditorHelp("Wait",
		               "Wait for all machines to finish before" +
		               " executing the next node.", "")]
		[ORKEditorLayout("waitBetween", true, endCheckGroup=true)]
		public bool wait = true;
		/// <summary>
		/// Determines if only one tagged machine component
		/// can be executed at a time.
		/// </summary>
		[ORKEditorHelp("Single Execution",
		               "Wait for a machine to finish before starting" +
		               " the next machine.", "")]
		public bool singleExecution = false;
		
		/// <summary>
		/// Determines if all tagged machine components ignoring the objects
		/// are used.
		/// </summary>
		[ORKEditorHelp("All Machines",
		               "All available 'Tagged Machine' components" +
		               " in the scene will be used.", "")]
		[ORKEditorInfo(separator=true, labelText="Machine Object",
		               label=new string[]{
			"The game object on which the machine will be started."})]
		public bool all = false;
		/// <summary>
		/// The object that will be the hidden schematic object.
		/// </summary>
		[ORKEditorLayout("all", false, endCheckGroup=true, autoInit=true)]
		public EventObjectSetting machineObject = new EventObjectSetting();
		/// <summary>
		/// The starting object for the hidden schematic.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Starting Object", label=new string[]{
			"The game object used as starting object.",
			"The machine will be started for each object."})]
		public EventObjectSetting startingObject = new EventObjectSetting();
		
		/// <summary>
		/// Determins if either all or only one of the tags have to match.
		/// </summary>
		[ORKEditorHelp("Needed",
		               "Either all or only one of the tags must match.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75, separator=true,
		               labelText="Tag Settings")]
		public Makinom.Needed needed = Makinom.Needed.One;
		/// <summary>
		/// The tag that has to match for starting a tagged machine.
		/// </summary>
		[ORKEditorHelp("Tag",
		               "Define the tag that will be used to start" +
		               " 'Tagged Machine' components." +
		               "\nIf the tags of the machine match this tag" +
		               " (and it's variable conditions are valid), it will" +
		               " be started.", "")]
		[ORKEditorArray(false, "Add Tag",
		                "Adds a tag that will be used" +
		                " to start 'Tagged Machine' components.", "",
		                "Remove", "Removes this tag.", "",
		                isHorizontal=true)]
		public string[] tag = new string[0];
		
		/// <summary>
		/// Index of the next machine to execute.
		/// </summary>
		private int machineIndex = 0;
		/// <summary>
		/// Index of the next starting game object.
		/// </summary>
		private int startIndex = 0;
		/// <summary>
		/// Counter of started machines.
		/// </summary>
		private int startCounter = 0;
		/// <summary>
		/// Counter of ended machines.
		/// </summary>
		private int endCounter = 0;
		
		/// <summary>
		/// Executes this ORK event step.
		/// </summary>
		/// <param name="baseEvent">Game event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// All counters are reset so that a re-executed step does not carry over earlier
			// counts.
			this.machineIndex = 0;
			this.startIndex = 0;
			this.startCounter = 0;
			this.endCounter = 0;
			// The same delegate instance is reused across runs, so every machine reports its end
			// through one callback.
			if(machineEndedCall == null)
			{
				machineEndedCall =
					new MachineEnded(MachineEnded);
			}
			// setup machine and starting object(s)
			this.startList = this.startingObject.GetObject(baseEvent);
			if(this.all)
			{
				// use all machines in scene
				this.machineList = new List<TaggedMachineComponent>();
				// The scene-wide search ignores the machine object setting, and only components
				// whose tags match are kept.
				TaggedMachineComponent[] components =
						GameObject.FindObjectsOfType
							<TaggedMachineComponent>();
				if(components != null)
				{
					for(int j = 0; j < components.Length; j++)
					{
						if(components[j].startSetting.
						   CheckTags(this.tag, this.needed))
						{
							this.machineList.Add(components[j]);
						}
					}
				}
			}
			else
			{
				// get all tagged machines on machine object
				this.machineList = new List<TaggedMachineComponent>();
				// list of all objects
				List<GameObject> ml =
					this.machineObject.GetObject(baseEvent);
				for(int i = 0; i < ml.Count; i++)
				{
					if(ml[i] != null)
					{
						// check children
						TaggedMachineComponent[] components = ml[i].
							GetComponentsInChildren
							<TaggedMachineComponent>();
						if(components != null)
						{
							for(int j = 0; j < components.Length; j++)
							{
								if(components[j].startSetting.
								   CheckTags(this.tag, this.needed))
								{
									this.machineList.Add(components[j]);
								}
							}
						}
					}
				}
			}
			// Continue indexes both lists directly, so an empty list finishes the step at once.
			if(this.machineList.Count > 0 && this.startList.Count > 0)
			{
				this.baseEvent = baseEvent;
				Continue(baseEvent);
				
				// check if we want to wait between machines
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
				if(this.startIndex >= this.startList.Count)
				{
					this.machineIndex++;
					this.startIndex = 0;
					bEnd = this.machineIndex >= this.machineList.Count;
				}
				// check for starting object
				if(this.startList[si] != null)
				{
					// execute schematic
					this.startCounter++;
					// StartTag can refuse to start, for example when the conditions fail. The
					// counter is then undone so that startCounter keeps matching endCounter.
					if(this.machineList[mi].StartTag(this.startList[si],
					                                 this.tag, this.needed,
					                                 null, machineEndedCall))
					{
						bStarted = true;
					}
					else
					{
						this.startCounter--;
					}
				}
			}
			else
			{
				// machine was null
				this.machineIndex++;
				bEnd = this.machineIndex >= this.machineList.Count;
			}

			// Moves on unless this start has to be awaited. Single execution waits for each end,
			// and parallel mode waits only after the last pair.
			if(bStarted == false ||
			   (this.singleExecution && this.wait == false && bEnd) ||
			   (!this.singleExecution && (this.wait == false || !bEnd)))
			{
				// not started, end of node or executing in parallel
				CheckEnd(bStarted);
			}
		}
		
		/// <summary>
		/// Notifies the step of a machine end.
		/// </summary>
		/// <param name="machineComponent">The ended machine component.</param>
		public void MachineEnded(BaseMachineComponent machineComponent)
		{
			// Ends are counted rather than decremented. The step finishes with Wait once
			// endCounter reaches startCounter.
			this.endCounter++;
			// check if the machine is destroyed
			// or was stopped
			if(this.machineList != null && (
				(this.singleExecution && this.machineIndex < this.machineList.Count)	||
				(this.wait && this.machineIndex >= this.machineList.Count)))
			{
				CheckEnd(true);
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
				if(this.machineIndex < this.machineList.Count)
				{
					// not at end yet, continue
					if(doWait == true && this.timeBetween > 0)
					{
						// start countdown for next execution
						this.baseEvent.StartContinue(this.timeBetween, this);
					}
					else
					{
						// continue now
						Continue(this.baseEvent);
					}
				}
				else if(this.wait == false ||
				        this.startCounter == this.endCounter)
				{
					// end
					for(int i = 0; i < this.machineList.Count; i++)
					{
						// The end notification is cleared on every collected component, so a later
						// end does not call back into this step.
						if(this.machineList[i] != null)
						{
							this.machineList[i].ClearNotifyEnd();
						}
					}
					// The list is cleared rather than set to null, so a late MachineEnded still
					// gets past the null check. The index test then sends it to CheckEnd.
					this.machineList.Clear();
					this.startList = null;
					
					// check if we want to wait between machines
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
			// Example output: "All: a, b", or the machine object's info text followed by the tags.
			StringBuilder sb = new StringBuilder(this.all ? "All" :
			                                     this.machineObject.
			                                     GetInfoText()).
				Append(": ");
			for(int i = 0; i < this.tag.Length; i++)
			{
				if(i > 0)
					sb.Append(", ");
				sb.Append(this.tag[i]);
			}
			return sb.ToString();
		}
	}
}
