/*
 * Copies one ORK variable into Makinom variables. Transfer resolves both keys from the schematic,
 * then for each Makinom handler picks the ORK reader that matches the selected type and writes the
 * result with a Set operation. The GetORK readers share one lookup pattern chosen by orkOrigin:
 * the global ORK variable store, the first selected game object carrying an ORK variables
 * component with a handler, or the scene's object variables for an ID. When no source is found,
 * each reader falls back to a default (empty string, false, 0 or Vector3.zero), so Transfer still
 * writes a value instead of skipping the handler.
 */
namespace ORKPlugin
{
	using UnityEngine;
	using System.Collections.Generic;
	using Makinom;
	using Makinom.Schematics;
	using MakinomPlugin;
	
	/// <summary>
	/// ORK get variable.
	/// </summary>
	public class ORKGetVariable : BaseData
	{
		/// <summary>
		/// The object of an object variable.
		/// </summary>
		[EditorHelp("Object", "Select the game object that will be used.", "")]
		[EditorLayout("orkOrigin", ORKVariableOrigin.Object, endCheckGroup = true, autoInit = true)]
		public SchematicObjectSelection orkObject;
		
		/// <summary>
		/// The object id of an object variable.
		/// </summary>
		[EditorHelp("Object ID", "Define the object ID that will be used.", "")]
		[EditorLayout("orkOrigin", ORKVariableOrigin.ObjectID, endCheckGroup = true, autoInit = true)]
		public SchematicString orkObjectID;
		
		/// <summary>
		/// The Makinom variable.
		/// </summary>
		[EditorInfo(titleLabel = "To Makinom Variable Settings")]
		public SchematicVariableSet variable = new SchematicVariableSet();
		
		/// <summary>
		/// The Makinom variable type.
		/// </summary>
		[EditorHelp("Type", "Select the type of the variable:\n- String: A string variable.\n- Bool: A bool variable.\n- Int: An integer variable (uses an ORK float variable).\n- Float: A float variable.\n- Vector3: A Vector3 variable.\n- Axis Vector3: A single axis of a Vector3 variable (uses an ORK float variable).", "")]
		[EditorInfo(separator = true)]
		public VariableType type = VariableType.String;
		
		/// <summary>
		/// The axis of a Vector3 variable.
		/// </summary>
		[EditorHelp("Axis", "Select the axis of the Vector3 variable that will be used.", "")]
		[EditorLayout("type", VariableType.AxisVector3, endCheckGroup = true)]
		public AxisType axisType = AxisType.X;
		
		/// <summary>
		/// The ork variable key.
		/// </summary>
		[EditorHelp("ORK Variable Key", "Define the ORK variable key that will be used.", "")]
		[EditorInfo(separator = true, titleLabel = "From ORK Variable Settings")]
		public SchematicString orkKey = new SchematicString();
		
		/// <summary>
		/// The variable origin.
		/// </summary>
		[EditorHelp("ORK Variable Origin", "The origin of the ORK game variable:\n- Global: A global variable.\n- Object: An object variable (using a game object).\n- Object ID: An object variable (using an object ID).", "")]
		public ORKVariableOrigin orkOrigin = ORKVariableOrigin.Global;
		
		/// <summary>
		/// Field initializers supply the defaults: String type, X axis and Global origin.
		/// </summary>
		public ORKGetVariable()
		{
		}
		
