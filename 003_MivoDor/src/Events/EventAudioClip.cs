using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// An audio clip used by an event.
	/// </summary>
	public class EventAudioClip : BaseData
	{
		[ORKEditorInfo(labelText = "Audio Clip")]
		public AssetSource<AudioClip> audioClip = new AssetSource<AudioClip>();
	}
}
