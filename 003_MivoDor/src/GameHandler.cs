using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MivoDor.Behaviours;

namespace MivoDor {
    /// <summary>
    /// Represents the handler game wrapper.
    /// </summary>
    public class GameHandler : ISaveData {
        #region Class Events

        // Represents the event handler for calling the command New Game.
        /// <summary>
        /// Represents the delegate for handling notifications.
        /// </summary>
        public event Notify NewGameCalled {
            add { newGameHandler += value; }
            remove { newGameHandler -= value; }
        }

        // Represents the event handler for calling the command Exit Game.
        /// <summary>
        /// Represents the delegate for handling notifications.
        /// </summary>
        public event Notify ExitGameCalled {
            add { exitGameHandler += value; }
            remove { exitGameHandler -= value; }
        }

        // Represents the event handler for difficulty changes.
        /// <summary>
        /// Represents the delegate for handling notifications.
        /// </summary>
        public event Notify DifficultyChanged {
            add { difficultyChangedHandler += value; }
            remove { difficultyChangedHandler -= value; }
        }

        #endregion

        #region Class Variables

        // Represents the instance of the game handler.
        private static GameHandler instance = null;

        /// <summary>
        /// Gets the instance of the game hanlder.
        /// </summary>
        /// <returns>The instance.</returns>
        public static GameHandler Instance() {
            // Lazily created singleton: the constructor stores itself in the static field, so the
            // return value of new is discarded on purpose.
            if (instance == null) {
                new GameHandler();
            }
            return instance;
        }

        // Private constructor.
        private GameHandler() {
            // A second construction only logs an error and leaves the first instance in place; the
            // new object is never used.
            if (instance != null) {
                Debug.LogError("You can't create two instances of GameHandler!");
            } else {
                instance = this;
            }
        }

        /// <summary>
        /// Clears the hanlder.
        /// </summary>
        /// <param name="initVariables">If set to <c>true</c> initialize variables.</param>
        public void Clear(bool initVariables) {
            // Runtime rates are a per-game copy of the configured rates, so changing them never
            // alters the settings data; the array length always matches the currency count at
            // clear time.
            this.exchangeRate = new float[ORK.Currencies.Count];
            System.Array.Copy(ORK.Currencies.exchangeRate, exchangeRate, ORK.Currencies.Count);

            this.storedScene = null;

            // player
            if (playerHandler != null) {
                // Existing sub-handlers are reset in place rather than replaced, so references
                // held elsewhere stay valid across a new game.
                this.playerHandler.Init();
            } else {
                this.playerHandler = PlayerHandler.Instance;
            }
            // variables
            if (initVariables && Application.isPlaying) {
                this.variableHandler.Clear();
                ORK.GameSettings.initialVariables.SetVariables(this.variableHandler);
                this.selectedData.Clear();
            }

            // console
            consoleHandler.Clear();
            
            // messages
            logHandler.Clear();
            bestiary.Clear();

            // scenes
            if (sceneHandler != null) {
                this.sceneHandler.Clear();
            }
            // combatants
            if (combatantHandler != null) {
                this.combatantHandler.Clear(true);
            }
            // interactions
            if (interactionHandler != null) {
                this.interactionHandler.Clear();
            }
            // quests
            if (questHandler != null) {
                this.questHandler.Clear();
            }
            // faction
            if (faction != null) {
                this.faction.Init();
            } else {
                this.faction = FactionHandler.Instance;
            }
            
            // Resets all pause and freeze counters without touching the time scale stacks, so
            // stale stack entries can remain after a clear.
            gameTime = 0;
            
            pauseGame = 0;
            pauseTime = 0;
            timeScale = 1;
            freezeCount = 0;

            areaID = -1;
            // A fresh list is assigned rather than cleared, so a list handed out earlier keeps its
            // old contents.
            visitedAreas = new List<int>();

            
            // Unblocks every input key, control map and HUD, and HUDs go back to their initial
            // toggle state; LoadGame relies on this to only set the blocked flags to true.
            for(int i = 0; i < ORK.InputKeys.Count; ++i) {
                ORK.InputKeys.Get(i).Blocked = false;
            }
            for (int i = 0; i < ORK.ControlMaps.Count; ++i) {
                ORK.ControlMaps.Get(i).Blocked = false;
            }
            for(int i = 0; i < ORK.HUDs.Count; ++i) {
                HUDSetting hud = ORK.HUDs.Get(i);
                hud.Blocked = false;
                hud.SetInitialToggleState();
            }
        }

        /// <summary>
        /// Inits the handler.
        /// </summary>
        public void Init() {
            // create
            this.variableHandler = new VariableHandler(true);
            this.selectedData = new SelectedDataHandler();
            this.consoleHandler = new ConsoleHandler(false);
            this.logHandler = new LogHandler();
            this.bestiary = new BestiaryHandler();
            this.faction = FactionHandler.Instance;
            // create combatant handler
            this.combatantHandler = ORK.Access.CreateCombatantHandler();
            // player
            this.playerHandler = PlayerHandler.Instance;
            // scene
            if (sceneHandler == null) {
                this.sceneHandler = new SceneHandler();
            }
            // Interactions
            if (interactionHandler == null) {
                this.interactionHandler = new InteractionHandler();
            }
            // set max battle size
            if (Application.isPlaying) {
                if (ORK.Battle != null) {
                    ORK.Battle.PlayerMaxBattleGroupSize = ORK.GameSettings.playerGroup.maxBattleGroup;
                    ORK.Battle.PlayerMaxBattleReserveSize = ORK.GameSettings.playerGroup.maxBattleReserve;
                }
            }
            // quests
            if (questHandler == null) {
                questHandler = new QuestHandler();
            }
            // Must run last, after all sub-handlers exist, because Clear calls into them.
            Clear(true);
        }

        #endregion

        #region Running

        // If the game is running.
        private bool gameRunning = false;

