using UnityEngine;

namespace MivoDor.Events.Steps
{
	#region Step Object
	/// --------------------------------------------------------------------------------
	/// PlaySoundChannel
	/// --------------------------------------------------------------------------------
	/// 
	///	<summary>
	///	Event step that plays a sound by using a sound channel.
	///	</summary>
	[ORKEditorHelp("Play Sound (Channel)", 
				   "Plays a sound on a sound channel.", 
				   "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Audio")]
	public class PlaySoundChannelStep : BaseEventStep
	{		
		/// <summary>
		/// The ID of the audio clip.
		/// </summary>
		[ORKEditorInfo(isTabPopup = true, tabPopupID = 3)]
		[ORKEditorHelp("Audio Clip", 
					   "Select the audio clip that will be played.", 
					   "")]
		public int id = 0;
		/// <summary>
		/// The sound channel.
		/// </summary>
		[ORKEditorLimit(0)]
		[ORKEditorHelp("Sound Channel", 
					   "Define the sound channel that will be used.\n" +
					   "The default channel is 0.", 
					   "")]
		public int channel = 0;
		/// <summary>
		/// Wait until the audio has finished?
		/// </summary>
		[ORKEditorHelp("Wait", 
					   "Wait until the audio clip has finished before the next step is executed.", 
					   "")]
		public bool wait = false;
		/// <summary>
		/// The audio settings.
		/// </summary>
		[ORKEditorInfo(separator = true, 
					   warning = "Changing settings of a channel's audio source will " +
					   				"affect any audio clips that'll be played on it in the future.")]
		public PlayAudioSettings audio = new PlayAudioSettings();
		
		
		// Plays the audio clip on the sound channel
		public override void Execute (Events.BaseEvent baseEvent)
		{						
			// Stays 0 when no clip is found, so the wait check below fails and the step moves on
			// at once.
			var time = 0f;
			
			// get audio clip
			var objAudioClip = baseEvent.GetAudioClip(this.id);
			// A missing clip plays nothing and is not an error, and the event still continues.
			if(objAudioClip != null)
			{
				// play audio
				time = this.audio.PlayAudio(ORK.Audio.GetSoundChannel(this.channel), objAudioClip);
			}
			
			// wait until audio is done?
			if(this.wait && time > 0)
			{
				// Waiting needs both the flag and a positive play time, so a zero time never holds
				// the event. Each branch hands control to the next step exactly once, either after
				// the time or right away.
				baseEvent.StartTime (time, this.next);
			}
			else
			{
				// Reached when waiting is off, no clip was found or the play time is not positive.
				baseEvent.StepFinished (this.next);
			}
		}
		
		// get node details
		public override string GetNodeDetails ()
		{			
			// With channel 2, clip 5 and wait on, this gives "Channel 2: Audio Clip 5 (wait)".
			return "Channel " + this.channel + ": " + 
					"Audio Clip " + this.id + 
					(this.wait ? " (wait)" : "");
		}
	}
	#endregion
	
	#region Step Object
	/// --------------------------------------------------------------------------------
	/// StopSoundChannel
	/// --------------------------------------------------------------------------------
	/// 
	///	<summary>
	///	Event step that stops a sound by using a sound channel.
	///	</summary>
	[ORKEditorHelp("Stop Sound (Channel)", 
				   "Stops a sound on a sound channel.\n" +
				   "Please note that sounds played with 'Play One Shot' can't be stopped.", 
				   "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Audio")]
	public class StopSoundChannelStep : BaseEventStep
	{		
		/// <summary>
		/// The sound channel.
		/// </summary>
		[ORKEditorLimit(0)]
		[ORKEditorHelp("Sound Channel", 
					   "Define the sound channel that will be used.\n" +
					   "The default channel is 0.", 
					   "")]
		public int channel = 0;
		
		
		// Stops the sound on the sound channel
		public override void Execute (Events.BaseEvent baseEvent)
		{	
			// stop audio clip
			ORK.Audio.GetSoundChannel (this.channel).Stop ();
			
			// done
			baseEvent.StepFinished (this.next);
		}
		
		// get node details
		public override string GetNodeDetails ()
		{			
			// With channel 0 this gives "Channel 0".
			return "Channel " + this.channel;
		}
	}
	#endregion
	
