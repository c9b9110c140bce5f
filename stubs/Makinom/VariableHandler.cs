// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections.Generic;
using UnityEngine;

namespace Makinom
{
	/// <summary>
	/// Holds string, bool, int, float and Vector3 variables by key (global and object variables).
	/// </summary>
	public class VariableHandler
	{
		private Dictionary<string, string> stringVariables = new Dictionary<string, string>();

		private Dictionary<string, bool> boolVariables = new Dictionary<string, bool>();

		private Dictionary<string, int> intVariables = new Dictionary<string, int>();

		private Dictionary<string, float> floatVariables = new Dictionary<string, float>();

		private Dictionary<string, Vector3> vector3Variables = new Dictionary<string, Vector3>();

		/// <summary>
		/// Sets a string variable.
		/// </summary>
		public void Set(string key, string value)
		{
			this.stringVariables[key] = value;
		}

		/// <summary>
		/// Sets a bool variable.
		/// </summary>
		public void Set(string key, bool value)
		{
			this.boolVariables[key] = value;
		}

		/// <summary>
		/// Sets an int variable.
		/// </summary>
		public void Set(string key, int value)
		{
			this.intVariables[key] = value;
		}

		/// <summary>
		/// Sets a float variable.
		/// </summary>
		public void Set(string key, float value)
		{
			this.floatVariables[key] = value;
		}

		/// <summary>
		/// Sets a Vector3 variable.
		/// </summary>
		public void Set(string key, Vector3 value)
		{
			this.vector3Variables[key] = value;
		}

		/// <summary>
		/// Changes one axis of a Vector3 variable, keeping the other two.
		/// </summary>
		/// <param name="axis">The axis.</param>
		/// <param name="key">The variable key.</param>
		/// <param name="value">The value of the axis.</param>
		/// <param name="floatOperator">How the axis is changed.</param>
		public void ChangeAxisVector3(AxisType axis, string key, float value, FloatOperator floatOperator)
		{
			Vector3 vector = this.GetVector3(key);
			if(AxisType.X == axis)
			{
				vector.x = value;
			}
			else if(AxisType.Y == axis)
			{
				vector.y = value;
			}
			else if(AxisType.Z == axis)
			{
				vector.z = value;
			}
			this.Set(key, vector);
		}

		/// <summary>
		/// Returns a string variable ("" if not set).
		/// </summary>
		public string GetString(string key)
		{
			string value;
			return this.stringVariables.TryGetValue(key, out value) ? value : "";
		}

		/// <summary>
		/// Returns a bool variable (false if not set).
		/// </summary>
		public bool GetBool(string key)
		{
			bool value;
			return this.boolVariables.TryGetValue(key, out value) && value;
		}

		/// <summary>
		/// Returns an int variable (0 if not set).
		/// </summary>
		public int GetInt(string key)
		{
			int value;
			return this.intVariables.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Returns a float variable (0 if not set).
		/// </summary>
		public float GetFloat(string key)
		{
			float value;
			return this.floatVariables.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Returns a Vector3 variable (zero if not set).
		/// </summary>
		public Vector3 GetVector3(string key)
		{
			Vector3 value;
			return this.vector3Variables.TryGetValue(key, out value) ? value : Vector3.zero;
		}

		/// <summary>
		/// Returns the variables as save data.
		/// </summary>
		internal DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("string", VariableHandler.Save(this.stringVariables));
			data.Set("bool", VariableHandler.Save(this.boolVariables));
			data.Set("int", VariableHandler.Save(this.intVariables));
			data.Set("float", VariableHandler.Save(this.floatVariables));
			data.Set("vector3", VariableHandler.Save(this.vector3Variables));
			return data;
		}

		/// <summary>
		/// Replaces the variables with the saved ones (none if no data).
		/// </summary>
		internal void LoadGame(DataObject data)
		{
			VariableHandler.Load(data != null ? data.GetFile("string") : null, this.stringVariables);
			VariableHandler.Load(data != null ? data.GetFile("bool") : null, this.boolVariables);
			VariableHandler.Load(data != null ? data.GetFile("int") : null, this.intVariables);
			VariableHandler.Load(data != null ? data.GetFile("float") : null, this.floatVariables);
			VariableHandler.Load(data != null ? data.GetFile("vector3") : null, this.vector3Variables);
		}

		private static DataObject Save<T>(Dictionary<string, T> variables)
		{
			DataObject data = new DataObject();
			foreach(KeyValuePair<string, T> pair in variables)
			{
				data.Set(pair.Key, pair.Value);
			}
			return data;
		}

		private static void Load<T>(DataObject data, Dictionary<string, T> variables)
		{
			variables.Clear();
			if(data != null)
			{
				foreach(string key in data.Keys)
				{
					T value = default(T);
					if(data.Get(key, ref value))
					{
						variables[key] = value;
					}
				}
			}
		}
	}
}