        /// <summary>
        /// Gets or sets a value indicating whether the game is running.
        /// </summary>
        /// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
        public bool Running {
            get { return gameRunning; }
            set { gameRunning = value; }
        }

        #endregion

        #region Camera
        private Camera mainCamera = null;

        /// <summary>
        /// Gets or sets the main camera.
        /// </summary>
        /// <value>The camera.</value>
        public Camera Camera {
            get {
                // Falls back to the first camera when no camera is tagged as main; the cache is
                // refreshed whenever the cached camera is null or destroyed, and the UI camera is
                // updated each time.
                if (mainCamera == null) {
                    mainCamera = Camera.main;
                    if (mainCamera == null && Camera.allCamerasCount > 0) {
                        mainCamera = Camera.allCameras[0];
                    }
                    ORK.GUI.UpdateUICamera();
                }
                return mainCamera;
            }
            set {
                // The UI camera is only updated on an actual change.
                if (mainCamera != value) {
                    mainCamera = value;
                    ORK.GUI.UpdateUICamera();
                }
            }
        }

        #endregion

        #region Languages

        // The language ID.
        private int languageID = 0;

        /// <summary>
        /// Gets or sets the language ID.
        /// </summary>
        /// <value>The language ID.</value>
        public int Language {
            get { return languageID; }
            set {
                // Setting the same language again does nothing, so the HUDs are not rebuilt
                // needlessly.
                if (languageID != value) {
                    // new laguage id
                    languageID = value;
                    // update
                    if (ORK.SaveGameMenu.storeOptionLanguage) {
                        // The language is only remembered in PlayerPrefs when the save game menu
                        // is set to store it.
                        PlayerPrefs.SetInt("languageID", languageID);
                    }
                    // The save file list is marked as changed, since its displayed texts depend on
                    // the language.
                    ORK.SaveGame.FilesChanged();
                    ORK.GUI.RecreateHUDs();
                }
            }
        }

        #endregion

        #region Difficulties

        // The difficulty ID.
        private int difficultyID = 0;

        /// <summary>
        /// Gets or sets the difficulty ID.
        /// </summary>
        /// <value>The difficulty ID.</value>
        public int Difficulty {
            get { return difficultyID; }
            set {
                // The event only fires on a real change.
                if (difficultyID != value) {
                    // new id
                    difficultyID = value;
                    // call event
                    if (difficultyChangedHandler != null) {
                        difficultyChangedHandler();
                    }
                }
            }
        }

        #endregion

        #region Auto Save

        // The auto save slot.
        private int autoSaveSlot = 0;

        /// <summary>
        /// Gets or sets the auto save slot.
        /// </summary>
        /// <value>The auto save slot.</value>
        public int AutoSaveSlot {
            get { return autoSaveSlot; }
            set { autoSaveSlot = value; }
        }

        #endregion

        #region Text Speed

        // The text speed.
        private int textSpeed = 1;

        /// <summary>
        /// Gets or sets the text speed.
        /// </summary>
        /// <value>The text speed.</value>
        public int TextSpeed {
            get {
                return textSpeed;
            }
            set {
                textSpeed = value;
                // Negative values are clamped to 0; there is no upper bound.
                if (textSpeed < 0) {
                    textSpeed = 0;
                }
            }
        }

        #endregion
        
        #region Random Battle

        // The random battle chance.
        private float randomBattleChance = 100;

        /// <summary>
        /// Gets or sets the random battle chance.
        /// </summary>
        /// <value>The chance.</value>
        public float RandomBattleChance {
            get { return randomBattleChance; }
            set {
                randomBattleChance = value;
                // Clamped at 0 with no upper bound; values are in percent, as the default of 100
                // suggests.
                if (randomBattleChance < 0) {
                    randomBattleChance = 0;
                }
            }
        }

        // The random battle factor.
        private float randomBattleFactor = 1;
        // The random battle factor time stamp.
        private float randomBattleFactorTimestamp = 0;

        /// <summary>
        /// Sets the random battle factor for a specific time.
        /// </summary>
        /// <param name="factor">Factor.</param>
        /// <param name="time">Time.</param>
        public void SetRandomBattleFactor(float factor, float time) {
            // The override expires in game time, so it does not run out while game time is paused.
            // For example, at game time 50 with time 30, the factor holds until game time 80.
            this.randomBattleFactorTimestamp = gameTime + time;
            this.randomBattleFactor = factor;
        }

        /// <summary>
        /// Gets the random battle factor.
        /// </summary>
        /// <value>The random battle factor.</value>
        public float RandomBattleFactor {
            get {
                // While the override is active, the stored percentage is returned directly, and
                // status bonuses are ignored.
                if (randomBattleFactorTimestamp > gameTime) {
                    return randomBattleFactor / 100f;
                }
                // Otherwise the configured base factor for the leader plus each battle member's
                // random battle bonus, as a fraction. For example, a base of 100 plus bonuses of
                // 20 and -10 gives 110 / 100 = 1.1.
                float add = 0f;
                List<Combatant> battle = this.ActiveGroup.GetBattle();
                for (int i = 0; i < battle.Count; i++) {
                    add += battle[i].Status.GetRandomBattleBonus();
                }
                return (ORK.Battle.Settings.randomBattleFactor.GetValue(this.ActiveGroup.Leader, this.ActiveGroup.Leader) + add) / 100f;                
            }
        }
        #endregion
        
        #region Player
        private PlayerHandler playerHandler;

        /// <summary>
        /// Gets the <see cref="PlayerHandler"/>.
        /// </summary>
        /// <value>The player handler.</value>
        public PlayerHandler PlayerHandler {
            get { return playerHandler; }
        }

        /// <summary>
        /// Get the active player game object.
        /// </summary>
        /// <returns>The player.</returns>
        public GameObject GetPlayer() {
            return this.playerHandler.GetPlayer();
        }

        /// <summary>
        /// Gets the player's active group.
        /// </summary>
        /// <value>The active group.</value>
        public Group ActiveGroup {
            get { return playerHandler.ActiveGroup; }
        }

