using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Holds string, bool, float and Vector3 variables by key (game variables, object variables,
	/// local event variables and the variables of shortcuts).
	/// </summary>
	public class VariableHandler : ISaveData
	{
		private bool isGlobal = false;

		private Dictionary<string, string> stringVariables = new Dictionary<string, string>();

		private Dictionary<string, bool> boolVariables = new Dictionary<string, bool>();

		private Dictionary<string, float> floatVariables = new Dictionary<string, float>();

		private Dictionary<string, Vector3> vector3Variables = new Dictionary<string, Vector3>();

		/// <summary>
		/// Called when a variable changed.
		/// </summary>
		public event Notify Changed;

		/// <summary>
		/// Creates an empty variable handler.
		/// </summary>
		/// <param name="isGlobal">True for the game's global variables.</param>
		public VariableHandler(bool isGlobal)
		{
			this.isGlobal = isGlobal;
		}

		/// <summary>
		/// True if no variable is set.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return this.stringVariables.Count == 0 && this.boolVariables.Count == 0 &&
					this.floatVariables.Count == 0 && this.vector3Variables.Count == 0;
			}
		}

		/// <summary>
		/// Returns the variables of a variable source (null if it has none).
		/// </summary>
		public static VariableHandler GetHandler(object source)
		{
			IVariableSource variableSource = source as IVariableSource;
			return variableSource != null && variableSource.HasVariables ? variableSource.Variables : null;
		}

		private void FireChanged()
		{
			if(this.Changed != null)
			{
				this.Changed();
			}
		}

		/// <summary>
		/// Removes all variables.
		/// </summary>
		public void Clear()
		{
			this.stringVariables.Clear();
			this.boolVariables.Clear();
			this.floatVariables.Clear();
			this.vector3Variables.Clear();
			this.FireChanged();
		}

		#region Set

		/// <summary>
		/// Sets a string variable.
		/// </summary>
		public void Set(string key, string value)
		{
			this.stringVariables[key] = value;
			this.FireChanged();
		}

		/// <summary>
		/// Sets a bool variable.
		/// </summary>
		public void Set(string key, bool value)
		{
			this.boolVariables[key] = value;
			this.FireChanged();
		}

		/// <summary>
		/// Sets a float variable.
		/// </summary>
		public void Set(string key, float value)
		{
			this.floatVariables[key] = value;
			this.FireChanged();
		}

		/// <summary>
		/// Sets a Vector3 variable.
		/// </summary>
		public void Set(string key, Vector3 value)
		{
			this.vector3Variables[key] = value;
			this.FireChanged();
		}

		/// <summary>
		/// Changes a float variable by the operator (a missing variable counts as 0).
		/// </summary>
		public void ChangeFloat(string key, float value, FormulaOperator floatOperator)
		{
			float result = this.GetFloat(key);
			ValueHelper.UseOperator(ref result, value, floatOperator);
			this.Set(key, result);
		}

		/// <summary>
		/// Changes a Vector3 variable by the operator (a missing variable counts as zero), optionally
		/// normalizing the result.
		/// </summary>
		public void ChangeVector3(string key, Vector3 value, Vector3Operator vector3Operator, bool normalize)
		{
			Vector3 result = this.GetVector3(key);
			if(Vector3Operator.Add == vector3Operator)
			{
				result += value;
			}
			else if(Vector3Operator.Sub == vector3Operator)
			{
				result -= value;
			}
			else if(Vector3Operator.Set == vector3Operator)
			{
				result = value;
			}
			else if(Vector3Operator.Cross == vector3Operator)
			{
				result = Vector3.Cross(result, value);
			}
			else if(Vector3Operator.Min == vector3Operator)
			{
				result = Vector3.Min(result, value);
			}
			else if(Vector3Operator.Max == vector3Operator)
			{
				result = Vector3.Max(result, value);
			}
			else if(Vector3Operator.Scale == vector3Operator)
			{
				result = Vector3.Scale(result, value);
			}
			else if(Vector3Operator.Project == vector3Operator)
			{
				result = Vector3.Project(result, value);
			}
			else if(Vector3Operator.Reflect == vector3Operator)
			{
				result = Vector3.Reflect(result, value);
			}
			if(normalize)
			{
				result = result.normalized;
			}
			this.Set(key, result);
		}

		#endregion

		#region Get

		/// <summary>
		/// Gets a string variable ("" if not set).
		/// </summary>
		public string GetString(string key)
		{
			string value;
			return key != null && this.stringVariables.TryGetValue(key, out value) ? value : "";
		}

		/// <summary>
		/// Gets a bool variable (false if not set).
		/// </summary>
		public bool GetBool(string key)
		{
			bool value;
			return key != null && this.boolVariables.TryGetValue(key, out value) && value;
		}

		/// <summary>
		/// Gets a float variable (0 if not set).
		/// </summary>
		public float GetFloat(string key)
		{
			float value;
			return key != null && this.floatVariables.TryGetValue(key, out value) ? value : 0;
		}

		/// <summary>
		/// Gets a Vector3 variable (zero if not set).
		/// </summary>
		public Vector3 GetVector3(string key)
		{
			Vector3 value;
			return key != null && this.vector3Variables.TryGetValue(key, out value) ? value : Vector3.zero;
		}

		/// <summary>
		/// Checks a float variable (0 if not set) against the values.
		/// </summary>
		public bool CheckFloat(string key, float value, float value2, ValueCheckType check)
		{
			return ValueHelper.CheckValue(this.GetFloat(key), value, value2, check);
		}

		/// <summary>
		/// The keys of the string variables.
		/// </summary>
		public List<string> GetStringKeys()
		{
			return new List<string>(this.stringVariables.Keys);
		}

		/// <summary>
		/// The keys of the bool variables.
		/// </summary>
		public List<string> GetBoolKeys()
		{
			return new List<string>(this.boolVariables.Keys);
		}

		/// <summary>
		/// The keys of the float variables.
		/// </summary>
		public List<string> GetFloatKeys()
		{
			return new List<string>(this.floatVariables.Keys);
		}

		/// <summary>
		/// The keys of the Vector3 variables.
		/// </summary>
		public List<string> GetVector3Keys()
		{
			return new List<string>(this.vector3Variables.Keys);
		}

		/// <summary>
		/// True if the other handler has the same variables with the same values.
		/// </summary>
		public bool IsEqual(VariableHandler other)
		{
			return other != null &&
				IsEqual(this.stringVariables, other.stringVariables) &&
				IsEqual(this.boolVariables, other.boolVariables) &&
				IsEqual(this.floatVariables, other.floatVariables) &&
				IsEqual(this.vector3Variables, other.vector3Variables);
		}

		private static bool IsEqual<T>(Dictionary<string, T> a, Dictionary<string, T> b)
		{
			if(a.Count != b.Count)
			{
				return false;
			}
			foreach(KeyValuePair<string, T> pair in a)
			{
				T value;
				if(!b.TryGetValue(pair.Key, out value) || !EqualityComparer<T>.Default.Equals(pair.Value, value))
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		#region Save

		/// <summary>
		/// Returns the variables as data (for copying them to another handler).
		/// </summary>
		public DataObject GetCopyData()
		{
			return this.GetData(false);
		}

		/// <summary>
		/// Returns the variables as data: one key and one value array per variable type. The game's
		/// global variables are saved as the save game menu settings select them.
		/// </summary>
		public DataObject SaveGame()
		{
			return this.GetData(this.isGlobal);
		}

		private DataObject GetData(bool select)
		{
			DataObject data = new DataObject();
			Save(data, "string", this.stringVariables, select);
			Save(data, "bool", this.boolVariables, select);
			Save(data, "float", this.floatVariables, select);
			Save(data, "vector3", this.vector3Variables, select);
			return data;
		}

		private static void Save<T>(DataObject data, string name, Dictionary<string, T> variables, bool select)
		{
			List<string> keys = new List<string>();
			List<T> values = new List<T>();
			foreach(KeyValuePair<string, T> pair in variables)
			{
				if(!select || IsSaved(pair.Key))
				{
					keys.Add(pair.Key);
					values.Add(pair.Value);
				}
			}
			data.Set(name + "Keys", keys.ToArray());
			data.Set(name + "Values", values.ToArray());
		}

		private static bool IsSaved(string key)
		{
			SaveGameMenuSettings settings = ORK.SaveGameMenu;
			bool listed = settings.gameVariableList != null &&
				Array.IndexOf(settings.gameVariableList, key) >= 0;
			return Selector.All == settings.gameVariableSelector ? !listed :
				Selector.Select == settings.gameVariableSelector && listed;
		}

		/// <summary>
		/// Replaces the variables with the saved data.
		/// </summary>
		public void LoadGame(DataObject data)
		{
			this.stringVariables.Clear();
			this.boolVariables.Clear();
			this.floatVariables.Clear();
			this.vector3Variables.Clear();
			if(data != null)
			{
				Load(data, "string", this.stringVariables);
				Load(data, "bool", this.boolVariables);
				Load(data, "float", this.floatVariables);
				Load(data, "vector3", this.vector3Variables);
			}
			this.FireChanged();
		}

		private static void Load<T>(DataObject data, string name, Dictionary<string, T> variables)
		{
			string[] keys;
			T[] values;
			if(data.Get(name + "Keys", out keys) && data.Get(name + "Values", out values))
			{
				for(int i = 0; i < keys.Length && i < values.Length; i++)
				{
					variables[keys[i]] = values[i];
				}
			}
		}

		#endregion
	}
}
