/*
 * Keeps one shared ORK object that loads a project into ORKCore and creates or resets the runtime
 * handlers: battle, GUI, control, menu, game, save game, audio and the event ticker. In play mode
 * it also wires their per-frame ticks and scene callbacks into the core. Callers reach everything
 * through static properties. Handler getters read fields of the shared object, while settings
 * getters read the current DataCache, so replacing that cache on reload redirects every settings
 * lookup at once. Most static getters create the object on first use with no project, so
 * Initialize must come first if a specific project is wanted. The ORKDataType methods map a type
 * value onto the matching settings object to list names, fetch entries or count them.
 */
using System;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The main class, provides all functions of the Framework.
	/// </summary>
	public sealed class ORK
	{	
		#region Instance, Initialize
		
		/// <summary>
		/// The one shared object. The constructor sets it before running Init. Instance and
		/// Initialize test it twice around instanceLock so that two threads do not each build one.
		/// Instantiated, Initialized and LoadedVersion read the field directly and so never create
		/// it.
		/// </summary>
		private static ORK instance;

		/// <summary>
		/// Cached access handler. The Access property fills it on first use from GameSettings, and
		/// Init clears it so that the first Access read after loading takes the handler of the
		/// project just loaded.
		/// </summary>
		private AccessHandler accessHandler;

		/// <summary>
		/// Game handler. In play mode Init ticks it each frame and routes scene-load events to it.
		/// In edit mode an existing one is only cleared, and a new one is created and initialized.
		/// </summary>
		private GameHandler gameHandler;

		/// <summary>
		/// Battle handler. The first Init creates it through MivoDor.Battle.Instance in both play
		/// and edit mode. When it already exists it is reset with SetSettings and then ClearBattle.
		/// </summary>
		private Battle battle;

		/// <summary>
		/// GUI handler. Init calls its Init whenever it creates it, and in edit mode also when it
		/// already exists. In play mode it draws either through the GUITick event or, for the new
		/// UI, by updating the UI camera on scene loads.
		/// </summary>
		private GUIHandler guiHandler;

		/// <summary>
		/// Control handler, made by the access handler's CreateControlHandler. The Control getter
		/// may also create it, and the Control setter may replace it.
		/// </summary>
		private ControlHandler controlHandler;

		/// <summary>
		/// Menu handler from MenuHandler.Instance. It is ticked each frame in play mode and cleared
		/// by ORK.Clear and by a reload through Initialize.
		/// </summary>
		private MenuHandler menuHandler;

		/// <summary>
		/// Save game handler, created by the access handler in play mode. Init sets it to null in
		/// edit mode, so SaveGame returns null there unless a caller assigns one through the
		/// setter.
		/// </summary>
		private SaveGameHandler saveGameHandler;

		/// <summary>
		/// Audio handler taken from AudioHandler.Instance and initialized once in play mode. Init
		/// sets it to null in edit mode.
		/// </summary>
		private AudioHandler audioHandler;

		/// <summary>
		/// Event ticker component, looked up on the core's GameObject through ComponentHelper each
		/// time Init runs in play mode. It is null in edit mode.
		/// </summary>
		private GameEventTicker gameEventTicker;

		/// <summary>
		/// Cache behind every settings property. The initializer gives a cache even before Init.
		/// Both Init and a reload through Initialize replace it with a new DataCache, so settings
		/// getters read through whichever cache is current at the time of the call.
		/// </summary>
		private DataCache dataCache = new DataCache();

		/// <summary>
		/// Only Instance and Initialize call this constructor, both under instanceLock. If an
		/// instance already exists, it logs an error and leaves the new object unregistered and
		/// without Init.
		/// </summary>
		private ORK(ORKProjectAsset project)
		{
			if(instance != null)
			{
				Debug.LogError("You can't create two instances of ORK!");
			}
			else
			{
				// instance must be set before Init. Init reads Access, GameSettings, Languages and
				// other static properties that go through the Instance getter, and with instance
				// still null that getter would try to construct another ORK from inside Init.
				instance = this;
				// Init runs only from this constructor, so tick, scene and plugin registration
				// happen once for the lifetime of the shared object.
				this.Init(project);
			}
		}
		
		/// <summary>
		/// Gets the instance of ORK, if not instantiated, it will be created with the default project.
		/// </summary>
		/// <value>The instance of ORK.</value>
		public static ORK Instance
		{
			get
			{
				// Double-checked creation. The unlocked test keeps the usual path free of locking,
				// and the second test inside the lock stops two threads that both saw null from
				// each building an instance.
				if(instance == null)
				{ 
					lock(instanceLock)
					{
						if(instance == null)
						{
							// Creates the object with no project. The constructor stores itself in
							// instance, so the result of new is not kept here. What a null project
							// loads is decided inside ORKCore.Initialize.
							new ORK(null);
						}
					}
				}
				// Every later call returns the existing object, even if Initialize created it with
				// a specific project.
				return instance;
			}
		}
	
		/// <summary>
		/// Initializes the specified project file.
		/// </summary>
		/// <param name="project">Project.</param>
		public static ORK Initialize(ORKProjectAsset project)
		{
			// First call: builds the shared object with the given project, using the same
			// double-checked locking as Instance. Any later call keeps the same ORK object and its
			// handlers, and only swaps the project and resets state.
			if(instance == null)
			{
				lock(instanceLock)
				{
					if(instance == null)
					{
						// The constructor runs Init with this project. A first Initialize(p)
						// therefore loads p and, in play mode, creates and wires every handler.
						new ORK(project);
					}
				}
			}
            else
            {
                // A fresh cache is put in place before the project is switched, so the
                // GameSettings reads below, and every settings getter afterwards, go through the
                // new cache.
                instance.dataCache = new DataCache();
                // Switches the project on the existing data handler instead of calling
                // ORKCore.Initialize again.
                Data.SetProject(project);
                // Rebuilds the GUI matrix from GameSettings after the project switch, with the
                // same four values Init uses.
                ORKCore.InitializeMatrix(GameSettings.defaultScreen, GameSettings.guiPadding, GameSettings.guiScaleMode, GameSettings.guiAnchor);
                // Each handler is reset only if its field is set. Nothing on this path creates a
                // missing handler.
                if (instance.guiHandler != null)
                {
                    instance.guiHandler.Init();
                }
                if (instance.controlHandler != null)
                {
                    instance.controlHandler.Clear();
                }
                if (instance.gameHandler != null)
                {
                    // Init's edit-mode branch only clears an existing game handler. This path runs
                    // the handler's Init first and then Clear(false).
                    instance.gameHandler.Init();
                    instance.gameHandler.Clear(false);
                }
                if (instance.menuHandler != null)
                {
                    instance.menuHandler.Clear();
                }
                if (instance.battle != null)
                {
                    // SetSettings runs before ClearBattle, the same order Init uses for an
                    // existing battle handler.
                    instance.battle.SetSettings();
                    instance.battle.ClearBattle();
                }
                // The access handler is dropped so that the Access getter takes it again from the
                // GameSettings of the new project on next use. The save game, audio and event
                // ticker handlers are kept like the other handlers, since nothing here recreates
                // them and NewGame, loading and the start event still need them after a reload.
                // Ticks registered by Init stay bound to the handler objects they were created
                // with.
                instance.accessHandler = null;
            }
			// Returns the shared object from both branches, so a caller can use the result
			// directly.
			return instance;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.ORK"/> is instantiated.
		/// </summary>
		/// <value><c>true</c> if instantiated; otherwise, <c>false</c>.</value>
		public static bool Instantiated
		{
			get
			{
				// True as soon as the constructor stores itself, which happens before Init
				// finishes. It can therefore be true while loading is still running.
				return instance != null;
			}
		}

        /// <summary>
        /// Gets a value indicating whether this <see cref="MivoDor.ORK"/> has been initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        public static bool Initialized
        {
            get
            {
                // Stricter than Instantiated: the core's data handler must exist and hold a
                // project asset. It reads instance directly, so checking it never creates the
                // shared object.
                return instance != null && ORKCore.Data != null && ORKCore.Data.ProjectAsset != null;
            }
        }

        /// <summary>
        /// Gets the loaded ORK project version.
        /// </summary>
        /// <value>The loaded version.</value>
        public static string LoadedVersion
        {
            get
            {
                // Empty string when not initialized. Initialized stops at the instance test, so
                // reading the version never creates ORK.
                return Initialized ? ORKCore.Data.ProjectAsset.Version : "";
            }
        }

        /// <summary>
        /// Initializes, recreates the data.
        /// </summary>
        private void Init(ORKProjectAsset project)
        {
            // Replaces the cache before ORKCore loads the project, so settings getters stop going
            // through the cache built by the field initializer.
            this.dataCache = new DataCache();
            // Loads the project into the core together with a new SecurityHandler and the list of
            // settings classes. The settings properties further down return objects of these types
            // through dataCache. Everything after this call that reads GameSettings or other
            // settings relies on it having run first.
            ORKCore.Initialize(project, new SecurityHandler(),
                               typeof(EditorSettings),
                               typeof(BackupSettings),
                               typeof(LanguagesSettings),
                               typeof(ColorsSettings),

                               typeof(GameControlsSettings),
                               typeof(InputKeysSettings),
                               typeof(ControlMapsSettings),

                               typeof(FormulaTypesSettings),
                               typeof(FormulasSettings),
                               typeof(RequirementsSettings),
                               typeof(DamageTypesSettings),

                               typeof(AnimationTypesSettings),
                               typeof(AnimationsSettings),

                               typeof(SoundTypesSettings),

                               typeof(PortraitTypesSettings),

                               typeof(VariableConditionTemplatesSettings),
                               typeof(StatusRequirementTemplatesSettings),

                               typeof(QuestSettings),
                               
                               typeof(GameSettings),
                               typeof(ConsoleSettings),
                               typeof(ConsoleTypesSettings),

                               typeof(SceneConnectionSettings),
                               typeof(AreaTypesSettings),
                               typeof(AreasSettings),

                               typeof(TeleportsSettings),

                               typeof(CameraPositionsSettings),

                               typeof(MusicClipsSettings),

                               typeof(GlobalEventsSettings),
                               
                               typeof(LogTypesSettings),
                               typeof(LogsSettings),
                               typeof(LogTextsSettings),

                               typeof(SceneObjectTypesSettings),
                               typeof(SceneObjectsSettings),

                               typeof(QuestTypesSettings),
                               typeof(QuestsSettings),
                               typeof(QuestTasksSettings),

                               typeof(BattleSystemSettings),
                               
                               typeof(AttackAttributesSettings),
                               typeof(DefenceAttributesSettings),

                               typeof(StatusTypesSettings),
                               typeof(StatusValuesSettings),

                               typeof(AbilityTypesSettings),
                               typeof(AbilitiesSettings),

                               typeof(StatusEffectTypesSettings),
                               typeof(StatusEffectsSettings),
                               typeof(StatusBonusesSettings),
                               typeof(StatusDevelopmentsSettings),
                               typeof(AbilityDevelopmentsSettings),
                               typeof(AbilityTreesSettings),
                               typeof(DifficultiesSettings),
                               
                               typeof(InventorySettings),

                               typeof(ItemTypesSettings),
                               typeof(CurrenciesSettings),
                               typeof(ItemsSettings),
                               typeof(EquipmentPartsSettings),
                               typeof(WeaponsSettings),
                               typeof(ArmorsSettings),

                               typeof(CraftingTypesSettings),
                               typeof(CraftingRecipesSettings),

                               typeof(FactionBenefitsSettings),
                               typeof(FactionsSettings),
                               typeof(FactionSympathySettings),

                               typeof(ClassesSettings),

                               typeof(BattleAIsSettings),
                               typeof(ActionCombosSettings),
                               typeof(AITypesSettings),
                               typeof(AIBehavioursSettings),
                               typeof(AIRulesetsSettings),

                               typeof(CombatantTypesSettings),
                               typeof(CombatantsSettings),
                               typeof(CombatantGroupsSettings),

                               typeof(MoveAIsSettings),

                               typeof(LootSettings),

                               typeof(ResearchTypesSettings),
                               typeof(ResearchTreesSettings),

                               
                               typeof(BattleTargetSettings),
                               typeof(BattleCameraSettings),
                               typeof(BattleSettings),
                               typeof(BattleSpotsSettings),
                               typeof(BattleMenusSettings),
                               typeof(BattleTextsSettings),
                               typeof(BattleEndSettings),
                               typeof(FormationsSettings),
                               typeof(BattleGridCellTypesSettings),
                               typeof(BattleRangeTemplatesSettings),
                               typeof(BattleGridFormationsSettings),

                               typeof(GUILayersSettings),
                               typeof(GUILayoutsSettings),
                               typeof(GUIBoxesSettings),

                               typeof(MainMenuSettings),
                               typeof(SaveGameMenuSettings),
                               typeof(TextDisplaySettings),
                               typeof(CursorSettings),
                               typeof(MenuSettings),
                               typeof(TextCodeSettings),
                               typeof(CombatantSelectionsSettings),
                               typeof(QuantitySelectionsSettings),
                               typeof(MenuScreensSettings),
                               typeof(HUDsSettings),

                               typeof(ShopLayoutsSettings),
                               typeof(ShopsSettings),

                               typeof(ShortcutSettings),

                               typeof(PluginsSettings)
                              );
			// Needs the GameSettings loaded just above. Initialize repeats the same call on a
			// reload.
			ORKCore.InitializeMatrix(GameSettings.defaultScreen, GameSettings.guiPadding, GameSettings.guiScaleMode, GameSettings.guiAnchor);

			// Forces the next Access read to take the access handler of the project just loaded.
			// CreateControlHandler and CreateSaveGameHandler below go through that read.
			this.accessHandler = null;
			
			if(this.battle == null)
			{
				// MivoDor.Battle names the type here, because plain Battle inside this class also
				// names the static Battle property. The battle handler is made before the
				// play/edit split, so it exists in both modes.
				this.battle = MivoDor.Battle.Instance();
			}
			else
			{
				this.battle.SetSettings();
				this.battle.ClearBattle();
			}

            // Play mode creates every runtime handler and then registers ticks and scene
            // callbacks. Edit mode sets up only the GUI, control, game and menu handlers, and sets
            // the save game, audio and event ticker fields to null.
            if (Application.isPlaying)
            {
                // Asset bundles are loaded before any handler below is created or initialized.
                GameSettings.assetSettings.LoadAssetBundles();

                // init gui layers UI matrices
                GUILayers.InitUIMatrices();

                // Init runs only from the constructor, so these fields are still null here and
                // each handler is created on this first load.
                if (guiHandler == null)
                {
                    guiHandler = GUIHandler.Instance();
                    this.guiHandler.Init();
                }
                if (controlHandler == null)
                {
                    // Goes through the Access property, which after the reset above reads the
                    // access handler from the newly loaded GameSettings.
                    controlHandler = Access.CreateControlHandler();
                }
                if (menuHandler == null)
                {
                    menuHandler = MenuHandler.Instance();
                }
                if(saveGameHandler == null)
                {
                    // Uses the same access handler as the control handler, so both come from one
                    // project's settings.
                    saveGameHandler = Access.CreateSaveGameHandler();
                }
                if (audioHandler == null)
                {
                    // AudioHandler.Instance is read as a property here, not called as a method
                    // like the other Instance lookups. The handler gets its Init right after.
                    audioHandler = AudioHandler.Instance;
                    this.audioHandler.Init();
                }
                // Fetched from the core's GameObject on every play-mode Init, without the null
                // test used for the other handlers.
                gameEventTicker = ComponentHelper.Get<GameEventTicker>(Core.GameObject);
                if(gameHandler == null)
                {
                    gameHandler = GameHandler.Instance();
                    // The game handler must exist and be initialized before the language line
                    // below assigns to it.
                    gameHandler.Init();
                }
                // Sets the starting language only after every handler exists. Languages reads from
                // the cache filled for the loaded project.
                gameHandler.Language = Languages.GetInitialLanguage();
                // InitBeforeRegister runs before any tick or scene subscription below, and
                // InitAfterRegister after all of them, both on the access handler of the loaded
                // project.
                Access.InitBeforeRegister();
                // If the core raises Tick as a normal multicast delegate, these handlers run in
                // the order added: audio and mouse position first, then input keys, then the game,
                // menu, global event, GUI and battle handlers, and later the fader, drag, control
                // and combatant ticks.
                ORKCore.Instance.Tick += audioHandler.Tick;
                // The mouse position is refreshed early in the frame, well before the control
                // handler's own Tick further down the list.
                ORKCore.Instance.Tick += controlHandler.UpdateMousePosition;
                // The input keys and global events are read through their properties, since a
                // reload through Initialize replaces the settings.
                ORKCore.Instance.Tick += delegate() { InputKeys.Tick(); };
                ORKCore.Instance.Tick += gameHandler.Tick;
                ORKCore.Instance.Tick += menuHandler.Tick;
                ORKCore.Instance.Tick += delegate() { GlobalEvents.Tick(); };
                ORKCore.Instance.Tick += guiHandler.Tick;
                // The battle tick runs after the GUI handler and before the screen fader.
                ORKCore.Instance.Tick += battle.Tick;
                // The screen fader and the combatant handler are read through their properties,
                // since a reload (GUI and game handler Init) replaces them.
                ORKCore.Instance.Tick += delegate() { GUI.ScreenFader.Tick(); };
                // guiHandler.Drag is evaluated once, when this line runs. If the GUI handler later
                // holds a different Drag object, this subscription keeps calling the one that
                // existed here.
                ORKCore.Instance.Tick += guiHandler.Drag.Tick;
                // The control handler ticks after all GUI work in the frame and later than its
                // mouse-position update.
                ORKCore.Instance.Tick += controlHandler.Tick;
                ORKCore.Instance.Tick += delegate() { Game.Combatants.Tick(); };
                // GUI.IsNewUI picks one of two drawing paths. The new UI path updates the UI
                // camera now and on each scene load; the other path draws through the GUITick
                // event.
                if(GUI.IsNewUI)
                {
                    // Updates the camera for the scene already open, since the subscription on the
                    // next line covers only loads that happen after it.
                    guiHandler.UpdateUICamera();
                    ORKCore.Instance.SceneLoaded += guiHandler.UpdateUICamera;
                }
                else
                {
                    ORKCore.Instance.GUITick += guiHandler.ShowGUI;
                }
                // Handles the scene that is already open, then any other active scenes, before
                // subscribing. Scenes present before Init are handled here, and later ones through
                // the two events.
                gameHandler.SceneLoaded();
                gameHandler.LoadAllActiveScenes();
                // Both the SceneLoaded and SceneNameLoaded core events reach the game handler's
                // SceneLoaded.
                ORKCore.Instance.SceneLoaded += gameHandler.SceneLoaded;
                ORKCore.Instance.SceneNameLoaded += gameHandler.SceneLoaded;
                
                // register global scene changed event notification
                Control.SceneChangeInfo += delegate(bool inOldScene, bool beforeFade, SceneLoadType loadType)
                {
                    // GlobalEvents is read at each scene change, so the notification goes to the
                    // settings the cache returns at that moment. The three arguments are passed
                    // through unchanged.
                    GlobalEvents.SceneChangeEvents(inOldScene, beforeFade, loadType);
                };
                
                // Runs once every subscription above is in place.
                Access.InitAfterRegister();
                
                // plugins (init, register)
                Plugins.OnInitializeORK();
                // Plugins get OnInitializeORK before Register. Both run last, after all framework
                // handlers exist and are wired.
                Plugins.Register();
            }
            else
            {
                // In edit mode the GUI handler is initialized whether it is new or already
                // existed.
                if (guiHandler == null)
                {
                    guiHandler = GUIHandler.Instance();
                    this.guiHandler.Init();
                }
                else
                {
                    this.guiHandler.Init();
                }
                if (controlHandler == null)
                {
                    // A missing control handler comes from the access handler, as in play mode. An
                    // existing one is only cleared.
                    controlHandler = Access.CreateControlHandler();
                }
                else
                {
                    controlHandler.Clear();
                }
                if (gameHandler == null)
                {
                    gameHandler = GameHandler.Instance();
                    gameHandler.Init();
                }
                else
                {
                    // An existing game handler is cleared with false, the same argument the reload
                    // path in Initialize uses.
                    gameHandler.Clear(false);
                }
                if (menuHandler == null)
                {
                    menuHandler = MenuHandler.Instance();
                }
                else
                {
                    menuHandler.Clear();
                }
                // The runtime-only handlers are dropped in edit mode, so SaveGame, Audio and
                // GameEventTicker return null there. No ticks or scene events are registered on
                // this path.
                this.saveGameHandler = null;
                this.audioHandler = null;
                this.gameEventTicker = null;
            }
        }

        /// <summary>
        /// Clears the current runtime data.
        /// </summary>
        /// <param name="control">If true, resets controls too.</param>
        /// <param name="initVariables">If true, initiate global variables.</param>
        public static void Clear(bool control, bool initVariables)
        {
            // Resets runtime state in a fixed order. Menus, notifications and HUDs go first; then
            // the battle and its loot, global events, statistics and the game itself. Every step
            // goes through a static property, so each needs the shared object, and the handler
            // steps need the handlers Init created.
            Menu.Clear();
            GUI.ClearNotifications();
            GUI.RecreateHUDs();
            // Battle here is the static Battle property, meaning the battle handler, not the type.
            Battle.ClearBattle();
            // Battle.Loot is the battle handler's own loot, distinct from the Loot settings
            // property of this class.
            Battle.Loot.Clear();
            GlobalEvents.ClearGlobalEvents();
            Statistic.Clear();
            // initVariables is passed to the game handler's Clear. Init and Initialize call that
            // method directly with false instead of going through here.
            Game.Clear(initVariables);

            // Controls are reset only on request, and last. Reading Control here creates a control
            // handler through Access if none exists yet.
            if (control)
            {
                Control.Clear();
            }
        }

        /// <summary>
        /// The Core object, handles Frame updates.
        /// </summary>
        public static ORKCore Core
        {
            get
            {
                // The core's own shared object. Reading it does not create an ORK object.
                return ORKCore.Instance;
            }
        }

        /// <summary>
        /// Gets the game event ticker object.
        /// Raises game events.
        /// </summary>
        /// <value>The game event ticker.</value>
        public static GameEventTicker GameEventTicker
        {
            get
            {
                // Reads the static field directly, not through Instance, so it never builds the
                // shared object. Outside play mode Init leaves this field null.
                return instance.gameEventTicker;
            }
        }

        /// <summary>
        /// Gets the access handler.
        /// </summary>
        /// <value>The access handler.</value>
        public static AccessHandler Access
        {
            get
            {
                // Lazy. The first read after Init or a reload copies GameSettings.accessHandler
                // into the field, and later reads return the cached object until something sets
                // the field to null again.
                if(Instance.accessHandler == null)
                {
                    Instance.accessHandler = GameSettings.accessHandler;
                }
                return Instance.accessHandler;
            }
        }

        /// <summary>
        /// Gets the game handler.
        /// </summary>
        /// <value>The game handler.</value>
        public static GameHandler Game
        {
            get
            {
                // Returns whatever Init created. Unlike Access or Control, there is no lazy
                // creation here.
                return Instance.gameHandler;
            }
        }

        /// <summary>
        /// Gets the battle handler.
        /// </summary>
        /// <value>The battle handler.</value>
        public static Battle Battle
        {
            get
            {
                // Init creates the battle handler before the play/edit split, so this getter
                // returns it in both modes.
                return Instance.battle;
            }
        }

        /// <summary>
        /// Gets the GUI handler.
        /// </summary>
        /// <value>The GUI handler.</value>
        public static GUIHandler GUI
        {
            get
            {
                // The GUI handler Init made, in play and in edit mode. ORK.Clear uses it to clear
                // notifications and recreate HUDs.
                return Instance.guiHandler;
            }
        }

        /// <summary>
        /// Gets or sets the control handler.
        /// </summary>
        /// <value>The control handler.</value>
        public static ControlHandler Control
        {
            get
            {
                // If the field is empty, a control handler is created through the access handler,
                // so this getter fills the field on demand.
                if(Instance.controlHandler == null)
                {
                    Instance.controlHandler = Access.CreateControlHandler();
                }
                return Instance.controlHandler;
            }
            set
            {
                // Replacing the handler does not move the mouse-position and tick subscriptions
                // made in Init. Those keep calling the handler that was stored when they were
                // added.
                Instance.controlHandler = value;
            }
        }

        /// <summary>
        /// Gets the menu handler.
        /// </summary>
        /// <value>The menu handler.</value>
        public static MenuHandler Menu
        {
            get
            {
                return Instance.menuHandler;
            }
        }

        /// <summary>
        /// Gets or sets the save game handler.
        /// </summary>
        /// <value>The save game handler.</value>
        public static SaveGameHandler SaveGame
        {
            get
            {
                // Null in edit mode unless set through the setter. In play mode it holds the
                // handler the access handler created.
                return Instance.saveGameHandler;
            }
            set
            {
                // Overwrites the handler Init created. Nothing else in this class resets it
                // afterwards.
                Instance.saveGameHandler = value;
            }
        }

        /// <summary>
        /// Gets the audio handler.
        /// </summary>
        /// <value>The audio handler.</value>
        public static AudioHandler Audio
        {
            get
            {
                // Null in edit mode, because Init drops the audio handler there.
                return Instance.audioHandler;
            }
        }

        /// <summary>
        /// Starts the coroutine.
        /// </summary>
        /// <returns>The coroutine.</returns>
        /// <param name="routine">Routine.</param>
        public static Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            // Starts the routine on the core's Handler. ORK is a plain class with no base type and
            // cannot run coroutines itself.
            return ORK.Core.Handler.StartCoroutine(routine);
        }
		#endregion
		
        #region ORKDataType Access

        /// <summary>
        /// Gets the get name function for the type.
        /// </summary>
        /// <returns></returns>
        /// <param name="type">Type.</param>
        public static GetName GetNameFunction(ORKDataType type)
        {
            // Tests the type against each case in turn and returns the first match. The returned
            // delegate is bound to the settings object the property gives at the time of the call,
            // since a method group captures its target. If a reload replaces that object, the
            // delegate keeps the old one. Example: ORKDataType.Shops gives Shops.GetName of the
            // current ShopsSettings.
            if (ORKDataType.Plugins == type)
            {
                return Plugins.GetName;
            }

            if (ORKDataType.Language == type)
            {
                return Languages.GetName;
            }

            if (ORKDataType.Colors == type)
            {
                return Colors.GetName;
            }

            if (ORKDataType.Difficulties == type)
            {
                return Difficulties.GetName;
            }

            if (ORKDataType.InputKey == type)
            {
                return InputKeys.GetName;
            }

            if (ORKDataType.ControlMaps == type)
            {
                return ControlMaps.GetName;
            }

            if (ORKDataType.FormulaTypes == type)
            {
                return FormulaTypes.GetName;
            }

            if (ORKDataType.Formulas == type)
            {
                return Formulas.GetName;
            }

            if (ORKDataType.Requirements == type)
            {
                return Requirements.GetName;
            }

            if (ORKDataType.AnimationTypes == type)
            {
                return AnimationTypes.GetName;
            }

            if (ORKDataType.Animations == type)
            {
                return Animations.GetName;
            }

            if (ORKDataType.DamageTypes == type)
            {
                return DamageTypes.GetName;
            }

            if (ORKDataType.SoundTypes == type)
            {
                return SoundTypes.GetName;
            }

            if (ORKDataType.PortraitType == type)
            {
                return PortraitTypes.GetName;
            }

            if (ORKDataType.VariableConditionTemplate == type)
            {
                return VariableConditionTemplates.GetName;
            }

            if (ORKDataType.StatusRequirementTemplate == type)
            {
                return StatusRequirementTemplates.GetName;
            }

            if (ORKDataType.ConsoleType == type)
            {
                return ConsoleTypes.GetName;
            }

            if (ORKDataType.AreaTypes == type)
            {
                return AreaTypes.GetName;
            }

            if (ORKDataType.Areas == type)
            {
                return Areas.GetName;
            }

            if (ORKDataType.Teleports == type)
            {
                return Teleports.GetName;
            }

            if (ORKDataType.CameraPositions == type)
            {
                return CameraPositions.GetName;
            }

            if (ORKDataType.MusicClips == type)
            {
                return MusicClips.GetName;
            }

            if (ORKDataType.GlobalEvents == type)
            {
                return GlobalEvents.GetName;
            }

            if (ORKDataType.LogTypes == type)
            {
                return LogTypes.GetName;
            }

            if (ORKDataType.Logs == type)
            {
                return Logs.GetName;
            }

            if (ORKDataType.LogTexts == type)
            {
                return LogTexts.GetName;
            }

            if (ORKDataType.SceneObjectTypes == type)
            {
                return SceneObjectTypes.GetName;
            }

            if (ORKDataType.SceneObject == type)
            {
                return SceneObjects.GetName;
            }

            if (ORKDataType.QuestTypes == type)
            {
                return QuestTypes.GetName;
            }

            if (ORKDataType.Quest == type)
            {
                return Quests.GetName;
            }

            if (ORKDataType.QuestTask == type)
            {
                return QuestTasks.GetName;
            }

            if (ORKDataType.AttackAttribute == type)
            {
                return AttackAttributes.GetName;
            }

            if (ORKDataType.DefenceAttribute == type)
            {
                return DefenceAttributes.GetName;
            }

            if (ORKDataType.StatusTypes == type)
            {
                return StatusTypes.GetName;
            }

            if (ORKDataType.StatusValue == type)
            {
                return StatusValues.GetName;
            }

            if (ORKDataType.StatusEffectTypes == type)
            {
                return StatusEffectTypes.GetName;
            }

            if (ORKDataType.StatusEffects == type)
            {
                return StatusEffects.GetName;
            }

            if (ORKDataType.StatusBonuses == type)
            {
                return StatusBonuses.GetName;
            }

            if (ORKDataType.AbilityType == type)
            {
                return AbilityTypes.GetName;
            }

            if (ORKDataType.Ability == type)
            {
                return Abilities.GetName;
            }

            if (ORKDataType.AbilityTrees == type)
            {
                return AbilityTrees.GetName;
            }

            if (ORKDataType.StatusDevelopments == type)
            {
                return StatusDevelopments.GetName;
            }

            if (ORKDataType.AbilityDevelopments == type)
            {
                return AbilityDevelopments.GetName;
            }

            if (ORKDataType.ItemType == type)
            {
                return ItemTypes.GetName;
            }

            if (ORKDataType.Currencies == type)
            {
                return Currencies.GetName;
            }

            if (ORKDataType.Item == type)
            {
                return Items.GetName;
            }

            if (ORKDataType.EquipmentParts == type)
            {
                return EquipmentParts.GetName;
            }

            if (ORKDataType.Weapon == type)
            {
                return Weapons.GetName;
            }

            if (ORKDataType.Armor == type)
            {
                return Armors.GetName;
            }

            if (ORKDataType.CraftingTypes == type)
            {
                return CraftingTypes.GetName;
            }

            if (ORKDataType.CraftingRecipes == type)
            {
                return CraftingRecipes.GetName;
            }

            if (ORKDataType.Factions == type)
            {
                return Factions.GetName;
            }

            if (ORKDataType.FactionBenefits == type)
            {
                return FactionBenefits.GetName;
            }

            if (ORKDataType.Classes == type)
            {
                return Classes.GetName;
            }

            if (ORKDataType.BattleAIs == type)
            {
                return BattleAIs.GetName;
            }

            if (ORKDataType.ActionCombos == type)
            {
                return ActionCombos.GetName;
            }

            if (ORKDataType.AIType == type)
            {
                return AITypes.GetName;
            }

            if (ORKDataType.AIBehaviours == type)
            {
                return AIBehaviours.GetName;
            }

            if (ORKDataType.AIRulesets == type)
            {
                return AIRulesets.GetName;
            }

            if (ORKDataType.Formations == type)
            {
                return Formations.GetName;
            }

            if (ORKDataType.BattleGridCellTypes == type)
            {
                return BattleGridCellTypes.GetName;
            }

            if (ORKDataType.BattleRangeTemplates == type)
            {
                return BattleRangeTemplates.GetName;
            }

            if (ORKDataType.BattleGridFormations == type)
            {
                return BattleGridFormations.GetName;
            }

            if (ORKDataType.CombatantTypes == type)
            {
                return CombatantTypes.GetName;
            }

            if (ORKDataType.Combatant == type)
            {
                return Combatants.GetName;
            }

            if (ORKDataType.CombatantGroups == type)
            {
                return CombatantGroups.GetName;
            }

            if (ORKDataType.MoveAIs == type)
            {
                return MoveAIs.GetName;
            }

            if (ORKDataType.Loot == type)
            {
                return Loot.GetName;
            }

            if (ORKDataType.ResearchTypes == type)
            {
                return ResearchTypes.GetName;
            }

            if (ORKDataType.ResearchTrees == type)
            {
                return ResearchTrees.GetName;
            }

            if (ORKDataType.BattleMenus == type)
            {
                return BattleMenus.GetName;
            }

            if (ORKDataType.GUILayers == type)
            {
                return GUILayers.GetName;
            }

            if (ORKDataType.GUILayouts == type)
            {
                return GUILayouts.GetName;
            }

            if (ORKDataType.GUIBox == type)
            {
                return GUIBoxes.GetName;
            }

            if (ORKDataType.CombatantSelections == type)
            {
                return CombatantSelections.GetName;
            }

            if (ORKDataType.QuantitySelections == type)
            {
                return QuantitySelections.GetName;
            }

            if (ORKDataType.MenuScreens == type)
            {
                return MenuScreens.GetName;
            }

            if (ORKDataType.HUDs == type)
            {
                return HUDs.GetName;
            }

            if (ORKDataType.ShopLayouts == type)
            {
                return ShopLayouts.GetName;
            }

            if (ORKDataType.Shops == type)
            {
                return Shops.GetName;
            }

            // Null, not an empty function, for any type without a case above, so callers check the
            // result before invoking it.
            return null;
        }

        /// <summary>
        /// Gets the typed names; with settings check.
        /// </summary>
        /// <returns>The typed names.</returns>
        /// <param name="type">Type of Data.</param>
        /// <param name="addIndex">Add index to name; true or false.</param>
        public static string[] GetTypedNames(ORKDataType type, bool addIndex)
        {
            // Only the types listed here can use typed name lists, and only while their
            // EditorSettings popupTyped flag is on. Example: Item with popupTypedItem true returns
            // Items.GetTypedNames(addIndex), while with the flag false it returns
            // Items.GetNames(addIndex).
            if (ORKDataType.Ability == type && EditorSettings.popupTypedAbility)
            {
                return Abilities.GetTypedNames(addIndex);
            }

            if (ORKDataType.Areas == type && EditorSettings.popupTypedArea)
            {
                return Areas.GetTypedNames(addIndex);
            }

            if (ORKDataType.CraftingRecipes == type && EditorSettings.popupTypedCraftingRecipe)
            {
                return CraftingRecipes.GetTypedNames(addIndex);
            }

            if (ORKDataType.Formulas == type && EditorSettings.popupTypedFormula)
            {
                return Formulas.GetTypedNames(addIndex);
            }

            if (ORKDataType.Currencies == type && EditorSettings.popupTypedCurrency)
            {
                return Currencies.GetTypedNames(addIndex);
            }

            if (ORKDataType.Item == type && EditorSettings.popupTypedItem)
            {
                return Items.GetTypedNames(addIndex);
            }

            if (ORKDataType.Weapon == type && EditorSettings.popupTypedWeapon)
            {
                return Weapons.GetTypedNames(addIndex);
            }

            if (ORKDataType.Armor == type && EditorSettings.popupTypedArmor)
            {
                return Armors.GetTypedNames(addIndex);
            }

            if (ORKDataType.Logs == type && EditorSettings.popupTypedLog)
            {
                return Logs.GetTypedNames(addIndex);
            }

            if (ORKDataType.LogTexts == type && EditorSettings.popupTypedLogText)
            {
                return LogTexts.GetTypedNames(addIndex);
            }

            if (ORKDataType.SceneObject == type && EditorSettings.popupTypedSceneObject)
            {
                return SceneObjects.GetTypedNames(addIndex);
            }

            if (ORKDataType.Quest == type && EditorSettings.popupTypedQuest)
            {
                return Quests.GetTypedNames(addIndex);
            }

            if (ORKDataType.QuestTask == type && EditorSettings.popupTypedQuestTask)
            {
                return QuestTasks.GetTypedNames(addIndex);
            }

            if (ORKDataType.AIBehaviours == type && EditorSettings.popupTypedAIBehaviour)
            {
                return AIBehaviours.GetTypedNames(addIndex);
            }

            if (ORKDataType.AIRulesets == type && EditorSettings.popupTypedAIRuleset)
            {
                return AIRulesets.GetTypedNames(addIndex);
            }

            if (ORKDataType.Combatant == type && EditorSettings.popupTypedCombatant)
            {
                return Combatants.GetTypedNames(addIndex);
            }

            if (ORKDataType.ResearchTrees == type && EditorSettings.popupTypedResearchTree)
            {
                return ResearchTrees.GetTypedNames(addIndex);
            }

            if (ORKDataType.StatusEffects == type && EditorSettings.popupTypedStatusEffect)
            {
                return StatusEffects.GetTypedNames(addIndex);
            }

            if (ORKDataType.StatusValue == type && EditorSettings.popupTypedStatusValue)
            {
                return StatusValues.GetTypedNames(addIndex);
            }

            if (ORKDataType.Teleports == type && EditorSettings.popupTypedTeleport)
            {
                return Teleports.GetTypedNames(addIndex);
            }

            if (ORKDataType.GUIBox == type && EditorSettings.popupTypedGUIBox)
            {
                return GUIBoxes.GetTypedNames(addIndex);
            }

            // Fallback for any type or flag not handled above. For a type that GetNames also
            // lacks, the result is an empty array.
            return GetNames(type, addIndex);
        }

        /// <summary>
        /// Gets all names of the data type.
        /// </summary>
        /// <returns>The names.</returns>
        /// <param name="type">Type.</param>
        /// <param name="addIndex">Add index to names.</param>
        public static string[] GetNames(ORKDataType type, bool addIndex)
        {
            // Same dispatch as GetNameFunction, but each branch asks the settings for its names,
            // with addIndex passed through unchanged.
            if (ORKDataType.Plugins == type)
            {
                return Plugins.GetNames(addIndex);
            }

            if (ORKDataType.Language == type)
            {
                return Languages.GetNames(addIndex);
            }

            if (ORKDataType.Colors == type)
            {
                return Colors.GetNames(addIndex);
            }

            if (ORKDataType.Difficulties == type)
            {
                return Difficulties.GetNames(addIndex);
            }

            if (ORKDataType.InputKey == type)
            {
                return InputKeys.GetNames(addIndex);
            }

            if (ORKDataType.ControlMaps == type)
            {
                return ControlMaps.GetNames(addIndex);
            }

            if (ORKDataType.FormulaTypes == type)
            {
                return FormulaTypes.GetNames(addIndex);
            }

            if (ORKDataType.Formulas == type)
            {
                return Formulas.GetNames(addIndex);
            }

            if (ORKDataType.Requirements == type)
            {
                return Requirements.GetNames(addIndex);
            }

            if (ORKDataType.AnimationTypes == type)
            {
                return AnimationTypes.GetNames(addIndex);
            }

            if (ORKDataType.Animations == type)
            {
                return Animations.GetNames(addIndex);
            }

            if (ORKDataType.DamageTypes == type)
            {
                return DamageTypes.GetNames(addIndex);
            }

            if (ORKDataType.SoundTypes == type)
            {
                return SoundTypes.GetNames(addIndex);
            }

            if (ORKDataType.PortraitType == type)
            {
                return PortraitTypes.GetNames(addIndex);
            }

            if (ORKDataType.VariableConditionTemplate == type)
            {
                return VariableConditionTemplates.GetNames(addIndex);
            }

            if (ORKDataType.StatusRequirementTemplate == type)
            {
                return StatusRequirementTemplates.GetNames(addIndex);
            }

            if (ORKDataType.ConsoleType == type)
            {
                return ConsoleTypes.GetNames(addIndex);
            }

            if (ORKDataType.AreaTypes == type)
            {
                return AreaTypes.GetNames(addIndex);
            }

            if (ORKDataType.Areas == type)
            {
                return Areas.GetNames(addIndex);
            }

            if (ORKDataType.Teleports == type)
            {
                return Teleports.GetNames(addIndex);
            }

            if (ORKDataType.CameraPositions == type)
            {
                return CameraPositions.GetNames(addIndex);
            }

            if (ORKDataType.MusicClips == type)
            {
                return MusicClips.GetNames(addIndex);
            }

            if (ORKDataType.GlobalEvents == type)
            {
                return GlobalEvents.GetNames(addIndex);
            }

            if (ORKDataType.LogTypes == type)
            {
                return LogTypes.GetNames(addIndex);
            }

            if (ORKDataType.Logs == type)
            {
                return Logs.GetNames(addIndex);
            }

            if (ORKDataType.LogTexts == type)
            {
                return LogTexts.GetNames(addIndex);
            }

            if (ORKDataType.SceneObjectTypes == type)
            {
                return SceneObjectTypes.GetNames(addIndex);
            }

            if (ORKDataType.SceneObject == type)
            {
                return SceneObjects.GetNames(addIndex);
            }

            if (ORKDataType.QuestTypes == type)
            {
                return QuestTypes.GetNames(addIndex);
            }

            if (ORKDataType.Quest == type)
            {
                return Quests.GetNames(addIndex);
            }

            if (ORKDataType.QuestTask == type)
            {
                return QuestTasks.GetNames(addIndex);
            }

            if (ORKDataType.AttackAttribute == type)
            {
                return AttackAttributes.GetNames(addIndex);
            }

            if (ORKDataType.DefenceAttribute == type)
            {
                return DefenceAttributes.GetNames(addIndex);
            }

            if (ORKDataType.StatusTypes == type)
            {
                return StatusTypes.GetNames(addIndex);
            }

            if (ORKDataType.StatusValue == type)
            {
                return StatusValues.GetNames(addIndex);
            }

            if (ORKDataType.StatusEffectTypes == type)
            {
                return StatusEffectTypes.GetNames(addIndex);
            }

            if (ORKDataType.StatusEffects == type)
            {
                return StatusEffects.GetNames(addIndex);
            }

            if (ORKDataType.StatusBonuses == type)
            {
                return StatusBonuses.GetNames(addIndex);
            }

            if (ORKDataType.AbilityType == type)
            {
                return AbilityTypes.GetNames(addIndex);
            }

            if (ORKDataType.Ability == type)
            {
                return Abilities.GetNames(addIndex);
            }

            if (ORKDataType.AbilityTrees == type)
            {
                return AbilityTrees.GetNames(addIndex);
            }

            if (ORKDataType.StatusDevelopments == type)
            {
                return StatusDevelopments.GetNames(addIndex);
            }

            if (ORKDataType.AbilityDevelopments == type)
            {
                return AbilityDevelopments.GetNames(addIndex);
            }

            if (ORKDataType.ItemType == type)
            {
                return ItemTypes.GetNames(addIndex);
            }

            if (ORKDataType.Currencies == type)
            {
                return Currencies.GetNames(addIndex);
            }

            if (ORKDataType.Item == type)
            {
                return Items.GetNames(addIndex);
            }

            if (ORKDataType.EquipmentParts == type)
            {
                return EquipmentParts.GetNames(addIndex);
            }

            if (ORKDataType.Weapon == type)
            {
                return Weapons.GetNames(addIndex);
            }

            if (ORKDataType.Armor == type)
            {
                return Armors.GetNames(addIndex);
            }

            if (ORKDataType.CraftingTypes == type)
            {
                return CraftingTypes.GetNames(addIndex);
            }

            if (ORKDataType.CraftingRecipes == type)
            {
                return CraftingRecipes.GetNames(addIndex);
            }

            if (ORKDataType.Factions == type)
            {
                return Factions.GetNames(addIndex);
            }

            if (ORKDataType.FactionBenefits == type)
            {
                return FactionBenefits.GetNames(addIndex);
            }

            if (ORKDataType.Classes == type)
            {
                return Classes.GetNames(addIndex);
            }

            if (ORKDataType.BattleAIs == type)
            {
                return BattleAIs.GetNames(addIndex);
            }

            if (ORKDataType.ActionCombos == type)
            {
                return ActionCombos.GetNames(addIndex);
            }

            if (ORKDataType.AIType == type)
            {
                return AITypes.GetNames(addIndex);
            }

            if (ORKDataType.AIBehaviours == type)
            {
                return AIBehaviours.GetNames(addIndex);
            }

            if (ORKDataType.AIRulesets == type)
            {
                return AIRulesets.GetNames(addIndex);
            }

            if (ORKDataType.Formations == type)
            {
                return Formations.GetNames(addIndex);
            }

            if (ORKDataType.BattleGridCellTypes == type)
            {
                return BattleGridCellTypes.GetNames(addIndex);
            }

            if (ORKDataType.BattleRangeTemplates == type)
            {
                return BattleRangeTemplates.GetNames(addIndex);
            }

            if (ORKDataType.BattleGridFormations == type)
            {
                return BattleGridFormations.GetNames(addIndex);
            }

            if (ORKDataType.CombatantTypes == type)
            {
                return CombatantTypes.GetNames(addIndex);
            }

            if (ORKDataType.Combatant == type)
            {
                return Combatants.GetNames(addIndex);
            }

            if (ORKDataType.CombatantGroups == type)
            {
                return CombatantGroups.GetNames(addIndex);
            }

            if (ORKDataType.MoveAIs == type)
            {
                return MoveAIs.GetNames(addIndex);
            }

            if (ORKDataType.Loot == type)
            {
                return Loot.GetNames(addIndex);
            }

            if (ORKDataType.ResearchTypes == type)
            {
                return ResearchTypes.GetNames(addIndex);
            }

            if (ORKDataType.ResearchTrees == type)
            {
                return ResearchTrees.GetNames(addIndex);
            }

            if (ORKDataType.BattleMenus == type)
            {
                return BattleMenus.GetNames(addIndex);
            }

            if (ORKDataType.GUILayers == type)
            {
                return GUILayers.GetNames(addIndex);
            }

            if (ORKDataType.GUILayouts == type)
            {
                return GUILayouts.GetNames(addIndex);
            }

            if (ORKDataType.GUIBox == type)
            {
                return GUIBoxes.GetNames(addIndex);
            }

            if (ORKDataType.CombatantSelections == type)
            {
                return CombatantSelections.GetNames(addIndex);
            }

            if (ORKDataType.QuantitySelections == type)
            {
                return QuantitySelections.GetNames(addIndex);
            }

            if (ORKDataType.MenuScreens == type)
            {
                return MenuScreens.GetNames(addIndex);
            }

            if (ORKDataType.HUDs == type)
            {
                return HUDs.GetNames(addIndex);
            }

            if (ORKDataType.ShopLayouts == type)
            {
                return ShopLayouts.GetNames(addIndex);
            }

            if (ORKDataType.Shops == type)
            {
                return Shops.GetNames(addIndex);
            }

            // Unknown types give an empty array rather than null, so callers can use its length
            // directly. GetNameFunction and Get return null instead.
            return new string[0];
        }

        /// <summary>
        /// Gets all names of the data type, additional index.
        /// </summary>
        /// <returns>The names.</returns>
        /// <param name="type">Type.</param>
        /// <param name="index">Additional index.</param>
        /// <param name="addIndex">Add index to name.</param>
        public static string[] GetNames(ORKDataType type, int index, bool addIndex)
        {
            // Only attack attributes, defence attributes and research trees take the extra index,
            // which is handed to their GetNames unchanged.
            if (ORKDataType.AttackAttribute == type)
            {
                return AttackAttributes.GetNames(index, addIndex);
            }

            if (ORKDataType.DefenceAttribute == type)
            {
                return DefenceAttributes.GetNames(index, addIndex);
            }

            if (ORKDataType.ResearchTrees == type)
            {
                return ResearchTrees.GetNames(index, addIndex);
            }

            // Every other type gets an empty array, including types the single-argument GetNames
            // does serve.
            return new string[0];
        }

        /// <summary>
        /// Gets the base data of the desired type.
        /// </summary>
        /// <returns>The base data.</returns>
        /// <param name="type">Type of data.</param>
        /// <param name="index">Index.</param>
        public static BaseData Get(ORKDataType type, int index)
        {
            // Returns the entry at index from the matching settings as BaseData, so callers cast
            // it to the concrete type they expect. Each settings Get handles the index range.
            // Types without a case return null.
            if (ORKDataType.Plugins == type)
            {
                return Plugins.Get(index);
            }

            if (ORKDataType.Language == type)
            {
                return Languages.Get(index);
            }

            if (ORKDataType.Colors == type)
            {
                return Colors.Get(index);
            }

            if (ORKDataType.Difficulties == type)
            {
                return Difficulties.Get(index);
            }

            if (ORKDataType.InputKey == type)
            {
                return InputKeys.Get(index);
            }

            if (ORKDataType.ControlMaps == type)
            {
                return ControlMaps.Get(index);
            }

            if (ORKDataType.FormulaTypes == type)
            {
                return FormulaTypes.Get(index);
            }

            if (ORKDataType.Formulas == type)
            {
                return Formulas.Get(index);
            }

            if (ORKDataType.Requirements == type)
            {
                return Requirements.Get(index);
            }

            if (ORKDataType.AnimationTypes == type)
            {
                return AnimationTypes.Get(index);
            }

            if (ORKDataType.Animations == type)
            {
                return Animations.Get(index);
            }

            if (ORKDataType.DamageTypes == type)
            {
                return DamageTypes.Get(index);
            }

            if (ORKDataType.SoundTypes == type)
            {
                return SoundTypes.Get(index);
            }

            if (ORKDataType.PortraitType == type)
            {
                return PortraitTypes.Get(index);
            }

            if (ORKDataType.VariableConditionTemplate == type)
            {
                return VariableConditionTemplates.Get(index);
            }

            if (ORKDataType.StatusRequirementTemplate == type)
            {
                return StatusRequirementTemplates.Get(index);
            }

            if (ORKDataType.ConsoleType == type)
            {
                return ConsoleTypes.Get(index);
            }

            if (ORKDataType.AreaTypes == type)
            {
                return AreaTypes.Get(index);
            }

            if (ORKDataType.Areas == type)
            {
                return Areas.Get(index);
            }

            if (ORKDataType.Teleports == type)
            {
                return Teleports.Get(index);
            }

            if (ORKDataType.CameraPositions == type)
            {
                return CameraPositions.Get(index);
            }

            if (ORKDataType.MusicClips == type)
            {
                return MusicClips.Get(index);
            }

            if (ORKDataType.GlobalEvents == type)
            {
                return GlobalEvents.Get(index);
            }

            if (ORKDataType.LogTypes == type)
            {
                return LogTypes.Get(index);
            }

            if (ORKDataType.Logs == type)
            {
                return Logs.Get(index);
            }

            if (ORKDataType.LogTexts == type)
            {
                return LogTexts.Get(index);
            }

            if (ORKDataType.SceneObjectTypes == type)
            {
                return SceneObjectTypes.Get(index);
            }

            if (ORKDataType.SceneObject == type)
            {
                return SceneObjects.Get(index);
            }

            if (ORKDataType.QuestTypes == type)
            {
                return QuestTypes.Get(index);
            }

            if (ORKDataType.Quest == type)
            {
                return Quests.Get(index);
            }

            if (ORKDataType.QuestTask == type)
            {
                return QuestTasks.Get(index);
            }

            if (ORKDataType.AttackAttribute == type)
            {
                return AttackAttributes.Get(index);
            }

            if (ORKDataType.DefenceAttribute == type)
            {
                return DefenceAttributes.Get(index);
            }

            if (ORKDataType.StatusTypes == type)
            {
                return StatusTypes.Get(index);
            }

            if (ORKDataType.StatusValue == type)
            {
                return StatusValues.Get(index);
            }

            if (ORKDataType.StatusEffectTypes == type)
            {
                return StatusEffectTypes.Get(index);
            }

            if (ORKDataType.StatusEffects == type)
            {
                return StatusEffects.Get(index);
            }

            if (ORKDataType.StatusBonuses == type)
            {
                return StatusBonuses.Get(index);
            }

            if (ORKDataType.AbilityType == type)
            {
                return AbilityTypes.Get(index);
            }

            if (ORKDataType.Ability == type)
            {
                return Abilities.Get(index);
            }

            if (ORKDataType.AbilityTrees == type)
            {
                return AbilityTrees.Get(index);
            }

            if (ORKDataType.StatusDevelopments == type)
            {
                return StatusDevelopments.Get(index);
            }

            if (ORKDataType.AbilityDevelopments == type)
            {
                return AbilityDevelopments.Get(index);
            }

            if (ORKDataType.ItemType == type)
            {
                return ItemTypes.Get(index);
            }

            if (ORKDataType.Currencies == type)
            {
                return Currencies.Get(index);
            }

            if (ORKDataType.Item == type)
            {
                return Items.Get(index);
            }

            if (ORKDataType.EquipmentParts == type)
            {
                return EquipmentParts.Get(index);
            }

            if (ORKDataType.Weapon == type)
            {
                return Weapons.Get(index);
            }

            if (ORKDataType.Armor == type)
            {
                return Armors.Get(index);
            }

            if (ORKDataType.CraftingTypes == type)
            {
                return CraftingTypes.Get(index);
            }

            if (ORKDataType.CraftingRecipes == type)
            {
                return CraftingRecipes.Get(index);
            }

            if (ORKDataType.Factions == type)
            {
                return Factions.Get(index);
            }

            if (ORKDataType.FactionBenefits == type)
            {
                return FactionBenefits.Get(index);
            }

            if (ORKDataType.Classes == type)
            {
                return Classes.Get(index);
            }

            if (ORKDataType.BattleAIs == type)
            {
                return BattleAIs.Get(index);
            }

            if (ORKDataType.ActionCombos == type)
            {
                return ActionCombos.Get(index);
            }

            if (ORKDataType.AIType == type)
            {
                return AITypes.Get(index);
            }

            if (ORKDataType.AIBehaviours == type)
            {
                return AIBehaviours.Get(index);
            }

            if (ORKDataType.AIRulesets == type)
            {
                return AIRulesets.Get(index);
            }

            if (ORKDataType.Formations == type)
            {
                return Formations.Get(index);
            }

            if (ORKDataType.BattleGridCellTypes == type)
            {
                return BattleGridCellTypes.Get(index);
            }

            if (ORKDataType.BattleRangeTemplates == type)
            {
                return BattleRangeTemplates.Get(index);
            }

            if (ORKDataType.BattleGridFormations == type)
            {
                return BattleGridFormations.Get(index);
            }

            if (ORKDataType.CombatantTypes == type)
            {
                return CombatantTypes.Get(index);
            }

            if (ORKDataType.Combatant == type)
            {
                return Combatants.Get(index);
            }

            if (ORKDataType.CombatantGroups == type)
            {
                return CombatantGroups.Get(index);
            }

            if (ORKDataType.MoveAIs == type)
            {
                return MoveAIs.Get(index);
            }

            if (ORKDataType.Loot == type)
            {
                return Loot.Get(index);
            }

            if (ORKDataType.ResearchTypes == type)
            {
                return ResearchTypes.Get(index);
            }

            if (ORKDataType.ResearchTrees == type)
            {
                return ResearchTrees.Get(index);
            }

            if (ORKDataType.BattleMenus == type)
            {
                return BattleMenus.Get(index);
            }

            if (ORKDataType.GUILayers == type)
            {
                return GUILayers.Get(index);
            }

            if (ORKDataType.GUILayouts == type)
            {
                return GUILayouts.Get(index);
            }

            if (ORKDataType.GUIBox == type)
            {
                return GUIBoxes.Get(index);
            }

            if (ORKDataType.CombatantSelections == type)
            {
                return CombatantSelections.Get(index);
            }

            if (ORKDataType.QuantitySelections == type)
            {
                return QuantitySelections.Get(index);
            }

            if (ORKDataType.MenuScreens == type)
            {
                return MenuScreens.Get(index);
            }

            if (ORKDataType.HUDs == type)
            {
                return HUDs.Get(index);
            }

            if (ORKDataType.ShopLayouts == type)
            {
                return ShopLayouts.Get(index);
            }

            if (ORKDataType.Shops == type)
            {
                return Shops.Get(index);
            }

            return null;
        }

        /// <summary>
        /// Counts the specified ORKDataType.
        /// </summary>
        /// <returns>The count.</returns>
        /// <param name="type">Type.</param>
        public static int Count(ORKDataType type)
        {
            // Entry count for the type, taken from the same settings objects Get and GetNames use.
            if (ORKDataType.Plugins == type)
            {
                return Plugins.Count;
            }

            if (ORKDataType.Language == type)
            {
                return Languages.Count;
            }

            if (ORKDataType.Colors == type)
            {
                return Colors.Count;
            }

            if (ORKDataType.Difficulties == type)
            {
                return Difficulties.Count;
            }

            if (ORKDataType.InputKey == type)
            {
                return InputKeys.Count;
            }

            if (ORKDataType.ControlMaps == type)
            {
                return ControlMaps.Count;
            }

            if (ORKDataType.FormulaTypes == type)
            {
                return FormulaTypes.Count;
            }

            if (ORKDataType.Formulas == type)
            {
                return Formulas.Count;
            }

            if (ORKDataType.Requirements == type)
            {
                return Requirements.Count;
            }

            if (ORKDataType.AnimationTypes == type)
            {
                return AnimationTypes.Count;
            }

            if (ORKDataType.Animations == type)
            {
                return Animations.Count;
            }

            if (ORKDataType.DamageTypes == type)
            {
                return DamageTypes.Count;
            }

            if (ORKDataType.SoundTypes == type)
            {
                return SoundTypes.Count;
            }

            if (ORKDataType.PortraitType == type)
            {
                return PortraitTypes.Count;
            }

            if (ORKDataType.VariableConditionTemplate == type)
            {
                return VariableConditionTemplates.Count;
            }

            if (ORKDataType.StatusRequirementTemplate == type)
            {
                return StatusRequirementTemplates.Count;
            }

            if (ORKDataType.ConsoleType == type)
            {
                return ConsoleTypes.Count;
            }

            if (ORKDataType.AreaTypes == type)
            {
                return AreaTypes.Count;
            }

            if (ORKDataType.Areas == type)
            {
                return Areas.Count;
            }

            if (ORKDataType.Teleports == type)
            {
                return Teleports.Count;
            }

            if (ORKDataType.CameraPositions == type)
            {
                return CameraPositions.Count;
            }

            if (ORKDataType.MusicClips == type)
            {
                return MusicClips.Count;
            }

            if (ORKDataType.GlobalEvents == type)
            {
                return GlobalEvents.Count;
            }

            if (ORKDataType.LogTypes == type)
            {
                return LogTypes.Count;
            }

            if (ORKDataType.Logs == type)
            {
                return Logs.Count;
            }

            if (ORKDataType.LogTexts == type)
            {
                return LogTexts.Count;
            }

            if (ORKDataType.SceneObjectTypes == type)
            {
                return SceneObjectTypes.Count;
            }

            if (ORKDataType.SceneObject == type)
            {
                return SceneObjects.Count;
            }

            if (ORKDataType.QuestTypes == type)
            {
                return QuestTypes.Count;
            }

            if (ORKDataType.Quest == type)
            {
                return Quests.Count;
            }

            if (ORKDataType.QuestTask == type)
            {
                return QuestTasks.Count;
            }

            if (ORKDataType.AttackAttribute == type)
            {
                return AttackAttributes.Count;
            }

            if (ORKDataType.DefenceAttribute == type)
            {
                return DefenceAttributes.Count;
            }

            if (ORKDataType.StatusTypes == type)
            {
                return StatusTypes.Count;
            }

            if (ORKDataType.StatusValue == type)
            {
                return StatusValues.Count;
            }

            if (ORKDataType.StatusEffectTypes == type)
            {
                return StatusEffectTypes.Count;
            }

            if (ORKDataType.StatusEffects == type)
            {
                return StatusEffects.Count;
            }

            if (ORKDataType.StatusBonuses == type)
            {
                return StatusBonuses.Count;
            }

            if (ORKDataType.AbilityType == type)
            {
                return AbilityTypes.Count;
            }

            if (ORKDataType.Ability == type)
            {
                return Abilities.Count;
            }

            if (ORKDataType.AbilityTrees == type)
            {
                return AbilityTrees.Count;
            }

            if (ORKDataType.StatusDevelopments == type)
            {
                return StatusDevelopments.Count;
            }

            if (ORKDataType.AbilityDevelopments == type)
            {
                return AbilityDevelopments.Count;
            }

            if (ORKDataType.ItemType == type)
            {
                return ItemTypes.Count;
            }

            if (ORKDataType.Currencies == type)
            {
                return Currencies.Count;
            }

            if (ORKDataType.Item == type)
            {
                return Items.Count;
            }

            if (ORKDataType.EquipmentParts == type)
            {
                return EquipmentParts.Count;
            }

            if (ORKDataType.Weapon == type)
            {
                return Weapons.Count;
            }

            if (ORKDataType.Armor == type)
            {
                return Armors.Count;
            }

            if (ORKDataType.CraftingTypes == type)
            {
                return CraftingTypes.Count;
            }

            if (ORKDataType.CraftingRecipes == type)
            {
                return CraftingRecipes.Count;
            }

            if (ORKDataType.Factions == type)
            {
                return Factions.Count;
            }

            if (ORKDataType.FactionBenefits == type)
            {
                return FactionBenefits.Count;
            }

            if (ORKDataType.Classes == type)
            {
                return Classes.Count;
            }

            if (ORKDataType.BattleAIs == type)
            {
                return BattleAIs.Count;
            }

            if (ORKDataType.ActionCombos == type)
            {
                return ActionCombos.Count;
            }

            if (ORKDataType.AIType == type)
            {
                return AITypes.Count;
            }

            if (ORKDataType.AIBehaviours == type)
            {
                return AIBehaviours.Count;
            }

            if (ORKDataType.AIRulesets == type)
            {
                return AIRulesets.Count;
            }

            if (ORKDataType.Formations == type)
            {
                return Formations.Count;
            }

            if (ORKDataType.BattleGridCellTypes == type)
            {
                return BattleGridCellTypes.Count;
            }

            if (ORKDataType.BattleRangeTemplates == type)
            {
                return BattleRangeTemplates.Count;
            }

            if (ORKDataType.BattleGridFormations == type)
            {
                return BattleGridFormations.Count;
            }

            if (ORKDataType.CombatantTypes == type)
            {
                return CombatantTypes.Count;
            }

            if (ORKDataType.Combatant == type)
            {
                return Combatants.Count;
            }

            if (ORKDataType.CombatantGroups == type)
            {
                return CombatantGroups.Count;
            }

            if (ORKDataType.MoveAIs == type)
            {
                return MoveAIs.Count;
            }

            if (ORKDataType.Loot == type)
            {
                return Loot.Count;
            }

            if (ORKDataType.ResearchTypes == type)
            {
                return ResearchTypes.Count;
            }

            if (ORKDataType.ResearchTrees == type)
            {
                return ResearchTrees.Count;
            }

            if (ORKDataType.BattleMenus == type)
            {
                return BattleMenus.Count;
            }

            if (ORKDataType.GUILayers == type)
            {
                return GUILayers.Count;
            }

            if (ORKDataType.GUILayouts == type)
            {
                return GUILayouts.Count;
            }

            if (ORKDataType.GUIBox == type)
            {
                return GUIBoxes.Count;
            }

            if (ORKDataType.CombatantSelections == type)
            {
                return CombatantSelections.Count;
            }

            if (ORKDataType.QuantitySelections == type)
            {
                return QuantitySelections.Count;
            }

            if (ORKDataType.MenuScreens == type)
            {
                return MenuScreens.Count;
            }

            if (ORKDataType.HUDs == type)
            {
                return HUDs.Count;
            }

            if (ORKDataType.ShopLayouts == type)
            {
                return ShopLayouts.Count;
            }

            if (ORKDataType.Shops == type)
            {
                return Shops.Count;
            }

            // Zero for any type without a case, matching the empty array from GetNames, so a loop
            // from 0 to Count - 1 runs zero times for it.
            return 0;
        }

        #endregion

        #region Settings

        #region Data
        /// <summary>
        /// The data.
        /// </summary>
        public static DataHandler Data
        {
            get
            {
                // Comes straight from ORKCore, not from dataCache, and does not create ORK. A
                // reload through Initialize calls SetProject on this same handler.
                return ORKCore.Data;
            }
        }
		#endregion
		
		#region EditorSettings
		/// <summary>
		/// The editor settings.
		/// </summary>
		public static EditorSettings EditorSettings
		{
			get
			{
				// GetTypedNames reads the popupTyped flags here. Like every settings property
				// below, this goes through Instance, so a first read before Initialize creates ORK
				// with no project, and it uses the cache current at the time of the call.
				return Instance.dataCache.EditorSettings;
			}
		}

        /// <summary>
        /// The backup settings.
        /// </summary>
        public static BackupSettings Backups
        {
            get
            {
                // Get, GetNames and Count have no branch that returns the backup settings. This
                // property is how code in this class reaches them.
                return Instance.dataCache.Backups;
            }
        }

        /// <summary>
        /// Gets the plugins.
        /// </summary>
        /// <value>The plugins.</value>
        public static PluginsSettings Plugins
        {
            get
            {
                // In play mode Init calls OnInitializeORK and then Register on these settings, as
                // its last step. The ORKDataType methods serve them under the Plugins type.
                return Instance.dataCache.Plugins;
            }
        }
		#endregion
		
        #region General Data
		/// <summary>
		/// The languages.
		/// </summary>
		public static LanguagesSettings Languages
		{
			get
			{
				// Init asks these settings for the starting language of the game handler.
				return Instance.dataCache.Languages;
			}
		} 
		/// <summary>
		/// The colors.
		/// </summary>
		public static ColorsSettings Colors
		{
			get
			{
				// Served by the ORKDataType methods under the Colors case, and read through the
				// current cache like the others.
				return Instance.dataCache.Colors;
			}
		}
		/// <summary>
		/// The input keys.
		/// </summary>
		public static InputKeysSettings InputKeys
		{
			get
			{
				// The ORKDataType value for these settings is InputKey, singular, while the
				// property is plural.
				return Instance.dataCache.InputKeys;
			}
		}
		/// <summary>
		/// The control maps.
		/// </summary>
		public static ControlMapsSettings ControlMaps
		{
			get
			{
				// Passed through from the current cache. After a reload through Initialize, this
				// returns whatever the new cache holds.
				return Instance.dataCache.ControlMaps;
			}
		}
		
		/// <summary>
		/// The formula types.
		/// </summary>
		public static FormulaTypesSettings FormulaTypes
		{
			get
			{
				// FormulaTypes and Formulas are separate cases in every ORKDataType method. Only
				// Formulas also has a typed-name option in GetTypedNames.
				return Instance.dataCache.FormulaTypes;
			}
		}
		/// <summary>
		/// The formulas.
		/// </summary>
		public static FormulasSettings Formulas
		{
			get
			{
				return Instance.dataCache.Formulas;
			}
		}
		/// <summary>
		/// The requirements.
		/// </summary>
		public static RequirementsSettings Requirements
		{
			get
			{
				// Reached by ORKDataType.Requirements in GetNameFunction, GetNames, Get and Count.
				return Instance.dataCache.Requirements;
			}
		}
		
		/// <summary>
		/// The Animation types.
		/// </summary>
		public static AnimationTypesSettings AnimationTypes
		{
			get
			{
				return Instance.dataCache.AnimationTypes;
			}
		}
		/// <summary>
		/// The Animations.
		/// </summary>
		public static AnimationsSettings Animations
		{
			get
			{
				// AnimationTypes and Animations are two separate settings objects, each with its
				// own ORKDataType case.
				return Instance.dataCache.Animations;
			}
		}
		
		/// <summary>
		/// The damage types.
		/// </summary>
		public static DamageTypesSettings DamageTypes
		{
			get
			{
				return Instance.dataCache.DamageTypes;
			}
		}
		
		/// <summary>
		/// The sound types.
		/// </summary>
		public static SoundTypesSettings SoundTypes
		{
			get
			{
				// Reached by ORKDataType.SoundTypes in each dispatch method.
				return Instance.dataCache.SoundTypes;
			}
		}
		
		/// <summary>
		/// Gets the portrait types.
		/// </summary>
		/// <value>The portrait types.</value>
		public static PortraitTypesSettings PortraitTypes
		{
			get
			{
				// The ORKDataType value for these settings is PortraitType, singular.
				return Instance.dataCache.PortraitTypes;
			}
		}
		
		/// <summary>
		/// Gets the variable condition templates.
		/// </summary>
		/// <value>The variable condition templates.</value>
		public static VariableConditionTemplatesSettings VariableConditionTemplates
		{
			get
			{
				// Served under ORKDataType.VariableConditionTemplate, singular, in each dispatch
				// method.
				return Instance.dataCache.VariableConditionTemplates;
			}
		}
		
		/// <summary>
		/// Gets the status requirement templates.
		/// </summary>
		/// <value>The status requirement templates.</value>
		public static StatusRequirementTemplatesSettings StatusRequirementTemplates
		{
			get
			{
				return Instance.dataCache.StatusRequirementTemplates;
			}
		}
		
		/// <summary>
		/// The console types.
		/// </summary>
		public static ConsoleTypesSettings ConsoleTypes
		{
			get
			{
				// Served under ORKDataType.ConsoleType. ConsoleSettings further down is a
				// different object that has no dispatch case.
				return Instance.dataCache.ConsoleTypes;
			}
		}
		
		/// <summary>
		/// The difficulties.
		/// </summary>
		public static DifficultiesSettings Difficulties
		{
			get
			{
				// Served by the ORKDataType.Difficulties case, which sits near the top of each
				// dispatch chain.
				return Instance.dataCache.Difficulties;
			}
		}
		
		/// <summary>
		/// Gets the game statistics.
		/// </summary>
		/// <value>The game statistics.</value>
		public static GameStatistic Statistic
		{
			get
			{
				// Not a DataCache entry: it is the statistic object held by GameSettings, so it
				// follows whichever GameSettings the cache returns. ORK.Clear resets it.
				return GameSettings.statistic;
			}
		}
        #endregion

        #region General Settings
        /// <summary>
        /// Gets the game settings.
        /// </summary>
        /// <value>The game settings.</value>
        public static GameSettings GameSettings
        {
            get
            {
                // Init reads it for the GUI matrix, the asset bundles and the access handler, and
                // Initialize reads it again for the matrix. Because these reads go through the
                // cache, each one sees the project loaded at that time.
                return Instance.dataCache.GameSettings;
            }
        }

        /// <summary>
        /// Gets the console settings.
        /// </summary>
        /// <value>The console settings.</value>
        public static ConsoleSettings ConsoleSettings
        {
            get
            {
                // No ORKDataType case returns these settings, so they are reached by this property
                // rather than through Get or GetNames.
                return Instance.dataCache.ConsoleSettings;
            }
        }

        /// <summary>
        /// Gets the game controls settings.
        /// </summary>
        /// <value>The game controls settings.</value>
        public static GameControlsSettings GameControls
        {
            get
            {
                // Like ConsoleSettings, it has no branch in the ORKDataType methods.
                return Instance.dataCache.GameControls;
            }
        }
		    
		/// <summary>
		/// Gets the scene connection settings.
		/// </summary>
		/// <value>The scene connections.</value>
		public static SceneConnectionSettings SceneConnections
		{
			get
			{
				// No ORKDataType case; read only through this property within this class.
				return Instance.dataCache.SceneConnections;
			}
		}
		
		/// <summary>
		/// Gets the area types.
		/// </summary>
		/// <value>The area types.</value>
		public static AreaTypesSettings AreaTypes
		{
			get
			{
				return Instance.dataCache.AreaTypes;
			}
		}
		
		/// <summary>
		/// Gets the areas.
		/// </summary>
		/// <value>The areas.</value>
		public static AreasSettings Areas
		{
			get
			{
				// Areas has a typed-name option in GetTypedNames, controlled by
				// EditorSettings.popupTypedArea.
				return Instance.dataCache.Areas;
			}
		}
		
		/// <summary>
		/// Gets the teleports.
		/// </summary>
		/// <value>The teleports.</value>
		public static TeleportsSettings Teleports
		{
			get
			{
				// Teleports also has a typed-name option, controlled by popupTypedTeleport.
				return Instance.dataCache.Teleports;
			}
		}
		
		/// <summary>
		/// Gets the camera positions.
		/// </summary>
		/// <value>The camera positions.</value>
		public static CameraPositionsSettings CameraPositions
		{
			get
			{
				return Instance.dataCache.CameraPositions;
			}
		}
		
		/// <summary>
		/// Gets the music clips.
		/// </summary>
		/// <value>The music clips.</value>
		public static MusicClipsSettings MusicClips
		{
			get
			{
				return Instance.dataCache.MusicClips;
			}
		}
		
		/// <summary>
		/// Gets the global events.
		/// </summary>
		/// <value>The global events.</value>
		public static GlobalEventsSettings GlobalEvents
		{
			get
			{
				// ORK.Clear calls ClearGlobalEvents on these settings, and the SceneChangeInfo
				// handler registered in Init passes scene changes to them.
				return Instance.dataCache.GlobalEvents;
			}
		}
		#endregion

        #region Battle Data
        /// <summary>
		/// The attack attributes.
		/// </summary>
		public static AttackAttributesSettings AttackAttributes
		{
			get
			{
				// One of the three types that the two-argument GetNames also serves, with the
				// extra index passed on.
				return Instance.dataCache.AttackAttributes;
			}
		}
		
		/// <summary>
		/// The defence attributes.
		/// </summary>
		public static DefenceAttributesSettings DefenceAttributes
		{
			get
			{
				// Also served by the indexed GetNames overload, like the attack attributes.
				return Instance.dataCache.DefenceAttributes;
			}
		}
		
		/// <summary>
		/// The status types.
		/// </summary>
		public static StatusTypesSettings StatusTypes
		{
			get
			{
				return Instance.dataCache.StatusTypes;
			}
		}
		/// <summary>
		/// The status values.
		/// </summary>
		public static StatusValuesSettings StatusValues
		{
			get
			{
				// Served under ORKDataType.StatusValue, singular. GetTypedNames uses its typed
				// list when popupTypedStatusValue is on.
				return Instance.dataCache.StatusValues;
			}
		}

		/// <summary>
		/// The status effect types.
		/// </summary>
		public static StatusEffectTypesSettings StatusEffectTypes
		{
			get
			{
				return Instance.dataCache.StatusEffectTypes;
			}
		}
		
		/// <summary>
		/// The status effects.
		/// </summary>
		public static StatusEffectsSettings StatusEffects
		{
			get
			{
				// GetTypedNames uses its typed list when popupTypedStatusEffect is on.
				return Instance.dataCache.StatusEffects;
			}
		}

		/// <summary>
		/// Gets the status bonuses.
		/// </summary>
		/// <value>The status bonuses.</value>
		public static StatusBonusesSettings StatusBonuses
		{
			get
			{
				return Instance.dataCache.StatusBonuses;
			}
		}
		
		/// <summary>
		/// The ability types.
		/// </summary>
		public static AbilityTypesSettings AbilityTypes
		{
			get
			{
				return Instance.dataCache.AbilityTypes;
			}
		}
		/// <summary>
		/// The abilities.
		/// </summary>
		public static AbilitiesSettings Abilities
		{
			get
			{
				// Served under ORKDataType.Ability. GetTypedNames uses its typed list when
				// popupTypedAbility is on.
				return Instance.dataCache.Abilities;
			}
		}

        /// <summary>
		/// Gets the ability trees.
		/// </summary>
		public static AbilityTreesSettings AbilityTrees
        {
            get
            {
                return Instance.dataCache.AbilityTrees;
            }
        }

		/// <summary>
		/// Gets the status developments.
		/// </summary>
		public static StatusDevelopmentsSettings StatusDevelopments
		{
			get
			{
				return Instance.dataCache.StatusDevelopments;
			}
		}
		
		/// <summary>
		/// Gets the ability developments.
		/// </summary>
		public static AbilityDevelopmentsSettings AbilityDevelopments
		{
			get
			{
				return Instance.dataCache.AbilityDevelopments;
			}
		}
        #endregion

        #region Inventory Data
        /// <summary>
        /// Gets the inventory settings.
        /// </summary>
        /// <value>The inventory settings.</value>
        public static InventorySettings InventorySettings
        {
            get
            {
                // No ORKDataType case returns the inventory settings.
                return Instance.dataCache.InventorySettings;
            }
        }

		/// <summary>
		/// Gets the item types.
		/// </summary>
		/// <value>The item types.</value>
		public static ItemTypesSettings ItemTypes
		{
			get
			{
				return Instance.dataCache.ItemTypes;
			}
		}

		/// <summary>
		/// Gets the currencies.
		/// </summary>
		/// <value>The currencies.</value>
		public static CurrenciesSettings Currencies
		{
			get
			{
				return Instance.dataCache.Currencies;
			}
        }

		/// <summary>
		/// Gets the items.
		/// </summary>
		/// <value>The items.</value>
		public static ItemsSettings Items
		{
			get
			{
				// Served under ORKDataType.Item. GetTypedNames uses its typed list when
				// popupTypedItem is on.
				return Instance.dataCache.Items;
			}
		}

		/// <summary>
		/// Gets the equipment parts.
		/// </summary>
		/// <value>The equipment parts.</value>
		public static EquipmentPartsSettings EquipmentParts
		{
			get
			{
				return Instance.dataCache.EquipmentParts;
			}
		}
		
		/// <summary>
		/// Gets the weapons.
		/// </summary>
		/// <value>The weapons.</value>
		public static WeaponsSettings Weapons
		{
			get
			{
				// Served under ORKDataType.Weapon, singular.
				return Instance.dataCache.Weapons;
			}
		}
		
		/// <summary>
		/// Gets the armors.
		/// </summary>
		/// <value>The item armors.</value>
		public static ArmorsSettings Armors
		{
			get
			{
				// Served under ORKDataType.Armor, singular.
				return Instance.dataCache.Armors;
			}
		}
		
		/// <summary>
		/// Gets the crafting types.
		/// </summary>
		/// <value>The crafting types.</value>
		public static CraftingTypesSettings CraftingTypes
		{
			get
			{
				return Instance.dataCache.CraftingTypes;
			}
		}
		
		/// <summary>
		/// Gets the crafting recipes.
		/// </summary>
		/// <value>The crafting recipes.</value>
		public static CraftingRecipesSettings CraftingRecipes
		{
			get
			{
				return Instance.dataCache.CraftingRecipes;
			}
		}
		
		/// <summary>
		/// Gets the factions.
		/// </summary>
		public static FactionsSettings Factions
		{
			get
			{
				return Instance.dataCache.Factions;
			}
		}
		
		/// <summary>
		/// Gets the faction benefits.
		/// </summary>
		public static FactionBenefitsSettings FactionBenefits
		{
			get
			{
				return Instance.dataCache.FactionBenefits;
			}
		}

        /// <summary>
        /// Gets the faction sympathy.
        /// </summary>
        /// <value>The faction sympathy.</value>
        public static FactionSympathySettings FactionSympathy
        {
            get
            {
                // Unlike Factions and FactionBenefits, it has no ORKDataType case.
                return Instance.dataCache.FactionSympathy;
            }
        }
		
		/// <summary>
		/// Gets the classes.
		/// </summary>
		/// <value>The classes.</value>
		public static ClassesSettings Classes
		{
			get
			{
				// Served by the ORKDataType.Classes case in each dispatch method.
				return Instance.dataCache.Classes;
			}
		}
        #endregion

        #region Combatants Data
        /// <summary>
        /// Gets the battle ais.
        /// </summary>
        /// <value>The battle ais.</value>
        public static BattleAIsSettings BattleAIs
        {
            get
            {
                return Instance.dataCache.BattleAIs;
            }
        }

        /// <summary>
        /// Gets the action combos.
        /// </summary>
        /// <value>The action combos.</value>
        public static ActionCombosSettings ActionCombos
        {
            get
            {
                return Instance.dataCache.ActionCombos;
            }
        }

        /// <summary>
        /// Gets the ai types.
        /// </summary>
        /// <value>The ai types.</value>
        public static AITypesSettings AITypes
        {
            get
            {
                return Instance.dataCache.AITypes;
            }
        }

        /// <summary>
        /// Gets the ai behaviours.
        /// </summary>
        /// <value>The ai behaviours.</value>
        public static AIBehavioursSettings AIBehaviours
        {
            get
            {
                // GetTypedNames uses its typed list when popupTypedAIBehaviour is on.
                return Instance.dataCache.AIBehaviours;
            }
        }

        /// <summary>
        /// Gets the ai rulesets.
        /// </summary>
        /// <value>The ai rulesets.</value>
        public static AIRulesetsSettings AIRulesets
        {
            get
            {
                // GetTypedNames uses its typed list when popupTypedAIRuleset is on.
                return Instance.dataCache.AIRulesets;
            }
        }
		
		/// <summary>
		/// Gets the battle grid celL types.
		/// </summary>
		/// <value>The battle grid celL types.</value>
		public static BattleGridCellTypesSettings BattleGridCellTypes
		{
			get
			{
				return Instance.dataCache.BattleGridCellTypes;
			}
		}
		
		/// <summary>
		/// Gets the battle grid range templates.
		/// </summary>
		/// <value>The battle grid range templates.</value>
		public static BattleRangeTemplatesSettings BattleRangeTemplates
		{
			get
			{
				return Instance.dataCache.BattleRangeTemplates;
			}
		}
		
		/// <summary>
		/// Gets the formations.
		/// </summary>
		/// <value>The formations.</value>
		public static FormationsSettings Formations
		{
			get
			{
				return Instance.dataCache.Formations;
			}
		}
		
		/// <summary>
		/// Gets the battle grid formations.
		/// </summary>
		/// <value>The battle grid formations.</value>
		public static BattleGridFormationsSettings BattleGridFormations
		{
			get
			{
				return Instance.dataCache.BattleGridFormations;
			}
		}
		
		/// <summary>
		/// Gets the combatant types.
		/// </summary>
		/// <value>The combatant types.</value>
		public static CombatantTypesSettings CombatantTypes
		{
			get
			{
				return Instance.dataCache.CombatantTypes;
			}
		}
		
		/// <summary>
		/// Gets the combatants.
		/// </summary>
		/// <value>The combatants.</value>
		public static CombatantsSettings Combatants
		{
			get
			{
				// Combatant settings from the project. This is distinct from Game.Combatants, the
				// game handler's runtime combatants that Init ticks each frame.
				return Instance.dataCache.Combatants;
			}
		}

        /// <summary>
        /// Gets the combatant groups.
        /// </summary>
        /// <value>The combatant groups.</value>
        public static CombatantGroupsSettings CombatantGroups
        {
            get
            {
                return Instance.dataCache.CombatantGroups;
            }
        }
		
		/// <summary>
		/// Gets the Move ais.
		/// </summary>
		/// <value>The Move ais.</value>
		public static MoveAIsSettings MoveAIs
		{
			get
			{
				return Instance.dataCache.MoveAIs;
			}
		}
        #endregion

        #region Loot Data
        /// <summary>
		/// Gets the loot.
		/// </summary>
		/// <value>The loot.</value>
		public static LootSettings Loot
		{
			get
			{
				// Loot settings. Battle.Loot, which ORK.Clear clears, is the battle handler's own
				// loot and not this object.
				return Instance.dataCache.Loot;
			}
		}
        #endregion

        #region Development Data
        /// <summary>
		/// Gets the research types.
		/// </summary>
		/// <value>The research types.</value>
		public static ResearchTypesSettings ResearchTypes
		{
			get
			{
				return Instance.dataCache.ResearchTypes;
			}
		}
		
		/// <summary>
		/// Gets the research trees.
		/// </summary>
		/// <value>The research trees.</value>
		public static ResearchTreesSettings ResearchTrees
		{
			get
			{
				// Served by both GetNames overloads. GetTypedNames uses its typed list when
				// popupTypedResearchTree is on.
				return Instance.dataCache.ResearchTrees;
			}
		}
        #endregion

        #region Battle Settings
        /// <summary>
        /// Gets the target settings.
        /// </summary>
        /// <value>The target settings.</value>
        public static BattleTargetSettings TargetSettings
        {
            get
            {
                // The battle target settings have no ORKDataType case and are reached through this
                // property.
                return Instance.dataCache.TargetSettings;
            }
        }

        /// <summary>
        /// Gets the battle camera.
        /// </summary>
        /// <value>The battle camera.</value>
        public static BattleCameraSettings BattleCamera
        {
            get
            {
                return Instance.dataCache.BattleCamera;
            }
        }

        /// <summary>
        /// Gets the battle.
        /// </summary>
        /// <value>The battle.</value>
        public static BattleSettings BattleSettings
        {
            get
            {
                // No ORKDataType case. The ORK.Battle property is the runtime handler, not these
                // settings.
                return Instance.dataCache.BattleSettings;
            }
        }

		/// <summary>
		/// Gets the battle system.
		/// </summary>
		/// <value>The battle system.</value>
		public static BattleSystemSettings BattleSystem
		{
			get
			{
				// Battle system settings have no ORKDataType case.
				return Instance.dataCache.BattleSystem;
			}
		}
		
		/// <summary>
		/// Gets the battle spots.
		/// </summary>
		/// <value>The battle spots.</value>
		public static BattleSpotsSettings BattleSpots
		{
			get
			{
				return Instance.dataCache.BattleSpots;
			}
		}
		
		/// <summary>
		/// Gets the battle menus.
		/// </summary>
		/// <value>The battle menus.</value>
		public static BattleMenusSettings BattleMenus
		{
			get
			{
				// Battle menus are the one battle settings object here that has an ORKDataType
				// case.
				return Instance.dataCache.BattleMenus;
			}
		}
		
		/// <summary>
		/// Gets the battle texts.
		/// </summary>
		/// <value>The battle texts.</value>
		public static BattleTextsSettings BattleTexts
		{
			get
			{
				return Instance.dataCache.BattleTexts;
			}
		}
		
		/// <summary>
		/// Gets the battle end.
		/// </summary>
		/// <value>The battle end.</value>
		public static BattleEndSettings BattleEnd
		{
			get
			{
				// No ORKDataType case returns the battle end settings.
				return Instance.dataCache.BattleEnd;
			}
		}

        #endregion

        #region GUI Settings
        /// <summary>
        /// The gui layers.
        /// </summary>
        /// <value>The GUI layers.</value>
        public static GUILayersSettings GUILayers
        {
            get
            {
                // In play mode Init calls InitUIMatrices on these settings after the asset bundles
                // load and before the GUI handler is created.
                return Instance.dataCache.GUILayers;
            }
        }

        /// <summary>
        /// Gets the GUI layouts.
        /// </summary>
        /// <value>The GUI layouts.</value>
        public static GUILayoutsSettings GUILayouts
        {
            get
            {
                return Instance.dataCache.GUILayouts;
            }
        }

        /// <summary>
        /// Gets the gui boxes.
        /// </summary>
        /// <value>The gui boxes.</value>
        public static GUIBoxesSettings GUIBoxes
        {
            get
            {
                // Served under ORKDataType.GUIBox, singular. GetTypedNames uses its typed list
                // when popupTypedGUIBox is on.
                return Instance.dataCache.GUIBoxes;
            }
        }
		
		/// <summary>
		/// Gets the menu settings.
		/// </summary>
		/// <value>The menu settings.</value>
		public static MainMenuSettings MainMenu
		{
			get
			{
				// Main menu settings have no ORKDataType case.
				return Instance.dataCache.MainMenu;
			}
		}
		
		/// <summary>
		/// Gets the save game menu settings.
		/// </summary>
		/// <value>The save game menu settings.</value>
		public static SaveGameMenuSettings SaveGameMenu
		{
			get
			{
				return Instance.dataCache.SaveGameMenu;
			}
		}

		/// <summary>
		/// The log types data.
		/// </summary>
		/// <value>The log types data.</value>
		public static LogTypesSettings LogTypes
		{
			get
			{
				return Instance.dataCache.LogTypes;
			}
		}
		
		/// <summary>
		/// The logs data.
		/// </summary>
		/// <value>The logs data.</value>
		public static LogsSettings Logs
		{
			get
			{
				// GetTypedNames uses its typed list when popupTypedLog is on.
				return Instance.dataCache.Logs;
			}
		}

		/// <summary>
		/// The log texts data.
		/// </summary>
		/// <value>The log texts data.</value>
		public static LogTextsSettings LogTexts
		{
			get
			{
				// GetTypedNames uses its typed list when popupTypedLogText is on.
				return Instance.dataCache.LogTexts;
			}
		}
		
		/// <summary>
		/// Gets the scene object types.
		/// </summary>
		/// <value>The scene object types.</value>
		public static SceneObjectTypesSettings SceneObjectTypes
		{
			get
			{
				return Instance.dataCache.SceneObjectTypes;
			}
		}

		/// <summary>
		/// Gets the scene objects.
		/// </summary>
		/// <value>The scene objects.</value>
		public static SceneObjectsSettings SceneObjects
		{
			get
			{
				// Served under ORKDataType.SceneObject. GetTypedNames uses its typed list when
				// popupTypedSceneObject is on.
				return Instance.dataCache.SceneObjects;
			}
		}

		/// <summary>
		/// The quests data.
		/// </summary>
		/// <value>The quests data.</value>
		public static QuestSettings QuestSettings
		{
			get
			{
				// Quest settings as a whole have no ORKDataType case. QuestTypes, Quests and
				// QuestTasks each have one.
				return Instance.dataCache.QuestSettings;
			}
		}
		
		/// <summary>
		/// The quest types data.
		/// </summary>
		/// <value>The quest types data.</value>
		public static QuestTypesSettings QuestTypes
		{
			get
			{
				return Instance.dataCache.QuestTypes;
			}
		}
		
		/// <summary>
		/// The quest data.
		/// </summary>
		/// <value>The quests data.</value>
		public static QuestsSettings Quests
		{
			get
			{
				// Served under ORKDataType.Quest. GetTypedNames uses its typed list when
				// popupTypedQuest is on.
				return Instance.dataCache.Quests;
			}
		}
		
		/// <summary>
		/// The quest tasks data.
		/// </summary>
		/// <value>The quest tasks data.</value>
		public static QuestTasksSettings QuestTasks
		{
			get
			{
				// Served under ORKDataType.QuestTask. GetTypedNames uses its typed list when
				// popupTypedQuestTask is on.
				return Instance.dataCache.QuestTasks;
			}
		}
		
		/// <summary>
		/// Gets the text display settings.
		/// </summary>
		/// <value>The text display settings.</value>
		public static TextDisplaySettings TextDisplaySettings
		{
			get
			{
				return Instance.dataCache.TextDisplaySettings;
			}
		}
		
		/// <summary>
		/// The cursor settings.
		/// </summary>
		/// <value>The cursor settings.</value>
		public static CursorSettings CursorSettings
		{
			get
			{
				return Instance.dataCache.CursorSettings;
			}
		}
		
		/// <summary>
		/// The menu settings.
		/// </summary>
		/// <value>The menu settings.</value>
		public static MenuSettings MenuSettings
		{
			get
			{
				// No ORKDataType case. ORK.Menu is the runtime menu handler, not these settings.
				return Instance.dataCache.MenuSettings;
			}
		}
		
		/// <summary>
		/// Gets the text codes.
		/// </summary>
		/// <value>The text codes.</value>
		public static TextCodeSettings TextCodes
		{
			get
			{
				return Instance.dataCache.TextCodes;
			}
		}
        
        /// <summary>
		/// Gets the combatant selections.
		/// </summary>
		/// <value>The combatant selections.</value>
		public static CombatantSelectionsSettings CombatantSelections
		{
			get
			{
				return Instance.dataCache.CombatantSelections;
			}
		}
		
		/// <summary>
		/// Gets the quantity selections.
		/// </summary>
		/// <value>The quantity selections.</value>
		public static QuantitySelectionsSettings QuantitySelections
		{
			get
			{
				return Instance.dataCache.QuantitySelections;
			}
		}

		/// <summary>
		/// Gets the shortcut settings.
		/// </summary>
		/// <value>The shortcut settings.</value>
		public static ShortcutSettings ShortcutSettings
		{
			get
			{
				// No ORKDataType case returns the shortcut settings.
				return Instance.dataCache.ShortcutSettings;
			}
		}
		
		/// <summary>
		/// Gets the menu screens.
		/// </summary>
		/// <value>The menu screens.</value>
		public static MenuScreensSettings MenuScreens
		{
			get
			{
				return Instance.dataCache.MenuScreens;
			}
		}
		
		/// <summary>
		/// Gets the HUD.
		/// </summary>
		/// <value>The HUD.</value>
		public static HUDsSettings HUDs
		{
			get
			{
				// ORK.Clear recreates HUDs through the GUI handler, not through these settings.
				return Instance.dataCache.HUDs;
			}
		}

		/// <summary>
		/// Gets the shop layouts.
		/// </summary>
		/// <value>The shop layouts.</value>
		public static ShopLayoutsSettings ShopLayouts
		{
			get
			{
				return Instance.dataCache.ShopLayouts;
			}
		}
		
		/// <summary>
		/// Gets the shops.
		/// </summary>
		/// <value>The shops.</value>
		public static ShopsSettings Shops
		{
			get
			{
				// Shops is the last case in each ORKDataType chain, just before the fallback
				// value.
				return Instance.dataCache.Shops;
			}
		}
		#endregion

        #endregion

        #region MISC
        /// <summary>
        /// Get the version of ORK.
        /// </summary>
        public static string VERSION = "2.34.1";

		/// <summary>
		/// The project path.
		/// </summary>
		public static string PROJECT_PATH = "Assets/ORK Framework/ORKProject.asset";
		/// <summary>
		/// The editor path.
		/// </summary>
		public static string EDITOR_PATH = "Assets/ORK Framework/EditorData.asset";

		/// <summary>
		/// The backup path.
		/// </summary>
		public static string BACKUP_PATH = "Assets/_ORK_Project_Backups/";
		
		/// <summary>
		/// The instance lock object.
		/// </summary>
		private static System.Object instanceLock = new System.Object();
        #endregion
    }
}