        #endregion

        #region Areas
        private int areaID = -1;
        private List<int> visitedAreas;

        /// <summary>
        /// Gets the area identifier.
        /// </summary>
        /// <value>The area identifier.</value>
        public int AreaID {
            get { return areaID; }
        }
        /// <summary>
        /// Sets the area.
        /// </summary>
        /// <param name="id">Area ID.</param>
        /// <param name="show">If areanotification should be opened.</param>
        public void SetArea(int id, bool show) {
            if (this.areaID != id) {
                this.areaID = id;
                // The area counts as new when it is not yet in the visited list. A repeat call
                // with the current area returns early, so re-entering only counts after leaving.
                bool success = !this.visitedAreas.Contains(this.areaID);

                // show
                if (show && ((!ORK.GameSettings.showAreasOnce) | success)) {
                    Area area = ORK.Areas.Get(this.areaID);
                    if (area.ownLayout) {
                        // The new-area layout is only chosen when showAreasOnce is off; with it
                        // on, first visits use the regular layout.
                        if (!ORK.GameSettings.showAreasOnce && success && area.useNewAreaNotification) {
                            if (area.newAreaLayout != null) {
                                area.newAreaLayout.Show(area);
                            }
                        } else {
                            if (area.layout != null) {
                                area.layout.Show(area);
                            }
                        }
                    } else if (!ORK.GameSettings.showAreasOnce && success && ORK.GameSettings.useNewAreaNotification) {
                        ORK.GameSettings.newAreaNotificationLayout.Show(area);
                    } else {
                        ORK.GameSettings.areaNotificationLayout.Show(area);
                    }
                }

                // add
                if (success) {
                    this.visitedAreas.Add(this.areaID);
                }
            }
        }

        #endregion

        #region Messages
        private LogHandler logHandler;

        /// <summary>
        /// Gets the log handler.
        /// </summary>
        /// <value>The log handler.</value>
        public LogHandler Logs {
            get { return logHandler; }
        }
        #endregion
        
        #region Quests
        private QuestHandler questHandler;

        /// <summary>
        /// Gets the quest handler.
        /// </summary>
        /// <value>The quest handler.</value>
        public QuestHandler Quests {
            get { return questHandler; }
        }

        #endregion

        #region Bestiary
        private BestiaryHandler bestiary;

        /// <summary>
        /// Gets the bestiary handler.
        /// </summary>
        /// <value>The bestiary.</value>
        public BestiaryHandler Bestiary {
            get { return bestiary; }
        }

        #endregion
        
        #region Exchange Rates

        // The exchange rate.
        private float[] exchangeRate = null;

        /// <summary>
        /// Sets the exchange rate.
        /// </summary>
        /// <param name="currencyID">Currency ID.</param>
        /// <param name="rate">Rate.</param>
        public void SetExchangeRate(int currencyID, float rate) {
            // ID 0 can't be changed here, although it can be read. Rates are floored at 0.0001 so
            // that ExchangeCurrency never divides by zero.
            if (currencyID > 0 && currencyID < this.exchangeRate.Length) {
                this.exchangeRate[currencyID] = Mathf.Max(0.0001f, rate);
            }
        }

        /// <summary>
        /// Gets the exchange rate.
        /// </summary>
        /// <returns>The exchange rate.</returns>
        /// <param name="currencyID">Currency ID.</param>
        public float GetExchangeRate(int currencyID) {
            // Unknown IDs read as a rate of 1 instead of throwing.
            if (currencyID >= 0 && currencyID < this.exchangeRate.Length) {
                return this.exchangeRate[currencyID];
            }
            return 1f;
        }

        /// <summary>
        /// Exchanges the currency values.
        /// </summary>
        /// <returns>The currency.</returns>
        /// <param name="currencyID">Currency ID.</param>
        /// <param name="money">Money.</param>
        /// <param name="newCurrencyID">New currency ID.</param>
        public int ExchangeCurrency(int currencyID, float money, int newCurrencyID) {
            // Converts by dividing by the source rate and multiplying by the target rate, then
            // truncates toward zero. For example, 10 at rate 2 converted to rate 3 gives 10 / 2 *
            // 3 = 15. IDs are not range checked, unlike in Get/SetExchangeRate.
            if (currencyID != newCurrencyID) {
                money /= this.exchangeRate[currencyID];
                money *= this.exchangeRate[newCurrencyID];                
            }
            return (int)money;
        }

        #endregion

        #region Handle

        /// <summary>
        /// Pauses the game.
        /// </summary>
        /// <param name="pause">If set to <c>true</c> pause.</param>
        /// <param name="setPauseTime">If set to <c>true</c> sets the pause time.</param>
        /// <param name="setFreezePause">If set to <c>true</c> set freeze pause.</param>
        public void PauseGame(bool pause, bool setPauseTime, bool setFreezePause) {
            // Pausing is reference counted: each pause needs a matching unpause, and extra
            // unpauses are clamped at 0.
            bool last = this.Paused;
            
            this.pauseGame += pause ? (1) : (-1);
            if (pauseGame < 0) {
                this.pauseGame = 0;
            }
            // Controls are only blocked or unblocked when the paused state actually flips, which
            // keeps the control block count balanced.
            if (last != this.Paused) {
                ORK.Control.SetBlockControl(this.Paused ? 1 : -1, true);
            }

            // Time pause and freeze use their own counters, so callers must pass the same flags
            // when unpausing as when pausing.
            if (setPauseTime) {
                this.PauseTime(pause);
            }
            if (setFreezePause) {
                this.FreezeTime(pause);
            }
        }

        // If the game is paused.
        private int pauseGame = 0;

        /// <summary>
        /// Returns <c>true</c> if the game is paused, <c>false</c> otherwise.
        /// </summary>
        /// <value><c>true</c> if paused; otherwise, <c>false</c>.</value>
        public bool Paused {
            get { return this.pauseGame > 0; }
        }

