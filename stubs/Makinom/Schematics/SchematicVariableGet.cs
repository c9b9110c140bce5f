// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// A variable that a node reads: a key in the global variables, or in the object variables of
	/// selected objects.
	/// </summary>
	public class SchematicVariableGet
	{
		/// <summary>
		/// The variable key.
		/// </summary>
		public SchematicString key = new SchematicString();

		/// <summary>
		/// The objects whose object variables are read, null for the global variables.
		/// </summary>
		public SchematicObjectSelection objectSelection;

		/// <summary>
		/// Returns the variables that are read (the first selected object's), or null.
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public VariableHandler GetFirstHandler(Schematic schematic)
		{
			if(this.objectSelection != null)
			{
				List<VariableHandler> handlers = this.objectSelection.GetVariableHandlers(schematic);
				return handlers.Count > 0 ? handlers[0] : null;
			}
			return Maki.Game.Variables;
		}

		/// <summary>
		/// True if the variables are read from the objects that the selection selects.
		/// </summary>
		/// <param name="selection">The object selection.</param>
		public bool IsSameObject(SchematicObjectSelection selection)
		{
			return this.objectSelection != null && selection != null &&
				this.objectSelection.useStartingObject == selection.useStartingObject;
		}

		/// <summary>
		/// Returns a string variable ("" without variables).
		/// </summary>
		public string GetString(Schematic schematic, VariableHandler handler, string key)
		{
			return handler != null ? handler.GetString(key) : "";
		}

		/// <summary>
		/// Returns a bool variable (false without variables).
		/// </summary>
		public bool GetBool(Schematic schematic, VariableHandler handler, string key)
		{
			return handler != null && handler.GetBool(key);
		}

		/// <summary>
		/// Returns an int variable (0 without variables).
		/// </summary>
		public int GetInt(Schematic schematic, VariableHandler handler, string key)
		{
			return handler != null ? handler.GetInt(key) : 0;
		}

		/// <summary>
		/// Returns a float variable (0 without variables).
		/// </summary>
		public float GetFloat(Schematic schematic, VariableHandler handler, string key)
		{
			return handler != null ? handler.GetFloat(key) : 0;
		}

		/// <summary>
		/// Returns a Vector3 variable (zero without variables).
		/// </summary>
		public Vector3 GetVector3(Schematic schematic, VariableHandler handler, string key)
		{
			return handler != null ? handler.GetVector3(key) : Vector3.zero;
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
