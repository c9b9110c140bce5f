/*
 * Resolves a string for event steps from one of several sources chosen by type: the literal text,
 * a game variable, a PlayerPrefs entry or the active scene's name. For game variables, value holds
 * the variable key, and origin picks where it is looked up: the event's local variables, global
 * variables, object variables (by scene objects or a fixed objectID) or variable handlers stored
 * as selected data under selectedKey. GetValue falls back to an empty string whenever no source
 * yields a result. SetData runs after deserialization and creates the selected-data origin when it
 * is needed but was not stored. GetInfoText builds a short editor label from the same settings.
 */
namespace MivoDor.Events
{
	using System;
	using System.Collections.Generic;

	using UnityEngine;
	using UnityEngine.SceneManagement;
	
	using MivoDor;
	using MivoDor.Behaviours;

	/// <summary>
	/// Event string.
	/// </summary>
	public class EventString : BaseData
	{
		/// <summary>
		/// The selected data origin.
		/// </summary>
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public EventSelectedDataOrigin selectedDataOrigin;

		/// <summary>
		/// The object.
		/// </summary>
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("useObject", true,autoInit = true)]
		public EventObjectSetting fromObject;

		/// <summary>
		/// The type of value.
		/// </summary>
		[ORKEditorHelp("Value Type", "Select where the string value comes" +
			" from:\n- Value: A defined value.\n- Game Variable: The value" +
			" of a game variable (string).\n- Player Prefs: The value of" +
			" a PlayerPrefs string variable.\n" +
			"- Scene Name: The name of the current scene.", "")]
		public StringValueType type = StringValueType.Value;

		/// <summary>
		/// The value.
		/// </summary>
		[ORKEditorHelp("Value", "Depending on the 'Value Type':\n- Value:" +
			" The text will be used as value.\n" +
			"- Game Variable: The text is the key (name) of a game variable" +
			" (string) that holds the value that will be used." +
			"\n- Player Prefs: The text is the key of a PlayerPrefs string" +
			" variable that holds the value that will be used.", "")]
		[ORKEditorInfo(isVariableField=true,expandWidth=true)]
		[ORKEditorLayout("type", StringValueType.SceneName,
			elseCheckGroup=true,endCheckGroup=true)]
		public string value = "";
		
