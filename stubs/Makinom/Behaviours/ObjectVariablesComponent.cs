// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom.Behaviours
{
	/// <summary>
	/// Holds the object variables of a game object: its own, or those shared by all objects with the
	/// same object ID.
	/// </summary>
	public class ObjectVariablesComponent : MonoBehaviour
	{
		/// <summary>
		/// The object ID of shared variables ("" for the object's own variables).
		/// </summary>
		public string objectID = "";

		private VariableHandler handler;

		/// <summary>
		/// The object's variables.
		/// </summary>
		public VariableHandler Handler
		{
			get
			{
				if(this.handler == null)
				{
					this.handler = this.objectID != "" ? Maki.Game.GetObjectVariables(this.objectID) : new VariableHandler();
				}
				return this.handler;
			}
		}
	}
}
