using System;

using System.Collections.Generic;


namespace MivoDor
{
	/// <summary>
	/// The defend shortcut class.
	/// </summary>
	public class DefendShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, ICastTime, IUseCostDisplay
	{
		/// <summary>
		/// Initializes a new instance of the defend shortcut class.
		/// </summary>
		public DefendShortcut()
		{
		}
		
		/// <summary>
		/// Gets a copy of the shortcut.
		/// </summary>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// Defend carries no per-instance state, so every copy is the same and the quantity is
			// ignored.
			return new DefendShortcut();
		}
		
		/// <summary>
		/// Determines whether the specified shortcut is a defend shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			// Any two defend shortcuts count as equal.
			return shortcut is DefendShortcut;
		}
		
		#region IShortcut, IContent, IContentSimple

		/// <summary>
		/// Gets or sets the amount of the defend.
		/// </summary>
		public int Quantity
		{
			get
			{
				// Defend has no quantity; writes are dropped and reads always give 0.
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
			// Uses the item quantity format, so a 0 shows in that format's style.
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
				// Comes straight from the battle settings, so every defend shortcut shares one
				// cast time setup.
				return ORK.Battle.Settings.defendCastTime;
			}
		}
		
		/// <summary>
		/// Gets the time the combatant has to cast a shortcut.
		/// </summary>
		public float GetCastTime(Combatant user)
		{
			if (ORK.Battle.Settings.defendCastTime.useCastTime)
			{
				// The user counts as both user and target when the cast time value is worked out.
				return ORK.Battle.Settings.defendCastTime.castTimeValue.GetValue(user, user, null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
			}
			return 0f;
		}
		
		/// <summary>
		/// Plays the cast audio settings.
		/// </summary>
		public void PlayCastAudio(Combatant user)
		{
			if (ORK.Battle.Settings.defendCastTime.useCastTime && ORK.Battle.Settings.defendCastTime.castPlaySound)
			{
				ORK.Battle.Settings.defendCastTime.castAudioSettings.Play(user);
			}
		}
		
		/// <summary>
		/// Gets whether the user can cancel the cast time.
		/// </summary>
		public bool CanCancelCasting()
		{
			if (ORK.Battle.Settings.defendCastTime.useCastTime)
			{
				// Cancelling and moving while casting only apply when cast time is turned on;
				// otherwise both give false.
				return ORK.Battle.Settings.defendCastTime.cancelable;
			}
			return false;
		}
		
		/// <summary>
		/// Gets whether the user can cast move.
		/// </summary>
		public bool CanCastMove()
		{
			if (ORK.Battle.Settings.defendCastTime.useCastTime)
			{
				return ORK.Battle.Settings.defendCastTime.castMove;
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
			// Defend only ever targets its own user, whatever combatants are available.
			targets.Add(user);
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
			return (user == target);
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
			// checkUseCosts has no effect here; checkTime adds a check that the battle can pay the
			// defend action cost.
			return (null != user && !user.Status.IsDead && user.Battle.InBattle && !user.Actions.BlockActionUse && user.Actions.ActionState == CombatantActions.ActionStateType.None && !user.Status.Effects.BlockDefend && (!checkTime || user.Battle.CanUse(ORK.Battle.GetDefendActionCost(user))));
		}
		
		/// <summary>
		/// Determines whether the action is dropable.
		/// </summary>
		public bool IsDropable()
		{
			return false;
		}
		
		/// <summary>
		/// Uses the defend action.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="useAction">If set to <c>true</c> use the action system of the combatant.</param>
		/// <returns><c>true</c>, if use was successful, <c>false</c> otherwise.</returns>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Needs exactly one target, the user; a list of any other size or holding anyone else
			// fails.
			if (CanUse(user, true, true) && 1 == targets.Count && targets[0] == user)
			{
				if (useAction)
				{
					// With the action system the defend is queued as an action; otherwise
					// defending is set at once, with no action cost paid.
					user.Actions.AddAccess(new DefendAction(user), false);
				}
				else
				{
					user.Battle.Defending = true;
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
				// -1 marks that no data ID backs this content.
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
			// The text comes from the current language entry of the defend command text.
			return ORK.BattleTexts.defendCommandText[ORK.Game.Language].GetName();
		}

		/// <summary>
		/// Gets the short name of the content.
		/// </summary>
		public string GetShortName()
		{
			return ORK.BattleTexts.defendCommandText[ORK.Game.Language].GetShortName();
		}
		
		/// <summary>
		/// Gets the description of the content.
		/// </summary>
		public string GetDescription()
		{
			return ORK.BattleTexts.defendCommandText[ORK.Game.Language].GetDescription();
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
			return ORK.BattleTexts.defendCommandText[ORK.Game.Language].GetIcon();
		}
		
		/// <summary>
		/// Gets the GUI content of the action.
		/// </summary>
		public UnityEngine.GUIContent GetContent()
		{
			return ORK.BattleTexts.defendCommandText[ORK.Game.Language].GetContent();
		}

		/// <summary>
		/// Gets additional action information.
		/// </summary>
		public string GetInfo(Combatant combatant)
		{
			return this.GetUseCostText(combatant);
		}

		/// <summary>
		/// Gets the display string for use costs.
		/// </summary>
		public string GetUseCostText(Combatant user)
		{
			// Outside battle there is no running system, so the display settings pick which battle
			// type's cost is shown.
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
				return ORK.Battle.SystemSettings.activeTime.GetDefendActionCost(user);
			}
			else if (BattleSystemType.TurnBased == type)
			{
				return ORK.Battle.SystemSettings.turnBased.GetDefendActionCost(user);
			}
			else if (BattleSystemType.Phase == type)
			{
				return ORK.Battle.SystemSettings.phase.GetDefendActionCost(user);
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
			// Only the type name is saved, which is enough to rebuild a stateless defend shortcut.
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
				
			}
		}
		
		#endregion
	}
}
