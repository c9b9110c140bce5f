/*
 * Copies a Makinom variable into ORK variables. Transfer reads the Makinom value through
 * GetMakinomVariable as a boxed object and passes it to SetORKVariable, which writes it only if
 * its runtime type matches the selected type. orkOrigin decides the targets: the global ORK store,
 * each selected game object's ORK handler, or the scene object variables for an ID. Unlike the
 * reading direction, which stops at the first object, writing with Object origin updates every
 * selected object that has a handler.
 */
namespace ORKPlugin
{
	using UnityEngine;
	using System.Collections.Generic;
	using Makinom;
	using Makinom.Schematics;
	using MakinomPlugin;
	
	/// <summary>
	/// ORK set variable.
	/// </summary>
	public class ORKSetVariable : BaseData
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
		/// The makinom variable.
		/// </summary>
		[EditorInfo(titleLabel = "From Makinom Variable Settings")]
		public SchematicVariableGet variable = new SchematicVariableGet();
		
		/// <summary>
		/// The type of the makinom variable.
		/// </summary>
		[EditorHelp("Type", "Select the type of the variable:\n- String: A string variable.\n- Bool: A bool variable.\n- Int: An integer variable (stored into an ORK float variable).\n- Float: A float variable.\n- Vector3: A Vector3 variable.\n- Axis Vector3: A single axis of a Vector3 variable (stored into an ORK float variable).", "")]
		[EditorInfo(separator = true)]
		public VariableType type = VariableType.String;
		
		/// <summary>
		/// The axis of the vector3 makinom variable.
		/// </summary>
		[EditorHelp("Axis", "Select the axis of the Vector3 variable that will be used.", "")]
		[EditorLayout("type", VariableType.AxisVector3, endCheckGroup = true)]
		public AxisType axisType = AxisType.X;
		
		/// <summary>
		/// The ork variable key.
		/// </summary>
		[EditorHelp("ORK Variable Key", "Define the ORK variable key that will be used.", "")]
		[EditorInfo(separator = true, titleLabel = "To ORK Variable Settings")]
		public SchematicString orkKey = new SchematicString();
		
		/// <summary>
		/// The variable origin.
		/// </summary>
		[EditorHelp("ORK Variable Origin", "The origin of the ORK game variable:\n- Global: A global variable.\n- Object: An object variable (using a game object).\n- Object ID: An object variable (using an object ID).", "")]
		public ORKVariableOrigin orkOrigin = ORKVariableOrigin.Global;

		/// <summary>
		/// Defaults come from the field initializers: String type, X axis and Global origin.
		/// </summary>
		public ORKSetVariable()	
		{
		}
		
