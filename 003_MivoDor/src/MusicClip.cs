using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A music clip of the project: an audio clip that optionally loops between two times.
	/// </summary>
	public class MusicClip : BaseIndexData
	{
		/// <summary>
		/// The name of the music clip.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the music clip.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this music clip.", "",
			expandWidth = true)]
		public string name = "";

		/// <summary>
		/// The audio clip.
		/// </summary>
		[ORKEditorHelp("Audio Clip", "Select the audio clip that is played.", "")]
		public AssetSource<AudioClip> clip = new AssetSource<AudioClip>();

		/// <summary>
		/// The clip loops.
		/// </summary>
		[ORKEditorHelp("Loop", "The music clip loops.", "")]
		public bool loop = true;

		/// <summary>
		/// The clip loops between a check time and a set time.
		/// </summary>
		[ORKEditorHelp("Use Loop Times", "The music clip jumps back to the set time when the check time is reached.", "")]
		[ORKEditorLayout("loop", true)]
		public bool useLoopTimes = false;

		/// <summary>
		/// The time (in seconds) at which the clip jumps back.
		/// </summary>
		[ORKEditorHelp("Check Time (s)", "When the music clip reaches this time, it jumps back to the set time.", "")]
		[ORKEditorLayout("useLoopTimes", true)]
		[ORKEditorLimit(0.0f, false)]
		public float checkTime = 0;

		/// <summary>
		/// The time (in seconds) the clip jumps back to.
		/// </summary>
		[ORKEditorHelp("Set Time (s)", "The time the music clip jumps back to.", "")]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		[ORKEditorLimit(0.0f, false)]
		public float setTime = 0;

		/// <summary>
		/// Creates a music clip.
		/// </summary>
		public MusicClip()
		{
		}

		/// <summary>
		/// Creates a music clip with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public MusicClip(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the audio clip.
		/// </summary>
		public AudioClip AudioClip
		{
			get { return this.clip; }
		}

		/// <summary>
		/// Checks the loop times of the playing clip: jumps back to the set time at the check time.
		/// </summary>
		/// <param name="source">The audio source playing the clip.</param>
		public void CheckLoop(AudioSource source)
		{
			if(this.loop && this.useLoopTimes && this.checkTime > this.setTime &&
				source.time >= this.checkTime)
			{
				source.time = this.setTime + (source.time - this.checkTime);
			}
		}
	}
}
