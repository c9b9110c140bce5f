using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Shortcut to set grid orientation.
	/// </summary>
	public class GridOrientationShortcut : IShortcut
	{
		/// <summary>
		/// If true, turns directly to the center of the positions selected.
		/// </summary>
		private bool	useCenter = false;
		
		/************************************************************************************************************/

		/// <summary>
		/// Creates the grid orientation command.
		/// </summary>
		/// <param name="useCenter">If set to <c>true</c> use center.</param>
		public GridOrientationShortcut(bool useCenter) : base()
		{
			// The flag is the only state of this command; GetCopy, IsEqual and SaveGame all carry
			// it, so any new field must be added to all three.
			this.useCenter = useCenter;
		}

		/// <summary>
		/// Gets a copy of this shortcut.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// The quantity argument is ignored because this command has no stock.
			return new GridOrientationShortcut(this.useCenter);
		}

		/// <summary>
		/// Check if the shortcut is equal.
		/// </summary>
		/// <returns><c>true</c>, if equal, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			// Two orientation commands count as equal only when both turn the same way, either
			// towards the center of all targets or towards the first valid target.
			return (shortcut is GridOrientationShortcut)
				&& this.useCenter == ((GridOrientationShortcut)shortcut).useCenter;
		}
	
		/// <summary>
		/// The quantity of the shortcut
		/// </summary>
		public int Quantity
		{
			get
			{
				// Commands are not stacked items, so the quantity is always 0 and the setter
				// discards any value.
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the quantity many digits on left with placeholders.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				// Always formats 0, because Quantity never changes.
				return this.FormatQuantity(this.Quantity);
			}
		}

		/// <summary>
		/// Format quantity
		/// </summary>
		/// <param name="quantity"></param>
		/// <returns></returns>
		public string FormatQuantity(int quantity)
		{
			// Uses the item quantity format so that commands line up with items in the same lists.
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the total buying price
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total buy costs of one shortcut item for the player.</returns>
		public int BuyPrice(Combatant user)
		{
			// Commands cannot be bought or sold, so both prices are 0.
			return 0;
		}
		#region Item Price - Sell
		/// <summary>
		/// Gets the total selling price 
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total sell costs of one shortcut item for the player.</returns>
		public int SellPrice(Combatant user)
		{
			return 0;
		}
		#endregion
		
		/// <summary>
		/// Get all possible targets
		/// </summary>
		/// <returns>Possible targets</returns>
		#region List<Combatant> GetPossibleTargets(user, available)
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			// A new list is built on each call, so the caller may keep or change it.
			List<Combatant>		targets = new List<Combatant>();
			for (int n = 0; n < available.Count; n++)
			{
				if (this.CanTarget(user, available[n]))
				{
					targets.Add(available[n]);
				}
			}
			return(targets);
		}
		#endregion
		
		/// <summary>
		/// Check if selected target is possible.
		/// </summary>
		/// <returns>If target combatant can be selected.</returns>
		#region bool CanTarget(user, target)
		public bool CanTarget(Combatant user, Combatant target)
		{
			// The target needs a grid cell and a scene object, because Use reads the position of
			// that object's transform to turn towards it.
			return(target != null
				&& target.Battle.InBattle
				&& target.Grid.Cell != null
				&& target.GameObject != null);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool IsUseable(useIn)
		public bool IsUseable(UseableIn useIn)
		{
			// Only usable in battle, never in the field or a menu.
			return(UseableIn.Battle == useIn);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool CanUse(user, checkTime, checkUseCosts)
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			// checkTime and checkUseCosts are not read here, because turning has no action cost.
			// Movement-stopping effects block it, and it is also blocked while the orientation
			// selection is open, so the selection cannot be started a second time.
			return(user != null
				&& !user.Status.IsDead
				&& user.Battle.InBattle
				&& !user.Actions.BlockActionUse
				&& user.Actions.ActionState == CombatantActions.ActionStateType.None
				&& !user.Status.Effects.BlockAllActions
				&& !user.Status.Effects.StopMovement
				// not if grid orientation command is open
				&& (user.Battle.BattleMenu == null
					|| user.Battle.BattleMenu.Mode != BattleMenuMode.GridOrientation));
		}
		#endregion
		
		/// <summary>
		/// Get if the shortcut can be dropped
		/// </summary>
		/// <returns>If shortcut can be dropped.</returns>
		#region bool IsDropable()
		public bool IsDropable()
		{
			return(false);
		}
		#endregion
		
		/// <summary>
		/// Uses the command.
		/// </summary>
		/// <param name="combatant">The combatant using the command.</param>
		/// <param name="targets">The targets of the command.</param>
		/// <param name="useAction">If true, flag is set if queued acction.</param>
		#region bool Use(user, targets, useAction)
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			if (this.CanUse(user, true, true))
			{
				// A player-controlled, non-AI user who targets only itself gets the interactive
				// orientation selection instead of turning at once. AI users and explicit targets
				// skip the menu.
				if (user.IsPlayerControlled()
					&& !user.IsAIControlled()
					&& targets.Count == 1
					&& targets[0] == user)
				{
					// The current menu state is stored before the mode changes, so the menu can go
					// back to it after the selection. Reversing these two calls would store the
					// orientation mode itself.
					user.Battle.BattleMenu.ExternalStoreCurrent(BattleMenuMode.GridOrientation);
					// Passes whether the menu is open right now, so the selection knows the state
					// it started from.
					user.Battle.BattleMenu.StartGridOrientationSelection(this,
						user.Battle.BattleMenu.IsOpen);
				}
				else
				{
					// Turns towards the center of all given targets. For example, targets at x=0
					// and x=4 give a facing point at x=2. Diagonal facing is allowed unless the
					// grid orientation settings block it.
					if (this.useCenter)
					{
						BattleGridHelper.RotateToPosition(user,
							TransformHelper.GetCenterPosition(targets),
							!ORK.Battle.SystemSettings.gridSettings.orientationSelection
								.blockDiagonalRotation);
					}
					else
					{
						// Turns towards the first target that passes CanTarget and ignores the
						// rest.
						for (int n = 0; n < targets.Count; n++)
						{
							if (this.CanTarget(user, targets[n]))
							{
								BattleGridHelper.RotateToPosition(user, 
									targets[n].GameObject.transform.position,
									!ORK.Battle.SystemSettings.gridSettings.orientationSelection
										.blockDiagonalRotation);
								// Stops after one rotation, so later targets never override the
								// first one.
								break;
							}
						}
					}
				}
				// Returns true whenever CanUse passed, even if no target qualified and the user
				// did not turn.
				return(true);
			}
			return(false);
		}
		#endregion
		
		#region Content
		/// <summary>
		/// Returns the item id
		/// </summary>
		/// <returns>The item id</returns>
		public int ID
		{
			get
			{
				// -1 marks that no data entry stands behind this command.
				return(-1);
			}
		}
		/// <summary>
		/// Returns the equipment type id
		/// </summary>
		/// <returns>The equipment type id</returns>
		public int TypeID
		{
			get
			{
				return(-1);
			}
		}
		/// <summary>
		/// Returns the content class of the type
		/// </summary>
		/// <returns>Content of the type</returns>
		public IContentSimple GetTypeContent()
		{
			// Commands have no type content.
			return(null);
		}
		/// <summary>
		/// Returns the name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetName()
		{
			// The text is looked up for the current language on every call, so a language change
			// shows up at once.
			return(ORK.BattleTexts.gridOrientationCommandText[ORK.Game.Language].GetName());
		}
		/// <summary>
		/// Returns the shortened name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetShortName()
		{
			return(ORK.BattleTexts.gridOrientationCommandText[ORK.Game.Language].GetShortName());
		}
		/// <summary>
		/// Returns the description of the item
		/// </summary>
		/// <returns>The item description</returns>
		public string GetDescription()
		{
			return(ORK.BattleTexts.gridOrientationCommandText[ORK.Game.Language].GetDescription());
		}
		/// <summary>
		/// Returns the icon text code of the item
		/// </summary>
		/// <returns>The icon text code</returns>
		public string GetIconTextCode()
		{
			// No icon text code is used; the icon comes from GetIcon.
			return("");
		}
		/// <summary>
		/// Returns the item icon texture
		/// </summary>
		/// <returns>The item icon</returns>
		public Texture GetIcon()
		{
			return(ORK.BattleTexts.gridOrientationCommandText[ORK.Game.Language].GetIcon());
		}
		/// <summary>
		/// The content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return(ORK.BattleTexts.gridOrientationCommandText[ORK.Game.Language].GetContent());
		}
		/// <summary>
		/// Gets the additional info of the shortcut
		/// </summary>
		/// <returns></returns>
		/// <param name="c">Combatant to use the shortcut</param>
		public string GetInfo(Combatant c)
		{
			// No extra info, because turning has no cost to show.
			return "";
		}
		/// <summary>
		/// Gets the shortcut dragging wrapper.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			// Wraps this command so it can be dragged in the HUD.
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion	
		#region IPortraitContent
		/// <summary>
		/// Gets the custom portrait interface.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			// Commands have no custom portrait.
			return null;
		}
		#endregion
		#region IPreviewable
		/// <summary>
		/// Gets the preview status for the combatant
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			// Turning changes no status values, so there is nothing to preview.
			return null;
		}
		#endregion
		#region ISavegame
		/// <summary>
		/// Gets the data to save.
		/// </summary>
		/// <returns>The data to save.</returns>
		public DataObject SaveGame()
		{
			// Only the flag and the type name are saved. The type name lets the loader create the
			// right shortcut class.
			DataObject		data = new DataObject();
			data.Set("useCenter", this.useCenter);
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			return data;
		}

		/// <summary>
		/// Loads the saved data.
		/// </summary>
		/// <param name="data">Data to load from.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// Reading by ref keeps the current value when the key is missing from the data.
				data.Get("useCenter", ref this.useCenter);
			}
		}
		#endregion
	}

	/// <summary>
	/// None command
	/// </summary>
	public class NoneShortcut : IShortcut, ICastTime, IUseCostDisplay
	{
		/************************************************************************************************************/
		
		/// <summary>
		/// Creates the none command.
		/// </summary>
		public NoneShortcut()
		{
		}

		/// <summary>
		/// Gets a copy of this shortcut.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// The quantity argument is ignored, because the command carries no state.
			return new NoneShortcut();
		}

		/// <summary>
		/// Check if the shortcut is equal.
		/// </summary>
		/// <returns><c>true</c>, if equal, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			// All none commands are equal, since they hold no data.
			return(shortcut is NoneShortcut);
		}
	
		/// <summary>
		/// The quantity of the shortcut
		/// </summary>
		public int Quantity
		{
			get
			{
				// Commands are not stacked items, so the quantity is always 0 and the setter
				// discards any value.
				return(0);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the quantity many digits on left with placeholders.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}

		/// <summary>
		/// Format quantity
		/// </summary>
		/// <param name="quantity"></param>
		/// <returns></returns>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the total buying price
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total buy costs of one shortcut item for the player.</returns>
		public int BuyPrice(Combatant user)
		{
			// Commands cannot be bought or sold, so both prices are 0.
			return(0);
		}
		#region Item Price - Sell
		/// <summary>
		/// Gets the total selling price 
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total sell costs of one shortcut item for the player.</returns>
		public int SellPrice(Combatant user)
		{
			return(0);
		}
		#endregion
		
		#region ICastTime
		/// <summary>
		/// Gets the casting settings.
		/// </summary>
		/// <value>The cast time settings.</value>
		public CastTimeSettings CastTimeSettings
		{
			get
			{
				// All none commands share one cast time setting from the battle settings.
				return ORK.Battle.Settings.noneCastTime;
			}
		}

		/// <summary>
		/// Gets the cast time.
		/// </summary>
		/// <returns>The cast time.</returns>
		/// <param name="user">User.</param>
		public float GetCastTime(Combatant user)
		{
			// The cast time value is computed with the user as both user and target. When cast
			// time is disabled the result is 0, which means no casting.
			if (ORK.Battle.Settings.noneCastTime.useCastTime)
			{
				return ORK.Battle.Settings.noneCastTime.castTimeValue
					.GetValue(user, user, null,
						SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
			}
			return 0;
		}

		/// <summary>
		/// Plays the casting audio.
		/// </summary>
		/// <param name="user">User.</param>
		public void PlayCastAudio(Combatant user)
		{
			// The cast sound plays only when cast time is in use and the sound is enabled.
			if (ORK.Battle.Settings.noneCastTime.useCastTime
				&& ORK.Battle.Settings.noneCastTime.castPlaySound)
			{
				ORK.Battle.Settings.noneCastTime.castAudioSettings.Play(user);
			}
		}

		/// <summary>
		/// Determines whether this instance can cancel casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can cancel casting; otherwise, <c>false</c>.</returns>
		public bool CanCancelCasting()
		{
			// Without cast time there is no casting to cancel, so this is always false then.
			if (ORK.Battle.Settings.noneCastTime.useCastTime)
			{
				return ORK.Battle.Settings.noneCastTime.cancelable;
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance can move while casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can move during casting; otherwise, <c>false</c>.</returns>
		public bool CanCastMove()
		{
			// Without cast time there is no casting phase to move in.
			if (ORK.Battle.Settings.noneCastTime.useCastTime)
			{
				return ORK.Battle.Settings.noneCastTime.castMove;
			}
			return false;
		}

		/// <summary>
		/// Shows the casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCastingConsoleText(Combatant user,
			List<Combatant> target,
			Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			// Uses the shared console text for casting, with this command as the action.
			ORK.ConsoleSettings.actionCast.Print(user, target, statusChangesTarget, this);
		}

		/// <summary>
		/// Shows the cancel casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCancelCastingConsoleText(Combatant user,
			List<Combatant> target,
			Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			ORK.ConsoleSettings.actionCastCancel.Print(user, target, statusChangesTarget, this);
		}
		#endregion

		/// <summary>
		/// Get all possible targets
		/// </summary>
		/// <returns>Possible targets</returns>
		#region List<Combatant> GetPossibleTargets(user, available)
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant>		targets = new List<Combatant>();
			// The available list is ignored; the only target is ever the user.
			targets.Add(user);
			return(targets);
		}
		#endregion
		
		/// <summary>
		/// Check if selected target is possible.
		/// </summary>
		/// <returns>If target combatant can be selected.</returns>
		#region bool CanTarget(user, target)
		public bool CanTarget(Combatant user, Combatant target)
		{
			// Only the user itself can be targeted.
			return(user == target);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool IsUseable(useIn)
		public bool IsUseable(UseableIn useIn)
		{
			return(UseableIn.Battle == useIn);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool CanUse(user, checkTime, checkUseCosts)
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			// When checkTime is set, the user must be able to pay the none action cost of the
			// current battle. checkUseCosts is not read, because passing has no use costs.
			return(user != null
				&& !user.Status.IsDead
				&& user.Battle.InBattle
				&& !user.Actions.BlockActionUse
				&& user.Actions.ActionState == CombatantActions.ActionStateType.None
				&& (!checkTime
					|| user.Battle.CanUse(ORK.Battle.GetNoneActionCost(user))));
		}
		#endregion
		
		/// <summary>
		/// Get if the shortcut can be dropped
		/// </summary>
		/// <returns>If shortcut can be dropped.</returns>
		#region bool IsDropable()
		public bool IsDropable()
		{
			return(false);
		}
		#endregion
		
		/// <summary>
		/// Uses the command.
		/// </summary>
		/// <param name="combatant">The combatant using the command.</param>
		/// <param name="targets">The targets of the command.</param>
		/// <param name="useAction">If true, flag is set if queued acction.</param>
		#region bool Use(user, targets, useAction)
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Needs exactly one target, and it must be the user, which matches GetPossibleTargets.
			if (this.CanUse(user, true, true)
				&& targets.Count == 1
				&& targets[0] == user)
			{
				// Passing means ending the turn at once; useAction is not read, so no action is
				// queued.
				user.Battle.EndTurnCommand(false);
				return(true);
			}
			return(false);
		}
		#endregion
		
		#region Content
		/// <summary>
		/// Returns the item id
		/// </summary>
		/// <returns>The item id</returns>
		public int ID
		{
			get
			{
				return(-1);
			}
		}
		/// <summary>
		/// Returns the equipment type id
		/// </summary>
		/// <returns>The equipment type id</returns>
		public int TypeID
		{
			get
			{
				return(-1);
			}
		}
		/// <summary>
		/// Returns the content class of the type
		/// </summary>
		/// <returns>Content of the type</returns>
		public IContentSimple GetTypeContent()
		{
			return(null);
		}
		/// <summary>
		/// Returns the name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetName()
		{
			return(ORK.BattleTexts.noneCommandText[ORK.Game.Language].GetName());
		}
		/// <summary>
		/// Returns the shortened name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetShortName()
		{
			return(ORK.BattleTexts.noneCommandText[ORK.Game.Language].GetShortName());
		}
		/// <summary>
		/// Returns the description of the item
		/// </summary>
		/// <returns>The item description</returns>
		public string GetDescription()
		{
			return(ORK.BattleTexts.noneCommandText[ORK.Game.Language].GetDescription());
		}
		/// <summary>
		/// Returns the icon text code of the item
		/// </summary>
		/// <returns>The icon text code</returns>
		public string GetIconTextCode()
		{
			return("");
		}
		/// <summary>
		/// Returns the item icon texture
		/// </summary>
		/// <returns>The item icon</returns>
		public Texture GetIcon()
		{
			return(ORK.BattleTexts.noneCommandText[ORK.Game.Language].GetIcon());
		}
		/// <summary>
		/// The content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return(ORK.BattleTexts.noneCommandText[ORK.Game.Language].GetContent());
		}
		/// <summary>
		/// Gets the additional info of the shortcut
		/// </summary>
		/// <returns></returns>
		/// <param name="combatant">Combatant to use the shortcut</param>
		public string GetInfo(Combatant combatant)
		{
			// The info text is the action cost text.
			return(this.GetUseCostText(combatant));
		}
		#endregion
		
		#region IUseCostDisplay
		/// <summary>
		/// Gets the use cost text.
		/// </summary>
		/// <returns>The use cost text.</returns>
		public string GetUseCostText(Combatant user)
		{
			// While a battle system exists, the running battle's type decides the cost. Otherwise
			// the configured display type is used, so menus outside battle can still show a cost.
			return(ORK.TextDisplaySettings.useCostDisplay.GetActionCost(
				this.GetActionCost(user,
					ORK.Battle.System != null
						? ORK.Battle.Type
						: ORK.TextDisplaySettings.useCostDisplay.actionCostBattleType)
				));
		}
		#endregion
		#region ShortcutDrag
		/// <summary>
		/// Gets the shortcut dragging wrapper.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion
		#region Action Cost
		/// <summary>
		/// Gets the action cost of this action.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="user">User.</param>
		/// <param name="type">The battle type.</param>
		public float GetActionCost(Combatant user, BattleSystemType type)
		{
			// Each battle system has its own none action cost. Any other battle type costs 0.
			if (BattleSystemType.ActiveTime == type)
			{
				return ORK.Battle.SystemSettings.activeTime.GetNoneActionCost(user);
			}
			else if (BattleSystemType.TurnBased == type)
			{
				return ORK.Battle.SystemSettings.turnBased.GetNoneActionCost(user);
			}
			else if (BattleSystemType.Phase == type)
			{
				return ORK.Battle.SystemSettings.phase.GetNoneActionCost(user);
			}
			return 0;
		}
		#endregion
		#region IPortraitContent
		/// <summary>
		/// Gets the custom portrait interface.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return null;
		}
		#endregion
		#region IPreviewable
		/// <summary>
		/// Gets the preview status for the combatant
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		#endregion
		#region ISavegame
		/// <summary>
		/// Gets the data to save.
		/// </summary>
		/// <returns>The data to save.</returns>
		public DataObject SaveGame()
		{
			DataObject		data = new DataObject();
			// Only the type name is saved, because there is no state.
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			return data;
		}

		/// <summary>
		/// Loads the saved data.
		/// </summary>
		/// <param name="data">Data to load from.</param>
		public void LoadGame(DataObject data)
		{
			// Nothing to restore.
			if (data != null)
			{
			}
		}
		#endregion
	}

	/// <summary>
	/// Escape command
	/// </summary>
	public class EscapeShortcut : IShortcut, ICastTime, IUseCostDisplay
	{
		/************************************************************************************************************/
		
		/// <summary>
		/// Creates the escape command.
		/// </summary>
		public EscapeShortcut()
		{
		}

		/// <summary>
		/// Gets a copy of this shortcut.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// The quantity argument is ignored, because the command carries no state.
			return new EscapeShortcut();
		}

		/// <summary>
		/// Check if the shortcut is equal.
		/// </summary>
		/// <returns><c>true</c>, if equal, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			// All escape commands are equal, since they hold no data.
			return(shortcut is EscapeShortcut);
		}
	
		/// <summary>
		/// The quantity of the shortcut
		/// </summary>
		public int Quantity
		{
			get
			{
				// Commands are not stacked items, so the quantity is always 0 and the setter
				// discards any value.
				return(0);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the quantity many digits on left with placeholders.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}

		/// <summary>
		/// Format quantity
		/// </summary>
		/// <param name="quantity"></param>
		/// <returns></returns>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the total buying price
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total buy costs of one shortcut item for the player.</returns>
		public int BuyPrice(Combatant user)
		{
			// Commands cannot be bought or sold, so both prices are 0.
			return(0);
		}
		#region Item Price - Sell
		/// <summary>
		/// Gets the total selling price 
		/// </summary>
		/// <param name="user">The player</param>
		/// <returns>The total sell costs of one shortcut item for the player.</returns>
		public int SellPrice(Combatant user)
		{
			return(0);
		}
		#endregion

		#region ICastTime
		/// <summary>
		/// Gets the casting settings.
		/// </summary>
		/// <value>The cast time settings.</value>
		public CastTimeSettings CastTimeSettings
		{
			get
			{
				// All escape commands share one cast time setting from the battle settings.
				return ORK.Battle.Settings.escapeCastTime;
			}
		}

		/// <summary>
		/// Gets the cast time.
		/// </summary>
		/// <returns>The cast time.</returns>
		/// <param name="user">User.</param>
		public float GetCastTime(Combatant user)
		{
			// The cast time value is computed with the user as both user and target. When cast
			// time is disabled the result is 0.
			if (ORK.Battle.Settings.escapeCastTime.useCastTime)
			{
				return ORK.Battle.Settings.escapeCastTime.castTimeValue
					.GetValue(user, user, null,
						SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
			}
			return 0;
		}

		/// <summary>
		/// Plays the casting audio.
		/// </summary>
		/// <param name="user">User.</param>
		public void PlayCastAudio(Combatant user)
		{
			// The cast sound plays only when cast time is in use and the sound is enabled.
			if (ORK.Battle.Settings.escapeCastTime.useCastTime
				&& ORK.Battle.Settings.escapeCastTime.castPlaySound)
			{
				ORK.Battle.Settings.escapeCastTime.castAudioSettings.Play(user);
			}
		}

		/// <summary>
		/// Determines whether this instance can cancel casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can cancel casting; otherwise, <c>false</c>.</returns>
		public bool CanCancelCasting()
		{
			// Without cast time there is no casting to cancel.
			if (ORK.Battle.Settings.escapeCastTime.useCastTime)
			{
				return ORK.Battle.Settings.escapeCastTime.cancelable;
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance can move while casting.
		/// </summary>
		/// <returns><c>true</c> if this instance can move during casting; otherwise, <c>false</c>.</returns>
		public bool CanCastMove()
		{
			// Without cast time there is no casting phase to move in.
			if (ORK.Battle.Settings.escapeCastTime.useCastTime)
			{
				return ORK.Battle.Settings.escapeCastTime.castMove;
			}
			return false;
		}

		/// <summary>
		/// Shows the casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCastingConsoleText(Combatant user,
			List<Combatant> target,
			Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			ORK.ConsoleSettings.actionCast.Print(user, target, statusChangesTarget, this);
		}

		/// <summary>
		/// Shows the cancel casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		/// <param name="statusChangesTarget">Status changes target.</param>
		public void ShowCancelCastingConsoleText(Combatant user,
			List<Combatant> target,
			Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			ORK.ConsoleSettings.actionCastCancel.Print(user, target, statusChangesTarget, this);
		}
		#endregion

		/// <summary>
		/// Get all possible targets
		/// </summary>
		/// <returns>Possible targets</returns>
		#region List<Combatant> GetPossibleTargets(user, available)
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant>		targets = new List<Combatant>();
			// The available list is ignored; the only target is ever the user.
			targets.Add(user);
			return(targets);
		}
		#endregion
		
		/// <summary>
		/// Check if selected target is possible.
		/// </summary>
		/// <returns>If target combatant can be selected.</returns>
		#region bool CanTarget(user, target)
		public bool CanTarget(Combatant user, Combatant target)
		{
			// Only the user itself can be targeted.
			return(user == target);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool IsUseable(useIn)
		public bool IsUseable(UseableIn useIn)
		{
			return(UseableIn.Battle == useIn);
		}
		#endregion
		
		/// <summary>
		/// If possible to use generally.
		/// </summary>
		/// <returns>If usable.</returns>
		#region bool CanUse(user, checkTime, checkUseCosts)
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			// Effects that block escape make the command unusable. When checkTime is set, the user
			// must also be able to pay the escape action cost. checkUseCosts is not read.
			return(user != null
				&& !user.Status.IsDead
				&& user.Battle.InBattle
				&& !user.Actions.BlockActionUse
				&& user.Actions.ActionState == CombatantActions.ActionStateType.None
				&& !user.Status.Effects.BlockEscape
				&& (!checkTime
					|| user.Battle.CanUse(ORK.Battle.GetEscapeActionCost(user))));
		}
		#endregion
		
		/// <summary>
		/// Get if the shortcut can be dropped
		/// </summary>
		/// <returns>If shortcut can be dropped.</returns>
		#region bool IsDropable()
		public bool IsDropable()
		{
			return(false);
		}
		#endregion
		
		/// <summary>
		/// Uses the command.
		/// </summary>
		/// <param name="combatant">The combatant using the command.</param>
		/// <param name="targets">The targets of the command.</param>
		/// <param name="useAction">If true, flag is set if queued acction.</param>
		#region bool Use(user, targets, useAction)
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Needs exactly one target, and it must be the user.
			if (this.CanUse(user, true, true)
				&& targets.Count == 1
				&& targets[0] == user)
			{
				// When useAction is set, an escape action is queued so it runs through the normal
				// action flow. Otherwise the escape chance is rolled at once.
				if (useAction)
				{
					user.Actions.AddAccess(new EscapeAction(user), false);
				}
				else
				{
					// The roll uses the user's escape chance. A failed roll still returns true, so
					// the command counts as used either way.
					if (ORK.GameSettings.CheckRandom(user.Status.GetEscapeChance()))
					{
						user.Battle.Escape();
					}
				}
				return(true);
			}
			return(false);
		}
		#endregion
		
		#region Content
		/// <summary>
		/// Returns the item id
		/// </summary>
		/// <returns>The item id</returns>
		public int ID
		{
			get
			{
				return(-1);
			}
		}
		/// <summary>
		/// Returns the equipment type id
		/// </summary>
		/// <returns>The equipment type id</returns>
		public int TypeID
		{
			get
			{
				return(-1);
			}
		}
		/// <summary>
		/// Returns the content class of the type
		/// </summary>
		/// <returns>Content of the type</returns>
		public IContentSimple GetTypeContent()
		{
			return(null);
		}
		/// <summary>
		/// Returns the name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetName()
		{
			return(ORK.BattleTexts.escapeCommandText[ORK.Game.Language].GetName());
		}
		/// <summary>
		/// Returns the shortened name of the item
		/// </summary>
		/// <returns>The item name</returns>
		public string GetShortName()
		{
			return(ORK.BattleTexts.escapeCommandText[ORK.Game.Language].GetShortName());
		}
		/// <summary>
		/// Returns the description of the item
		/// </summary>
		/// <returns>The item description</returns>
		public string GetDescription()
		{
			return(ORK.BattleTexts.escapeCommandText[ORK.Game.Language].GetDescription());
		}
		/// <summary>
		/// Returns the icon text code of the item
		/// </summary>
		/// <returns>The icon text code</returns>
		public string GetIconTextCode()
		{
			return("");
		}
		/// <summary>
		/// Returns the item icon texture
		/// </summary>
		/// <returns>The item icon</returns>
		public Texture GetIcon()
		{
			return(ORK.BattleTexts.escapeCommandText[ORK.Game.Language].GetIcon());
		}
		/// <summary>
		/// The content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return(ORK.BattleTexts.escapeCommandText[ORK.Game.Language].GetContent());
		}
		/// <summary>
		/// Gets the additional info of the shortcut
		/// </summary>
		/// <returns></returns>
		/// <param name="combatant">Combatant to use the shortcut</param>
		public string GetInfo(Combatant combatant)
		{
			// The info text is the escape action cost text.
			return(this.GetUseCostText(combatant));
		}
		#endregion
		
		#region IUseCostDisplay
		/// <summary>
		/// Gets the use cost text.
		/// </summary>
		/// <returns>The use cost text.</returns>
		public string GetUseCostText(Combatant user)
		{
			// While a battle system exists, the running battle's type decides the cost. Otherwise
			// the configured display type is used.
			return(ORK.TextDisplaySettings.useCostDisplay.GetActionCost(
				this.GetActionCost(user,
					ORK.Battle.System != null
						? ORK.Battle.Type
							: ORK.TextDisplaySettings.useCostDisplay.actionCostBattleType)
				));
		}
		#endregion
		#region ShortcutDrag
		/// <summary>
		/// Gets the shortcut dragging wrapper.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion
		#region Action Cost
		/// <summary>
		/// Gets the action cost of this action.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="user">User.</param>
		/// <param name="type">The battle type.</param>
		public float GetActionCost(Combatant user, BattleSystemType type)
		{
			// Each battle system has its own escape action cost. Any other battle type costs 0.
			if (BattleSystemType.ActiveTime == type)
			{
				return ORK.Battle.SystemSettings.activeTime.GetEscapeActionCost(user);
			}
			else if (BattleSystemType.TurnBased == type)
			{
				return ORK.Battle.SystemSettings.turnBased.GetEscapeActionCost(user);
			}
			else if (BattleSystemType.Phase == type)
			{
				return ORK.Battle.SystemSettings.phase.GetEscapeActionCost(user);
			}
			return 0;
		}
		#endregion
		#region IPortraitContent
		/// <summary>
		/// Gets the custom portrait interface.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return null;
		}
		#endregion
		#region IPreviewable
		/// <summary>
		/// Gets the preview status for the combatant
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		#endregion
		#region ISavegame
		/// <summary>
		/// Gets the data to save.
		/// </summary>
		/// <returns>The data to save.</returns>
		public DataObject SaveGame()
		{
			DataObject		data = new DataObject();
			// Only the type name is saved, because there is no state.
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			return data;
		}

		/// <summary>
		/// Loads the saved data.
		/// </summary>
		/// <param name="data">Data to load from.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
			}
		}
		#endregion
	}
}
