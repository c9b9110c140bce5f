using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Holds the object variables of a game object: local variables, or variables shared game-wide
	/// by all objects with the same object ID.
	/// </summary>
	public class ObjectVariablesComponent : MonoBehaviour
	{
		/// <summary>
		/// The variables are only available while the object exists.
		/// </summary>
		public bool localVariables = false;

		/// <summary>
		/// The object ID that identifies the variables game-wide (if not local).
		/// </summary>
		public string objectID = "";

		/// <summary>
		/// The scene ID (not used by object variables, -1).
		/// </summary>
		public int sceneID = -1;

		/// <summary>
		/// The initial variables are set each time the component starts, not only the first time.
		/// </summary>
		public bool alwaysInitialize = false;

		/// <summary>
		/// The variables that are set initially.
		/// </summary>
		public VariableSetter initialVariables = new VariableSetter();


		// local data
		private VariableHandler handler;

		private SelectedDataHandler selectedData;

		private bool initialized = false;


		/// <summary>
		/// Gets the variables of the object, setting the initial variables the first time.
		/// </summary>
		public VariableHandler GetHandler()
		{
			if(this.handler == null)
			{
				bool exists = false;
				if(this.localVariables || this.objectID == "")
				{
					this.handler = new VariableHandler(false);
				}
				else
				{
					exists = ORK.Game.Scene.ObjectVariablesExist(this.objectID);
					this.handler = ORK.Game.Scene.GetObjectVariables(this.objectID);
				}
				if(!this.initialized && (!exists || this.alwaysInitialize))
				{
					this.initialVariables.SetVariables(this.handler);
				}
				this.initialized = true;
			}
			return this.handler;
		}

		/// <summary>
		/// Gets the selected data of the object.
		/// </summary>
		public SelectedDataHandler SelectedData
		{
			get
			{
				if(this.selectedData == null)
				{
					this.selectedData = this.localVariables || this.objectID == "" ?
						new SelectedDataHandler() : ORK.Game.Scene.GetObjectSelectedData(this.objectID);
				}
				return this.selectedData;
			}
		}

		/// <summary>
		/// Sets up the variables when the object starts.
		/// </summary>
		protected virtual void Start()
		{
			this.GetHandler();
		}

		/// <summary>
		/// Gets the variables of the first object variables component on the game object or its children.
		/// </summary>
		/// <returns>The variables, or null if there is no component.</returns>
		/// <param name="gameObject">The game object.</param>
		public static VariableHandler GetInChildren(GameObject gameObject)
		{
			ObjectVariablesComponent component = gameObject != null ?
				gameObject.GetComponentInChildren<ObjectVariablesComponent>() : null;
			return component != null ? component.GetHandler() : null;
		}

		/// <summary>
		/// Gets the selected data of the first object variables component on the game object or its children.
		/// </summary>
		/// <returns>The selected data, or null if there is no component.</returns>
		/// <param name="gameObject">The game object.</param>
		public static SelectedDataHandler GetSelectedDataInChildren(GameObject gameObject)
		{
			ObjectVariablesComponent component = gameObject != null ?
				gameObject.GetComponentInChildren<ObjectVariablesComponent>() : null;
			return component != null ? component.SelectedData : null;
		}
	}
}