		public void Transfer(Schematic schematic)
		{
			// Both keys are resolved once before the loop, so every handler receives the same
			// Makinom key and reads the same ORK key.
			string key = variable.key.GetValue (schematic);
			string orkKeyValue = orkKey.GetValue(schematic);
			
			// When this list is empty the loop does nothing and no ORK variable is read at all.
			List< VariableHandler > handlers = this.variable.GetHandlers(schematic);
			
			// The ORK value is read again for each handler rather than cached; with Object origin
			// this repeats the whole object lookup per handler.
			for(int handlerIndex = 0; handlerIndex < handlers.Count; handlerIndex++)
			{				
				// Get value from ork game variable and add it to variable
				if(type == VariableType.String)
				{
					variable.ChangeString(schematic, handlers[handlerIndex], 
					                      key, GetORKString(orkKeyValue, schematic));
				}
				else if(VariableType.Bool == type)
				{
					variable.ChangeBool(schematic, handlers[handlerIndex], 
					                    key, GetORKBool(orkKeyValue, schematic));
				}
				else if(VariableType.Int == type)
				{
					// ORK holds ints as floats, so the float is cast back; the cast truncates
					// toward zero, e.g. 2.7 becomes 2 and -2.7 becomes -2.
					variable.ChangeInt(schematic, handlers[handlerIndex], 
					                   key, (int) GetORKFloat(orkKeyValue, schematic),
					                   FloatOperator.Set);
				}
				else if(VariableType.Float == type)
				{
					variable.ChangeFloat(schematic, handlers[handlerIndex], 
					                     key, GetORKFloat(orkKeyValue, schematic),
					                     FloatOperator.Set);
				}
				else if(VariableType.Vector3 == type)
				{
					variable.ChangeVector3(schematic, handlers[handlerIndex], 
					                       key, GetORKVector3(orkKeyValue, schematic),
					                       Vector3Operator.Set, false);
				}
				else if(VariableType.AxisVector3 == type)
				{
					// Writes the ORK float into the single Makinom Vector3 axis chosen by
					// axisType.
					variable.ChangeAxisVector3(schematic, handlers[handlerIndex], 
					                           axisType, key, GetORKFloat(orkKeyValue, schematic),
					                           FloatOperator.Set);
				}
			}
		}
		
