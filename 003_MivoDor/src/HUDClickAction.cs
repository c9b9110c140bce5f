/*
 * Holds the editor-configured reaction to clicking a HUD element and carries it out through
 * CheckClick. CheckClick first requires the press to have lasted at least clickReleaseAfter
 * seconds. It then dispatches on clickType to call a global event, start a game event with the
 * active group leader, open or close a menu screen for a player-controlled combatant, or apply
 * each HUDToggle in order. Every handled type returns true and, when clickConsume is set, flags
 * the click as consumed, even if its action did nothing. PlayAudio plays the configured clip on
 * the chosen channel, but the toggle branch never calls it.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Settings for the HUD click action, usable for HUD elements.
	/// </summary>
	public class HUDClickAction : BaseData
	{
		/// <summary>
		/// Define type of the click.
		/// </summary>
		[ORKEditorHelp("Click Type", "Clicking/touching this HUD element will trigger:\n" +
				"- Global Event: Calls a global event.\n" +
				"- Menu Screen: Calls a selected menu screen with it's current user (usually the player or the last combatant using the menu screen).\n" +
				"- Toggle HUD: Toggles HUDs on or off.\n" +
                "- Game Event: Starts a game event using the player as 'Event Object' and 'Starting Object' actor.", "")]
		public HUDInfoClickType clickType = HUDInfoClickType.GlobalEvent;
        /// <summary>
        /// Global event ID.
        /// </summary>
        [ORKEditorHelp("Global Event", "Select the global event that will be called.", "")]
		[ORKEditorLayout("clickType", HUDInfoClickType.GlobalEvent, endCheckGroup=true), 
			ORKEditorInfo(dataType=ORKDataType.GlobalEvents)]
		public int globalEventID = 0;
        /// <summary>
        /// Called menu screen ID.
        /// </summary>
        [ORKEditorHelp("Menu Screen", "Select the menu screen that will be called.", "")]
        [ORKEditorLayout("clickType", HUDInfoClickType.MenuScreen),
            ORKEditorInfo(dataType = ORKDataType.MenuScreens)]
        public int callScreenID = 0;
        /// <summary>
        /// If a called screen is closed if it is already open.
        /// </summary>
        [ORKEditorHelp("Close Screen", "The screen will be closed if it is already opened.", "")]
        public bool closeScreen = false;
        /// <summary>
        /// Use requirement.
        /// </summary>
        [ORKEditorHelp("Use Requirement", "A defined requirement must be valid to enable calling the menu screen.", "")]
        public bool screenUseReq = false;
        /// <summary>
        /// Requirement ID for "Read Only" HUDs.
        /// </summary>
        [ORKEditorHelp("Requirement", "Select the requirement that must be valid.", "")]
        [ORKEditorLayout("screenUseReq", true, endCheckGroup = true, endGroups = 2),
         ORKEditorInfo(dataType = ORKDataType.Requirements)]
        public int screenReqID = 0;
        /// <summary>
        /// The time the player must wait before the click is released.
        /// </summary>
        [ORKEditorHelp("Released After (s)", "The time in seconds the player must wait before releasing the click/touch to start the click action.", ""),
            ORKEditorInfo(separator = true), ORKEditorLimit(min = 0, hardMin = false)]
        public float clickReleaseAfter = 0f;
        /// <summary>
        /// Click consume.
        /// </summary>
        [ORKEditorHelp("Consume Click", "The click will be consumed by the click action.\n" +
                "E.g. a click on a shortcut slot can't trigger using the shortcut.", "")]
        public bool clickConsume = true;
        /// <summary>
        /// The click clip.
        /// </summary>
        [ORKEditorHelp("Click Clip", "Select the audio clip that will be played when clicking this HUD element.\n" +
            "Select none to not play an audio clip.", "")]
        public AssetSource<AudioClip> clickClip = new AssetSource<AudioClip>();
        /// <summary>
        /// Index of the sound channel PlayAudio requests from ORK.Audio; the editor limit of 0 is
        /// not a hard minimum.
        /// </summary>
        [ORKEditorHelp("Sound Channel", "Define the sound channel that will be used.\n" +
            "The default channel is 0.", ""),
            ORKEditorLimit(min = 0, hardMin = false)]
        public int channel = 0;
        /// <summary>
        /// The clip volume.
        /// </summary>
        [ORKEditorHelp("Volume", "The volume used to play the click clip (between 0 and 1).", ""),
            ORKEditorLimit(min = 0, max =  1)]
        public float clickVolume = 1.0f;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.HUDClickAction"/> class.
        /// </summary>
		public HUDClickAction() : base()
		{
		}
        
        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void SetData(DataObject data)
        {
            // Base data is applied first, then the clip source gets to process the stored
            // "clickClip" entry.
            base.SetData(data);
            this.clickClip.Upgrade(data, "clickClip");
        }
        
        /// <summary>
        /// Plays the audio.
        /// </summary>
        public void PlayAudio()
        {
            // Plays the clip once on the configured channel at clickVolume.
            ORK.Audio.GetSoundChannel(this.channel).PlayOneShot(this.clickClip, this.clickVolume);
        }
        
        /// <summary>
        /// Checks the click.
        /// </summary>
        /// <returns><c>true</c>, if click was checked, <c>false</c> otherwise.</returns>
        /// <param name="combatant">Combatant.</param>
        /// <param name="releasedAfter">Released after in seconds.</param>
        /// <param name="clickConsumed">Click consumed.</param>
		public bool CheckClick(Combatant combatant, float releasedAfter, ref bool clickConsumed)
        {
            // Presses released before clickReleaseAfter seconds fall through to false, and nothing
            // is consumed. Example: with 0.5 configured, a release after 0.3 does nothing, and one
            // after 0.6 runs the action.
            if(releasedAfter >= this.clickReleaseAfter)
            {
                if(HUDInfoClickType.GlobalEvent == this.clickType)
                {
                    this.PlayAudio();
                    // The global event is called with null as its starting object.
                    ORK.GlobalEvents.CallGlobalEvent(this.globalEventID, null);
                    if(this.clickConsume)
                    {
                        // clickConsumed is only ever set to true here, never reset, so a value
                        // already true from the caller stays true.
                        clickConsumed = true;
                    }
                    return true;
                }
                else if(HUDInfoClickType.GameEvent == this.clickType)
                {
                    this.PlayAudio();
                    // The asset source is converted to the event. Audio and consumption happen
                    // even when the result is null and no event starts.
                    ORKGameEvent gameEvent = this.gameEvent;
                    if(gameEvent != null)
                    {
                        // The active group's leader is used as both the event object and the
                        // starting object.
                        ORK.GameEventTicker.StartEvent(gameEvent, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader);
                    }
                    if(this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if(HUDInfoClickType.MenuScreen == this.clickType)
                {
                    // A null or non-player-controlled combatant opens nothing, but the click is
                    // still consumed and true is returned below.
                    if(combatant != null && combatant.IsPlayerControlled())
                    {
                        MivoDor.Menu.MenuScreen screen = ORK.MenuScreens.Get(this.callScreenID);
                        // Closing takes priority when closeScreen is on and the screen is open. If
                        // closeScreen is off, an open screen goes to the else branch and is shown
                        // again with this combatant.
                        if(this.closeScreen && MenuStatus.Opened == screen.Status)
                        {
                            this.PlayAudio();
                            screen.Close();
                        }
                        else if(!this.screenUseReq || ORK.Requirements.Get(this.screenReqID).Check())
                        {
                            this.PlayAudio();
                            // The user is assigned before Show.
                            screen.Combatant = combatant;
                            screen.Show();
                        }
                    }
                    if(this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if(HUDInfoClickType.ToggleHUD == this.clickType)
                {
                    // A null array toggles nothing. Unlike the other branches, no audio is played
                    // here.
                    if(this.hudToggle != null)
                    {
                        for(int i = 0; i < this.hudToggle.Length; i++)
                        {
                            // Each toggle is applied in array order, so two toggles on the same
                            // HUD in Toggle mode cancel each other.
                            this.hudToggle[i].Use();
                        }
                    }
                    if(this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
            }
            // Reached on an early release or a clickType not handled above.
            return false;
        }
        
		/// <summary>
		/// Auto-initialized field, shown in the editor only for the GameEvent click type.
		/// </summary>
		[ORKEditorHelp("Game Event", "Select a game event that will be started.", "")]
		[ORKEditorLayout("clickType", HUDInfoClickType.GameEvent, endCheckGroup=true, autoInit=true)]
		public AssetSource<ORKGameEvent> gameEvent;

		/// <summary>
		/// The toggles applied in order by the ToggleHUD branch; shown only for that click type.
		/// </summary>
		[ORKEditorArray(false, "Add HUD", "Adds a HUD that will be toggled.", "", "Remove", "Removes this HUD toggle.", "",
			isCopy = true, isMove = true, foldout = true,
			foldoutText =	new string[] { "HUD Toggle", "Define the HUD and how it will be toggled.", "" }),
			ORKEditorLayout("clickType", HUDInfoClickType.ToggleHUD, endCheckGroup=true, autoInit=true)]
		public HUDToggle[] hudToggle;
	}
}
