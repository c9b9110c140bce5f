using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Plays an audio clip.
	/// </summary>
	public class PlayAudioSettings : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PlayAudioSettings"/> class.
		/// </summary>
		public PlayAudioSettings() : base()
		{
		}
	}
}