		/// <summary>
		/// Returns the string from the source chosen by orkOrigin, or an empty string when no
		/// handler is found or the origin matches none of the cases.
		/// </summary>
		private string GetORKString(string key, Schematic schematic)
		{
			if(orkOrigin == ORKVariableOrigin.Global)
			{
				return MivoDor.ORK.Game.Variables.GetString(key);
			}
			else if(ORKVariableOrigin.Object == orkOrigin)
			{
				List< GameObject > objects = orkObject.GetObjects(schematic);
				// Scans in list order and stops at the first object whose component yields a
				// handler; later objects are ignored, so with several selected objects the result
				// depends on their order.
				for(int i = 0; i < objects.Count; i++)
				{
					if(objects[i] != null)
					{
						MivoDor.Behaviours.ObjectVariablesComponent component = objects[i].GetComponent< MivoDor.Behaviours.ObjectVariablesComponent >();
						if(component != null)
						{
							MivoDor.VariableHandler handler = component.GetHandler();
							
							if(handler != null)
							{								
								// The pooled list is handed back before returning, so the list
								// must not be touched after this call.
								Makinom.Maki.Pooling.GameObjectLists.Add(objects);
								
								return handler.GetString(key);
							}
						}
					}
				}
				
				// Reached only when no object supplied a handler; the list still goes back to the
				// pool before falling through to the default.
				Makinom.Maki.Pooling.GameObjectLists.Add(objects);
			}
			else if(ORKVariableOrigin.ObjectID == orkOrigin)
			{
				// The ID is resolved on every call; an unknown ID gives a null handler and the
				// default below.
				MivoDor.VariableHandler handler = MivoDor.ORK.Game.Scene.GetObjectVariables(orkObjectID.GetValue(schematic));
				
				if(handler != null)
				{
					return handler.GetString(key);
				}
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Same lookup as GetORKString for bool values; returns false when no handler is found.
		/// </summary>
		private bool GetORKBool(string key, Schematic schematic)
		{
			if(orkOrigin == ORKVariableOrigin.Global)
			{
				return MivoDor.ORK.Game.Variables.GetBool(key);
			}
			else if(ORKVariableOrigin.Object == orkOrigin)
			{
				List< GameObject > objects = orkObject.GetObjects(schematic);
				for(int i = 0; i < objects.Count; i++)
				{
					if(objects[i] != null)
					{
						MivoDor.Behaviours.ObjectVariablesComponent component = objects[i].GetComponent< MivoDor.Behaviours.ObjectVariablesComponent >();
						if(component != null)
						{
							MivoDor.VariableHandler handler = component.GetHandler();
							
							if(handler != null)
							{								
								Makinom.Maki.Pooling.GameObjectLists.Add(objects);
								
								return handler.GetBool(key);
							}
						}
					}
				}
				
				Makinom.Maki.Pooling.GameObjectLists.Add(objects);
			}
			else if(ORKVariableOrigin.ObjectID == orkOrigin)
			{
				MivoDor.VariableHandler handler = MivoDor.ORK.Game.Scene.GetObjectVariables(orkObjectID.GetValue(schematic));
				
				if(handler != null)
				{
					return handler.GetBool(key);
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Same lookup for floats; also serves the Int and AxisVector3 types, returning 0 when no
		/// handler is found, which Transfer then writes as 0.
		/// </summary>
		private float GetORKFloat(string key, Schematic schematic)
		{
			if(orkOrigin == ORKVariableOrigin.Global)
			{
				return MivoDor.ORK.Game.Variables.GetFloat(key);
			}
			else if(ORKVariableOrigin.Object == orkOrigin)
			{
				List< GameObject > objects = orkObject.GetObjects(schematic);
				for(int i = 0; i < objects.Count; i++)
				{
					if(objects[i] != null)
					{
						MivoDor.Behaviours.ObjectVariablesComponent component = objects[i].GetComponent< MivoDor.Behaviours.ObjectVariablesComponent >();
						if(component != null)
						{
							MivoDor.VariableHandler handler = component.GetHandler();
							
							if(handler != null)
							{								
								Makinom.Maki.Pooling.GameObjectLists.Add(objects);
								
								return handler.GetFloat(key);
							}
						}
					}
				}
				
				Makinom.Maki.Pooling.GameObjectLists.Add(objects);
			}
			else if(ORKVariableOrigin.ObjectID == orkOrigin)
			{
				MivoDor.VariableHandler handler = MivoDor.ORK.Game.Scene.GetObjectVariables(orkObjectID.GetValue(schematic));
				
				if(handler != null)
				{
					return handler.GetFloat(key);
				}
			}
			
			return 0.0f;
		}
		
		/// <summary>
		/// Same lookup for Vector3 values, with Vector3.zero as the fallback.
		/// </summary>
		private Vector3 GetORKVector3(string key, Schematic schematic)
		{
			if(orkOrigin == ORKVariableOrigin.Global)
			{
				return MivoDor.ORK.Game.Variables.GetVector3(key);
			}
			else if(ORKVariableOrigin.Object == orkOrigin)
			{
				List< GameObject > objects = orkObject.GetObjects(schematic);
				for(int i = 0; i < objects.Count; i++)
				{
					if(objects[i] != null)
					{
						MivoDor.Behaviours.ObjectVariablesComponent component = objects[i].GetComponent< MivoDor.Behaviours.ObjectVariablesComponent >();
						if(component != null)
						{
							MivoDor.VariableHandler handler = component.GetHandler();
							
							if(handler != null)
							{								
								Makinom.Maki.Pooling.GameObjectLists.Add(objects);
								
								return handler.GetVector3(key);
							}
						}
					}
				}
				
				Makinom.Maki.Pooling.GameObjectLists.Add(objects);
			}
			else if(ORKVariableOrigin.ObjectID == orkOrigin)
			{
				MivoDor.VariableHandler handler = MivoDor.ORK.Game.Scene.GetObjectVariables(orkObjectID.GetValue(schematic));
				
				if(handler != null)
				{
					return handler.GetVector3(key);
				}
			}
			
			return Vector3.zero;
		}
		
		/// <summary>
		/// Describes the data as ORK key to Makinom variable, using each field's own ToString.
		/// </summary>
		public override string ToString()
		{
			return orkKey + " to " + variable;
		}
	}
}