		/// <summary>
		/// The origin of the variable.
		/// </summary>
		[ORKEditorHelp("Variable Origin", "Select the origin of the" +
			" variable:\n- Local: Local variables are only used in a running" +
			" event and don't interfere with global variables. The variable" +
			" will be gone once the event ends.\n- Global: Global variables" +
			" are persistent and available everywhere, everytime. They can" +
			" be saved in save games.\n- Object: Object variables are bound" +
			" to objects in the scene by an object ID. They can be saved in" +
			" save games.\n- Selected: Variables assigned to selected data" +
			" of the event.\nIn a battle event, the variables are usually" +
			" assigned to the ability or item of the action.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("type", StringValueType.GameVariable)]
		public VariableOrigin origin = VariableOrigin.Global;
		
		/// <summary>
		/// The selected data key.
		/// </summary>
		[ORKEditorHelp("Selected Key", "The selected key that will be used", "")]
		[ORKEditorInfo(indent = true,expandWidth=true)]
		[ORKEditorLayout("origin", VariableOrigin.Selected)]
		public string selectedKey = "";

		/// <summary>
		/// Use object or not.
		/// </summary>
		[ORKEditorHelp("Use Object", "Use the 'Object Variables' component" +
			" of game objects to change the object variables.\n" +
			"The changes will be made on every 'Object Variables' component" +
			" that is found. If no component is found, no variables will" +
			" be changed.\n" +
			"If disabled, you need to define the object ID used to change" +
			" the object variables.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("origin", VariableOrigin.Object)]
		public bool useObject=true;

		/// <summary>
		/// The object ID.
		/// </summary>
		[ORKEditorHelp("Object ID", "Define the object ID of the object" +
			" variables.\nIf the object ID doesn't exist yet," +
			" it will be created.", "")]
		[ORKEditorInfo(indent = true,expandWidth=true)]
		[ORKEditorLayout(elseCheckGroup=true,endCheckGroup=true,endGroups=3)]
		public string objectID = "";

		
		/// <summary>
		/// Creates a new instance of <see cref="EventString"/>.
		/// </summary>
		public EventString()
		{}

		/// <summary>
		/// Creates a new instance of <see cref="EventString"/>.
		/// </summary>
		/// <param name="value">The value.</param>
		public EventString(string value)
		{
			// The type is set here so that GetValue returns the given text as it is.
			this.type = StringValueType.Value;
			this.value = value;
		}

		/// <summary>
		/// Sets the serializable data.
		/// </summary>
		/// <remarks>Adds new objects if neccessary.</remarks>
		/// <param name="data">The serialized data.</param>
		public override void SetData(DataObject data)
		{
			// The base call reads the stored fields first, so origin already holds its loaded
			// value when the check below runs.
			base.SetData(data);
			// Fill with default value
			if (VariableOrigin.Selected == this.origin &&
				!data.Contains<DataObject>("selectedDataOrigin"))
			{
				// Without this, data saved without a 'selectedDataOrigin' entry would leave the
				// field null, and the Selected branch of GetValue calls Get on it.
				this.selectedDataOrigin = new EventSelectedDataOrigin();
			}
		}


		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		/// <returns>
		/// The string value.
		/// </returns>
		public string GetValue(BaseEvent baseEvent)
		{
			if (this.type == StringValueType.Value)
			{
				return this.value;
			}
			else if (StringValueType.GameVariable == this.type)
			{
				if (this.origin == VariableOrigin.Local)
				{
					// In every game variable branch, value is the variable key rather than the
					// text to return.
					return baseEvent.Variables.GetString(this.value);
				}
				else if (VariableOrigin.Global == this.origin)
				{
					return ORK.Game.Variables.GetString(this.value);
				}
				else if (VariableOrigin.Object == this.origin)
				{
					if (this.useObject)
					{
						List<GameObject> gameObjects =
							this.fromObject.GetObject(baseEvent);
						// Objects are scanned in order, and null objects and objects without a
						// handler are skipped. The string comes from the first object whose
						// GetInChildren returns a handler; if none does, control falls through to
						// the empty-string return.
						for (int i = 0; i < gameObjects.Count; i++)
						{
							if (gameObjects[i] != null)
							{
								VariableHandler variables =
									ObjectVariablesComponent.GetInChildren(
										gameObjects[i]);
								if (variables != null)
								{
									return variables.GetString(this.value);
								}
							}
						}
					}
					else
					{
						// With useObject off, the scene objects are ignored and the variables are
						// looked up by the fixed objectID.
						return ORK.Game.Scene.GetObjectVariables(
							this.objectID).GetString(this.value);
					}
				}
				else if (VariableOrigin.Selected == this.origin)
				{
					// With a Local selected-data origin, this list holds only the event's own
					// handler; other origins can return several handlers.
					List<SelectedDataHandler> handlers =
						this.selectedDataOrigin.Get(baseEvent);
					for (int i = 0; i < handlers.Count; i++)
					{
						if (handlers[i] != null)
						{
							// Each handler's list under selectedKey is passed to
							// GetFirstVariableHandler, and the first non-null result supplies the
							// string.
							VariableHandler temp =
								SelectedDataHelper.GetFirstVariableHandler(
									handlers[i].Get(this.selectedKey));
							if (temp != null)
							{
								return temp.GetString(this.value);
							}
						}
					}
				}
			}
			else if (StringValueType.PlayerPrefs == this.type)
			{
				// Unity's PlayerPrefs.GetString returns an empty string when the key does not
				// exist.
				return UnityEngine.PlayerPrefs.GetString(this.value);
			}
			else if (StringValueType.SceneName == this.type)
			{
				// The value field is not used for this type.
				return SceneManager.GetActiveScene().name;
			}
			// Reached when the type matches none of the branches above, or when an Object or
			// Selected lookup finds no handler.
			return "";
		}

		/// <summary>
		/// Gets the Info text.
		/// </summary>
		/// <returns>
		/// The info text.
		/// </returns>
		public string GetInfoText()
		{
			// This is checked first because the editor hides the value field for this type.
			if (StringValueType.SceneName == this.type)
			{
				return "Scene Name";
			}
			if (this.type == StringValueType.Value)
			{
				return this.value;
			}
			else if (StringValueType.GameVariable == this.type)
			{
				// For example, the key "gold" with a Global origin gives "gold (Global)".
				return this.value + " (" + this.origin + ")";
			}
			// The PlayerPrefs case ends here, so the key "volume" gives "volume (PlayerPrefs)".
			return this.value + " (" + this.type + ")";
		}
		
	}
}
