/*
 * Configures and runs the action triggered by clicking a HUD element that belongs to a specific
 * combatant. CheckClick waits for the press to reach clickReleaseAfter seconds, then branches on
 * clickType. The branches can open or close a menu screen for that combatant, switch the menu
 * user, switch the player, select the combatant as a battle target, call a global event, start a
 * game event, or apply HUD toggles. The combatant is dereferenced without a null check in the
 * menu, user-change and player-change branches, so callers must pass one there. Each handled
 * branch returns true and, if clickConsume is set, marks the click consumed whether or not
 * anything happened. Audio plays only when an action is actually taken, except in the global and
 * game event branches, where it always plays, and in the toggle branch, where it never does.
 */
using UnityEngine;

namespace MivoDor
{
    /// <summary>
    /// Settings for the HUD combatant click action, usable for HUD elements.
    /// </summary>
    public class HUDCombatantClickAction : BaseData
    {
        /// <summary>
        /// Define type of the click.
        /// </summary>
        [ORKEditorHelp("Click Type", "Clicking/touching this HUD element will trigger:\n" +
                "- Menu Screen: Calls a selected menu screen with the combatant as user (only player group members).\n" +
                "- Change Menu User: Changes the menu user to the combatant in all opened menu screens and shops (only player group members).\n" +
                "- Change Player: Changes the player combatant (i.e. leader of the player group) to the combatant (only player group members).\n" +
                "- Select Target: Selects the combatant as a target in battle (like clicking on the combatant's game object).\n" +
                "- Global Event: Calls a global event using the combatant as the 'Starting Object' actor.\n" +
                "- Toggle HUD: Toggles HUDs on or off.\n" +
                "- Game Event: Starts a game event using the combatant as 'Event Object' and 'Starting Object' actor.", "")]
        public HUDCombatantClickType clickType = HUDCombatantClickType.MenuScreen;
        /// <summary>
        /// Called menu screen ID.
        /// </summary>
        [ORKEditorHelp("Menu Screen", "Select the menu screen that will be called.", "")]
        [ORKEditorLayout("clickType", HUDCombatantClickType.MenuScreen),
            ORKEditorInfo(dataType = ORKDataType.MenuScreens)]
        public int callScreenID = 0;
        /// <summary>
        /// If a called screen is closed if it is already open.
        /// </summary>
        [ORKEditorHelp("Close Screen", "The screen will be closed if it is already opened.\n" +
                "If 'Allow User Change' is enabled, the screen will only be closed when clicking on the combatant that is the current menu user.", "")]
        public bool closeScreen = false;
        /// <summary>
        /// Only matters while closeScreen is on. When true, an open screen is closed only if its
        /// current combatant is the clicked one. Clicking another member instead reshows the screen
        /// with that member as user.
        /// </summary>
        [ORKEditorHelp("Allow User Change", "The screen will only be closed when clicking on the combatant that is the current menu user.", "")]
        [ORKEditorLayout("closeScreen", true, endCheckGroup = true)]
        public bool closeScreenChange = true;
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
		/// Global event ID.
		/// </summary>
		[ORKEditorHelp("Global Event", "Select the global event that will be called.\nThe combatant is used as the starting object", "")]
		[ORKEditorLayout("clickType", HUDCombatantClickType.GlobalEvent, endCheckGroup=true),
		 ORKEditorInfo(dataType=ORKDataType.GlobalEvents)]
		public int globalEventID = 0;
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
        /// Channel index requested from ORK.Audio in PlayAudio; the editor minimum of 0 is soft.
        /// </summary>
        [ORKEditorHelp("Sound Channel", "Define the sound channel that will be used.\n" +
            "The default channel is 0.", ""),
            ORKEditorLimit(min = 0, hardMin = false)]
        public int channel = 0;
        /// <summary>
        /// The clip volume.
        /// </summary>
        [ORKEditorHelp("Volume", "The volume used to play the click clip (between 0 and 1).", ""),
            ORKEditorLimit(min = 0, max = 1)]
        public float clickVolume = 1.0f;

        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.HUDCombatantClickAction"/> class.
        /// </summary>
        public HUDCombatantClickAction()
            : base()
        {
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="data">Data.</param>
        public override void SetData(DataObject data)
        {
            // Runs the base load first, then lets the clip source handle its stored "clickClip"
            // entry.
            base.SetData(data);
            this.clickClip.Upgrade(data, "clickClip");
        }

        /// <summary>
        /// Plays the audio.
        /// </summary>
        public void PlayAudio()
        {
            // One-shot playback of the clip on the chosen channel at clickVolume.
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
            // Releases shorter than clickReleaseAfter return false without consuming; e.g. 1 s
            // configured, 0.8 s released does nothing.
            if (releasedAfter >= this.clickReleaseAfter)
            {
                if (HUDCombatantClickType.MenuScreen == this.clickType)
                {
                    // Non-player-controlled combatants do nothing here, but the click still counts
                    // as handled.
                    if (combatant.IsPlayerControlled())
                    {
                        MivoDor.Menu.MenuScreen screen = ORK.MenuScreens.Get(this.callScreenID);
                        // Example with closeScreenChange on: the screen is open for member A;
                        // clicking A closes it, while clicking B fails this test and the else
                        // branch shows the screen for B.
                        if (this.closeScreen && MenuStatus.Opened == screen.Status &&
                            (!this.closeScreenChange || screen.Combatant == combatant))
                        {
                            this.PlayAudio();
                            screen.Close();
                        }
                        else if (!this.screenUseReq || ORK.Requirements.Get(this.screenReqID).Check())
                        {
                            this.PlayAudio();
                            // The user is set before Show.
                            screen.Combatant = combatant;
                            screen.Show();
                        }
                    }
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.ChangeMenuUser == this.clickType)
                {
                    // Acts only for player-controlled combatants while a menu or shop is open;
                    // otherwise only consumption applies.
                    if(combatant.IsPlayerControlled() && 
                        (ORK.Menu.AnyMenu || ORK.Menu.AnyShop))
                    {
                        this.PlayAudio();
                        ORK.Menu.ChangeUser(combatant, true, true);
                    }
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.ChangePlayer == this.clickType)
                {
                    // Clicking the current leader or a non-player-controlled combatant changes
                    // nothing and plays no sound.
                    if(combatant.IsPlayerControlled() && combatant != ORK.Game.ActiveGroup.Leader)
                    {
                        this.PlayAudio();
                        ORK.Game.PlayerHandler.SetPlayer(combatant, false);
                    }
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.SelectTarget == this.clickType)
                {
                    // Audio depends on the battle system accepting the click, while consumption
                    // and the true result do not.
                    if(ORK.Battle.CombatantClicked(combatant))
                    {
                        this.PlayAudio();
                    }
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.GlobalEvent == this.clickType)
                {
                    this.PlayAudio();
                    // Unlike HUDClickAction, the clicked combatant is passed as the global event's
                    // starting object.
                    ORK.GlobalEvents.CallGlobalEvent(this.globalEventID, combatant);
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.GameEvent == this.clickType)
                {
                    this.PlayAudio();
                    // Sound and consumption happen even if the converted event is null and nothing
                    // starts.
                    ORKGameEvent gameEvent = this.gameEvent;
                    if (gameEvent != null)
                    {
                        // The clicked combatant serves as both event object and starting object.
                        ORK.GameEventTicker.StartEvent(gameEvent, combatant, combatant);
                    }
                    if (this.clickConsume)
                    {
                        clickConsumed = true;
                    }
                    return true;
                }
                else if (HUDCombatantClickType.ToggleHUD == this.clickType)
                {
					// A null array is skipped, and this branch plays no audio.
					if(this.hudToggle != null)
					{
						for(int i = 0; i < this.hudToggle.Length; i++)
						{
							// Toggles are applied in array order; two Toggle-mode entries for one
							// HUD cancel out.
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
            // Early releases and unhandled click types end here.
            return false;
        }
        
        /// <summary>
        /// Auto-initialized, and visible in the editor only when clickType is GameEvent.
        /// </summary>
        [ORKEditorHelp("Game Event", "Select a game event that will be started.", "")]
        [ORKEditorLayout("clickType", HUDCombatantClickType.GameEvent, endCheckGroup = true, autoInit = true)]
        public AssetSource<ORKGameEvent> gameEvent;

        /// <summary>
        /// Toggle list used by the ToggleHUD branch, in order.
        /// </summary>
        [ORKEditorArray(false, "Add HUD", "Adds a HUD that will be toggled.", "", "Remove", "Removes this HUD toggle.", "",
            isCopy = true, isMove = true, foldout = true,
            foldoutText = new string[] { "HUD Toggle", "Define the HUD and how it will be toggled.", "" }),
            ORKEditorLayout("clickType", HUDCombatantClickType.ToggleHUD, endCheckGroup = true, autoInit = true)]
        public HUDToggle[] hudToggle;
    }
}
