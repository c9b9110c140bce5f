using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Calls matching custom combatant events on combatants.
	/// </summary>
	[ORKEditorHelp("Custom Combatant Event", "Calls matching custom combatant events on combatants.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event", "Combatant/Combatant")]
	public class CustomCombatantEventStep : BaseEventStep
	{
		/// <summary>
		/// The event key defines which custom events will be called.
		/// </summary>
		[ORKEditorInfo("Event Key", "Define the key that will be used.\nCustom events on combatants matching this key will be used.", "", endFoldout = true)]
		public EventString eventKey = new EventString();

		/// <summary>
		/// Determines on which combatants the events will be called.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Combatants")]
		public EventObjectSetting onObject = new EventObjectSetting();

		/// <summary>
		/// Delay between calling two custom events.
		/// </summary>
		[ORKEditorHelp("Time Between (s)",
			 "The time in seconds between starging two combatants' custom events.\n" +
			 "Only used if greater than 0 and more than one combatant will be used.","")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0, false)]
		public float timeBetween = 0.0f;

		/// <summary>
		/// Wait for each custom event to be started before executing the next step.
		/// </summary>
		[ORKEditorHelp("Wait Between", "Wait for the custom events to be started before executing the next step.\n" +
				"If disabled, the next step will execute immediately while this step continues.", "")]
		public bool waitBetween = true;

		// wait until the custom event is finished
		[ORKEditorHelp("Wait", "Wait until a custom event finished before the next step/event is executed.","")]
		[ORKEditorLayout("waitBetween", true, endCheckGroup = true)]
		public bool wait = false;


		/// <summary>
		/// Kept so the delayed or callback-driven Finished can reach the running event after
		/// Execute returns.
		/// </summary>
		private BaseEvent baseEvent;

		/// <summary>
		/// Only valid while combatants are being iterated; cleared to null once the last one has
		/// been handled.
		/// </summary>
		private List<Combatant> list;

		private int index = 0;


		/// <summary>
		/// Executes this step and calls matching custom combatant events.
		/// </summary>
		/// <param name="baseEvent">The base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			this.baseEvent = baseEvent;
			// Combatants are collected once here, so later changes to the event objects do not
			// affect this run.
			this.list = this.onObject.GetCombatant(baseEvent);
			
			this.index = 0;
			// An empty list finishes the step at once, since Continue indexes the list without a
			// bounds check.
			if (this.list.Count > 0)
			{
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
		/// Tries to start a custom event on a combatant.
		/// </summary>
		public override void Continue(BaseEvent baseEvent)
		{
			// A missing combatant, a missing or non-faction event for the key, or an event that
			// does not apply all skip straight to the next index.
			if (this.list[this.index] != null && this.list[this.index].Setting.eventSettings.GetCustomEvent(
				this.eventKey.GetValue(baseEvent)) is KeyFactionEventSetting customEvent &&
				customEvent.HasEvent(this.list[this.index]))
			{
				// The finish callback is only passed when both flags are set, so Wait has no
				// effect without Wait Between.
				if (this.waitBetween == true && this.wait == true)
				{
					customEvent.StartEvent(this.list[this.index], this.Finished);
				}
				else
				{
					customEvent.StartEvent(this.list[this.index], null);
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
			// Example: with 3 combatants and 0.5 s between, starts happen at 0, 0.5 and 1 s.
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
			return this.onObject.GetInfoText() + ": " + this.eventKey.GetInfoText();
		}
	}
}
