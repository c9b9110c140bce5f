using System;
using System.Collections.Generic;
using MivoDor.Formulas;

namespace MivoDor.Editor
{
	/// <summary>
	/// Finds the formula steps that the node editor offers.
	/// </summary>
	public static class FormulaStepHelper
	{
		/// <summary>
		/// The node information of all formula steps.
		/// </summary>
		public static Dictionary<Type, NodeInfo> GetSteps()
		{
			Dictionary<Type, NodeInfo> steps = new Dictionary<Type, NodeInfo>();
			foreach(Type type in typeof(BaseFormulaStep).Assembly.GetTypes())
			{
				if(!type.IsAbstract && typeof(BaseFormulaStep).IsAssignableFrom(type))
				{
					steps.Add(type, EventStepHelper.GetNodeInfo(type));
				}
			}
			return steps;
		}
	}
}
