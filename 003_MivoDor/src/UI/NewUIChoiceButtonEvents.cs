/*
 * Holds the settings for three optional game events tied to a new UI choice button: when it
 * becomes highlighted, stops being highlighted, and is accepted. The class only stores these asset
 * references and starts no event itself; each field starts as an empty AssetSource rather than
 * null.
 */
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Events used by a new UI choice button.
	/// </summary>
	public class NewUIChoiceButtonEvents : BaseData
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container
		
		[ORKEditorHelpAttribute("Select Event", "Select a game event that will be used when the choice is selected (starts being highlighted).\n" +
			"The button's game object will be available as 'Starting Object' actor, the GUI box as 'Event Object' actor.", "")]
		public AssetSource<ORKGameEvent> selectEvent = new AssetSource<ORKGameEvent>();

		[ORKEditorHelpAttribute("Deselect Event", "Select a game event that will be used when the choice is deselected (stops being highlighted).\n" +
			"The button's game object will be available as 'Starting Object' actor, the GUI box as 'Event Object' actor.", "")]
		public AssetSource<ORKGameEvent> deselectEvent = new AssetSource<ORKGameEvent>();

		/// <summary>
		/// Steps in this event shouldn't count on the button object lasting, since closing the GUI
		/// box can disable or destroy it mid-event.
		/// </summary>
		[ORKEditorHelpAttribute("Accept Event", "Select a game event that will be used when the choice is accepted " +
			"(e.g. via 'Accept' input key or click).\n" +
			"The button's game object will be available as 'Starting Object' actor, the GUI box as 'Event Object' actor.\n" +
			"Please note that the button might be disabled/destroyed during the event due to the GUI box being closed.", "")]
		public AssetSource<ORKGameEvent> acceptEvent = new AssetSource<ORKGameEvent>();

		/***mcd***/ //endcontainer
        //end/settings
    }
}
