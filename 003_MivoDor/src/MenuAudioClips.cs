using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The audio clips of GUI boxes and menus: cursor, accept, cancel, fail and user change.
	/// </summary>
	public class MenuAudioClips : BaseData
	{
		[ORKEditorHelp("Sound Channel", "The sound channel the clips are played on.", "")]
		public int channel = 0;

		[ORKEditorHelp("Volume", "The volume (0-1) the clips are played with.", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		public float volume = 1;

		[ORKEditorHelp("Cursor Clip", "Played when the selection changes.", "")]
		public AssetSource<AudioClip> cursorClip = new AssetSource<AudioClip>();

		[ORKEditorHelp("Accept Clip", "Played when a choice is accepted.", "")]
		public AssetSource<AudioClip> acceptClip = new AssetSource<AudioClip>();

		[ORKEditorHelp("Cancel Clip", "Played when a box is canceled.", "")]
		public AssetSource<AudioClip> cancelClip = new AssetSource<AudioClip>();

		[ORKEditorHelp("Fail Clip", "Played when an inactive choice is accepted.", "")]
		public AssetSource<AudioClip> failClip = new AssetSource<AudioClip>();

		[ORKEditorHelp("User Change Clip", "Played when the menu user changes.", "")]
		public AssetSource<AudioClip> userChangeClip = new AssetSource<AudioClip>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MenuAudioClips"/> class.
		/// </summary>
		public MenuAudioClips()
		{
		}

		/// <summary>
		/// Plays a clip on the sound channel.
		/// </summary>
		/// <param name="clip">The clip.</param>
		private void PlayClip(AudioClip clip)
		{
			if(clip != null && ORK.Audio != null)
			{
				ORK.Audio.GetSoundChannel(this.channel).PlayOneShot(clip, this.volume);
			}
		}

		/// <summary>
		/// Plays the clip of an audio type.
		/// </summary>
		/// <param name="type">The audio type.</param>
		public void Play(GUIBoxAudioType type)
		{
			if(GUIBoxAudioType.Cursor == type)
			{
				this.PlayCursor();
			}
			else if(GUIBoxAudioType.Accept == type)
			{
				this.PlayAccept();
			}
			else if(GUIBoxAudioType.Cancel == type)
			{
				this.PlayCancel();
			}
			else if(GUIBoxAudioType.Fail == type)
			{
				this.PlayFail();
			}
		}

		/// <summary>
		/// Plays the cursor clip.
		/// </summary>
		public void PlayCursor()
		{
			this.PlayClip(this.cursorClip);
		}

		/// <summary>
		/// Plays the accept clip.
		/// </summary>
		public void PlayAccept()
		{
			this.PlayClip(this.acceptClip);
		}

		/// <summary>
		/// Plays the cancel clip.
		/// </summary>
		public void PlayCancel()
		{
			this.PlayClip(this.cancelClip);
		}

		/// <summary>
		/// Plays the fail clip.
		/// </summary>
		public void PlayFail()
		{
			this.PlayClip(this.failClip);
		}

		/// <summary>
		/// Plays the user change clip.
		/// </summary>
		public void PlayUserChange()
		{
			this.PlayClip(this.userChangeClip);
		}
	}
}
