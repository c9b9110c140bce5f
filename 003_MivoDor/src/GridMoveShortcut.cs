using System;

using System.Collections.Generic;


namespace MivoDor
{
	/// <summary>
	/// The grid move shortcut class.
	/// </summary>
	public class GridMoveShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, ICastTime, IUseCostDisplay
	{
		/// <summary>
		/// The settings for this shortcut.
		/// </summary>
		public GridMoveSettings gridMove;

		/// <summary>
		/// Initializes a new instance of the grid move shortcut class.
		/// </summary>
		public GridMoveShortcut(GridMoveSettings gridMove)
		{
			// The settings are shared by reference, not copied.
			this.gridMove = gridMove;
		}
		
		/// <summary>
		/// Gets a copy of the shortcut.
		/// </summary>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// The copy shares the same settings object, so changing one changes both; quantity is
			// ignored.
			return new GridMoveShortcut(this.gridMove);
		}
		
		/// <summary>
		/// Determines whether the specified shortcut is a grid move shortcut
		/// with the same move type.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			if (shortcut is GridMoveShortcut)
			{
				GridMoveShortcut gridMoveShortcut = (GridMoveShortcut) shortcut;
				// Equality goes by move type only, so other differences in the settings are not
				// compared.
				return (this.gridMove.moveType == gridMoveShortcut.gridMove.moveType);
			}
			return false;
		}
		
		#region IShortcut, IContent, IContentSimple

		/// <summary>
		/// Gets or sets the amount of the action.
		/// </summary>
		public int Quantity
		{
			get
			{
				// No quantity; writes are dropped and reads always give 0.
				return 0;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets the quantity string for the HUD.
		/// </summary>
		public String QuantityFormatted
		{
			get
			{
				return FormatQuantity(this.Quantity);
			}
		}
		
		/// <summary>
		/// Gets the formatted quantity.
		/// </summary>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the price for buying one piece of the shortcut.
		/// </summary>
		public int BuyPrice(Combatant user)
		{
			return 0;
		}

		/// <summary>
		/// Gets the price for selling one piece of the shortcut.
		/// </summary>
		public int SellPrice(Combatant user)
		{
			return 0;
		}

		/// <summary>
		/// Gets the cast time settings.
		/// Can be <c>null</c>.
		/// </summary>
		public CastTimeSettings CastTimeSettings
		{
			get
			{
				return ORK.Battle.Settings.gridMoveCastTime;
			}
		}
		
		/// <summary>
		/// Gets the time the combatant has to cast a shortcut.
		/// </summary>
		public float GetCastTime(Combatant user)
		{
			if (ORK.Battle.Settings.gridMoveCastTime.useCastTime)
			{
				// The user counts as both user and target when the cast time value is worked out.
				return ORK.Battle.Settings.gridMoveCastTime.castTimeValue.GetValue(user, user, null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
			}
			return 0f;
		}
		
		/// <summary>
		/// Plays the cast audio settings.
		/// </summary>
		public void PlayCastAudio(Combatant user)
		{
			if (ORK.Battle.Settings.gridMoveCastTime.useCastTime && ORK.Battle.Settings.gridMoveCastTime.castPlaySound)
			{
				ORK.Battle.Settings.gridMoveCastTime.castAudioSettings.Play(user);
			}
		}
		
		/// <summary>
		/// Gets whether the user can cancel the cast time.
		/// </summary>
		public bool CanCancelCasting()
		{
			if (ORK.Battle.Settings.gridMoveCastTime.useCastTime)
			{
				// Cancelling and moving while casting only apply when cast time is turned on.
				return ORK.Battle.Settings.gridMoveCastTime.cancelable;
			}
			return false;
		}
		
		/// <summary>
		/// Gets whether the user can cast move.
		/// </summary>
		public bool CanCastMove()
		{
			if (ORK.Battle.Settings.gridMoveCastTime.useCastTime)
			{
				return ORK.Battle.Settings.gridMoveCastTime.castMove;
			}
			return false;
		}

		/// <summary>
		/// Prints out the text for the start of the casting time.
		/// </summary>
		public void ShowCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			ORK.ConsoleSettings.actionCast.Print(user, target, statusChangesTarget, this);
		}
		
		/// <summary>
		/// Prints out the text for the end via cancel of the casting time.
		/// </summary>
		public void ShowCancelCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			ORK.ConsoleSettings.actionCastCancel.Print(user, target, statusChangesTarget, this);
		}
		
		/// <summary>
		/// Gets a list of possible targets for the shortcut.
		/// </summary>
		/// <param name="user">The user that is using the shortcut.</param>
		/// <param name="available">The available combatants.</param>
		/// <returns>A list of possible targets.</returns>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant> targets = new List<Combatant>();
			for (int i = 0; i < available.Count; i++)
			{
				if (this.CanTarget(user, available[i]))
				{
					// Adds the checked combatant, so the list holds each valid combatant.
					targets.Add(available[i]);
				}
			}
			return targets;
		}

		/// <summary>
		/// Checks if the given target is supported / reachable by the shortcut.
		/// </summary>
		/// <param name="user">The user that is using the shortcut.</param>
		/// <param name="target">The current target.</param>
		/// <returns><c>true</c>, if reachable, <c>false</c> otherwise.</returns>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return (null != target && target.Battle.InBattle && null != target.Grid.Cell);
		}

		/// <summary>
		/// Determines whether the action is used in the determined container.
		/// </summary>
		public bool IsUseable(UseableIn useIn)
		{
			return (UseableIn.Battle == useIn);
		}

		/// <summary>
		/// Determines whether the combatant is able to use the shortcut.
		/// </summary>
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			// Needs the user able to move on the grid and grid move not already open in the menu;
			// checkTime adds the move action cost check, while checkUseCosts has no effect.
			return (null != user && !user.Status.IsDead && user.Battle.InBattle && !user.Actions.BlockActionUse && user.Actions.ActionState == CombatantActions.ActionStateType.None && user.Grid.CanMove && (null == user.Battle.BattleMenu || BattleMenuMode.GridMove != user.Battle.BattleMenu.Mode) && (!checkTime || user.Battle.CanUse(ORK.Battle.GetGridMoveActionCost(user))));
		}
		
		/// <summary>
		/// Determines whether the action is dropable.
		/// </summary>
		public bool IsDropable()
		{
			return false;
		}
		
		/// <summary>
		/// Uses the action.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="useAction">If set to <c>true</c> use the action system of the combatant.</param>
		/// <returns><c>true</c>, if use was successful, <c>false</c> otherwise.</returns>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			if (CanUse(user, true, true))
			{
				// A player-controlled user targeting only themselves gets interactive cell
				// selection; any other case, such as AI use, builds a move action straight from
				// the targets.
				if (user.IsPlayerControlled() && !user.IsAIControlled() && 1 == targets.Count && targets[0] == user)
				{
					// The current menu state is stored first so it can come back after selection.
					user.Battle.BattleMenu.ExternalStoreCurrent(BattleMenuMode.GridMove);
					user.Battle.BattleMenu.StartGridMoveSelection(this, user.Battle.BattleMenu.IsOpen, true);
				}
				else
				{
					GridMoveAction action = null;
					gridMove.GetMoveAction(user, targets, null, null, out action, this);
					// When no action can be built nothing is queued, yet the call still reports
					// success.
					if (null != action)
					{
						user.Actions.AddAccess(action, false);
					}
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Gets the ID of the content.
		/// </summary>
		public int ID
		{
			get
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Gets the type content ID.
		/// </summary>
		public int TypeID
		{
			get
			{
				return -1;
			}
		}
		
		/// <summary>
		/// Gets the type content object.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return null;
		}
		
		/// <summary>
		/// Gets the name of the content.
		/// </summary>
		public string GetName()
		{
			return ORK.BattleTexts.gridMoveCommandText[ORK.Game.Language].GetName();
		}
		
		/// <summary>
		/// Gets the short name of the content.
		/// </summary>
		public string GetShortName()
		{
			return ORK.BattleTexts.gridMoveCommandText[ORK.Game.Language].GetShortName();
		}
		
		/// <summary>
		/// Gets the description of the content.
		/// </summary>
		public string GetDescription()
		{
			return ORK.BattleTexts.gridMoveCommandText[ORK.Game.Language].GetDescription();
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		public string GetIconTextCode()
		{
			return "";
		}
		
		/// <summary>
		/// Gets the icon of the content.
		/// </summary>
		public UnityEngine.Texture GetIcon()
		{
			return ORK.BattleTexts.gridMoveCommandText[ORK.Game.Language].GetIcon();
		}
		
		/// <summary>
		/// Gets the GUI content of the action.
		/// </summary>
		public UnityEngine.GUIContent GetContent()
		{
			return ORK.BattleTexts.gridMoveCommandText[ORK.Game.Language].GetContent();
		}
		
		/// <summary>
		/// Gets additional action information.
		/// </summary>
		public String GetInfo(Combatant combatant)
		{
			return GetUseCostText(combatant);
		}

		/// <summary>
		/// Gets the display string for use costs.
		/// </summary>
		public string GetUseCostText(Combatant user)
		{
			// Outside battle the display settings pick which battle type's cost is shown.
			return ORK.TextDisplaySettings.useCostDisplay.GetActionCost(GetActionCost(user, ((ORK.Battle.System != null) ? ORK.Battle.Type : ORK.TextDisplaySettings.useCostDisplay.actionCostBattleType)));
		}
		
		/// <summary>
		/// Gets the shortcut hud wrapper for drag and drop.
		/// </summary>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);	
		}
		
		/// <summary>
		/// Gets the use costs of the action depending on the current battle system.
		/// </summary>
		public float GetActionCost(Combatant user, BattleSystemType type)
		{
			if (BattleSystemType.ActiveTime == type)
			{
				return ORK.Battle.SystemSettings.activeTime.GetGridMoveActionCost(user);
			}
			else if (BattleSystemType.TurnBased == type)
			{
				return ORK.Battle.SystemSettings.turnBased.GetGridMoveActionCost(user);
			}
			else if (BattleSystemType.Phase == type)
			{
				return ORK.Battle.SystemSettings.phase.GetGridMoveActionCost(user);
			}
			// Battle types not listed here cost nothing.
			return 0f;
		}

		/// <summary>
		/// Gets the portrait of the shortcut.
		/// </summary>
		public IPortrait GetPortrait(int typeID)
		{
			return null;
		}
		
		/// <summary>
		/// Gets the preview for the target with the selected use.
		/// </summary>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		
		#endregion
		
		#region Savegame
		
		/// <summary>
		/// Stores the shortcut for saving the game.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			// The move settings are saved with the shortcut because they are per-instance and
			// can't be rebuilt from the type alone.
			data.Set("gridMove", this.gridMove.GetData());
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			return data;
		}
		
		/// <summary>
		/// Restores the shortcut from the savegame.
		/// </summary>
		/// <param name="data">The data object.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// Loading replaces the settings with a fresh object, breaking any sharing with
				// copies made earlier.
				this.gridMove = new GridMoveSettings();
				this.gridMove.SetData(data.GetFile("gridMove"));
			}
		}
		
		#endregion
	}
}
