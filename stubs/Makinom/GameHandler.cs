// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;

namespace Makinom
{
	/// <summary>
	/// The game: the global variables and the object variables by object ID.
	/// </summary>
	public class GameHandler
	{
		private VariableHandler variables = new VariableHandler();

		private Dictionary<string, VariableHandler> objectVariables = new Dictionary<string, VariableHandler>();

		/// <summary>
		/// The global variables.
		/// </summary>
		public VariableHandler Variables
		{
			get { return this.variables; }
		}

		/// <summary>
		/// Returns the object variables of the object ID, created if they don't exist yet.
		/// </summary>
		/// <param name="objectID">The object ID.</param>
		public VariableHandler GetObjectVariables(string objectID)
		{
			VariableHandler handler;
			if(!this.objectVariables.TryGetValue(objectID, out handler))
			{
				handler = new VariableHandler();
				this.objectVariables.Add(objectID, handler);
			}
			return handler;
		}

		/// <summary>
		/// Returns the global and object variables as save data.
		/// </summary>
		internal DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("variables", this.variables.SaveGame());
			DataObject objects = new DataObject();
			foreach(KeyValuePair<string, VariableHandler> pair in this.objectVariables)
			{
				objects.Set(pair.Key, pair.Value.SaveGame());
			}
			data.Set("objectVariables", objects);
			return data;
		}

		/// <summary>
		/// Replaces the global and object variables with the saved ones.
		/// </summary>
		internal void LoadGame(DataObject data)
		{
			this.variables.LoadGame(data != null ? data.GetFile("variables") : null);
			this.objectVariables.Clear();
			DataObject objects = data != null ? data.GetFile("objectVariables") : null;
			if(objects != null)
			{
				foreach(string objectID in objects.Keys)
				{
					this.GetObjectVariables(objectID).LoadGame(objects.GetFile(objectID));
				}
			}
		}
	}
}
