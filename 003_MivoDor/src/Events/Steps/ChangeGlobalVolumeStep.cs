namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Event Step for changing the global volume.
	/// </summary>
	[ORKEditorHelp("Change Global Volume", "Changes the global volume - either sets or fades the volume.\n" +
		"The global volume is used to scale both music and sound volume.\n" +
		"Already playing audio clips will not be updated by this.", "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Audio")]
	public class ChangeGlobalVolumeStep : BaseEventStep
	{
		/// <summary>The time.</summary>
		[ORKEditorInfo(separator = true, labelText = "Fade Time (s)")]
		[ORKEditorLayout(autoInit = true)]
		public EventFloat time;

		/// <summary>The volume.</summary>
		[ORKEditorInfo(labelText = "New Volume", label = new string[] {
			"Use a value between 0 and 1."
		})]
		public EventFloat volume = new EventFloat();

		/// <summary>If enabled, the volume will be faded.</summary>
		[ORKEditorHelp("Fade Volume", "Fade from the current volume to the new volume.\n" +
			"If disabled, the volume will be set immediately.", "")]
		[ORKEditorInfo(separator = true, labelText = "Fade Settings")]
		public bool fade = false;

		/// <summary>The ease type for the interpolation.</summary>
		[ORKEditorHelp("Interpolation", "The interpolation used for fading the volume.", "")]
		[ORKEditorLayout("fade", true)]
		public EaseType easeType = EaseType.Linear;

		/// <summary>If enabled, it waits until the volume fade is finished.</summary>
		[ORKEditorHelp("Wait", "Wait until fading the volume is done before executing the next step.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool wait = false;


		/// <summary>
		/// Executes the Event Step.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(Events.BaseEvent baseEvent)
		{
			if(this.fade)
			{
				// The fade time is read once so the fade and the wait use the same duration.
				float time = this.time.GetValue(baseEvent);
				ORK.Audio.FadeGlobalVolume(this.volume.GetValue(baseEvent), this.easeType, time);

				// With wait, the next step starts only after the fade time has passed; without it,
				// the event continues at once while the fade runs on.
				if(this.wait)
					baseEvent.StartTime(time, this.next);
				else
					baseEvent.StepFinished(this.next);
			}
			else
			{
				// Without fade the new volume applies at once, so the step finishes immediately.
				ORK.Audio.GlobalVolume = this.volume.GetValue(baseEvent);
				baseEvent.StepFinished(this.next);
			}
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// Fade details list volume, time and the wait flag; set details list only the volume.
			return this.fade
				? "Fade to " + this.volume.GetInfoText() + ", " + this.time.GetInfoText() + "s" + (this.wait ? " (wait)" : "")
				: "Set to " + this.volume.GetInfoText();
		}
	}
}
