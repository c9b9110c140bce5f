/*
 * Shows, hides or destroys the spawned cell prefabs of battle grids. Execute chooses the grids:
 * either each BattleGridComponent found on the selected game objects, or the current battle grid.
 * Show then applies the same action to each grid. If no grid is found, nothing changes and the
 * event still continues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;


namespace MivoDor.Events.Steps
{
	
	[ORKEditorHelp("Show Battle Grid", "Shows or hides the current battle's grid or a grid on a defined game object.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid")]
	public class ShowBattleGridStep : BaseEventStep
	{

		[ORKEditorHelp("Show/Hide", "If enabled, the grid will be displayed (i.e. spawning/enabling the grid cell prefabs).\n" +
			"If disabled, the grid will be hidden (i.e. disabling the grid cell prefabs).", "")]
		public bool show = true;

		/// <summary>
		/// Read only when show is false; with show enabled, this flag has no effect.
		/// </summary>
		[ORKEditorHelp("Destroy", "Destroy the spawned prefabs instead of disabling them.", "")]
		[ORKEditorLayout("show", false, endCheckGroup = true)]
		public bool destroy = false;

		[ORKEditorHelp("Use Game Object", "Use a grid attached to a defined game object instead of the current battle's grid.", "")]
		[ORKEditorInfo(separator = true, labelText = "Game Object")]
		public bool useObject = false;
		
		[ORKEditorLayout("useObject", true, endCheckGroup = true, autoInit = true)]
		public EventObjectSetting onObject = new EventObjectSetting();
		


		public ShowBattleGridStep()
		{

		}


		public override void Execute(BaseEvent baseEvent)
		{
			if (this.useObject)
			{
				List<GameObject> objects = this.onObject.GetObject(baseEvent);
				for (int i = 0; i < objects.Count; ++i)
				{
					if (objects[i] != null)
					{
						// GetComponent looks only at the object itself, so grids on child or
						// parent objects are not found.
						BattleGridComponent battleGrid = objects[i].GetComponent<BattleGridComponent>();
						if (battleGrid != null)
						{
							this.Show(battleGrid);
						}
					}
				}
			}
			else if (ORK.Battle.Grid != null)
			{
				// Used only when useObject is off; if there is no current grid, it is skipped
				// silently.
				this.Show(ORK.Battle.Grid);
			}
			
			baseEvent.StepFinished(this.next);
		}

		private void Show(BattleGridComponent grid)
		{
			// Show takes precedence over destroy, and exactly one of the three calls runs. For
			// example, show false with destroy true calls only RemoveGridPrefabs.
			if (this.show)
			{
				grid.ShowGridPrefabs();
			}
			else if (this.destroy)
			{
				grid.RemoveGridPrefabs();
			}
            else
            {
                grid.HideGridPrefabs();
            }
		}

        public override string GetNodeDetails()
        {
            // For example, with useObject off, show off and destroy on, the label reads 'Battle
            // Grid: Destroy'.
            return (this.useObject ? this.onObject.GetInfoText() : "Battle Grid") + 
                (this.show ? ": Show" : (this.destroy ? ": Destroy" : ": Hide"));
        }
	}
}
