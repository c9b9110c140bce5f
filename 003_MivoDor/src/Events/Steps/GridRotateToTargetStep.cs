/*
 * Event step that turns combatants of userObject on the battle grid to face objects of
 * targetObject. It does nothing outside a grid battle or when either list is empty. Targets are
 * chosen in one of three ways: the center of all target objects, the nearest target per user, or
 * the first non-null target through Rotate.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Grid Rotate To Target", "Changes a combatant's orientation on the grid to look at a target " +
		"(e.g. cell or combatant).\nOnly used in grid battles.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Movement/Rotation")]
	public class GridRotateToTargetStep : BaseEventStep
	{
		#region Fields
		
		[ORKEditorInfo(labelText = "User (Combatant)")]
		public EventObjectSetting
			userObject = new EventObjectSetting();
		[ORKEditorInfo(separator = true, labelText = "Target")]
		public EventObjectSetting
			targetObject = new EventObjectSetting();
		
		[ORKEditorHelp("Use Center", "Use the center position when multiple targets are available.\n" +
			"If disabled, the first available target will be used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useCenter = false;
		[ORKEditorHelp("Use Nearest", "Use the nearest of the targets.", "")]
		[ORKEditorLayout("useCenter", false, endCheckGroup = true)]
		public bool useNearest = false;
		[ORKEditorHelp("Block Diagonal Rotation", "Diagonal cells in square grids will be ignored (when " +
			"'Diagonal Distance 1' is enabled in the grid settings).\n" +
			"The combatant won't rotate to a diagonal direction (square grids).", "")]
		public bool blockDiagonalRotation = false;
		
		#endregion
		
		public override void Execute(BaseEvent baseEvent)
		{
			if (ORK.Battle.Grid != null)
			{
				List<Combatant> 
					userList = this.userObject.GetCombatant(baseEvent);
				if (userList.Count > 0)
				{
					List<GameObject>
						targetList = this.targetObject.GetObject(baseEvent);
					if (targetList.Count > 0)
					{
						// The center is computed once from all targets and shared by every user.
						if (this.useCenter)
						{
							Vector3
								target = TransformHelper.GetCenterPosition(targetList);
							for (int i = 0; i < userList.Count; i++)
							{
								BattleGridHelper.RotateToPosition(
									userList[i], target, !this.blockDiagonalRotation);
							}
						}
						else
						{
							for (int i = 0; i < userList.Count; i++)
							{
								if (userList[i] != null)
								{
									// The nearest target is measured from each user's own game
									// object, so different users can face different targets.
									if (useNearest)
									{
										GameObject
											target = TransformHelper.GetNearestObject(
												userList[i].GameObject, targetList);
										if (target != null)
										{
											BattleGridHelper.RotateToPosition(userList[i],
												target.transform.position,
												!this.blockDiagonalRotation);
										}
									}
									else
									{
										Rotate(userList[i], targetList);
									}
								}
							}
						}
					}
				}
			}
			// Reached on every path, so the event goes on to next even when nothing was rotated.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Rotate turns the user toward the first non-null entry of target and returns. If every
		/// entry is null, the user keeps its orientation.
		/// </summary>
		void Rotate(Combatant user, List<GameObject> target)
		{
			for (int i = 0; i < target.Count; i++)
			{
				if (target[i] != null)
				{
					BattleGridHelper.RotateToPosition(user,
						target[i].transform.position, !this.blockDiagonalRotation);
					return;
				}
			}
		}
		
		public override string GetNodeDetails()
		{
			return this.userObject.GetInfoText() + ": " + this.targetObject.GetInfoText();
		}
	}
}
