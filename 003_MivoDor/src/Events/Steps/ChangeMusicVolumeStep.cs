/*
 * An event step that changes the music volume, either for one music channel or for the master
 * music volume, by setting it at once or by fading it over time. Execute reads the
 * editor-configured fields and evaluates the event floats against the running event. It applies
 * the volume through the audio handler, then hands control to the next step, at once or after the
 * fade time. GetNodeDetails builds the node's summary text from the same fields.
 */
using MivoDor.AI;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Music Volume", "Changes the music volume - either sets or fades the volume.\n" +
	                                      "You can either change the volume of a defined music channel or" +
	                                      " the master music volume (affecting all music channels).\n" +
	                                      "This changes the overall music volume, not the volume of the playing clip.")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Music")]
	public class ChangeMusicVolumeStep : BaseEventStep
	{
		/// <summary>
		/// Only read when fade is enabled. It is evaluated once per execution, so the same duration
		/// drives both the fade and the optional wait.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Fade Time (s)")]
		[ORKEditorLayout(autoInit = true)]
		public EventFloat time;
		
		/// <summary>
		/// Evaluated each time the step runs and passed on unchanged; this step itself does not
		/// clamp it to the labelled 0 to 1 range.
		/// </summary>
		[ORKEditorInfo(labelText = "New Volume", label = new[] {"Use a value between 0 and 1."})]
		public EventFloat volume = new EventFloat();
		
		[ORKEditorHelp("Use Channel", "Change the volume of a music channel.\n" +
		                              "If disabled, the master music volume (affecting all music channels)" +
		                              " will be used.")]
		[ORKEditorInfo(separator = true)]
		public bool useChannel = false;
		
		/// <summary>
		/// Only used when useChannel is set; otherwise the master music volume is changed.
		/// </summary>
		[ORKEditorHelp("Music Channel", "Define the music channel that will be changed.")]
		[ORKEditorLimit(min = 0)]
		[ORKEditorLayout("useChannel", true, endCheckGroup = true)]
		public int channel = 0;
		
		[ORKEditorHelp("Fade Volume", "Fade from the current volume to the new volume.\n" +
		                              "If disabled, the volume will be set immediately.")]
		[ORKEditorInfo(separator = true, labelText = "Fade Settings")]
		public bool fade = false;
		
		[ORKEditorHelp("Interpolation", "The interpolation used for fading the volume.")]
		[ORKEditorLayout("fade", true)]
		public EaseType easeType = EaseType.Linear;
		
		[ORKEditorHelp("Wait", "Wait until fading the volume is done before executing the next step.")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool wait = false;
		
		
		/// <summary>
		/// Executes this step.
		/// </summary>
		/// <param name="baseEvent">Reference to the event that executed this step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if (this.fade)
			{
				// Evaluated once and reused, so the fade and the wait agree. For example, a value
				// of 2 gives a 2 s fade and, with wait on, the next step starts 2 s later.
				float time = this.time.GetValue(baseEvent);
				if (this.useChannel)
				{
					ORK.Audio.GetMusicChannel(this.channel).FadeVolume(this.volume.GetValue(baseEvent),
						this.easeType, time);
				}
				else
				{
					ORK.Audio.FadeMusicVolume(this.volume.GetValue(baseEvent), this.easeType, time);
				}
				
				// Without wait, the step finishes immediately and the fade keeps running while the
				// following steps execute.
				if (this.wait)
				{
					baseEvent.StartTime(time, this.next);
				}
				else
				{
					baseEvent.StepFinished(this.next);
				}
			}
			else
			{
				// The non-fading branch ignores time, easeType and wait and always finishes
				// immediately.
				if (this.useChannel)
				{
					ORK.Audio.GetMusicChannel(this.channel).Volume = this.volume.GetValue(baseEvent);
				}
				else
				{
					ORK.Audio.MusicVolume = this.volume.GetValue(baseEvent);
				}
				
				baseEvent.StepFinished(this.next);
			}
		}
		
		/// <summary>
		/// Returns the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// For example, channel 1 with fade and wait on reads "Channel 1: Fade to <volume>,
			// <time>s (wait)", while master with fade off reads "Master: Set to <volume>".
			return (this.useChannel ? "Channel " + this.channel + ": " : "Master: ")
				+ (this.fade ? "Fade to " + this.volume.GetInfoText() + ", " + this.time.GetInfoText() + "s"
					+ (this.wait ? " (wait)" : "")
				   : "Set to " + this.volume.GetInfoText());
		}
	}
}
