/*
 * Applies one configured VariableSetter to the game variable handlers chosen by an
 * EventVariableOrigin, then continues to the next step. A single origin yields one handler;
 * otherwise each handler in the returned list gets the same change, with the event's own variables
 * and selected data as context.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MivoDor;

namespace MivoDor.Events.Steps {
	[ORKEditorHelp("Change Game Variables", "Changes game variables.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Value/Variable")]
	public class ChangeGameVariableStep : BaseEventStep
	{
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();

		[ORKEditorInfo(separator=true)]
		public VariableSetter change = new VariableSetter();



		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData (data);
			
			// The origin settings are read only when the data holds an int under "origin";
			// otherwise the origin keeps its defaults.
			if(data.Contains<int>("origin"))
			{
				this.variableOrigin.SetData(data);
			}
		}

		/// <summary>
		/// Execute the specified baseEvent.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if(this.variableOrigin.IsSingle)
			{
				this.change.SetVariables(this.variableOrigin.GetSingle(baseEvent), 
					baseEvent.Variables, baseEvent.SelectedData);
			}
			else
			{
				List<VariableHandler> vList = this.variableOrigin.GetMulti(baseEvent);
				// A null list changes nothing, but the step still finishes below.
				if(vList != null)
				{
					for(int i=0; i<vList.Count; i++)
					{
						this.change.SetVariables(vList[i], 
							baseEvent.Variables, baseEvent.SelectedData);
					}
				}
			}
			
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.variableOrigin.GetInfoText();
		}
	}
}
