// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;
using Makinom.Behaviours;
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// Selects the machine object or the starting object of a machine.
	/// </summary>
	public class SchematicObjectSelection
	{
		/// <summary>
		/// Selects the starting object instead of the machine object.
		/// </summary>
		public bool useStartingObject = false;

		/// <summary>
		/// Returns the selected objects in a pooled list (give it back to 'Maki.Pooling.GameObjectLists').
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public List<GameObject> GetObjects(Schematic schematic)
		{
			List<GameObject> list = Maki.Pooling.GameObjectLists.Get();
			GameObject gameObject = this.useStartingObject ? schematic.StartingObject : schematic.GameObject;
			if(gameObject != null)
			{
				list.Add(gameObject);
			}
			return list;
		}

		/// <summary>
		/// Returns the object variables of the selected objects.
		/// </summary>
		internal List<VariableHandler> GetVariableHandlers(Schematic schematic)
		{
			List<VariableHandler> handlers = new List<VariableHandler>();
			List<GameObject> objects = this.GetObjects(schematic);
			for(int i = 0; i < objects.Count; i++)
			{
				ObjectVariablesComponent component = objects[i].GetComponent<ObjectVariablesComponent>();
				if(component != null && component.Handler != null)
				{
					handlers.Add(component.Handler);
				}
			}
			Maki.Pooling.GameObjectLists.Add(objects);
			return handlers;
		}
	}
}