		public void Transfer(Schematic schematic)
		{
			// Both keys are resolved once up front and reused for every target.
			string key = variable.key.GetValue(schematic);
			string orkKeyValue = orkKey.GetValue(schematic);
			
			if(orkOrigin == ORKVariableOrigin.Global)
			{				
				// Only the first Makinom handler is read; any further handlers from the selection
				// are ignored.
				SetORKVariable(orkKeyValue, MivoDor.ORK.Game.Variables, 
				               GetMakinomVariable(key, variable.GetFirstHandler(schematic), schematic));
			}
			else if(ORKVariableOrigin.Object == orkOrigin)
			{
				// When the Makinom selection points at the same objects as the ORK selection, each
				// object copies its own Makinom value into its own ORK handler instead of
				// spreading one value to all.
				if(variable.IsSameObject(orkObject))
				{
					// Using same object for makinom variable and ork variable			
					List< GameObject > objects = orkObject.GetObjects(schematic);
					for(int i = 0; i < objects.Count; i++)
					{
						if(objects[i] != null)
						{
							MivoDor.Behaviours.ObjectVariablesComponent component = objects[i].GetComponent< MivoDor.Behaviours.ObjectVariablesComponent >();
							if(component != null)
							{
								MivoDor.VariableHandler handler =  component.GetHandler();
								
								if(handler != null)
								{
									// Objects lacking either component or either handler are
									// skipped silently.
									Makinom.Behaviours.ObjectVariablesComponent makinomComponent = objects[i].GetComponent< Makinom.Behaviours.ObjectVariablesComponent >();
			
									if(makinomComponent != null && makinomComponent.Handler != null)
									{							
										SetORKVariable(orkKeyValue, handler, 
										               GetMakinomVariable(key, makinomComponent.Handler, schematic));
									}
								}
							}
						}
					}
					
					Makinom.Maki.Pooling.GameObjectLists.Add(objects);
				}
				else
				{
					// Read once and written to every object, so all selected objects receive the
					// same value.
					object var = GetMakinomVariable(key, variable.GetFirstHandler(schematic), schematic);
					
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
									SetORKVariable(orkKeyValue, handler, var);
								}
							}
						}
					}
					
					Makinom.Maki.Pooling.GameObjectLists.Add(objects);
				}
			}
			else if(ORKVariableOrigin.ObjectID == orkOrigin)
			{
				// An unknown ID gives a null handler, in which case nothing is written and the
				// Makinom variable is never read.
				MivoDor.VariableHandler handler = MivoDor.ORK.Game.Scene.GetObjectVariables(orkObjectID.GetValue(schematic));
				
				if(handler != null)
				{
					SetORKVariable(orkKeyValue, handler, 
					               GetMakinomVariable(key, variable.GetFirstHandler(schematic), schematic));
				}
			}
		}
		
		/// <summary>
		/// Boxes the Makinom value of the selected type; AxisVector3 returns one float component,
		/// e.g. vector (1, 2, 3) with axis Y gives 2. Returns null for any type or axis outside the
		/// handled cases.
		/// </summary>
		private object GetMakinomVariable(string key, VariableHandler handler, Schematic schematic)
		{
			if(type == VariableType.String)
			{
				return variable.GetString(schematic, handler, key);
			}
			else if(VariableType.Bool == type)
			{
				return variable.GetBool(schematic, handler, key);
			}
			else if(VariableType.Int == type)
			{
				return variable.GetInt(schematic, handler, key);
			}
			else if(VariableType.Float == type)
			{
				return variable.GetFloat(schematic, handler, key);
			}
			else if(VariableType.Vector3 == type)
			{
				return variable.GetVector3(schematic, handler, key);
			}
			else if(VariableType.AxisVector3 == type)
			{
				Vector3 vector = variable.GetVector3(schematic, handler, key);
				
				if(axisType == AxisType.X)
				{
					return vector.x;
				}
				else if(AxisType.Y == axisType)
				{
					return vector.y;
				}
				else if(AxisType.Z == axisType)
				{
					return vector.z;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Writes only when the boxed value's runtime type fits the selected type; a null or
		/// mismatched value writes nothing. Ints are stored as floats, e.g. 5 becomes 5.0f, and
		/// AxisVector3 values arrive already as floats.
		/// </summary>
		private void SetORKVariable(string key, MivoDor.VariableHandler handler, object value)
		{
			if(type == VariableType.String && value is string)
			{
				handler.Set(key, (string) value);
			}
			else if(VariableType.Bool == type && value is bool)
			{
				handler.Set(key, (bool) value);
			}
			else if(VariableType.Int == type && value is int)
			{
				// Unboxing must go through int first; casting the boxed object straight to float
				// would throw an InvalidCastException.
				handler.Set(key, (float) (int) value);
			}
			else if((VariableType.Float == type || VariableType.AxisVector3 == type) && value is float)
			{
				handler.Set(key, (float) value);
			}
			else if(VariableType.Vector3 == type && value is Vector3)
			{
				handler.Set(key, (Vector3) value);
			}
		}
		
		/// <summary>
		/// Describes the data as Makinom variable to ORK key.
		/// </summary>
		public override string ToString()
		{
			return variable + " to " + orkKey;
		}
	}
}
