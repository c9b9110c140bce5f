/*
 * Describes where an event reads a Vector3 from and resolves it at run time: the type field picks
 * one source, and only the fields that belong to that source are used. GetValue branches on type
 * to return a fixed value, a game variable looked up by key through variableOrigin, the active
 * scene's stored position, the player's position, a per-axis random value, or a transform property
 * of the first object found through gameObject. Any source that cannot be found yields
 * Vector3.zero instead of failing. SetData applies stored data and also hands it to variableOrigin
 * when an origin entry exists. GetInfoText builds a short summary of the settings.
 */
using System;
using UnityEngine;
using MivoDor;
using UnityEngine.SceneManagement;

namespace MivoDor.Events
{
	//##############################
	
	/// <summary>
	/// Contains a Vector3 value.
	/// </summary>
	public class EventVector3 : BaseData
	{
		/// <summary>
		/// Locates the object read by the three game object types; only its first found object is
		/// used.
		/// </summary>
		public EventObjectSetting gameObject = new EventObjectSetting();
		
		[ORKEditorHelp("Value Type",
			"Select where the Vector3 value comes from:" +
				"\n- Value: A defined value." +
				"\n- Game Variable: The value of a game variable (Vector3)." +
				"\n- Scene Position: The scene position of the current scene (or if not set: 0, 0, 0)." +
				"\n- Player Position: The current position of the player." +
				"\n- Random: A randomly generated value between defined min/max values for each axis." +
				"\n- Game Object Position: The position of a game object." +
				"\n- Game Object Rotation: The rotation of a game object." +
				"\n- Game Object Scale: The scale of a game object.")]
		public EventVector3ValueType type = EventVector3ValueType.Value;
		
		/// <summary>
		/// The Vector3 value that will be used.
		/// </summary>
		[ORKEditorHelp("Value", "The Vector3 value that will be used.")]
		[ORKEditorLayout("type", EventVector3ValueType.Value, endCheckGroup = true)]
		public Vector3 value = Vector3.zero;
		
		/// <summary>
		/// Decides which variable handler is asked for variableKey; only used with the game
		/// variable type.
		/// </summary>
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("type", EventVector3ValueType.GameVariable)]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		
		/// <summary>
		/// The key (name) of the game variable that contains the value.
		/// </summary>
		[ORKEditorHelp("Variable Key (Vector3)", "The key (name) of the game variable (Vector3) that contains the value.")]
		[ORKEditorInfo(indent = true, expandWidth = true, isVariableField = true)]
		[ORKEditorLayout(endCheckGroup = true, setDefault = true, defaultValue = "")]
		public string variableKey = "";
		
		/// <summary>
		/// Each axis takes its own min/max pair; with the defaults of 0 every random axis is 0.
		/// </summary>
		[ORKEditorHelp("X Minimum", "The minimum random value on the X-axis.")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("type", EventVector3ValueType.Random)]
		public float xMin = 0f;
		
		[ORKEditorHelp("X Maximum", "The maximum random value on the X-axis.")]
		public float xMax = 0f;
		
		[ORKEditorHelp("Y Minimum", "The minimum random value on the Y-axis.")]
		[ORKEditorInfo(separator = true)]
		public float yMin = 0f;
		
		[ORKEditorHelp("Y Maximum", "The maximum random value on the Y-axis.")]
		public float yMax = 0f;
		
		[ORKEditorHelp("Z Minimum", "The minimum random value on the Z-axis.")]
		[ORKEditorInfo(separator = true)]
		public float zMin = 0f;
		
