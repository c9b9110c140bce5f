using System;

using System.Collections.Generic;


namespace MivoDor
{
	/// <summary>
	/// The grid examine shortcut class.
	/// </summary>
	public class GridExamineShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent
	{
		/// <summary>
		/// Initializes a new instance of the grid examine shortcut class.
		/// </summary>
		public GridExamineShortcut()
		{
		}
		
		/// <summary>
		/// Gets a copy of the shortcut.
		/// </summary>
		/// <param name="q">The quantity.</param>
		public IShortcut GetCopy(int q)
		{
			// Stateless, so a copy is a fresh instance and the quantity is ignored.
			return new GridExamineShortcut();
		}
		
		/// <summary>
		/// Determines whether the specified shortcut is a grid examine shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			return shortcut is GridExamineShortcut;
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
					// Adds each combatant that can be targeted.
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
			// The user is not looked at; any combatant in battle that stands on a grid cell can be
			// targeted.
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
			// Player control is needed, with AI control off, and grid examine must not already be
			// open in the battle menu.
			return (null != user && !user.Status.IsDead && user.Battle.InBattle && !user.Actions.BlockActionUse && user.Actions.ActionState == CombatantActions.ActionStateType.None && user.IsPlayerControlled() && !user.IsAIControlled() && (null == user.Battle.BattleMenu || BattleMenuMode.GridExamine != user.Battle.BattleMenu.Mode));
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
				for (int i = 0; i < targets.Count; i++)
				{
					if (CanTarget(user, targets[i]))
					{
						// The current menu state is stored first so it can come back after
						// examining.
						user.Battle.BattleMenu.ExternalStoreCurrent(BattleMenuMode.GridExamine);
						user.Battle.BattleMenu.StartGridExamine(targets[i].Grid.Cell, user.Battle.BattleMenu.IsOpen);
						// Only the first valid target's cell is examined.
						break;
					}
				}
				// Reports success even when no target was valid and nothing started.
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
			return ORK.BattleTexts.gridExamineCommandText[ORK.Game.Language].GetName();
		}
		
		/// <summary>
		/// Gets the short name of the content.
		/// </summary>
		public string GetShortName()
		{
			return ORK.BattleTexts.gridExamineCommandText[ORK.Game.Language].GetShortName();
		}
		
		/// <summary>
		/// Gets the description of the content.
		/// </summary>
		public string GetDescription()
		{
			return ORK.BattleTexts.gridExamineCommandText[ORK.Game.Language].GetDescription();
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
			return ORK.BattleTexts.gridExamineCommandText[ORK.Game.Language].GetIcon();
		}
		
		/// <summary>
		/// Gets the GUI content of the action.
		/// </summary>
		public UnityEngine.GUIContent GetContent()
		{
			return ORK.BattleTexts.gridExamineCommandText[ORK.Game.Language].GetContent();
		}
		
		/// <summary>
		/// Gets additional action information.
		/// </summary>
		public String GetInfo(Combatant c)
		{
			// Examining has no use cost, so there is no extra info.
			return "";
		}

		/// <summary>
		/// Gets the shortcut hud wrapper for drag and drop.
		/// </summary>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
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
			// Only the type name is saved; there is nothing else to restore.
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
