using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Calls matching custom events on an ability, item or equipment stored in selected data.
	/// </summary>
	[ORKEditorHelp("Custom Selected Data Event", "Calls matching custom events on an "
		+ "ability, item or equipment stored in selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event", "Event/Selected Data")]
	public class CustomSelectedDataEventStep : BaseEventStep
	{
		/// <summary>
		/// The event key defines which custom events will be called.
		/// </summary>
		[ORKEditorInfo("Event Key", "Define the key that will be used.\nCustom events on combatants matching this key will be used.", "", endFoldout = true)]
		public EventString eventKey = new EventString();

		/// <summary>
		/// Determines from which selected data the target data will be retrieved.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public EventSelectedData selectedData = new EventSelectedData();

		/// <summary>
		/// Determines on which combatants the events will be called.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Event Object")]
		public EventObjectSetting onObject = new EventObjectSetting();

		/// <summary>
		/// Sets the starting object of the custom event.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Starting Object")]
		public EventObjectSetting onObject2 = new EventObjectSetting();

		/// <summary>
		/// Delay between calling two custom events.
		/// </summary>
		[ORKEditorHelp("Time Between (s)",
			 "The time in seconds between starging two combatants' custom events.\n" +
			 "Only used if greater than 0 and more than one combatant will be used.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0, false)]
		public float timeBetween = 0.0f;

		/// <summary>
		/// Wait for each custom event to be started before executing the next step.
		/// </summary>
		[ORKEditorHelp("Wait Between", "Wait for the custom events to be started before " +
			"executing the next step.\nIf disabled, the next step will execute immediately" +
			" while this step continues.", "")]
		public bool waitBetween = true;

		// wait until the custom event is finished
		[ORKEditorHelp("Wait", "Wait until a custom event finished before the next step/event is executed.","")]
		[ORKEditorLayout("waitBetween", true, endCheckGroup = true)]
		public bool wait = false;


		/// <summary>
		/// Held for Finished, which can run after Execute returns through a callback or delay.
		/// </summary>
		private BaseEvent baseEvent;

		/// <summary>
		/// Entries may be null; Continue skips them.
		/// </summary>
		private List<IKeyEventStarter> list;

		private object eventObject = null;

		private object startingObject = null;

		private int index = 0;


		/// <summary>
		/// Executes this step and calls matching custom events.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			this.baseEvent = baseEvent;
			this.eventObject = null;
			this.startingObject = null;
			// Only abilities, items or equipment that can start key events are collected from the
			// selected data.
			this.list = SelectedDataHelper.Get<IKeyEventStarter>(
				this.selectedData.GetSelectedData(baseEvent));

			this.index = 0;
			// An empty list finishes the step at once, since Continue indexes the list without a
			// bounds check.
			if (this.list.Count > 0)
			{
				// Both objects are resolved once and shared by every started event, so each entry
				// gets the same event and starting object.
				this.eventObject = this.onObject.GetFirstObject(baseEvent);
				if (this.eventObject != null)
				{
					// A found object is replaced by the first combatant, which may be null if the
					// object has no combatant.
					this.eventObject = this.onObject.GetFirstCombatant(baseEvent);
				}

				this.startingObject = this.onObject2.GetFirstObject(baseEvent);
				if (this.startingObject != null)
				{
					this.startingObject = this.onObject2.GetFirstCombatant(baseEvent);
				}

				this.Continue(baseEvent);
				// Without Wait Between the next step runs right after the first start, while later
				// starts keep running from callbacks or delays.
				if (this.waitBetween == false)
				{
					baseEvent.StepFinished(this.next);
				}
			}
			else
			{
				baseEvent.StepFinished(this.next);
			}
		}

		/// <summary>
		/// Tries to start a custom event on target data.
		/// </summary>
		public override void Continue(BaseEvent baseEvent)
		{
			if (this.list[this.index] != null)
			{
				// The finish callback is only passed when both flags are set, so Wait has no
				// effect without Wait Between.
				if (this.waitBetween == true && this.wait == true)
				{
					this.list[this.index].StartKeyEvent(this.eventKey.GetValue(baseEvent),
						this.eventObject, this.startingObject, baseEvent.Variables,
						this.Finished);
				}
				else
				{
					this.list[this.index].StartKeyEvent(this.eventKey.GetValue(baseEvent),
						this.eventObject, this.startingObject, baseEvent.Variables, null);
					this.Finished();
				}
			}
			else
			{
				this.Finished();
			}
		}

		/// <summary>
		/// Called when a custom event is finished or the delay is over.
		/// </summary>
		public void Finished()
		{
			this.index++;
			// With a positive delay the next start is scheduled on the base event, which calls
			// Continue later.
			if (this.index < this.list.Count)
			{
				if (this.timeBetween > 0)
				{
					this.baseEvent.StartContinue(this.timeBetween, this);
				}
				else
				{
					this.Continue(this.baseEvent);
				}
			}
			else
			{
				// References are dropped so the step keeps no objects between runs.
				this.eventObject = null;
				this.startingObject = null;
				this.list = null;
				this.index = 0;
				// Without Wait Between the step was already finished in Execute, so finishing
				// again here would advance the event twice.
				if (this.waitBetween)
				{
					this.baseEvent.StepFinished(this.next);
				}
			}
		}
		
		/// <summary>
		/// Gets the node details shown in the editor behind the step type name.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.selectedData.GetInfoText() + ": " +
				 this.eventKey.GetInfoText();
		}
	}
}