        /// <summary>
        /// Freezes the time.
        /// </summary>
        /// <param name="freeze">If set to <c>true</c> freeze.</param>
        public void FreezeTime(bool freeze) {
            // Freeze is counted too; Unity's time scale is set to 0 while any freeze is held.
            bool last = this.freezeCount > 0;
            
            this.freezeCount += freeze ? (1) : (-1);
            if (this.freezeCount < 0) {
                this.freezeCount = 0;
            }

            if (this.freezeCount > 0) {
                // UnityTimeScale only pushes onto its stack when the value changes, so nested
                // freezes push once, but every unfreeze pops. Unbalanced calls can pop a scale
                // that was set by other code.
                this.UnityTimeScale = 0;
            } else {
                this.ResetUnityTimeScale();
            }

            // Animations are only refreshed when the frozen state flips.
            if (last != this.freezeCount > 0) {
                this.Combatants.UpdateAnimations();
            }
        }

        /// <summary>
        /// Pauses the game time.
        /// </summary>
        /// <param name="pause">If set to <c>true</c> pause.</param>
        public void PauseTime(bool pause) {
            // Counted like pause; while above 0, Tick stops advancing game time.
            this.pauseTime += pause ? (1) : (-1);
            if (this.pauseTime < 0) {
                this.pauseTime = 0;
            }
        }

        // If the game's time is paused.
        private int pauseTime = 0;

        /// <summary>
        /// Gets a value indicating whether the game is paused.
        /// </summary>
        /// <value><c>true</c> if time paused; otherwise, <c>false</c>.</value>
        public bool TimePaused {
            get { return pauseTime > 0; }
        }

        #endregion

        #region Time
        // A timer for gametime and in-game watch.
        private float gameTime = 0;

        /// <summary>
        /// Gets or sets the game's global time seconds.
        /// </summary>
        /// <value>The game time seconds.</value>
        public float GameTime {
            get { return gameTime; }
            set { gameTime = value; }
        }

        /// <summary>
        /// Gets the formatted game time.
        /// </summary>
        /// <returns>The formatted game time.</returns>
        public string GetTimeString() {
            return this.GetTimeString(this.gameTime);
        }

        /// <summary>
        /// Gets the formatted time for time m.
        /// </summary>
        /// <returns>The formatted time.</returns>
        /// <param name="t">T.</param>
        public string GetTimeString(float t) {
            // Formats as h:mm:ss with hours unpadded and unbounded. For example, 3725.9 gives
            // "1:02:05"; fractions are truncated.
            int hours = (int)(t / 3600.0f);
            t -= hours * 3600;
            int minutes = (int)(t / 60.0f);
            t -= minutes * 60;
            int seconds = (int)t;
            
            string text = hours.ToString() + ":";
            if (minutes < 10) text += "0";
            text += minutes.ToString() + ":";
            if (seconds < 10) text += "0";
            text += seconds.ToString();
            
            return text;
        }

        #endregion

        #region Time Scale

        // The time scale.
        private float timeScale = 1;

        /// <summary>
        /// Gets or sets the time scale.
        /// </summary>
        /// <value>The time scale.</value>
        public float TimeScale {
            get {
                // A freeze reports 0 here, but the stored scale stays the same and is returned
                // again after unfreezing.
                return this.freezeCount > 0 ? (0) : (timeScale);
            }
            set {
                // The old value is pushed only on change, so ResetTimeScale restores it. Negative
                // values are clamped to 0 after the push.
                if (this.timeScale != value) {
                    this.timeScaleStack.Push(this.timeScale);
                    this.timeScale = Mathf.Max(0, value);
                    this.Combatants.UpdateAnimations();
                }
            }
        }

        // If <c>> 0</c>, the game is frozen.
        private int freezeCount = 0;
        // The unity timescale stack.
        private Stack<float> unityTimeScaleStack = new Stack<float>();
        // The time scale stack.
        private Stack<float> timeScaleStack = new Stack<float>();

        /// <summary>
        /// Resets the time scale to its previous value.
        /// </summary>
        public void ResetTimeScale() {
            if (this.timeScaleStack.Count > 0) {
                // An empty stack leaves the scale unchanged.
                this.timeScale = this.timeScaleStack.Pop();
            }
        }

        /// <summary>
        /// Gets or sets the unity time scale.
        /// </summary>
        /// <value>The unity time scale.</value>
        public float UnityTimeScale {
            get {
                return Time.timeScale;
            }
            set {
                if (Time.timeScale != value) {
                    this.unityTimeScaleStack.Push(Time.timeScale);
                    Time.timeScale = value;
                }
            }
        }

        /// <summary>
        /// Resets the unity time scale to its previous value.
        /// </summary>
        public void ResetUnityTimeScale() {
            if (this.unityTimeScaleStack.Count > 0) {
                Time.timeScale = this.unityTimeScaleStack.Pop();
            }
        }

        /// <summary>
        /// Gets the delta time.
        /// </summary>
        /// <value>The delta time.</value>
        public float DeltaTime {
            // The three delta times share the time scale and freeze, and each uses its own
            // difficulty factor.
            get { return Time.deltaTime * this.TimeScale * ORK.Difficulties.GetTimeFactor(); }
        }

        /// <summary>
        /// Gets the delta time for movement.
        /// </summary>
        /// <value>The delta movement time.</value>
        public float DeltaMovementTime {
            get { return Time.deltaTime * this.TimeScale * ORK.Difficulties.GetMovementFactor(); }
        }

        /// <summary>
        /// Gets the delta time for battles.
        /// </summary>
        /// <value>The delta battle time.</value>
        public float DeltaBattleTime {
            get { return Time.deltaTime * this.TimeScale * ORK.Difficulties.GetBattleFactor(); }
        }

        /// <summary>
        /// Gets the factor for animation speed.
        /// </summary>
        /// <value>The animation factor.</value>
        public float AnimationFactor {
            // There is no Time.deltaTime here; this is a speed multiplier, not a duration.
            get { return this.TimeScale * ORK.Difficulties.GetAnimationFactor(); }
        }

