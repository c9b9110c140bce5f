/*
 * An event step that tells one music channel to store its current music under a numeric ID, then
 * moves on to the next step at once. The channel and the ID are both editor fields limited to a
 * minimum of 0, and both default to 0.
 */
using MivoDor.AI;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Store Music", "Stores the currently playing music clip and its time position.")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Animation + Audio/Music")]
	public class StoreMusicStep : BaseEventStep
	{
		[ORKEditorHelp("Music Channel", "Define the music channel that will be stored.\nThe default channel is 0.")]
		[ORKEditorLimit(min = 0)]
		public int channel = 0;
		
		[ORKEditorHelp("Stored ID", "Define the ID used to store the clip.\n" +
		                            "You can store multiple clips by using different IDs.\n" +
		                            "The default ID is 0.")]
		[ORKEditorLimit(min = 0)]
		public int storedID = 0;
		
		
		/// <summary>
		/// Executes this step.
		/// </summary>
		/// <param name="baseEvent">Reference to the event that executed this step.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The channel is looked up first and receives the ID, so the same stored ID used on
			// different channels goes to different channel objects.
			ORK.Audio.GetMusicChannel(this.channel).StoreCurrent(this.storedID);
			
			baseEvent.StepFinished(this.next);
		}
	}
}