	#region Step Object
	/// --------------------------------------------------------------------------------
	/// ChangeSoundVolume
	/// --------------------------------------------------------------------------------
	/// 
	///	<summary>
	///	Change sound volume step.
	///	</summary>
	[ORKEditorHelp("Change Sound Volume", 
				   "Changes the sound volume - either sets or fades the volume.\n" + 
				   "Already playing audio clips will not be updated by this.", 
				   "")]
	[ORKEventStep(typeof(Events.BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Audio")]
	public class ChangeSoundVolumeStep : BaseEventStep
	{		
		/// <summary>
		/// The fade time.
		/// </summary>
		[ORKEditorInfo(separator = true, 
					   labelText = "Fade Time (s)")]
		[ORKEditorLayout(autoInit = true)]
		public Events.EventFloat time;
		/// <summary>
		/// The new volume.
		/// </summary>
		[ORKEditorInfo(labelText = "New Volume", 
					   label = new string[] {"Use a value between 0 and 1."})]
		public Events.EventFloat volume = new Events.EventFloat();
		/// <summary>
		/// Use sound channel?
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Use Channel", 
					   "Change the volume of a sound channel.\n" + 
					   "If disabled, the master sound volume (affecting all sound channels) will be used.", 
					   "")]
		public bool useChannel = false;
		/// <summary>
		/// The sound channel.
		/// </summary>
		[ORKEditorLimit(0)]
		[ORKEditorLayout("useChannel", true, endCheckGroup = true)]
		[ORKEditorHelp("Sound Channel", 
					   "Define the sound channel that will be changed.", 
					   "")]
		public int channel = 0;
		/// <summary>
		/// Fade the volume?
		/// </summary>
		[ORKEditorInfo(separator = true, 
					   labelText = "Fade Settings")]
		[ORKEditorHelp("Fade Volume", 
					   "Fade from the current volume to the new volume.\n" + 
					   "If disabled, the volume will be set immediately.", 
					   "")]
		public bool fade = false;
		/// <summary>
		/// The Interpolation.
		/// </summary>
		[ORKEditorLayout("fade", true)]
		[ORKEditorHelp("Interpolation", 
					   "The interpolation used for fading the volume.", 
					   "")]
		public EaseType easeType = EaseType.Linear;
		/// <summary>
		/// Wait value.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true)]
		[ORKEditorHelp("Wait", 
					   "Wait until fading the volume is done before executing the next step.", 
					   "")]
		public bool wait = false;
		
		
		// changes the sound volume
		public override void Execute (Events.BaseEvent baseEvent)
		{							
			// The wait flag only counts when fading, since setting the volume has no duration to
			// wait for.
			if(this.fade)
			{
				// Read once so the fade and the wait use the same duration.
				var fadeTime = this.time.GetValue (baseEvent);
				
				// fade volume
				if(this.useChannel)
				{
					// The target volume is evaluated at call time for this event.
					ORK.Audio.GetSoundChannel (this.channel).FadeVolume (
									this.volume.GetValue (baseEvent), 
									this.easeType, 
									fadeTime);
				}
				else
				{
					ORK.Audio.FadeSoundVolume (this.volume.GetValue (baseEvent), 
												this.easeType, 
												fadeTime);
				}
				
				// The wait length equals the fade time, so the next step starts once the fade's
				// duration has passed.
				if(this.wait)
				{
					// wait until fading is done
					baseEvent.StartTime (fadeTime, this.next);
				}
				else
				{
					// Without waiting, the fade keeps running while the event goes on.
					baseEvent.StepFinished (this.next);
				}
			}
			else
			{
				// set volume
				if(this.useChannel)
				{
					// Set directly with no interpolation.
					ORK.Audio.GetSoundChannel (this.channel).Volume = 
							this.volume.GetValue (baseEvent);
				}
				else
				{
					ORK.Audio.SoundVolume = this.volume.GetValue (baseEvent);
				}
				
				// Setting the volume is immediate, so the step always finishes here whatever the
				// wait flag holds.
				baseEvent.StepFinished (this.next);
			}
		}
		
		
		// get node details
		public override string GetNodeDetails ()
		{												
			// The fade time and the wait marker appear only in fade mode, mirroring what Execute
			// uses.
			return (this.useChannel ? "Channel " + this.channel : "Master") + 
					(this.fade ? ": Fade to " + this.volume.GetInfoText () +
							", " + this.time.GetInfoText () + "s" + (this.wait ? " (wait)" : "")
							: ": Set to " + this.volume.GetInfoText ());
		}
	}
	#endregion
}
