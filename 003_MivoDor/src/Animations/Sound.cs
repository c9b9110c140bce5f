using UnityEngine;

namespace MivoDor.Animations
{
	/// <summary>
	/// An audio clip that is played in place of a sound type.
	/// </summary>
	public class Sound : BaseData
	{
		/// <summary>
		/// The sound type that is overridden.
		/// </summary>
		[ORKEditorHelp("Sound Type", "Select the sound type that will be overridden.", ""),
		 ORKEditorInfo(ORKDataType.SoundTypes)]
		public int typeID = 0;

		/// <summary>
		/// The audio clip played for the sound type.
		/// </summary>
		[ORKEditorHelp("Audio Clip", "Select the audio clip that will be played.", "")]
		public AudioClip audioClip;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Animations.Sound"/> class.
		/// </summary>
		public Sound()
		{
		}
	}
}
