using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// A use or affect range: a battle range template or a custom range, and if the user moves
	/// into range.
	/// </summary>
	public class UseRange : BaseData
	{
		/// <summary>
		/// A template or a custom range is used.
		/// </summary>
		[ORKEditorHelp("Range Type", "Select if a battle range template or a custom range is used.", "")]
		public BattleRangeType type = BattleRangeType.Custom;

		/// <summary>
		/// The battle range template.
		/// </summary>
		[ORKEditorInfo(ORKDataType.BattleRangeTemplates)]
		[ORKEditorLayout("type", BattleRangeType.Template, endCheckGroup = true)]
		public int templateID = 0;

		/// <summary>
		/// The custom range.
		/// </summary>
		[ORKEditorInfo(callbackAfter = "button:CustomBattleRangeToTemplate")]
		[ORKEditorLayout("type", BattleRangeType.Custom, endCheckGroup = true, autoInit = true)]
		public BattleRangeSetting custom = new BattleRangeSetting();

		/// <summary>
		/// The user moves into range (real time battles, move AI).
		/// </summary>
		[ORKEditorHelp("Move Into Range", "The user moves into range before using the action.", "")]
		public bool moveIntoRange = false;

		/// <summary>
		/// The user stops at the stop angle when moving into range.
		/// </summary>
		[ORKEditorHelp("Use Stop Angle", "The user stops moving when facing the target.", "")]
		[ORKEditorLayout("moveIntoRange", true, endCheckGroup = true)]
		public bool useStopAngle = false;

		/// <summary>
		/// Creates a use range.
		/// </summary>
		public UseRange()
		{
		}

		/// <summary>
		/// Gets the used range.
		/// </summary>
		/// <returns>The range.</returns>
		public BattleRangeSetting GetRange()
		{
			if(BattleRangeType.Template == this.type)
			{
				return ORK.BattleRangeTemplates.Get(this.templateID).range;
			}
			return this.custom;
		}

		/// <summary>
		/// Checks if the user moves into range.
		/// </summary>
		/// <returns><c>true</c> if the user moves into range.</returns>
		public bool CanMoveIntoRange()
		{
			return this.moveIntoRange && !this.GetRange().IsInfinity;
		}

		/// <summary>
		/// Sets if the user moves into range and uses the stop angle.
		/// </summary>
		/// <param name="moveIntoRange">Move into range.</param>
		/// <param name="useStopAngle">Use the stop angle.</param>
		public void MoveIntoRange(ref bool moveIntoRange, ref bool useStopAngle)
		{
			moveIntoRange = this.CanMoveIntoRange();
			useStopAngle = this.useStopAngle;
		}

		/// <summary>
		/// Gets the range the move AI moves into.
		/// </summary>
		/// <returns>The range.</returns>
		/// <param name="user">The user.</param>
		public IRange GetMoveAIUseRange(Combatant user)
		{
			return this.GetRange();
		}

		/// <summary>
		/// Checks if a target is in range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		public bool InRange(Combatant user, Combatant target)
		{
			return this.GetRange().InRange(user, target);
		}

		/// <summary>
		/// Checks if a position is in range of the user.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		public bool InRange(Combatant user, Vector3 position)
		{
			return this.GetRange().InRange(position, user);
		}

		/// <summary>
		/// Checks if a grid cell is in range of the user's cell.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		public bool InRange(Combatant user, BattleGridCellComponent target)
		{
			if(user == null || target == null)
			{
				return false;
			}
			return this.GetRange().gridSettings.InRange(user.Grid.Cell, target, -1);
		}

		/// <summary>
		/// Moves a position into the range of the user.
		/// </summary>
		public void ClampToRange(Combatant user, ref Vector3 position)
		{
			this.GetRange().ClampToRange(user, ref position);
		}

		/// <summary>
		/// Gets the grid cells in range of an origin combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin combatant.</param>
		/// <param name="list">The list the cells are added to.</param>
		/// <param name="check">Only cells passing the check are added, <c>null</c> adds all.</param>
		public void GetCells(Combatant user, Combatant origin, ref List<BattleGridCellComponent> list, GridCellCheck check)
		{
			this.GetCells(user, origin != null ? origin.Grid.Cell : null, ref list, check);
		}

		/// <summary>
		/// Gets the grid cells in range of an origin cell.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin cell.</param>
		/// <param name="list">The list the cells are added to.</param>
		/// <param name="check">Only cells passing the check are added, <c>null</c> adds all.</param>
		public void GetCells(Combatant user, BattleGridCellComponent origin, ref List<BattleGridCellComponent> list, GridCellCheck check)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			this.GetRange().gridSettings.GetCells(user, origin, -1, ref cells);
			for(int i = 0; i < cells.Count; i++)
			{
				if(!list.Contains(cells[i]) && (check == null || check(cells[i])))
				{
					list.Add(cells[i]);
				}
			}
		}

		/// <summary>
		/// Gets the combatants in range of an origin combatant.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="origin">The combatant the range is measured from.</param>
		/// <param name="user">The user (enemies are checked for it).</param>
		/// <param name="isEnemy">Enemies of the user.</param>
		/// <param name="isDead">Dead combatants.</param>
		/// <param name="inBattle">Combatants in battle.</param>
		public List<Combatant> GetTargets(Combatant origin, Combatant user, Consider isEnemy, Consider isDead, Consider inBattle)
		{
			List<Combatant> list = new List<Combatant>();
			List<Combatant> all = ORK.Game.Combatants.Get(true, isDead, inBattle);
			BattleRangeSetting range = this.GetRange();
			for(int i = 0; i < all.Count; i++)
			{
				if(all[i] != null &&
					(Consider.Ignore == isEnemy || (Consider.Yes == isEnemy) == user.IsEnemy(all[i])) &&
					range.InRange(origin, all[i]))
				{
					list.Add(all[i]);
				}
			}
			return list;
		}
	}
}
