using System;

using UnityEngine;

using MivoDor.Behaviours;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Grid Cell To Variable step.
	/// </summary>
	[ORKEditorHelp("Grid Cell To Variable", "Stores a cell's coordinates in the grid into a Vector3 game variable.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Value/Variable")]
	public class GridCellToVariableStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Grid Cell Object")]
		public EventObjectSetting cellObject = new EventObjectSetting();
		
		[ORKEditorInfo(labelText = "Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		
		[ORKEditorInfo(separator = true, labelText = "Variable Key")]
		public EventString key = new EventString();

		[ORKEditorHelp("Operator", "Defines how the variable will be changed:\n"
		               + "- Add: Adds the value to the current value of the variable.\n"
		               + "- Sub: Subtracts the value from the current value of the variable.\n"
		               + "- Set: Sets the current variable value to the value.\n"
		               + "- Cross: The cross product of the current value (left hand side) and the defined value "
			           + "(right hand side).\n"
		               + "- Min: A new vector created of the smallest values of the current value and the defined "
			           + "value.\n"
		               + "- Max: A new vector created of the largest values of the current value and the defined "
			           + "value.\n"
		               + "- Scale: Multiplies each component of the current value by the same component of the defined "
			           + "value.\n"
		               + "- Project: Projects the current value using the defined value as 'onNormal'.\n"
		               + "- Reflect: Reflects the current value using the defined value as 'inNormal.\n"
		               + "More information on Vector3 operations can be found in the Unity documentation.", "")]
		public Vector3Operator vector3Operator = Vector3Operator.Set;
		
		[ORKEditorHelp("Normalize", "The Vector3 value will be normalized after the operation.", "")]
		public bool vector3Normalize = false;

		/// <summary>
		/// Creates the default instance of the <see cref="GridCellToVariableStep"/> class.
		/// </summary>
		public GridCellToVariableStep()
		{

		}

		/// <summary>
		/// Sets the data object for deserialization.
		/// </summary>
		/// <param name="data">The data to be deserialized.</param>
		public override void SetData(DataObject data)
		{
			// The base data is read first; the variable origin is only read when the data holds an
			// "origin" int, so data without that key keeps the origin's defaults.
			base.SetData(data);
			if (data.Contains<int>("origin"))
			{
				this.variableOrigin.SetData(data);
			}
		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The object list goes to BattleGridHelper.GetCell as a whole and yields at most one
			// cell for the variable.
			BattleGridCellComponent result = BattleGridHelper.GetCell(this.cellObject.GetObject(baseEvent));
			// Without a cell the variable is left untouched and the step still moves on.
			if (result != null)
			{
				// The cell's cube coordinate is written as a Vector3 and then combined with the
				// current variable value by the selected operator, so with anything other than Set
				// the stored value is not the plain coordinate.
				this.SetVariable(result.CubeCoord.ToVector3(), baseEvent);
			}
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Changes the variable.
		/// </summary>
		/// <param name="value">The new value.</param>
		/// <param name="baseEvent">The event the step belongs to.</param>
		private void SetVariable(Vector3 value, BaseEvent baseEvent)
		{
			// The key is read from the event on every call, so a dynamic key can point to a
			// different variable each time.
			this.variableOrigin.ChangeVector3(baseEvent, this.key.GetValue(baseEvent), value, this.vector3Operator,
			                                  this.vector3Normalize);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.cellObject.GetInfoText() + ": " + this.key.GetInfoText() + "(" + this.variableOrigin.GetInfoText()
				+ ")";
		}
	}
}