		[ORKEditorHelp("Z Maximum", "The maximum random value on the Z-axis.")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float zMax = 0f;
		
		/// <summary>
		/// Selects localPosition, localEulerAngles or localScale instead of position, eulerAngles
		/// or lossyScale.
		/// </summary>
		[ORKEditorHelp("Local Space", "Use the local position, rotation or scale.")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool gameObjectLocal = false;
		
		//##############################
		
		public EventVector3()
		{}
		
		public EventVector3(Vector3 value)
		{
			this.value = value;
		}
		
		//##############################
		
		/// <summary>
		/// Set data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// The origin settings are only applied when the data holds an int "origin" entry;
			// otherwise variableOrigin keeps its current settings.
			if(data.Contains<int>("origin"))
			{
				variableOrigin.SetData(data);
			}
		}
		
		//##############################
		
		/// <summary>
		/// Gets the Vector3 value.
		/// </summary>
		/// <returns>The Vector3 value.</returns>
		/// <param name="baseEvent">Base event.</param>
		public Vector3 GetValue(BaseEvent baseEvent)
		{
			if (type == EventVector3ValueType.Value)
			{
				return value;
			}
			else if (EventVector3ValueType.GameVariable == type)
			{
				// game variable
				var variableHandler = this.variableOrigin.GetFirst(baseEvent);
				// No handler found means the method falls through to Vector3.zero.
				if(variableHandler != null)
				{
					return variableHandler.GetVector3(this.variableKey);
				}
			}
			else if (EventVector3ValueType.ScenePosition == type)
			{
				var scenePosition = ORK.Game.Scene.GetScenePosition(SceneManager.GetActiveScene().name);
				// A scene without a stored position falls through to Vector3.zero, as the help
				// text for this type says.
				if(scenePosition != null)
				{
					return scenePosition.position;
				}
			}
			else if (EventVector3ValueType.PlayerPosition == type)
			{
				// Without a player the result is Vector3.zero.
				if(ORK.Game.GetPlayer() != null)
				{
					return ORK.Game.GetPlayer().transform.position;
				}
			}
			else if (EventVector3ValueType.Random == type)
			{
				// Each axis is drawn separately, so a new value results on every call.
				return new Vector3(
					UnityWrapper.Range(this.xMin, this.xMax),
					UnityWrapper.Range(this.yMin, this.yMax),
					UnityWrapper.Range(this.zMin, this.zMax));
			}
			else if (EventVector3ValueType.GameObjectPosition == type)
			{
				// game object
				var gameObject = this.gameObject.GetFirstObject(baseEvent);
				if(gameObject != null)
				{
					return (this.gameObjectLocal) ? gameObject.transform.localPosition : gameObject.transform.position;
				}
			}
			else if (EventVector3ValueType.GameObjectRotation == type)
			{
				// game object
				var gameObject = this.gameObject.GetFirstObject(baseEvent);
				if(gameObject != null)
				{
					// Rotation is returned as Euler angles, not as a quaternion.
					return (this.gameObjectLocal) ? gameObject.transform.localEulerAngles : gameObject.transform.eulerAngles;
				}
			}
			else if (EventVector3ValueType.GameObjectScale == type)
			{
				// game object
				var gameObject = this.gameObject.GetFirstObject(baseEvent);
				if(gameObject != null)
				{
					// World scale uses lossyScale, the transform's overall scale in the world.
					return (this.gameObjectLocal) ? gameObject.transform.localScale : gameObject.transform.lossyScale;
				}
			}
			// Reached whenever a source is missing, such as a null handler, scene position, player
			// or object, and for any type not handled above.
			return Vector3.zero;
		}
		
		//##############################
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText()
		{
			if (type == EventVector3ValueType.Value)
			{
				return this.value.ToString();
			}
			else if (EventVector3ValueType.GameVariable == type)
			{
				// Gives the key followed by the origin's text in parentheses.
				return this.variableKey+"("+this.variableOrigin.GetInfoText()+")";
			}
			else if (EventVector3ValueType.Random == type)
			{
				// For example xMin 0, xMax 2 and the other bounds 0 give "(0~2, 0~0, 0~0)".
				return "("+xMin+"~"+xMax+", "+yMin+"~"+yMax+", "+zMin+"~"+zMax+")";
			}
			else if (EventVector3ValueType.GameObjectPosition == type)
			{
				return "Position("+this.gameObject.GetInfoText()+")";
			}
			else if (EventVector3ValueType.GameObjectRotation == type)
			{
				return "Rotation("+this.gameObject.GetInfoText()+")";
			}
			else if (EventVector3ValueType.GameObjectScale == type)
			{
				return "Scale("+this.gameObject.GetInfoText()+")";
			}
			// Scene position and player position have no settings to show, so only the type name
			// is returned.
			return type.ToString();
		}
	}
}
