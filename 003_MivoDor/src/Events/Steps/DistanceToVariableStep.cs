/*
 * Measures the distance between two objects chosen by the event and writes it into a float
 * variable using a chosen operator. In grid mode it resolves each object to a battle grid cell and
 * measures cell to cell, from a combatant to a cell, or between combatants. Otherwise it measures
 * between world positions. Either way the result goes through the variable origin, and the event
 * then continues with the next step.
 */
using System;
using MivoDor.Events;
using MivoDor;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.Events.Steps
{
	[ORKNodeInfo("Movement/Movement", "Value/Variable")]
	[ORKEditorHelp("Distance To Variable", "Stores the distance or grid distance between 2 game objects into a float game variable.\nStoring the grid distance requires the used game objects to be grid cells or combatants placed on the grid, otherwise the distance will be 0.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	public class DistanceToVariableStep : BaseEventStep
	{
		[ORKEditorHelp("Use Grid Distance", "Store the grid distance instead of world space distance.\nGrid distance is only used during grid battles and if the used game objects are either combatants or grid cells, otherwise the stored distance is 0.", "")]
		public bool useGridDistance = false;
		/// <summary>
		/// Passed to every grid distance call. It has no effect in world-space mode.
		/// </summary>
		[ORKEditorHelp("Block Diagonal Distance 1", "Diagonal cells in square grids will have a distance of 2 instead of 1 (when 'Diagonal Distance 1' is enabled in the grid settings).", "")]
		[ORKEditorLayout("useGridDistance", true)]
		public bool blockDiagonalDistance1 = false;
		/// <summary>
		/// Only read in world-space mode, where it is passed to VectorHelper.Distance.
		/// </summary>
		[ORKEditorHelp("Ignore Height Distance", "The distance along the height axis will be ignored.\nDepending on the 'Horizontal Plane' defined in the game settings, this either ignores the Y-axis (XZ plane, 3D) or the Z-axis (XY plane, 2D).", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool ignoreHeightDistance = true;
		
		[ORKEditorInfo(separator = true, labelText = "From Object")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		/// <summary>
		/// When enabled and the cell has no combatant, the grid branch is skipped, so the stored
		/// distance stays 0.
		/// </summary>
		[ORKEditorHelp("Use Cell Combatant", "The distance uses the combatant placed on the cell, taking the combatant's size cells into account.\nThe distance is 0 if no combatant is on the cell.", "")]
		[ORKEditorLayout("useGridDistance", true)]
		public bool useCellCombatant = false;
		/// <summary>
		/// Only read in world-space mode. Grid mode always uses the resolved cell.
		/// </summary>
		[ORKEditorHelp("Use Center", "The center/average of all game objects is used.\nIf disabled, the first object's transform values are used.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool useCenter = false;
		
		[ORKEditorInfo(separator = true, labelText = "To Object")]
		public EventObjectSetting usedObject2 = new EventObjectSetting();
		[ORKEditorHelp("Use Cell Combatant", "The distance uses the combatant placed on the cell, taking the combatant's size cells into account.\nThe distance is 0 if no combatant is on the cell.", "")]
		[ORKEditorLayout("useGridDistance", true)]
		public bool useCellCombatant2 = false;
		[ORKEditorHelp("Use Center", "The center/average of all game objects is used.\nIf disabled, the first object's transform values are used.", "")]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public bool useCenter2 = false;

		[ORKEditorInfo(separator = true, labelText = "Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();

		[ORKEditorInfo(separator = true, labelText = "Variable Key")]
		public EventString key = new EventString();
		/// <summary>
		/// Defaults to Set, so the distance replaces the variable's current value.
		/// </summary>
		[ORKEditorHelp("Operator", "Defines how the variable will be changed:\n- Add: Adds the value to the current value of the variable.\n- Sub: Subtracts the value from the current value of the variable.\n- Multiply: Multiplies the current value of the variable with the value.\n- Divide: Divides the current value of the variable by the value.\n- Modulo: Uses the modulo operator, current value of the variable % the value.\n- Power Of: The current variable value to the power of the value.\n- Log: The current variable value is used in a logarithmic calculation with the value as base.\n- Set: Sets the current variable value to the value.", "")]
		public FormulaOperator floatOperator = FormulaOperator.Set;
		
		public DistanceToVariableStep()
		{}

		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Variable origin settings are only loaded when the data holds an int "origin" entry.
			// Otherwise the field keeps its constructed default.
			if (data.Contains<int>("origin"))
				this.variableOrigin.SetData(data);
		}

		/// <summary>
		/// Executes this step.
		/// </summary>
		public override void Execute(BaseEvent baseEvent)
		{
			string key = this.key.GetValue(baseEvent);
			// Stays 0 when any grid lookup fails, and 0 is still applied with the operator. With
			// Set the variable becomes 0, with Multiply it becomes 0, and with Add it is
			// unchanged.
			float dist = 0;
			if (this.useGridDistance)
			{
				var cell = BattleGridHelper.GetCell(this.usedObject.GetObject(baseEvent));
				// The second object is only resolved after the first cell passes its checks.
				if (cell != null && (this.useCellCombatant == false || cell.Combatant != null))
				{
					var cell2 = BattleGridHelper.GetCell(this.usedObject2.GetObject(baseEvent));
					if (cell2 != null && (this.useCellCombatant2 == false || cell2.Combatant != null))
					{
						// Picks the measure from the two flags. When a combatant is involved, its
						// Grid measures toward the other side, which is either a combatant or a
						// cell.
						if (this.useCellCombatant == true)
						{
							if (this.useCellCombatant2 == true)
								dist = cell.Combatant.Grid.GetLowestDistance(cell2.Combatant, this.blockDiagonalDistance1);
							else
								dist = cell.Combatant.Grid.GetLowestDistance(cell2, this.blockDiagonalDistance1);
						}
						else if (this.useCellCombatant2 == true)
						{
							// Only the second side uses its combatant, so the distance is measured
							// from that combatant's grid to the first cell.
							dist = cell2.Combatant.Grid.GetLowestDistance(cell, this.blockDiagonalDistance1);
						}
						else
							dist = cell.CubeCoord.Distance(cell2.CubeCoord, this.blockDiagonalDistance1);
					}
				}
			}
			else
			{
				// Stays at the world origin if no object is found. A missing first object
				// therefore gives the second object's distance from (0,0,0), not 0.
				Vector3 pos = Vector3.zero;
				if (this.useCenter == true)
					pos = TransformHelper.GetCenterPosition(this.usedObject.GetObject(baseEvent));
				else
				{
					GameObject go = TransformHelper.GetFirstObject(this.usedObject.GetObject(baseEvent));
					if (go != null)
					{
						pos = go.transform.position;
					}
				}
				// Same fallback as the first position: it stays at (0,0,0) when no object is
				// found.
				Vector3 pos2 = Vector3.zero;
				if (this.useCenter2 == true)
					pos2 = TransformHelper.GetCenterPosition(this.usedObject2.GetObject(baseEvent));
				else
				{
					GameObject go = TransformHelper.GetFirstObject(this.usedObject2.GetObject(baseEvent));
					if (go != null)
					{
						pos2 = go.transform.position;
					}
				}
				dist = VectorHelper.Distance(pos, pos2, this.ignoreHeightDistance);
			}
			// Applies the distance to the variable named by the key that was read at the start of
			// Execute.
			this.variableOrigin.ChangeFloat(baseEvent, key, dist, this.floatOperator);
			// Hands control to the next step. It runs in both modes, including when the distance
			// stayed 0.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// The information display inside the node.
		/// </summary>
		public override string GetNodeDetails()
		{
			// Builds text such as "origin: Set from - to" from the info texts of the variable
			// origin and both objects.
			return this.variableOrigin.GetInfoText() + ": " + this.floatOperator.ToString()+" "+this.usedObject.GetInfoText() + " - " + this.usedObject2.GetInfoText();
		}
	}
}
