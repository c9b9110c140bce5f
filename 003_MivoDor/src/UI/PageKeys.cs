using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// Page keys.
	/// </summary>
	public class PageKeys : BaseData
	{
		[ORKEditorHelp("Accept Next Page", "The 'Accept' input key (and 'Ok' button) will select the next page.", "")]
		public bool acceptNext = false;
		
		[ORKEditorHelp("Use Change Keys", "The page can be changed by keys.\n" +
            "Changing pages is only possible if more than one page is available.", "")]
		public bool usePageKeys = false;
		
		/// <summary>
		/// The layout group opened here runs through pageAudioType, so the editor shows both keys
		/// and the audio only when usePageKeys is set.
		/// </summary>
		[ORKEditorHelp("Next Page", "Select the key used to select the next page.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
        [ORKEditorLayout("usePageKeys", true)]
		public int nextPageKey = 0;
		
		[ORKEditorHelp("Previous Page", "Select the key used to select the previous page.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int prevPageKey = 0;

		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when changing pages.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public GUIBoxAudioType pageAudioType = GUIBoxAudioType.Accept;

		/// <summary>
		/// Do the next page action by the accept key.
		/// </summary>
		/// <returns><c>true</c>, if the accept key was pressed, <c>false</c> otherwise.</returns>
		/// <param name="box">Box.</param>
		/// <param name="pages">Page count.</param>
		/// <param name="notify">Notify.</param>
		public bool AcceptNext(GUIBox box, int pages, NotifyInt notify)
		{
			// Returns true on any allowed accept press, even when no page change happens, so
			// callers can treat it as a normal accept.
			if (box.Controls.AcceptKey.GetButton() && ORK.Control.CheckAcceptAllowed())
			{
				// With a single page or acceptNext off there is no sound and no notify.
				if (pages > 1 && this.acceptNext)
				{
					box.Audio.Play(this.pageAudioType);
					notify(1);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Do the next/previous page actions.
		/// </summary>
		/// <returns><c>true</c>, if any keys were pressed, <c>false</c> otherwise.</returns>
		/// <param name="box">Box.</param>
		/// <param name="pages">Page count.</param>
		/// <param name="notify">Notify.</param>
		public bool UsePageKeys(GUIBox box, int pages, NotifyInt notify)
		{
			// With one page or fewer, the keys are ignored and false is returned.
			if (pages > 1 && this.usePageKeys)
			{
				// Next is checked first, so if both keys are pressed in the same frame only +1 is
				// sent.
				if (ORK.InputKeys.Get(this.nextPageKey).GetButton())
				{
					box.Audio.Play(this.pageAudioType);
					notify(1);
					return true;
				}
				else if (ORK.InputKeys.Get(this.prevPageKey).GetButton())
				{
					box.Audio.Play(this.pageAudioType);
					notify(-1);
					return true;
				}
			}
			return false;
		}
	}
}
