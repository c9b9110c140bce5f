using System.Collections;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Base of the scene components with variable and quest conditions that decide if the component
	/// can be used, and variable changes after it was used.
	/// </summary>
	public abstract class BaseConditionComponent : MonoBehaviour
	{
		/// <summary>
		/// The game object is destroyed when the conditions aren't valid.
		/// </summary>
		public bool autoDestroy = false;

		/// <summary>
		/// The conditions are checked again after a time (for auto destroy).
		/// </summary>
		public bool repeatDestroy = false;

		/// <summary>
		/// The time in seconds between the checks for auto destroy.
		/// </summary>
		public float destroyCheckTime = 1;

		/// <summary>
		/// The variable conditions check the object variables of the game object.
		/// </summary>
		public bool checkObjectVariables = false;

		/// <summary>
		/// The variable conditions.
		/// </summary>
		public VariableCondition variableCondition = new VariableCondition();

		/// <summary>
		/// The variable changes are set on the object variables of the game object.
		/// </summary>
		public bool setObjectVariables = false;

		/// <summary>
		/// The variable changes after the component was used.
		/// </summary>
		public VariableSetter variableSetter = new VariableSetter();

		/// <summary>
		/// The quest conditions.
		/// </summary>
		public QuestCondition questCondition = new QuestCondition();


		/// <summary>
		/// Checks auto destroy when the component starts.
		/// </summary>
		protected virtual void Start()
		{
			if(this.autoDestroy)
			{
				this.StartCoroutine(this.CheckAutoDestroy());
			}
		}

		/// <summary>
		/// Destroys the game object when the conditions aren't valid (again after the check time when repeating).
		/// </summary>
		protected virtual IEnumerator CheckAutoDestroy()
		{
			do
			{
				if(!this.CheckConditions())
				{
					GameObject.Destroy(this.gameObject);
					yield break;
				}
				if(this.repeatDestroy)
				{
					yield return new WaitForSeconds(this.destroyCheckTime);
				}
			}
			while(this.repeatDestroy);
		}

		/// <summary>
		/// Gets the object variables of the game object (null if it has none).
		/// </summary>
		protected VariableHandler GetObjectVariables()
		{
			return ObjectVariablesComponent.GetInChildren(this.gameObject);
		}

		/// <summary>
		/// Checks the quest and variable conditions.
		/// </summary>
		/// <returns><c>true</c> if the conditions are valid.</returns>
		public virtual bool CheckConditions()
		{
			if(!this.questCondition.Check())
			{
				return false;
			}
			if(this.checkObjectVariables)
			{
				VariableHandler handler = this.GetObjectVariables();
				return handler != null && this.variableCondition.CheckVariables(handler);
			}
			return this.variableCondition.CheckVariables();
		}

		/// <summary>
		/// Sets the variable changes.
		/// </summary>
		public virtual void SetVariables()
		{
			if(this.setObjectVariables)
			{
				VariableHandler handler = this.GetObjectVariables();
				if(handler != null)
				{
					this.variableSetter.SetVariables(handler);
				}
			}
			else
			{
				this.variableSetter.SetVariables();
			}
		}
	}
}
