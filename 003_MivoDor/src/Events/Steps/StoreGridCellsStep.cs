/*
 * Collects grid cells, or the combatants standing on them, around an origin cell and hands them as
 * game objects to a FoundObjectSetting for storage. The cells come from a battle range template,
 * from a custom grid shape, or from a path between the shape's user and a target cell. Execute
 * resolves the origin cell, picks the user, gathers and orders the results, then calls
 * foundObject.Store. SetData forwards the found object's settings, and the editor layout links the
 * origin object to the found object's change type. The event always continues at the next step,
 * including when nothing was stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{
	
	[ORKEditorHelp("Store Grid Cells", "Stores cells (or combatants on those cells) into a found/global object.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class StoreGridCellsStep : BaseEventStep
	{

		[ORKEditorHelp("Store Cells", "Select which cells to store:\n" +
			"- Battle Range Template: Cells defined by a battle range template.\n" +
			"- Custom: A custom grid shape.\n" +
			"- Path: A path to a defined cell, requires the origin object to be a combatant or cell with a combatant.", "")]
		[ORKEditorInfo(separator = true)]
		public StoreGridCellType type = StoreGridCellType.BattleRangeTemplate;

		[ORKEditorHelp("Battle Range Template", "Select the battle range template that will be used.", "")]
		[ORKEditorInfo(ORKDataType.BattleRangeTemplates)]
		[ORKEditorLayout("type", StoreGridCellType.BattleRangeTemplate, endCheckGroup = true)]
		public int templateID = 0;

		[ORKEditorInfo("Grid Shape", "Define the grid shape that will be used.\n" +
			"The grid shape is only used in battles that use a 'Battle Grid'.", "", endFoldout = true)]
		[ORKEditorLayout("type", StoreGridCellType.Custom, endCheckGroup = true, autoInit = true)]
		public GridRangeSetting gridRange = null;

		[ORKEditorInfo(separator = true, labelText = "Target Cell/Combatant")]
		[ORKEditorLayout("type", StoreGridCellType.Path, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public EventObjectSetting pathObject = null;

		[ORKEditorInfo(separator = true, labelText = "Origin Object (Grid Cell)")]
		[ORKEditorLayout("foundObject.changeType", MivoDor.ListChangeType.Clear, elseCheckGroup = true)]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("Separate User", "Use a different combatant as the user of the used grid shape.\n" +
			"If disabled, the origin cell's combatant will be used.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useSeparateUser = false;

		[ORKEditorLayout("useSeparateUser", true, endCheckGroup = true, autoInit = true)]
		public EventObjectSetting userObject = null;

		[ORKEditorHelp("Store Combatants", "Store combatants placed on the cells instead of the cells.", "")]
		public bool storeCombatants = false;

		[ORKEditorInfo(separator = true)]
		public FoundObjectSetting foundObject = new FoundObjectSetting();


		public StoreGridCellsStep()
		{

		}


		/// <summary>
		/// The base reads the data first. foundObject then reads the same data, but only if it
		/// holds an int under 'changeType'; without that key, foundObject keeps its current
		/// settings.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			if (data.Contains<int>("changeType"))
			{
				this.foundObject.SetData(data);
			}
		}

		public override void Execute(BaseEvent baseEvent)
		{
			// When IsClear returns true, no origin, user or cells are resolved, and Store is not
			// called here; the event simply moves on.
			if (!this.foundObject.IsClear(baseEvent))
			{
				BattleGridCellComponent originCell = BattleGridHelper.GetCell(this.usedObject.GetObject(baseEvent));

				if (originCell != null)
				{
					// Defaults to the combatant on the origin cell, which is null when the cell is
					// empty.
					Combatant user = originCell.Combatant;
					if (this.useSeparateUser)
					{
						Combatant sepCom = this.userObject.GetFirstCombatant(baseEvent);
						if (sepCom != null)
						{
							user = sepCom;
						}
					}

					// Filled with game objects in the order chosen below, and handed to Store even
					// when it stays empty.
					List<GameObject> list = new List<GameObject>();

					if (this.storeCombatants)
					{
						List<Combatant> combatants = new List<Combatant>();
						if (this.type == StoreGridCellType.BattleRangeTemplate)
						{
							// When the user stands on the origin cell, the overload without an
							// origin cell is used. Otherwise, for example with a separate user, or
							// with an empty origin cell and therefore a null user, the origin cell
							// is passed explicitly.
							if (user != null && originCell.Combatant == user)
							{
								ORK.BattleRangeTemplates.Get(this.templateID).range.gridSettings.GetCellCombatants(
									user, user, -1, ref combatants);
							}
							else
							{
								ORK.BattleRangeTemplates.Get(this.templateID).range.gridSettings.GetCellCombatants(
									user, user, originCell, -1, ref combatants);
							}
						}
						else if (StoreGridCellType.Custom == this.type)
						{
							if (user != null && originCell.Combatant == user)
							{
								this.gridRange.GetCellCombatants(user, user, -1, ref combatants);
							}
							else
							{
								this.gridRange.GetCellCombatants(user, user, originCell, -1, ref combatants);
							}
						}
						else if (StoreGridCellType.Path == this.type)
						{
							// A path needs the user as its start, so with a null user nothing is
							// gathered; a target object without a cell also leaves the list empty.
							if (user != null)
							{
								var cell = BattleGridHelper.GetCell(this.pathObject.GetObject(baseEvent));
								if (cell != null)
								{
									// A fresh GridPathFinder is created on each execution.
									// CreatePathTo runs on it before GetCombatantsOnPath, and both
									// calls receive the same target cell.
									GridPathFinder pathFinder = new GridPathFinder();
									pathFinder.CreatePathTo(user, cell);
									pathFinder.GetCombatantsOnPath(cell, ref combatants);
								}
							}
						}

						if (combatants.Count > 0)
						{
							// Combatants from every branch, path included, are sorted by distance
							// to the origin cell's position. Entries that are null or have no game
							// object are dropped only after sorting.
							combatants.Sort(new CombatantPositionDistanceSorter(originCell.transform.position, true, false));
							for (int i = 0; i < combatants.Count; ++i)
							{
								if (combatants[i] != null && combatants[i].GameObject != null)
								{
									list.Add(combatants[i].GameObject);
								}
							}
						}
					}
					else
					{
						List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
						if (this.type == StoreGridCellType.BattleRangeTemplate)
						{
							if (user != null && originCell.Combatant == user)
							{
								ORK.BattleRangeTemplates.Get(this.templateID).range.gridSettings.GetCells(
									user, user, -1, ref cells);
							}
							else
							{
								ORK.BattleRangeTemplates.Get(this.templateID).range.gridSettings.GetCells(
									user, originCell, -1, ref cells);
							}
							// Template and custom cells are ordered by grid distance from the
							// origin cell.
							cells.Sort(new GridDistanceSorter(originCell, false));
						}
						else if (StoreGridCellType.Custom == this.type)
						{
							if (user != null && originCell.Combatant == user)
							{
								this.gridRange.GetCells(user, user, -1, ref cells);
							}
							else
							{
								this.gridRange.GetCells(user, originCell, -1, ref cells);
							}
							cells.Sort(new GridDistanceSorter(originCell, false));
						}
						else if (StoreGridCellType.Path == this.type)
						{
							if (user != null)
							{
								var cell = BattleGridHelper.GetCell(this.pathObject.GetObject(baseEvent));
								if (cell != null)
								{
									GridPathFinder pathFinder = new GridPathFinder();
									pathFinder.CreatePathTo(user, cell);
									// No sort follows here, so path cells keep the order that
									// GetPath gives them.
									pathFinder.GetPath(cell, ref cells);
								}
							}
						}

						if (cells.Count > 0)
						{
							for (int i = 0; i < cells.Count; ++i)
							{
								// Null cells are skipped; each stored object is the cell's own
								// game object.
								if (cells[i] != null)
								{
									list.Add(cells[i].gameObject);
								}
							}
						}
					}

					// Reached only when an origin cell was found. If the origin is missing,
					// nothing is stored at all, not even an empty list.
					this.foundObject.Store(list, baseEvent);
				}
			}

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// The label is the found object's info plus the template name, the custom shape type,
			// or the path target's info; any other type yields an empty string.
			if (this.type == StoreGridCellType.BattleRangeTemplate)
			{
				return this.foundObject.GetInfoText() + " " + ORK.BattleRangeTemplates.GetName(this.templateID);
			}
			else if (StoreGridCellType.Custom == this.type)
			{
				return this.foundObject.GetInfoText() + " " + this.gridRange.gridShapeType.ToString();
			}
			else if (StoreGridCellType.Path == this.type)
			{
				return this.foundObject.GetInfoText() + " " + this.pathObject.GetInfoText();
			}
			return "";
		}

	}
}
