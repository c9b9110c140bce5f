/*
 * Stores a music clip with a playback time so a channel can replay it from that point. When no
 * clip is stored, each method stops or fades out the channel instead.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Music clip stored.
	/// </summary>
	public class MusicClipStored
	{
		public MusicClip clip = null;
		public float time = 0f;

		public MusicClipStored (MusicClip clip, float time)
		{
			this.clip = clip;
			this.time = time;
		}

		public void Play (MusicChannel channel)
		{
			if (this.clip != null)
			{
				channel.Play(this.clip);
				// The time is set after starting the clip, so the seek applies to the newly
				// started clip.
				channel.SetTime(this.time);
			}
			else
			{
				channel.Stop();
			}
		}
		public void FadeIn (MusicChannel channel, float t, EaseType type)
		{
			if (this.clip != null)
			{
				channel.FadeIn(this.clip, t, type);
				channel.SetTime(this.time);
			}
			else
			{
				channel.FadeOut(t, type);
			}
		}
		public void FadeTo (MusicChannel channel, float t, EaseType type)
		{
			if (this.clip != null)
			{
				channel.FadeTo(this.clip, t, type);
				channel.SetTime(this.time);
			}
			else
			{
				channel.FadeOut(t, type);
			}
		}
	}
}
