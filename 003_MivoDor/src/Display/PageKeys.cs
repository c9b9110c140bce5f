using System;
using MivoDor.GUI;
using UnityEngine;

namespace MivoDor.Display
{
    /// <summary>
    /// The page change keys.
    /// </summary>
	public class PageKeys : BaseData
	{
		#region Public Variables
		
		/// <summary>
		/// If true, pressing the accept key (and Ok button) will also trigger a page change.
		/// </summary>
		[ORKEditorHelp("Accept Next Page", "The 'Accept' input key (and 'Ok' button) will select the next page.", "")]
		public bool acceptNext = false;
		/// <summary>
		/// If true, change pages with the defined keys.
		/// </summary>
		[ORKEditorHelp("Use Change Keys", "The page can be changed by keys.\n" +
		                                  "Changing pages is only possible if more than one page is available.", "")]
		public bool usePageKeys = false;
		/// <summary>
		/// The key to go to the next page.
		/// </summary>
		[ORKEditorHelp("Next Page", "Select the key used to select the next page.", "")]
		[ORKEditorInfo(ORKDataType.Key)]
		[ORKEditorLayout("usePageKeys", true)]
		public int nextPageKey = 0;
		/// <summary>
		/// The key to go to the previous page.
		/// </summary>
		[ORKEditorHelp("Previous Page", "Select the key used to select the previous page.", "")]
		[ORKEditorInfo(ORKDataType.Key)]
		public int prevPageKey = 0;
		
		/// <summary>
		/// Type of GUI box audio to play when changing pages.
		/// </summary>
		[ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when changing pages.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public GUIBoxAudioType pageAudioType = GUIBoxAudioType.Accept;
			
		#endregion
		
		#region Constructors

		public PageKeys()
		{}
			
		#endregion

        #region Public Methods

        /// <summary>
        /// Returns true when a page change happened, so callers can skip other input that frame;
        /// notify receives +1 or -1, never a page number.
        /// </summary>
        public bool UsePageKeys(GUIBox box, int pages, NotifyInt notify)
        {
            // A single page never reacts to the keys and returns false, so no sound plays and
            // notify is not called.
            if(this.usePageKeys && pages > 1)
            {
                // Next is checked before previous; if both keys are down in one frame, only the
                // next page (+1) is taken.
                if(ORK.InputKeys.Get(this.nextPageKey).GetButton())
                {
                    // The sound plays before notify, so it still plays if the notified code
                    // changes or closes the box.
                    box.Audio.Play(this.pageAudioType);
                    notify(1);
                    return true;
                }
                else if(ORK.InputKeys.Get(this.prevPageKey).GetButton())
                {
                    box.Audio.Play(this.pageAudioType);
                    notify(-1);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
