/*
 * Keeps the game's input and control state and turns it into enabled or disabled player and camera
 * control scripts. Block sources (player, camera, scene change, event, menu, save, shop, move AI,
 * control maps, battle) are counters: each setter adds a signed amount and clamps at zero. Blocked
 * and CameraBlocked combine the counters, and most setters then re-run EnablePlayerControls or
 * EnableCameraControls over the registered Behaviour lists and raise BlockPlayerChanged or
 * BlockCameraChanged with the change. The class also swaps control components when the controlled
 * player or control type changes, and keeps a stack of camera events where only the last one runs.
 * Tick runs each frame for pause, target selection, battle menu keys, member switching,
 * interaction and the leader's control map.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Handles any kind of input.
	/// </summary>
	public class ControlHandler
	{
		/// <summary>
		/// Taken from ORK in InitCursor, which runs at construction and again in Clear; the Cursor
		/// property returns it.
		/// </summary>
		protected CursorSettings cursorSettings;
		
		/// <summary>
		/// Cached interaction controller of the player. It is filled on demand by the
		/// InteractionController getter, CheckInteractionController and InteractionsAvailable.
		/// Clear and SwitchMember set it to null so the next lookup reads the new player's object.
		/// </summary>
		protected InteractionController playerIC;
		
		protected GameObject controlledPlayer;
		
		protected GameObject cameraControlTarget;
		
		/// <summary>
		/// While set, only this MouseTouchControl passes IsMouseTouchAllowed; null lets every
		/// control through.
		/// </summary>
		protected MouseTouchControl blockingMouseTouch;
		
		/// <summary>
		/// Combatant whose target cursors Tick last set up. It is compared each frame so SetCursors
		/// runs only when the target-picking combatant changes.
		/// </summary>
		protected Combatant lastTargetUser;
		
		/// <summary>
		/// Block counters are nested: two SetBlockPlayer(1) calls followed by one
		/// SetBlockPlayer(-1) leave blockPlayer at 1, and the player is still blocked. Every block
		/// must be released with a matching negative call, or cleared by RestoreControl.
		/// </summary>
		protected int blockPlayer = 0;
		protected int blockCamera = 0;
		protected int blockMoveAI = 0;
		protected int blockControlMaps = 0;
		/// <summary>
		/// Blocks the player or camera only when the matching sceneChangeBlockControl setting is
		/// on; MenuBlocked counts it unconditionally.
		/// </summary>
		protected int changingScene = 0;
		protected int eventBlock = 0;
		protected int menuBlock = 0;
		protected int saveBlock = 0;
		protected int shopBlock = 0;
		/// <summary>
		/// Unlike the others, this counter is not clamped in SetInBattle; reaching zero or below
		/// clears the battle and resets it to 0 through ClearInBattle.
		/// </summary>
		protected int inBattle = 0;
		
		/// <summary>
		/// Earliest real time at which CheckAcceptAllowed passes again. Negative infinity lets the
		/// first check pass at once.
		/// </summary>
		protected float acceptTimestamp = float.NegativeInfinity;
		
		
		public ControlHandler()
		{
			// The constructor reads ORK.CursorSettings, so those settings must already be
			// available when the handler is created.
			this.InitCursor();
		}
		
		public virtual void InitCursor()
		{
			this.cursorSettings = ORK.CursorSettings;
			// Shows the default cursor each time this runs, both at construction and after Clear.
			this.cursorSettings.ShowCursor(CursorType.Default);
		}
		
		/// <summary>
		/// Clears all events and inputs.
		/// </summary>
		public virtual void Clear()
		{
			// Brings the handler back to a new-game state. Registered camera control behaviours
			// stay in the list. cameraEvents is emptied before ControlledPlayer is set to null, so
			// the ClearCameraEvents call in that setter finds nothing to end.
			this.playerIC = null;
			this.playerControls.Clear();
			this.cameraEvents.Clear();
			
			this.inBattle = 0;
			this.blockMoveAI = 0;
			this.blockControlMaps = 0;
			
			// Goes through the property, so components are removed from the old player object and
			// PlayerChanged fires with (null, old player).
			this.ControlledPlayer = null;
			this.cameraControlTarget = null;
			
			// Zeroes the player, camera, scene, event, menu, save and shop counters, re-enables
			// the control scripts and reports the released amounts to listeners.
			this.RestoreControl();
			
			this.InitCursor();
		}
		
		/// <summary>
		/// Called when a scene has finished loading.
		/// </summary>
		public virtual void SceneLoaded()
		{
			// Camera events are not carried across a scene load; the list is emptied here.
			this.cameraEvents.Clear();
			
			// Cursor resolves to this class's Cursor property, i.e. cursorSettings.
			Cursor.ShowCursor(CursorType.Default);
		}
		
		#region PlayerControl
		/// <summary>
		/// When false, PlayerControlType reads the type from the game controls settings; when true,
		/// it returns playerControlType.
		/// </summary>
		protected bool overridePlayerControl = false;
		protected PlayerControlType playerControlType = PlayerControlType.None;
		protected List<Behaviour> playerControls = new List<Behaviour>();
		
		/// <summary>
		/// Gets or sets the player control type. (basic/side/locked/freeview)
		/// </summary>
		/// <value>The player control type.</value>
		public virtual PlayerControlType PlayerControlType
		{
			get
			{
				if(this.overridePlayerControl)
				{
					return this.playerControlType;
				}
				
				return ORK.GameControls.playerControl.type;
			}
			set
			{
				// Compared against the effective type from the getter, so assigning the type that
				// already applies does nothing. With a player present, the control component is
				// removed while the old type is still in effect, and the new one is added only
				// after the field and the override flag are set.
				if(this.PlayerControlType != value)
				{
					if(this.controlledPlayer != null)
					{
						ORK.GameControls.playerControl.RemoveControlComponent(this.controlledPlayer);
						
						this.playerControlType = value;
						this.overridePlayerControl = true;
						
						ORK.GameControls.playerControl.AddControlComponent(this.controlledPlayer);
					}
					else
					{
						this.playerControlType = value;
					}
				}
			}
		}
		
		/// <summary>
		/// Resets the player control type to the settings.
		/// </summary>
		public virtual void ResetPlayerControlType()
		{
			// Mirrors the setter: the overriding component is removed first, the flag is cleared,
			// and the component for the settings type is then added to the player.
			if(this.overridePlayerControl)
			{
				if(this.controlledPlayer != null)
				{
					ORK.GameControls.playerControl.RemoveControlComponent(this.controlledPlayer);
					this.overridePlayerControl = false;
					ORK.GameControls.playerControl.AddControlComponent(this.controlledPlayer);
				}
				else
				{
					this.overridePlayerControl = false;
				}
			}
		}
		#endregion
		#region CameraControl
		/// <summary>
		/// Same override scheme as the player control type, applied to the game camera object.
		/// </summary>
		protected bool overrideCameraControl = false;
		protected CameraControlType cameraControlType = CameraControlType.None;
		protected List<Behaviour> cameraControls = new List<Behaviour>();
		
		/// <summary>
		/// Stack of camera events. Only the last entry is started; an event is ended when a new one
		/// is pushed on top of it and started again when the one above is removed.
		/// </summary>
		protected List<CameraEvent> cameraEvents = new List<CameraEvent>();
		
		/// <summary>
		/// Gets or sets the camera control type.
		/// </summary>
		/// <value>The camera control type.</value>
		public virtual CameraControlType CameraControlType
		{
			get
			{
				if(this.overrideCameraControl)
				{
					return this.cameraControlType;
				}
				
				return ORK.GameControls.cameraControl.type;
			}
			set
			{
				// The component swap uses ORK.Game.Camera's GameObject. Without a camera, only the
				// stored type changes.
				if(this.CameraControlType != value)
				{
					if(ORK.Game.Camera != null)
					{
						ORK.GameControls.cameraControl.RemoveControlComponent(ORK.Game.Camera.gameObject);
						
						this.cameraControlType = value;
						this.overrideCameraControl = true;
						
						ORK.GameControls.cameraControl.AddControlComponent(ORK.Game.Camera.gameObject);
					}
					else
					{
						this.cameraControlType = value;
					}
				}
			}
		}
		
		/// <summary>
		/// Resets the camera control type to the settings.
		/// </summary>
		public virtual void ResetCameraControlType()
		{
			// Mirrors ResetPlayerControlType for the camera object.
			if(this.overrideCameraControl)
			{
				if(ORK.Game.Camera != null)
				{
					ORK.GameControls.cameraControl.RemoveControlComponent(ORK.Game.Camera.gameObject);
					this.overrideCameraControl = false;
					ORK.GameControls.cameraControl.AddControlComponent(ORK.Game.Camera.gameObject);
				}
				else
				{
					this.overrideCameraControl = false;
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Adds a player (movement) control script.
		/// </summary>
		/// <param name="behaviour">Behaviour.</param>
		public virtual void AddPlayerControl(Behaviour behaviour)
		{
			// Duplicate adds are ignored. A new script gets its enabled state from Blocked right
			// away, so a script added while a menu or shop is open starts disabled.
			if(this.playerControls.Contains(behaviour) == false)
			{
				this.playerControls.Add(behaviour);
				
				behaviour.enabled = !this.Blocked;
			}
		}
		
		/// <summary>
		/// Removes a player (movement) control script.
		/// </summary>
		/// <param name="behaviour">Behaviour.</param>
		public virtual void RemovePlayerControl(Behaviour behaviour)
		{
			// Only drops the script from the list; its enabled state is left as it is.
			this.playerControls.Remove(behaviour);
		}
		
		/// <summary>
		/// Enables or disables the player movement according to the current control states.
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		public virtual void EnablePlayerControls(bool enable)
		{
			// A request to enable is turned into a disable while Blocked, so callers can pass true
			// after releasing a block without checking other blocks.
			if(enable)
			{
				if(this.Blocked)
				{
					enable = false;
				}
			}
			
			for(int i=0; i<this.playerControls.Count; i++)
			{
				// Destroyed Unity objects compare equal to null and are pruned here. The i-- keeps
				// the index on the next element: for [A, null, B], i=1 removes null, i drops to 0,
				// and the loop's i++ reaches B at index 1.
				if(this.playerControls[i] == null)
				{
					this.playerControls.RemoveAt(i--);
					continue;
				}
				
				// Before a script is disabled, an enabled CharacterController on the same object
				// gets a zero Move, so its last recorded movement is a zero one.
				if(enable == false)
				{
					CharacterController cc = this.playerControls[i].gameObject.GetComponent<CharacterController>();
					if(cc != null && cc.enabled)
					{
						cc.Move(Vector3.zero);
					}
				}
				
				this.playerControls[i].enabled = enable;
			}
		}
		
		/// <summary>
		/// Gets or sets the controlled player.
		/// </summary>
		/// <value>The controlled player.</value>
		public virtual GameObject ControlledPlayer
		{
			get
			{
				return this.controlledPlayer;
			}
			set
			{
				// Assigning the current object does nothing and fires no event.
				if(this.controlledPlayer != value)
				{
					// The active camera event is ended before the player changes.
					this.ClearCameraEvents();
					
					GameObject oldPlayer = this.controlledPlayer;
					
					if(this.controlledPlayer != null)
					{
						ORK.GameControls.RemovePlayerComponents(this.controlledPlayer);
					}
					
					this.controlledPlayer = value;
					
					if(this.controlledPlayer != null)
					{
						ORK.GameControls.AddPlayerComponents(this.controlledPlayer);
					}
					
					// Listeners get (new player, old player); either may be null.
					if(this.playerChangedHandler != null)
					{
						this.playerChangedHandler(this.controlledPlayer, oldPlayer);
					}
				}
			}
		}

		/// <summary>
		/// Resets the controlled player the group's leader.
		/// </summary>
		public virtual void ResetControlledPlayer()
		{
			// Without a leader, the controlled player is set to null, which removes the player
			// components from the previous object.
			if(ORK.Game.ActiveGroup.Leader != null)
			{
				this.ControlledPlayer = ORK.Game.ActiveGroup.Leader.GameObject;
			}
			else
			{
				this.ControlledPlayer = null;
			}
		}
		
		/// <summary>
		/// Camera counterpart of AddPlayerControl: duplicates are ignored and the initial state
		/// comes from CameraBlocked.
		/// </summary>
		public virtual void AddCameraControl(Behaviour behaviour)
		{
			if(this.cameraControls.Contains(behaviour) == false)
			{
				this.cameraControls.Add(behaviour);
				
				behaviour.enabled = !this.CameraBlocked;
			}
		}
		
		public virtual void RemoveCameraControl(Behaviour behaviour)
		{
			this.cameraControls.Remove(behaviour);
		}
		
		/// <summary>
		/// Same pruning and block override as EnablePlayerControls, driven by CameraBlocked. The
		/// zero Move here does not check whether the controller is enabled.
		/// </summary>
		public virtual void EnableCameraControls(bool enable)
		{
			if(enable)
			{
				if(this.CameraBlocked)
				{
					enable = false;
				}
			}
			
			for(int i=0; i<this.cameraControls.Count; i++)
			{
				if(this.cameraControls[i] == null)
				{
					this.cameraControls.RemoveAt(i--);
					continue;
				}
				
				if(enable == false)
				{
					CharacterController cc = this.cameraControls[i].gameObject.GetComponent<CharacterController>();
					if(cc != null)
					{
						cc.Move(Vector3.zero);
					}
				}
				
				this.cameraControls[i].enabled = enable;
			}
		}
		
		/// <summary>
		/// Gets the camera control target.
		/// </summary>
		/// <value>The camera control target.</value>
		public virtual GameObject CameraControlTarget
		{
			get
			{
				return this.cameraControlTarget;
			}
		}
		/// <summary>
		/// Overrides the camera control target.
		/// </summary>
		/// <returns>The camera control target.</returns>
		/// <param name="target">Target.</param>
		/// <param name="transition">Camera transition.</param>
		public virtual bool SetCameraControlTarget(GameObject target, CameraControlTargetTransition transition)
		{
			// Returns true only when the target actually changes; null is accepted as a target.
			// Only behaviours that are BaseCameraControl receive the new target and transition;
			// other registered scripts are skipped.
			if(this.cameraControlTarget != target)
			{
				this.cameraControlTarget = target;
				
				for(int i=0; i<this.cameraControls.Count; i++)
				{
					if(this.cameraControls[i] is Behaviours.BaseCameraControl)
					{
						((Behaviours.BaseCameraControl)this.cameraControls[i]).SetCameraControlTarget(target,
						                                                                              transition);
					}
				}
				
				return true;
			}
			
			return false;
		}
		/// <summary>
		/// Resets the camera control target.
		/// </summary>
		/// <param name="transition">Camera transition.</param>
		public virtual void ResetCameraControlTarget(CameraControlTargetTransition transition)
		{
			// Forwards the reset and the transition to each BaseCameraControl. The stored
			// cameraControlTarget field is not changed here.
			for(int i=0; i<this.cameraControls.Count; i++)
			{
				if(this.cameraControls[i] is Behaviours.BaseCameraControl)
				{
					((Behaviours.BaseCameraControl)this.cameraControls[i]).ResetCurrentCameraTarget(transition);
				}
			}
		}
		/// <summary>
		/// Determines whether a camera transition to a target is happening in one of the control behaviours;
		/// </summary>
		/// <returns><c>true</c> if is camera target transition; otherwise, <c>false</c>.</returns>
		public virtual bool IsCameraTargetTransition()
		{
			// Stops at the first BaseCameraControl that reports a running target transition.
			for(int i=0; i<this.cameraControls.Count; i++)
			{
				if(this.cameraControls[i] is Behaviours.BaseCameraControl)
				{
					if(((Behaviours.BaseCameraControl)this.cameraControls[i]).IsCameraTargetTransition)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		public virtual bool CheckAcceptAllowed()
		{
			// When the accept timeout is on, this passes at most once per acceptTimeout seconds of
			// real time, and each pass pushes the timestamp forward. With a timeout of 0.2: a call
			// at 10.0 passes and sets the stamp to 10.2, a call at 10.1 fails, and a call at 10.25
			// passes. Using realtimeSinceStartup keeps the timing independent of time scale and
			// pause.
			if(ORK.MenuSettings.useAcceptTimeout)
			{
				if(this.acceptTimestamp < Time.realtimeSinceStartup)
				{
					this.acceptTimestamp = Time.realtimeSinceStartup + ORK.MenuSettings.acceptTimeout;
					return true;
				}
			}
			else
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Restores the normal control.
		/// </summary>
		public virtual void RestoreControl()
		{
			// Old values are kept so listeners receive a delta that cancels what they were told
			// before. For example, blockPlayer 3 is reported as -3. Move AI, control maps and
			// battle counters are not touched here.
			int oldPlayerBlock = this.blockPlayer;
			int oldCameraBlock = this.blockCamera;
			this.blockPlayer = 0;
			this.blockCamera = 0;
			
			this.changingScene = 0;
			this.eventBlock = 0;
			this.menuBlock = 0;
			this.saveBlock = 0;
			this.shopBlock = 0;
			
			this.EnablePlayerControls(true);
			this.EnableCameraControls(true);
			
			// Handlers are only called in play mode.
			if(Application.isPlaying)
			{
				if(this.blockPlayerChangedHandler != null)
				{
					this.blockPlayerChangedHandler(-oldPlayerBlock);
				}
				
				if(this.blockCameraChangedHandler != null)
				{
					this.blockCameraChangedHandler(-oldCameraBlock);
				}
			}
		}
		
		/// <summary>
		/// Differs from Blocked: a scene change does not stop interaction, but a running event
		/// does.
		/// </summary>
		public virtual bool CanInteract
		{
			get
			{
				return this.blockPlayer == 0 && this.eventBlock == 0
					&& this.menuBlock == 0 && this.shopBlock == 0;
			}
		}
		
		/// <summary>
		/// Player block, menu and shop always block; a scene change blocks only with the setting
		/// on. Events do not count here, and a save counts only through the menu counter raised by
		/// SetSaveBlock.
		/// </summary>
		public virtual bool Blocked
		{
			get
			{
				return this.blockPlayer > 0 || (ORK.GameControls.playerControl.sceneChangeBlockControl &&
					this.changingScene > 0) || this.menuBlock > 0 || this.shopBlock > 0;
			}
		}
		
		public virtual bool CameraBlocked
		{
			get
			{
				return this.blockCamera > 0 || (ORK.GameControls.cameraControl.sceneChangeBlockControl &&
					this.changingScene > 0) || this.menuBlock > 0 || this.shopBlock > 0;
			}
		}
		
		/// <summary>
		/// Opening menus is blocked by player blocks, scene changes, events and saves. An open menu
		/// (menuBlock) does not block another menu.
		/// </summary>
		public virtual bool MenuBlocked
		{
			get
			{
				return this.blockPlayer > 0 || this.changingScene > 0
					|| this.eventBlock > 0 || this.saveBlock > 0;
			}
		}
		
		/// <summary>
		/// Adds or removes a control block for the player.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetBlockControl(int add, bool notify)
		{
			// The player block is applied first and then the camera block, each notifying its own
			// event when notify is set.
			this.SetBlockPlayer(add, notify);
			this.SetBlockCamera(add, notify);
		}
		/// <summary>
		/// Adds or removes a control block for the player.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetBlockPlayer(int add, bool notify)
		{
			int oldValue = this.blockPlayer;
			
			this.blockPlayer += add;
			
			// The clamp discards surplus removals: blockPlayer 1 with add -3 ends at 0, and the
			// reported delta is -1, not -3.
			if(this.blockPlayer < 0)
			{
				this.blockPlayer = 0;
			}
			
			// Enabling is recomputed from the combined Blocked, so releasing the player block
			// while a shop is open keeps the scripts disabled.
			this.EnablePlayerControls(!this.Blocked);
			
			if(notify && this.blockPlayerChangedHandler != null)
			{
				// Listeners get the change after clamping, which is 0 when releasing an already
				// empty counter.
				this.blockPlayerChangedHandler(this.blockPlayer - oldValue);
			}
		}
		/// <summary>
		/// Adds or removes a control block for the camera.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetBlockCamera(int add, bool notify)
		{
			int oldValue = this.blockCamera;
			
			this.blockCamera += add;
			
			if(this.blockCamera < 0)
			{
				this.blockCamera = 0;
			}
			
			this.EnableCameraControls(!this.CameraBlocked);
			
			if(notify && this.blockCameraChangedHandler != null)
			{
				this.blockCameraChangedHandler(this.blockCamera - oldValue);
			}
		}
		
		public virtual bool ChangingScene
		{
			get
			{
				return this.changingScene > 0;
			}
		}
		/// <summary>
		/// Player and camera scripts are re-evaluated and notified only when their
		/// sceneChangeBlockControl setting is on. SceneChange fires on every call with the current
		/// state, even when the counter did not change.
		/// </summary>
		public virtual void SetChangingScene(int add)
		{
			int oldValue = this.changingScene;
			
			this.changingScene += add;

			if(this.changingScene < 0)
			{
				this.changingScene = 0;
			}
			
			if(ORK.GameControls.playerControl.sceneChangeBlockControl)
			{
				this.EnablePlayerControls(!this.Blocked);
				
				if(this.blockPlayerChangedHandler != null)
				{
					this.blockPlayerChangedHandler(this.changingScene - oldValue);
				}
			}
			
			if(ORK.GameControls.cameraControl.sceneChangeBlockControl)
			{
				this.EnableCameraControls(!this.CameraBlocked);
				
				if(this.blockCameraChangedHandler != null)
				{
					this.blockCameraChangedHandler(this.changingScene - oldValue);
				}
			}
			
			if(this.sceneChangeHandler != null)
			{
				this.sceneChangeHandler(this.changingScene > 0);
			}
		}
		
		
		public virtual bool InEvent
		{
			get
			{
				return this.eventBlock > 0;
			}
		}
		/// <summary>
		/// Adds or removes an event control block.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetEventBlock(int add)
		{
			// Touches no control scripts. Tick returns early while InEvent, and CanInteract and
			// MenuBlocked read this counter.
			this.eventBlock += add;
			
			if(this.eventBlock < 0)
			{
				this.eventBlock = 0;
			}
		}
		
		
		public virtual bool InMenu
		{
			get
			{
				return this.menuBlock > 0;
			}
		}
		public virtual bool InSave
		{
			get
			{
				return this.saveBlock > 0;
			}
		}
		/// <summary>
		/// Adds or removes a saving control block.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetSaveBlock(int add)
		{
			// A save also counts as a menu block, so it disables player and camera scripts through
			// menuBlock and blocks menus through saveBlock. The raw add is passed on, so save and
			// menu counts must be released together.
			this.saveBlock += add;
			
			if(this.saveBlock < 0)
			{
				this.saveBlock = 0;
			}
			
			this.SetMenuBlock(add);
		}
		/// <summary>
		/// Adds or removes a menu/dialog box control block.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetMenuBlock(int add)
		{
			// Menu blocks affect both the player and camera scripts, and both events receive the
			// same clamped delta.
			int oldValue = this.menuBlock;
			
			this.menuBlock += add;
			
			if(this.menuBlock < 0)
			{
				this.menuBlock = 0;
			}
			
			this.EnablePlayerControls(!this.Blocked);
			this.EnableCameraControls(!this.CameraBlocked);
			
			if(this.blockPlayerChangedHandler != null)
			{
				this.blockPlayerChangedHandler(this.menuBlock - oldValue);
			}
			if(this.blockCameraChangedHandler != null)
			{
				this.blockCameraChangedHandler(this.menuBlock - oldValue);
			}
		}
		
		
		public virtual bool InShop
		{
			get
			{
				return this.shopBlock > 0;
			}
		}
		/// <summary>
		/// Adds or removes a shop control block.
		/// </summary>
		/// <param name="add">Add.</param>
		public virtual void SetShopBlock(int add)
		{
			// Same flow as SetMenuBlock for shops: clamp, re-evaluate both script lists, then
			// notify both events.
			int oldValue = this.shopBlock;
			
			this.shopBlock += add;
			
			if(this.shopBlock < 0)
			{
				this.shopBlock = 0;
			}
			
			this.EnablePlayerControls(!this.Blocked);
			this.EnableCameraControls(!this.CameraBlocked);
			
			if(this.blockPlayerChangedHandler != null)
			{
				this.blockPlayerChangedHandler(this.shopBlock - oldValue);
			}
			if(this.blockCameraChangedHandler != null)
			{
				this.blockCameraChangedHandler(this.shopBlock - oldValue);
			}
		}
		
		/// <summary>
		/// Starts a camera event.
		/// </summary>
		/// <param name="cameraEvent">Camera event.</param>
		public virtual void AddCameraEvent(CameraEvent cameraEvent)
		{
			// A null event is ignored. The event currently on top is ended before the new one
			// starts, so only one camera event runs at a time.
			if(cameraEvent != null)
			{
				// end last event
				if(this.cameraEvents.Count > 0 && this.cameraEvents[this.cameraEvents.Count-1] != null)
				{
					this.cameraEvents[this.cameraEvents.Count-1].EndEvent();
				}
				
				this.cameraEvents.Add(cameraEvent);
				cameraEvent.StartEvent();
			}
		}
		
		public virtual void RemoveCameraEvent(CameraEvent cameraEvent)
		{
			if(cameraEvent != null)
			{
				// The given event is ended and removed, and the last remaining event is then
				// started, whether or not the removed one was on top.
				cameraEvent.EndEvent();

				this.cameraEvents.Remove(cameraEvent);
				
				if(this.cameraEvents.Count > 0 && this.cameraEvents[this.cameraEvents.Count-1] != null)
				{
					this.cameraEvents[this.cameraEvents.Count-1].StartEvent();
				}
			}
		}
		
		/// <summary>
		/// Clears all camera events.
		/// </summary>
		public virtual void ClearCameraEvents()
		{
			// Only the topmost non-null event is ended, because the ones below it were already
			// ended when they were covered.
			if(this.cameraEvents.Count > 0)
			{
				// end the last active event
				for(int i=this.cameraEvents.Count - 1; i >= 0; i--)
				{
					if(this.cameraEvents[i] != null)
					{
						this.cameraEvents[i].EndEvent();
						break;
					}
				}
				
				this.cameraEvents.Clear();
			}
		}
		
		
		public virtual bool MoveAIBlocked
		{
			get
			{
				return this.blockMoveAI > 0;
			}
		}
		/// <summary>
		/// Counter read through MoveAIBlocked; no scripts are enabled or disabled here.
		/// </summary>
		public virtual void SetBlockMoveAI(int add)
		{
			this.blockMoveAI += add;
			
			if(this.blockMoveAI < 0)
			{
				this.blockMoveAI = 0;
			}
		}
		
		
		public virtual bool ControlMapsBlocked
		{
			get
			{
				return this.blockControlMaps > 0;
			}
		}
		/// <summary>
		/// Counter read through ControlMapsBlocked; while it is above zero, Tick skips the leader's
		/// control map.
		/// </summary>
		public virtual void SetBlockControlMaps(int add)
		{
			this.blockControlMaps += add;
			
			if(this.blockControlMaps < 0)
			{
				this.blockControlMaps = 0;
			}
		}

		
		public virtual bool InBattle
		{
			get
			{
				return this.inBattle > 0;
			}
		}
		public virtual void SetInBattle(int add)
		{
			// The group is spawned only on the first entry (counter 0, positive add) in a
			// real-time battle with onlyInBattleArea. Leaving works the other way: inBattle 1 with
			// add -1 reaches 0, the battle is cleared, and ClearInBattle destroys the spawned
			// instances.
			if(ORK.Battle.IsRealTime() && ORK.GameSettings.playerGroup.onlyInBattleArea
			   && this.inBattle == 0 && add > 0)
			{
				ORK.Access.Group.SpawnGroup(ORK.Game.ActiveGroup, true, false);
			}
			
			this.inBattle += add;
			
			if(this.inBattle <= 0)
			{
				ORK.Battle.ClearBattle();
				
				this.ClearInBattle();
			}
		}
		
		public virtual void ClearInBattle()
		{
			// Forces the counter to 0 whatever its value; in real-time battles with
			// onlyInBattleArea, it also destroys the active group's instances.
			this.inBattle = 0;
				
			if(ORK.Battle.IsRealTime() && ORK.GameSettings.playerGroup.onlyInBattleArea)
			{
				ORK.Access.Group.DestroyInstances(ORK.Game.ActiveGroup, false);
			}
		}
		
		
		/// <summary>
		/// Switches the member during a real-time battle menu.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="player">Player.</param>
		/// <param name="onlyBattle">If set to <c>true</c> only battle.</param>
		/// <param name="notDead">If set to <c>true</c> not dead members.</param>
		/// <param name="switchPlayerRealTime">If <c>true</c> switches player controlled combatants.</param>
		public virtual void SwitchBattleMenu(int change, Combatant player, bool onlyBattle, bool notDead,
		                                     bool switchPlayerRealTime)
		{
			// In real-time battles with player switching, control moves to the next controllable
			// member by offset. Otherwise only the battle menu's user index moves by change. A
			// member that is in action on either side adjusts the player actions block: -1 for the
			// member leaving and +1 for the one taking over.
			if(ORK.Battle.IsRealTime() && switchPlayerRealTime)
			{
				Combatant c = ORK.Game.ActiveGroup.GetOffsetControllable(player, change, onlyBattle, notDead);
				if(c != null && c != player)
				{
					if(player.Actions.ActionState == CombatantActions.ActionStateType.InAction)
					{
						ORK.Battle.DoPlayerActionsBlock(-1);
					}
					
					if(c.Actions.ActionState == CombatantActions.ActionStateType.InAction)
					{
						ORK.Battle.DoPlayerActionsBlock(1);
					}
					
					player.Battle.EndBattleMenu(true);

					ORK.Game.PlayerHandler.SetPlayer(c, change > 0);
					c.Actions.ChooseAccess(true, true);
				}
			}
			else
			{
				ORK.Battle.ChangeMenuUserIndex(change);
			}
			
			// Input axes are reset after either branch.
			ORK.InputKeys.ResetInputAxes(true);
		}
		
		/// <summary>
		/// Switches the member in common game.
		/// </summary>
		/// <param name="change">Change.</param>
		/// <param name="player">Player.</param>
		/// <param name="onlyBattle">If set to <c>true</c> only battle.</param>
		/// <param name="notDead">If set to <c>true</c> not dead members.</param>
		public virtual void SwitchMember(int change, Combatant player, bool onlyBattle, bool notDead)
		{
			// Same member choice and action-block bookkeeping as SwitchBattleMenu; here the battle
			// menu is ended only in real-time battles. The cached interaction controller is
			// dropped so it is read from the new player.
			Combatant c = ORK.Game.ActiveGroup.GetOffsetControllable(player, change, onlyBattle, notDead);
			if(c != null && c != player)
			{
				if(player.Actions.ActionState == CombatantActions.ActionStateType.InAction)
				{
					ORK.Battle.DoPlayerActionsBlock(-1);
				}
				
				if(c.Actions.ActionState == CombatantActions.ActionStateType.InAction)
				{
					ORK.Battle.DoPlayerActionsBlock(1);
				}
				
				if(ORK.Battle.IsRealTime())
				{
					player.Battle.EndBattleMenu(true);
				}

				ORK.Game.PlayerHandler.SetPlayer(c, change > 0);
				this.playerIC = null;
			}
		}
		
		
		/// <summary>
		/// Gets or sets the interaction controller of the player.
		/// </summary>
		/// <value>The interaction controller.</value>
		public virtual InteractionController InteractionController
		{
			get
			{
				// When no player exists, null is returned and the lookup is tried again on the
				// next read.
				if(this.playerIC == null)
				{
					GameObject player = ORK.Game.GetPlayer();
					
					if(player != null)
					{
						this.playerIC = player.GetComponentInChildren<InteractionController>();
					}
				}
				
				return this.playerIC;
			}
			set
			{
				this.playerIC = value;
			}
		}
		
		/// <summary>
		/// Performs an interaction on the target player if an interaction is available.
		/// </summary>
		/// <param name="player">Player.</param>
		public virtual bool CheckInteractionController(GameObject player)
		{
			// The given object is searched only when nothing is cached; an already cached
			// controller is used as is. A missing or disabled controller yields false, and
			// otherwise Interact's result is returned.
			if(player != null)
			{
				if(this.playerIC == null)
				{
					this.playerIC = player.GetComponentInChildren<InteractionController>();
				}
				
				if(this.playerIC != null && this.playerIC.enabled)
				{
					return this.playerIC.Interact();
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Determines whether an specific interaction is available for the player.
		/// </summary>
		/// <param name="type">Type of the interaction.</param>
		/// <param name="customType">Custom type of the interaction.</param>
		public virtual bool InteractionsAvailable(InteractionType type, string customType)
		{
			// Same lazy lookup as the InteractionController getter, then asks whether the given
			// interaction type is available.
			if(this.playerIC == null)
			{
				GameObject player = ORK.Game.GetPlayer();
				
				if(player != null)
				{
					this.playerIC = player.GetComponentInChildren<InteractionController>();
				}
			}
				
			if(this.playerIC != null && this.playerIC.InteractionAvailable(type, customType))
			{
				return true;
			}
			
			return false;
		}
		
		protected TouchControl touchControl = new TouchControl();
		/// <summary>
		/// Gets the touch control.
		/// </summary>
		/// <value>The touch.</value>
		public virtual TouchControl Touch
		{
			get
			{
				return this.touchControl;
			}
		}
		
		protected Vector2 mousePosition = Vector2.zero;
		protected bool mouseMoved = false;
		/// <summary>
		/// Updates the mouse position.
		/// </summary>
		public virtual void UpdateMousePosition()
		{
			// Meant to run once per frame before MouseMoved or MousePosition are read. It converts
			// the mouse position to GUI space, ticks touch input, then updates the GUI cursor-over
			// state and the interactions seen by the game camera.
			Vector2 oldPos = this.mousePosition;
			
			this.mousePosition = VectorHelper.ScreenToGUI(Input.mousePosition);
			
			this.touchControl.Tick();
			
			// True when the GUI-space distance since the last call is not approximately zero; a
			// mouse that stays put gives 0 and false.
			this.mouseMoved = (!Mathf.Approximately(0f, (this.mousePosition-oldPos).magnitude));
			
			ORK.GUI.UpdateCursorOver();
			ORK.Game.Interactions.Tick(ORK.Game.Camera);
		}
		
		/// <summary>
		/// Gets the mouse position.
		/// </summary>
		/// <value>The mouse position.</value>
		public virtual Vector2 MousePosition
		{
			get
			{
				return this.mousePosition;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the mouse moved since the last update.
		/// </summary>
		/// <value><c>true</c> if mouse moved; otherwise, <c>false</c>.</value>
		public virtual bool MouseMoved
		{
			get
			{
				return this.mouseMoved;
			}
		}
		
		
		/// <summary>
		/// Gets the cursor settings.
		/// </summary>
		/// <value>The cursor.</value>
		public virtual CursorSettings Cursor
		{
			get
			{
				return this.cursorSettings;
			}
		}
		
		
		public virtual MouseTouchControl BlockingMouseTouch
		{
			get
			{
				return this.blockingMouseTouch;
			}
			set
			{
				this.blockingMouseTouch = value;
			}
		}
		public virtual bool IsMouseTouchAllowed(MouseTouchControl control)
		{
			// With no blocking control set, every control is allowed; otherwise only the blocking
			// control itself is.
			if(this.blockingMouseTouch == null || this.blockingMouseTouch == control)
			{
				return true;
			}
			
			return false;
		}
		
		
		
		/// <summary>
		/// Runs once per frame in a fixed order: pause key, pause or event stop, target selection,
		/// battle menu keys, member switching, interaction, control map. Each successful switch or
		/// pause toggle returns at once, so at most one of those actions happens in a frame.
		/// </summary>
		public virtual void Tick()
		{
			if(ORK.Game.Running == false)
			{
				return;
			}
			
			// Checked before Paused, so the same key can also unpause. Axes are reset so other
			// input doesn't see this press.
			if(ORK.InputKeys.Get(ORK.GameControls.pauseKey).GetButton())
			{
				ORK.Game.PauseGame(!ORK.Game.Paused,
				                          ORK.GameControls.pauseTime,
				                          ORK.GameControls.freezePause);
				ORK.InputKeys.ResetInputAxes(true);
				return;
			}
			
			if(ORK.Game.Paused)
			{
				return;
			}
			
			if(this.InEvent)
			{
				return;
			}
			
			
			// check global character stuff
			// used mainly for player controlled characters
			
			Combatant player = ORK.Game.ActiveGroup.Leader;
			
			// no leader/player
			if(player == null)
			{
				return;
			}
			
			// Passed to every target selection tick.
			bool guiShown = ORK.GUI.IsControlShown();
			
			// target group
			if(ORK.Battle.TargetSettings.groupTargetSelection.Length > 0)
			{
				for(int i=0; i<ORK.Battle.TargetSettings.groupTargetSelection.Length; i++)
				{
					ORK.Battle.TargetSettings.groupTargetSelection[i].Tick(player,
					                                                       guiShown,
					                                                       i,
					                                                       player.Group.SelectedTargets);
				}
			}
			
			// target individual
			if(ORK.Battle.TargetSettings.individualTargetSelection.Length > 0)
			{
				// In a running battle, the battle menu's user picks targets; otherwise, or when
				// there is no menu user, the group leader does.
				Combatant targetPickingCombatant = null;
				
				if(ORK.Battle.IsBattleRunning())
				{
					targetPickingCombatant = ORK.Battle.GetMenuUser();
				}
				
				if(targetPickingCombatant == null)
				{
					targetPickingCombatant = player;
				}
				
				if(this.lastTargetUser != targetPickingCombatant)
				{
					this.lastTargetUser = targetPickingCombatant;
					this.lastTargetUser.SelectedTargets.SetCursors();
				}
				
				for(int i=0; i<ORK.Battle.TargetSettings.individualTargetSelection.Length; i++)
				{
					ORK.Battle.TargetSettings.individualTargetSelection[i].Tick(targetPickingCombatant,
					                                                            guiShown,
					                                                            i,
					                                                            targetPickingCombatant.SelectedTargets);
				}
			}
			
			
			if(ORK.Battle.IsBattleRunning())
			{
				if(ORK.Battle.MenuActive)
				{
					// Ability level keys take priority; menu user switching is checked only when
					// neither of them is pressed.
					if(ORK.InputKeys.Get(ORK.GameControls.abilityPlusKey).GetButton())
					{
						ORK.Battle.ChangeMenuAbilityLevel(+1);
					}
					else if(ORK.InputKeys.Get(ORK.GameControls.abilityMinusKey).GetButton())
					{
						ORK.Battle.ChangeMenuAbilityLevel(-1);
					}
					else if(ORK.GameControls.switchMenuUser)
					{
						// Needs more than one battle menu and a matching switch setting for an
						// active-time or real-time battle.
						if(ORK.Battle.MenuCount > 1
						   && ((ORK.GameControls.switchMenuActiveTime && ORK.Battle.IsActiveTime())
						       || (ORK.GameControls.switchMenuRealTime && ORK.Battle.IsRealTime())))
						{
							if(ORK.InputKeys.Get(ORK.GameControls.memberPlusKey).GetButton())
							{
								this.SwitchBattleMenu(1,
								                      player,
								                      ORK.GameControls.switchOnlyBattle,
								                      ORK.GameControls.switchNotDead,
								                      ORK.GameControls.switchPlayer);
								return;
							}
							else if(ORK.InputKeys.Get(ORK.GameControls.memberMinusKey).GetButton())
							{
								this.SwitchBattleMenu(-1,
								                      player,
								                      ORK.GameControls.switchOnlyBattle,
								                      ORK.GameControls.switchNotDead,
								                      ORK.GameControls.switchPlayer);
								return;
							}
						}
					}
				}
			}
			
			// check member switch
			if(ORK.GameControls.switchPlayer
			   && ((!player.Battle.InBattle && ORK.GameControls.switchField && !ORK.Control.Blocked)
			       || (player.Battle.InBattle && ORK.Control.InBattle && ORK.Battle.IsBattleRunning()
			           && (
							(ORK.GameControls.switchTurnBased && ORK.Battle.IsTurnBased()) ||
							(ORK.GameControls.switchActiveTime && ORK.Battle.IsActiveTime()) ||
							(ORK.GameControls.switchRealTime && ORK.Battle.IsRealTime()) ||
							(ORK.GameControls.switchPhase && ORK.Battle.IsPhase())
						))))
			{
				if(ORK.InputKeys.Get(ORK.GameControls.memberPlusKey).GetButton())
				{
					this.SwitchMember(+1,
					                  player,
					                  ORK.GameControls.switchOnlyBattle,
					                  ORK.GameControls.switchNotDead);
					return;
				}
				else if(ORK.InputKeys.Get(ORK.GameControls.memberMinusKey).GetButton())
				{
					this.SwitchMember(-1,
					                  player,
					                  ORK.GameControls.switchOnlyBattle,
					                  ORK.GameControls.switchNotDead);
					return;
				}
			}
			
			
			// Set when an interaction or cursor interaction succeeds, so the control map does not
			// also act on that frame.
			bool done = false;
			
			if(Blocked == false)
			{
				// interaction controller
				if(ORK.InputKeys.Get(ORK.GameControls.interaction.interactKey).GetButton())
				{
					done = this.CheckInteractionController(player.GameObject);
					
					// interaction cursors
					if(done == false && ORK.GameControls.interaction.keyStartClick)
					{
						done = ORK.Game.Interactions.UseCursorInteractions();
					}
				}
			}
			
			if(done == false)
			{
				if(ControlMapsBlocked == false)
				{
					// The leader's control map runs outside battle, when no battle system is set,
					// or when the system does not use control maps itself.
					if(!ORK.Battle.IsBattleRunning() || ORK.Battle.System == null
					   || ORK.Battle.System.UseControlMap() == false)
					{
						player.ControlMapTick();
					}
				}
			}
		}
		
		/// <summary>
		/// Receives the change in the player block, as a signed delta after clamping, from the
		/// block setters and RestoreControl.
		/// </summary>
		protected ControlBlockChanged blockPlayerChangedHandler;
		public event ControlBlockChanged BlockPlayerChanged
		{
			add
			{
				this.blockPlayerChangedHandler += value;
			}
			remove
			{
				this.blockPlayerChangedHandler -= value;
			}
		}
		
		/// <summary>
		/// Receives the change in the camera block in the same way.
		/// </summary>
		protected ControlBlockChanged blockCameraChangedHandler;
		public event ControlBlockChanged BlockCameraChanged
		{
			add
			{
				this.blockCameraChangedHandler += value;
			}
			remove
			{
				this.blockCameraChangedHandler -= value;
			}
		}
		
		
		/// <summary>
		/// Called with true while a scene change is in progress and false once the counter is back
		/// at zero.
		/// </summary>
		protected NotifyBool sceneChangeHandler;
		public event NotifyBool SceneChange
		{
			add
			{
				this.sceneChangeHandler += value;
			}
			remove
			{
				this.sceneChangeHandler -= value;
			}
		}
		
		
		/// <summary>
		/// Backing delegate for PlayerChanged, called with the new and the old player object.
		/// </summary>
		protected PlayerObjectChanged playerChangedHandler;
		public event PlayerObjectChanged PlayerChanged
		{
			add
			{
				this.playerChangedHandler += value;
			}
			remove
			{
				this.playerChangedHandler -= value;
			}
		}
		
		/// <summary>
		/// Backing delegate for SceneChangeInfo, raised only through FireSceneChangeInfo.
		/// </summary>
		protected MivoDor.Behaviours.SceneChangeInfoNotify sceneChangeInfoHandler;
		public event MivoDor.Behaviours.SceneChangeInfoNotify SceneChangeInfo
		{
			add
			{
				this.sceneChangeInfoHandler += value;
			}
			remove
			{
				this.sceneChangeInfoHandler -= value;
			}
		}
		///<summary>
		/// DO NOT CALL!
		/// </summary>
		public void FireSceneChangeInfo(bool inOldScene, bool beforeFade, SceneLoadType loadType)
		{
			// Forwards the three values unchanged; it does nothing when no one subscribed.
			if(this.sceneChangeInfoHandler != null)
			{
				this.sceneChangeInfoHandler(inOldScene, beforeFade, loadType);
			}
		}
	}
}