        #endregion
        
        #region Globals
        // A collection of various game objects referenced by keys.
        private Dictionary<string, List<GameObject>> globalObjects = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// Modifies the global objects list.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="list">List.</param>
        /// <param name="changeType">Change type.</param>
        public void ChangeGlobalObjects(string key, List<GameObject> list, ListChangeType changeType) {
            // Clear keeps the key with an empty list, so GlobalObjectsCount then returns 0.
            if (ListChangeType.Clear == changeType) {
                if (globalObjects.ContainsKey(key)) {
                    this.globalObjects[key].Clear();
                }
            } else if (ListChangeType.Set == changeType) {
                // Set replaces the contents; null entries in the given list are skipped.
                if (globalObjects.ContainsKey(key)) {
                    this.globalObjects[key].Clear();
                } else {
                    this.globalObjects.Add(key, new List<GameObject>());
                }
                for (int i = 0; i < list.Count; i++) {
                    if (list[i] != null) {
                        globalObjects[key].Add(list[i]);
                    }
                }
            } else {
                // Add and Remove create the key if it is missing; Remove then leaves an empty
                // entry. Add allows duplicates.
                if (!globalObjects.ContainsKey(key)) {
                    this.globalObjects.Add(key, new List<GameObject>());
                }
                for (int i = 0; i < list.Count; i++) {
                    if (list[i] != null) {
                        if (changeType == ListChangeType.Add) {
                            globalObjects[key].Add(list[i]);
                        } else if (ListChangeType.Remove == changeType) {
                            globalObjects[key].Remove(list[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the global objects.
        /// </summary>
        /// <returns>The global objects.</returns>
        /// <param name="key">Key.</param>
        public List<GameObject> GetGlobalObjects(string key) {
            if (this.globalObjects.ContainsKey(key)) {
                // Returns a copy, so callers can't change the stored list. Unlike the ref
                // overload, destroyed objects are included.
                return new List<GameObject>(this.globalObjects[key]);
            }
            return new List<GameObject>();
        }

        /// <summary>
        /// Gets the global objects.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="list">The adding list.</param>
        public void GetGlobalObjects(string key, ref List<GameObject> list) {
            List<GameObject> gl = null;
            if (this.globalObjects.TryGetValue(key, out gl)) {
                // Appends only live objects; list must be non-null, and a missing key leaves it
                // untouched.
                for (int i = 0; i < gl.Count; i++) {
                    if (gl[i] != null) {
                        list.Add(gl[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the global objects count.
        /// </summary>
        /// <returns>The global objects count.</returns>
        /// <param name="key">Key.</param>
        public int GlobalObjectsCount(string key) {
            if (this.globalObjects.ContainsKey(key)) {
                return this.globalObjects[key].Count;
            }
            return 0;
        }

        #endregion

        #region Start
        // Represents the event handler for new game.
        private Notify newGameHandler = null;
        // Represents the event handler for exit game.
        private Notify exitGameHandler = null;
        // Represents the difficulty changed notification.
        private Notify difficultyChangedHandler;

        /// <summary>
        /// Starts a new game.
        /// </summary>
        /// <param name="loadScene">If set to <c>true</c> load the first scene.</param>
        public void NewGame(bool loadScene) {
            // Save and statistics data are reset before the handler's own Clear. Variables are
            // kept, because false is passed.
            ORK.SaveGame.Clear();
            ORK.Statistic.Clear();
            
            if (ORK.MainMenu.newGameStopMusic) {
                ORK.Audio.StopMusic();
            }

            this.Clear(false);

            // Joins the configured start group into the player's active group.
            if (ORK.MainMenu.setStartGroup) {
                // set group
                ORK.CombatantGroups.Get(ORK.MainMenu.startGroupID).Join(this.ActiveGroup, false, Vector3.zero);
            }

            ORK.Plugins.OnNewGame();
            
            // block
            ORK.Game.Running = true;
            // set toggle states
            ORK.Battle.CameraSettings.SetToggleStartState();
            
            // battle size
            ORK.Battle.PlayerMaxBattleGroupSize = ORK.GameSettings.playerGroup.maxBattleGroup;
            ORK.Battle.PlayerMaxBattleReserveSize = ORK.GameSettings.playerGroup.maxBattleReserve;

            // call event handler
            if (newGameHandler != null) {
                // Listeners fire after the groups and battle sizes are set, and before any scene
                // loads.
                newGameHandler();
            }
            // load scene
            if (loadScene && !string.IsNullOrEmpty(ORK.MainMenu.newGameScene)) {
                // The scene changer object takes over loading the new game scene, and the start
                // event runs from that flow.
                SceneChanger sc = new GameObject("_NewGameSceneChanger").AddComponent<SceneChanger>();
                sc.waitFaidIn = true;
                sc.NewGameScene();
                sc.StartEvent(null);
            }
            // call
            else {
                // Without a scene to load, the current scene is treated as freshly loaded.
                ORK.GlobalEvents.InitGlobalEvents();

                // checkingScene is set around SceneLoaded so that it does not start the SceneCheck
                // coroutine, which would stop Running on the main menu scene.
                this.checkingScene = true;
                this.SceneLoaded();
                this.checkingScene = false;

                // Registers every open scene, including additively loaded ones.
                this.LoadAllActiveScenes();

                this.CallStartEvent();
            }
        }

        /// <summary>
        /// Calls the game's start event.
        /// </summary>
        public void CallStartEvent() {
            // The cast throws if startEvent is set to a different type.
            ORKGameEvent startEvent = (ORKGameEvent)ORK.MainMenu.startEvent;
            if (startEvent != null) {
                ORK.GameEventTicker.StartEvent(startEvent, null, null, null, false);
            }
        }

        #endregion

        #region Variables
        private VariableHandler variableHandler;

        /// <summary>
        /// Gets the variable handler.
        /// </summary>
        /// <value>The variable handler.</value>
        public VariableHandler Variables {
            get { return variableHandler; }
        }

        #endregion

        #region Selected Data
        private SelectedDataHandler selectedData;

        /// <summary>
        /// Gets the selected data handler.
        /// </summary>
        /// <value>The selected data handler.</value>
        public SelectedDataHandler SelectedData {
            get { return selectedData; }
        }
        #endregion

        #region Scenes
        private SceneHandler sceneHandler;

        /// <summary>
        /// Gets the scene handler.
        /// </summary>
        /// <value>The scene handler.</value>
        public SceneHandler Scene {
            get { return sceneHandler; }
        }
        #endregion

        #region Combatants
        private CombatantHandler combatantHandler;

        /// <summary>
        /// Gets the combatant handler.
        /// </summary>
        /// <value>The combatants.</value>
        public CombatantHandler Combatants {
            get { return combatantHandler; }
            set { combatantHandler = value; }
        }
        #endregion

        #region Interactions
        private InteractionHandler interactionHandler;

        /// <summary>
        /// Gets the interaction handler.
        /// </summary>
        /// <value>The interactions.</value>
        public InteractionHandler Interactions {
            get { return interactionHandler; }
        }

        #endregion
        #region Factions
        // Represents the faction handler.
        private FactionHandler faction = null;

        /// <summary>
        /// Gets the faction.
        /// </summary>
        /// <value>The faction.</value>
        public FactionHandler Faction {
            get { return faction; }
        }

        #endregion
        #region Console
        // Represents the console handler.
        private ConsoleHandler consoleHandler;

        /// <summary>
        /// Gets the console.
        /// </summary>
        /// <value>The console.</value>
        public ConsoleHandler Console {
            get { return consoleHandler; }
        }

        #endregion

        #region Stored Scene
        // Represents the current stored scene.
        private SceneTarget storedScene = null;

        /// <summary>
        /// Stores the current scene for later returns.
        /// </summary>
        /// <param name="loadSceneMode">Load scene mode.</param>
        /// <param name="loadAsync">If set to <c>true</c>, loads the scene asynchronous.</param>
        public void StoreScene(LoadSceneMode loadSceneMode, bool loadAsync) {
            // Stores the active scene by name; without a field leader object, the target keeps its
            // default type and position.
            this.storedScene = new SceneTarget(SceneManager.GetActiveScene().name, -1);
            this.storedScene.loadSceneMode = loadSceneMode;
            this.storedScene.loadAsync = loadAsync;

            GameObject player = ORK.Game.ActiveGroup.FieldLeader.GameObject;
            if (player != null) {
                this.storedScene.type = SceneTargetType.Position;
                this.storedScene.position = player.transform.position;
                this.storedScene.yRot = player.transform.eulerAngles.y;
            }
        }

        /// <summary>
        /// Gets the stored scene.
        /// </summary>
        /// <returns>The stored scene.</returns>
        public SceneTarget GetStoredScene() {
            return this.storedScene;
        }

        /// <summary>
        /// Clears the stored scene.
        /// </summary>
        public void ClearStoredScene() {
            this.storedScene = null;
        }
        #endregion

        #region Game Over
        /// <summary>
        /// Starts the game over event.
        /// </summary>
        public void GameOver() {
            // Menus and shops are closed before the game over scene loads.
            ORK.Menu.CloseAllMenus(true);
            ORK.Menu.CloseAllShops();
            ORK.GameSettings.gameOver.LoadScene();
        }

        /// <summary>
        /// Checks the game over condition auto method and calls the game over event.
        /// </summary>
        public void CheckGameOver() {
            if (ORK.GameSettings.gameOver.fieldAuto) {
                if (ORK.GameSettings.gameOver.autoGroupDead) {
                    // Depending on the settings, either the whole battle group being dead or just
                    // the leader being dead triggers game over.
                    if (this.ActiveGroup.AllDeadBattle()) {
                        this.GameOver();
                    }
                } else {
                    if (this.ActiveGroup.Leader.Status.IsDead) {
                        this.GameOver();
                    }
                }
            }
        }

        /// <summary>
        /// Calls the game over choice delegate.
        /// </summary>
        public void CallGameOverChoice() {
            // Run as a coroutine so that the configured wait can pass. WaitForSeconds uses scaled
            // time, so a frozen time scale of 0 stalls it.
            ORK.StartCoroutine(this.CallGameOverChoice2());
        }

        // Calls the menu after calling the game new game over condition.
        private IEnumerator CallGameOverChoice2() {
            yield return new WaitForSeconds(ORK.GameSettings.gameOver.waitTime);

            if (ORK.GameSettings.gameOver.showChoice) {
                ORK.GameSettings.gameOver.Show();
            } else {
                if (ORK.GameSettings.gameOver.loadMainMenuScene) {
                    ORK.Game.LoadMainMenuScene();
                }
            }
        }
        #endregion

        #region Main Menu
        // Loads the main menu scene.
        /// <summary>
        /// Loads the main menu scene.
        /// </summary>
        public void LoadMainMenuScene() {
            // ORK state is cleared before exit listeners fire and before the scene changes.
            ORK.Clear(true, true);

            if (this.exitGameHandler != null) {
                this.exitGameHandler();
            }

            // An empty main menu scene name skips loading, with only the clear and the event
            // taking place.
            if ("" != ORK.MainMenu.mainMenuScene) {
                // The flag lets SceneCheck recognise the main menu even if its scene name differs
                // from the active one after loading.
                this.loadingMainMenuScene = true;
                SceneChanger sc = new GameObject().AddComponent<SceneChanger>();
                // A newly added component is never null, so this check always passes.
                if (sc != null) {
                    // target
                    SceneTarget st = new SceneTarget(ORK.MainMenu.mainMenuScene, -1);
                    st.loadSceneMode = ORK.MainMenu.mainMenuLoadSceneMode;
                    st.loadAsync = ORK.MainMenu.mainMenuLoadAsync;
                    sc.target = new SceneTarget[] { st };
                    // fade out
                    sc.useFadeOut = ORK.MainMenu.mmUseFadeOut;
                    sc.fadeOut = ORK.MainMenu.mmFadeOut;
                    // fade in
                    sc.useFadeIn = ORK.MainMenu.mmUseFadeIn;
                    sc.fadeIn = ORK.MainMenu.mmFadeIn;
                    // call
                    sc.StartEvent(null);
                }
            }
        }
        #endregion

        #region Scene
        /// <summary>
        /// Called when a new scene was loaded.
        /// </summary>
        public void SceneLoaded() {
            // The camera cache is refreshed directly, without UpdateUICamera, because the old
            // camera belonged to the previous scene.
            this.mainCamera = Camera.main;
            if (mainCamera == null && Camera.allCamerasCount > 0) {
                this.mainCamera = Camera.allCameras[0];
            }

            ORK.GUI.ClearCursor();
            ORK.Control.SceneLoaded();
            // Global objects and scene-bound combatants and interactions are dropped, since they
            // referenced the unloaded scene.
            this.globalObjects.Clear();
            ORK.Game.ActiveGroup.ClearTargets();
            ORK.Game.Combatants.Clear(false);
            ORK.Game.Interactions.Clear();
            ORK.Game.Scene.MarkNavigationMarkerRecalculation();

            if (ORK.Game.Running) {
                if (ORK.GameSettings.closeAreaNotificationSceneChange) {
                    ORK.GUI.CloseNotifications(NotificationKeys.Area);
                }

                if (this.mainCamera != null) {
                    ORK.GameControls.cameraControl.AddCameraControl(this.mainCamera.gameObject);
                }
            }
            // The guard prevents overlapping SceneCheck coroutines.
            if (!this.checkingScene) {
                this.checkingScene = true;
                ORK.StartCoroutine(this.SceneCheck());
            }
        }

        /// <summary>
        /// Loads all active scene objects.
        /// </summary>
        public void LoadAllActiveScenes() {
            for (int i = 0; i < SceneManager.sceneCount; i++) {
                this.SceneLoaded(SceneManager.GetSceneAt(i).name);
            }
        }


        /// <summary>
        /// Called when a new scene was loaded.
        /// </summary>
        /// <param name="sceneName">Scene name.</param>
        public void SceneLoaded(string sceneName) {
            if(ORK.Game.Running) {
                ORK.Game.Scene.SceneLoaded(sceneName);
            }
        }

        // If checking the scene.
        private bool checkingScene;
        // If loading the main menu scene.
        private bool loadingMainMenuScene;

        // Called after the scene was loaded.
        private IEnumerator SceneCheck() {
            // On the main menu, Running is stopped, and the menu opens after the wait or after one
            // frame.
            if (this.loadingMainMenuScene || SceneManager.GetActiveScene().name == ORK.MainMenu.mainMenuScene) {
                this.loadingMainMenuScene = false;

                ORK.Game.Running = false;
                if (ORK.MainMenu.autoCall) {
                    if (ORK.MainMenu.waitTime > 0) {
                        yield return new WaitForSeconds(ORK.MainMenu.waitTime);
                    } else {
                        yield return null;
                    }
                    ORK.MainMenu.menu.Show();
                }
            }
            // Reset last so that later loads can start a new check.
            this.checkingScene = false;
        }
        #endregion

        #region Main Ticker

        /// <summary>
        /// Ticks the game handler.
        /// </summary>
        public void Tick() {
            // GUITimeDelta advances game time independently of the game time scale; only PauseTime
            // stops it.
            if (!this.TimePaused) {
                this.gameTime += ORK.Core.GUITimeDelta;
            }
            // The Camera getter may find a camera lazily here.
            this.interactionHandler.Tick(this.Camera);
            this.consoleHandler.Tick();
            // the changes marked since the last tick are handed on once a tick
            this.questHandler.FireChanged();
            this.logHandler.FireChanged();
            this.bestiary.FireChanged();
        }

        #endregion

        #region Save & Load
        /// <summary>
        /// Saves the game.
        /// </summary>
        public DataObject SaveGame() {
            DataObject data = new DataObject();
            data.Set("language", this.languageID);
            data.Set("difficulty", this.difficultyID);
            data.Set("autoSaveSlot", this.autoSaveSlot);
            if (ORK.SaveGameMenu.saveTime) {
                data.Set("time", this.gameTime);
            }
            // Areas are only saved together with group positions, and LoadGame checks the same
            // condition.
            if (ORK.SaveGameMenu.saveGroups && ORK.SaveGameMenu.saveGroupPosition) {
                data.Set("areaID", this.areaID);
                data.Set("visitedAreas", this.visitedAreas.ToArray());
            }
            if (ORK.SaveGameMenu.saveLogs) {
                data.Set("logs", this.logHandler.SaveGame());
            }
            if (ORK.SaveGameMenu.saveQuests) {
                data.Set("quests", this.questHandler.SaveGame());
            }
            if (ORK.SaveGameMenu.saveBestiary) {
                data.Set("bestiary", this.bestiary.SaveGame());
            }
            data.Set("variables", this.variableHandler.SaveGame());
            data.Set("scenes", this.sceneHandler.SaveGame());
            data.Set("battle", ORK.Battle.SaveGame());
            if (ORK.SaveGameMenu.saveFactions) {
                data.Set("faction", faction.SaveGame());
            }
            if (this.storedScene != null) {
                data.Set("storedScene", this.storedScene.SaveGame());
            }
            // Always saved, but on load it is only accepted when the length still matches the
            // currency count.
            data.Set("exchangeRate", this.exchangeRate);

            // blocked inputkeys
            if (ORK.SaveGameMenu.saveBlockStates) {
                List<int> blocked = new List<int>();
                for (int i = 0; i < ORK.InputKeys.Count; i++) {
                    if(ORK.InputKeys.Get(i).Blocked) {
                        blocked.Add(i);
                    }
                }
                // The keys are left out when nothing is blocked; LoadGame treats a missing key as
                // nothing blocked.
                if (blocked.Count > 0) {
                    data.Set("blockedInputKeys", blocked.ToArray());
                }
                // blocked control maps
                blocked = new List<int>();
                for (int i = 0; i < ORK.ControlMaps.Count; i++) {
                    if (ORK.ControlMaps.Get(i).Blocked) {
                        blocked.Add(i);
                    }
                }
                if (blocked.Count > 0) {
                    data.Set("blockedControlMaps", blocked.ToArray());
                }
                // blocked huds
                blocked = new List<int>();
                for (int i = 0; i < ORK.HUDs.Count; i++) {
                    if (ORK.HUDs.Get(i).Blocked) {
                        blocked.Add(i);
                    }
                }
                if (blocked.Count > 0) {
                    data.Set("blockedHUDs", blocked.ToArray());
                }
            }

            // hud toggle states
            if (ORK.SaveGameMenu.saveHUDToggleStates) {
                bool[] toggleStates = new bool[ORK.HUDs.Count];
                for (int i = 0; i < ORK.HUDs.Count; i++) {
                    toggleStates[i] = ORK.HUDs.Get(i).Toggle;
                }
                data.Set("hudToggleStates", toggleStates);
            }
            return data;
        }

        /// <summary>
        /// Loads the game from the given data object.
        /// </summary>
        public void LoadGame(DataObject data) {
            if (data != null) {
                // Missing keys leave the current values as they are.
                data.Get("language", ref this.languageID);
                data.Get("difficulty", ref this.difficultyID);
                data.Get("autoSaveSlot", ref this.autoSaveSlot);

                // temp audio load
                if (data.Contains<float>("musicVolume")) {
                    float f = 1;
                    data.Get("globalVolume", ref f);
                    ORK.Audio.GlobalVolume = f;
                    f = 1;
                    data.Get("musicVolume", ref f);
                    ORK.Audio.MusicVolume = f;
                    f = 1;
                    data.Get("soundVolume", ref f);
                    ORK.Audio.SoundVolume = f;
                }

                if (ORK.SaveGameMenu.saveTime) {
                    data.Get("time", ref this.gameTime);
                }
                if (ORK.SaveGameMenu.saveGroups && ORK.SaveGameMenu.saveGroupPosition) {
                    data.Get("areaID", ref this.areaID);

                    int[] temp;
                    // Without saved areas, the previous list is kept.
                    data.Get("visitedAreas", out temp);
                    if (temp != null) {
                        this.visitedAreas = new List<int>(temp);
                    }
                }
                if (ORK.SaveGameMenu.saveLogs) {
                    this.logHandler.LoadGame(data.GetFile("logs"));
                }
                if (ORK.SaveGameMenu.saveQuests) {
                    this.questHandler.LoadGame(data.GetFile("quests"));
                }
                if (ORK.SaveGameMenu.saveBestiary) {
                    this.bestiary.LoadGame(data.GetFile("bestiary"));
                }
                this.variableHandler.LoadGame(data.GetFile("variables"));
                this.sceneHandler.LoadGame(data.GetFile("scenes"));
                ORK.Battle.LoadGame(data.GetFile("battle"));
                if (ORK.SaveGameMenu.saveFactions) {
                    this.faction.LoadGame(data.GetFile("faction"));
                }
                DataObject temp2 = data.GetFile("storedScene");
                // A missing stored scene keeps the current one; NewGame's Clear resets it
                // beforehand.
                if (temp2 != null) {
                    this.storedScene = new SceneTarget();
                    this.storedScene.LoadGame(temp2);
                }
                float[] efr;
                data.Get("exchangeRate", out efr);
                // A mismatched length means the currency setup has changed, so the rates from
                // Clear are kept.
                if (efr != null && efr.Length == ORK.Currencies.Count) {
                    this.exchangeRate = efr;
                }

                // blocked
                if (ORK.SaveGameMenu.saveBlockStates) {
                    int[] blocked = null;                        
                    // inputkeys
                    data.Get("blockedInputKeys", out blocked);
                    if (blocked != null) {
                        for (int i = 0; i < blocked.Length; i++) {
                            // Indices outside the current ranges are skipped, so changed settings
                            // do not throw. This only sets blocked flags, relying on the earlier
                            // Clear for unblocking.
                            if (blocked[i] >= 0 && blocked[i] < ORK.InputKeys.Count) {
                                ORK.InputKeys.Get(blocked[i]).Blocked = true;
                            }
                        }                            
                    }
                    // control maps
                    blocked = null;
                    data.Get("blockedControlMaps", out blocked);
                    if (blocked != null) {
                        for (int i = 0; i < blocked.Length; i++) {
                            if (blocked[i] >= 0 && blocked[i] < ORK.ControlMaps.Count) {
                                ORK.ControlMaps.Get(blocked[i]).Blocked = true;
                            }
                        }                            
                    }
                    // huds
                    blocked = null;
                    data.Get("blockedHUDs", out blocked);
                    if (blocked != null) {
                        for(int i = 0; i < blocked.Length; ++i) {
                            if (blocked[i] >= 0 && blocked[i] < ORK.HUDs.Count) {
                                ORK.HUDs.Get(blocked[i]).Blocked = true;
                            }
                        }
                    }
                }
                // hud toggle
                if (ORK.SaveGameMenu.saveHUDToggleStates) {
                    bool[] toggleStates = null;
                    data.Get("hudToggleStates", out toggleStates);
                    if (toggleStates != null) {
                        for (int i = 0; i < toggleStates.Length; i++) {
                            // Extra saved states beyond the current HUD count are ignored; missing
                            // ones keep their current toggle.
                            if (i < ORK.HUDs.Count) {
                                ORK.HUDs.Get(i).Toggle = toggleStates[i];
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
