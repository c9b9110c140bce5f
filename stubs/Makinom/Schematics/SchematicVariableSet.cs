// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// A variable that a node changes: a key in the global variables, or in the object variables of
	/// selected objects.
	/// </summary>
	public class SchematicVariableSet
	{
		/// <summary>
		/// The variable key.
		/// </summary>
		public SchematicString key = new SchematicString();

		/// <summary>
		/// The objects whose object variables are changed, null for the global variables.
		/// </summary>
		public SchematicObjectSelection objectSelection;

		/// <summary>
		/// Returns the variables that are changed.
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public List<VariableHandler> GetHandlers(Schematic schematic)
		{
			if(this.objectSelection != null)
			{
				return this.objectSelection.GetVariableHandlers(schematic);
			}
			return new List<VariableHandler>() { Maki.Game.Variables };
		}

		/// <summary>
		/// Sets a string variable.
		/// </summary>
		public void ChangeString(Schematic schematic, VariableHandler handler, string key, string value)
		{
			handler.Set(key, value);
		}

		/// <summary>
		/// Sets a bool variable.
		/// </summary>
		public void ChangeBool(Schematic schematic, VariableHandler handler, string key, bool value)
		{
			handler.Set(key, value);
		}

		/// <summary>
		/// Changes an int variable by the operator.
		/// </summary>
		public void ChangeInt(Schematic schematic, VariableHandler handler, string key, int value, FloatOperator floatOperator)
		{
			handler.Set(key, value);
		}

		/// <summary>
		/// Changes a float variable by the operator.
		/// </summary>
		public void ChangeFloat(Schematic schematic, VariableHandler handler, string key, float value, FloatOperator floatOperator)
		{
			handler.Set(key, value);
		}

		/// <summary>
		/// Changes a Vector3 variable by the operator, normalized if set.
		/// </summary>
		public void ChangeVector3(Schematic schematic, VariableHandler handler, string key, Vector3 value,
			Vector3Operator vector3Operator, bool normalize)
		{
			handler.Set(key, normalize ? value.normalized : value);
		}

		/// <summary>
		/// Changes one axis of a Vector3 variable by the operator.
		/// </summary>
		public void ChangeAxisVector3(Schematic schematic, VariableHandler handler, AxisType axis, string key, float value,
			FloatOperator floatOperator)
		{
			handler.ChangeAxisVector3(axis, key, value, floatOperator);
		}

		/// <summary>
		/// The variable key.
		/// </summary>
		public override string ToString()
		{
			return this.key.ToString();
		}
	}
}
