/*
 * Copies a single variable between ORK-side (MivoDor) variable handlers and Makinom variable
 * handlers, with one class for each direction; the public fields are editor-set settings and
 * Transfer, given the running event, is the entry point. MakinomGetVariable finds one Makinom
 * handler from makinomOrigin, reads the value for the chosen type as a boxed object, and writes it
 * into the ORK handler chosen by origin. MakinomSetVariable picks the Makinom handler or handlers
 * as the destination, then reads the ORK value through typed getters that fall back to "", false,
 * 0 or Vector3.zero. On the ORK side an Int is carried as a float in both directions.
 */
using System;
using System.Collections.Generic;
using Makinom;

namespace MakinomPlugin
{
	/// <summary>
	/// Makinom get variable.
	/// </summary>
	public class MakinomGetVariable : MivoDor.BaseData
	{
		#region ORK Framework variable
		/// <summary>
		/// The object.
		/// </summary>
		[MivoDor.ORKEditorInfo (separator = true, labelText = "Object")]
		[MivoDor.ORKEditorLayout ("useObject", true, autoInit = true)]
		public MivoDor.Events.EventObjectSetting fromObject;
		
		/// <summary>
		/// The object.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object", "Select the game object that will be used.", "")]
		[MivoDor.ORKEditorInfo (labelText = "Object")]
		[MivoDor.ORKEditorLayout ("makinomOrigin", MakinomVariableOrigin.Object,
		                               endCheckGroup = true, autoInit = true)]
		public MivoDor.Events.EventObjectSetting makinomObject;
		
		/// <summary>
		/// The object ID.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object ID", "Define the object ID that will be used.", "")]
		[MivoDor.ORKEditorInfo(labelText = "Object ID")]
		[MivoDor.ORKEditorLayout ("makinomOrigin", MakinomVariableOrigin.ObjectID,
		                               endCheckGroup = true, autoInit = true)]
		public MivoDor.StringValue makinomObjectID;
		
		/// <summary>
		/// The key.
		/// </summary>
		[MivoDor.ORKEditorInfo (labelText = "To ORK Variable Key")]
		public MivoDor.StringValue key = new MivoDor.StringValue ();
		
		/// <summary>
		/// The origin.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Variable Origin",
		                             "Select the origin of the variables:\n" +
		                             "- Local: Local variables are only used in a running event and don't " +
		                             "interfere with global variables. The variable will be gone once the event ends.\n" +
		                             "- Global: Global variables are persistent and available everywhere, everytime. " +
		                             "They can be saved in save games.\n" +
		                             "- Object: Object variables are bound to objects in the scene by an object ID. " +
		                             "They can be saved in save games.", "")]
		public MivoDor.VariableOrigin origin = MivoDor.VariableOrigin.Global;
		
		/// <summary>
		/// Use a single object for check
		/// </summary>
		[MivoDor.ORKEditorHelp ("Use Object", "Use the 'Object Variables' component of game objects " +
				"to check the object variables.\n" +
				"The check will be made on every 'Object Variables' component that is found. " +
				"If no component is found, the check failed.\n" +
				"If disabled, you need to define the object ID used to check the object variables.", "")]
		[MivoDor.ORKEditorInfo (separator = true)]
		[MivoDor.ORKEditorLayout ("origin", MivoDor.VariableOrigin.Object)]
		public bool useObject = true;
		
		/// <summary>
		/// The object identifier.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object ID", "Define the object ID of the object variables.\n" +
				"If the object ID doesn't exist yet, it will be created - usually resulting in a failed check.", "")]
		[MivoDor.ORKEditorInfo (expandWidth = true)]
		[MivoDor.ORKEditorLayout (elseCheckGroup = true, endCheckGroup = true, endGroups = 2)]
		public string objectID = "";
		#endregion

		#region Makinom variable
		/// <summary>
		/// The type.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Type", "Select the type of the variable:\n" +
		                             "- String: A string variable.\n" +
		                             "- Bool: A bool variable.\n" +
		                             "- Int: An integer variable (stored into an ORK float variable).\n" +
		                             "- Float: A float variable.\n" +
		                             "- Vector3: A Vector3 variable.\n" +
		                             "- Axis Vector3: A single axis of a Vector3 variable (stored into an ORK " +
		                             "float variable).", "")]
		[MivoDor.ORKEditorInfo (separator = true)]
		public VariableType type = VariableType.String;
		
		/// <summary>
		/// The axis.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Axis", "Select the axis of the Vector3 variable that will be used.", "")]
		[MivoDor.ORKEditorLayout ("type", VariableType.AxisVector3, endCheckGroup = true)]
		public AxisType axisType = AxisType.X;
		
		/// <summary>
		/// The key.
		/// </summary>
		[MivoDor.ORKEditorInfo (separator = true, labelText = "From Makinom Variable Key")]
		public MivoDor.StringValue makinomKey = new MivoDor.StringValue ();
		
		/// <summary>
		/// The origin.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Makinom Variable Origin",
		                             "The origin of the Makinom variable:\n" +
		                             "- Global: A global variable.\n" +
		                             "- Object: An object variable (using a game object).\n" +
		                             "- Object ID: An object variable (using an object ID).", "")]
		public MakinomVariableOrigin makinomOrigin = MakinomVariableOrigin.Global;
		#endregion
		
		/// <summary>
		/// Transfers the Makinom variable to the ORK Framework variable.
		/// </summary>
		public void Transfer (MivoDor.Events.BaseEvent baseEvent)
		{
			// Both keys are resolved once per Transfer and reused for every destination handler
			// below.
			string orkKey = this.key.GetValue ();
			string makinomKey = this.makinomKey.GetValue ();
			
			// origin selects the ORK destination; a value other than Local, Global or Object
			// writes nothing.
			if (this.origin == MivoDor.VariableOrigin.Local)
			{
				//local variables
				this.SetORKVariable (orkKey, baseEvent.Variables,
				                     GetMakinomVariable (makinomKey, GetMakinomHandler (baseEvent)));
			}
			else if (MivoDor.VariableOrigin.Global == this.origin)
			{
				//global variables
				this.SetORKVariable (orkKey, MivoDor.ORK.Game.Variables,
				                     GetMakinomVariable (makinomKey, GetMakinomHandler (baseEvent)));
			}
			else if (MivoDor.VariableOrigin.Object == this.origin)
			{
				//object variables
				if (this.useObject)
				{
					// The object setting is resolved against the running event, so the chosen
					// objects can differ from one call to the next.
					List<UnityEngine.GameObject> objects = this.fromObject.GetObject (baseEvent);
					
					//go through all selected objects
					for (int i =0; i < objects.Count; i++)
					{
						// Null entries in the object list are skipped rather than ending the loop.
						if (objects [i] != null)
						{
							// GetComponentsInChildren also searches descendants, so one object can
							// yield several ORK handlers, and each one is written; the getters in
							// MakinomSetVariable use GetComponent and look at the object itself
							// only.
							MivoDor.Behaviours.ObjectVariablesComponent[] componenSets =
								objects [i].GetComponentsInChildren<MivoDor.Behaviours.ObjectVariablesComponent> ();
							
							for (int j = 0; j < componenSets.Length; j++)
							{
								// A component without a handler is skipped.
								MivoDor.VariableHandler handler= componenSets [j].GetHandler ();
								
								if (handler != null)
								{
									// The Makinom handler and value are resolved again for every
									// ORK handler; for example, 2 objects with 3 components each
									// give 6 lookups and 6 writes, and with makinomOrigin Object
									// each lookup calls makinomObject.GetObject again.
									this.SetORKVariable (orkKey, handler, GetMakinomVariable (makinomKey, GetMakinomHandler (baseEvent)));
								}
							}
						}
					}
				}
				else
				{
					// The plain objectID string is used here, while the Makinom side reads its ID
					// through the StringValue makinomObjectID.
					this.SetORKVariable (orkKey, MivoDor.ORK.Game.Scene.GetObjectVariables (this.objectID),
					                     GetMakinomVariable (makinomKey, GetMakinomHandler (baseEvent)));
				}
			}
		}
		
		/// <summary>
		/// Gets the Makinom variable handler.
		/// Returns NULL, if the variable can't be read.
		/// </summary>
		/// <returns>The variable handler.</returns>
		private Makinom.VariableHandler GetMakinomHandler (MivoDor.Events.BaseEvent baseEvent)
		{
			// makinomOrigin decides where the value is read from; the first matching branch that
			// finds a handler returns it.
			if (this.makinomOrigin == MakinomVariableOrigin.Global)
			{
				return Maki.Game.Variables;
			}
			else if (MakinomVariableOrigin.Object == this.makinomOrigin)
			{
				// The Makinom object setting is resolved against the same running event.
				List<UnityEngine.GameObject> objects= this.makinomObject.GetObject (baseEvent);
				
				// Only the first non-null object that has an ObjectVariablesComponent with a
				// handler is used, and any later objects are ignored; the writing direction in
				// MakinomSetVariable.Transfer uses every such object instead.
				for (int i = 0; i < objects.Count; i++)
				{
					if (objects [i] != null)
					{
						// GetComponent checks the object itself, not its children.
						Makinom.Behaviours.ObjectVariablesComponent obvc =
							objects [i].GetComponent<Makinom.Behaviours.ObjectVariablesComponent>();
						
						if (obvc != null && obvc.Handler != null)
						{
							return obvc.Handler;
						}
					}
				}
			}
			else if (MakinomVariableOrigin.ObjectID == this.makinomOrigin)
			{
				// The object ID is read through the StringValue and then looked up in Makinom's
				// game object variables.
				Makinom.VariableHandler handler =
					Maki.Game.GetObjectVariables(this.makinomObjectID.GetValue());
				
				if (handler != null)
				{
					return handler;
				}
			}
			
			// Null is returned when no handler was found; GetMakinomVariable then returns null,
			// and SetORKVariable writes nothing because null fails every type test.
			return null;
		}
		
		/// <summary>
		/// Reads the value for the configured type and boxes it, so Int stays a boxed int until
		/// SetORKVariable converts it; returns null when the handler is null.
		/// </summary>
		private object GetMakinomVariable (string key, Makinom.VariableHandler handler)
		{
			if (handler != null)
			{
				if (this.type == VariableType.String)
				{
					return handler.GetString(key);
				}
				else if (VariableType.Bool == this.type)
				{
					return handler.GetBool(key);
				}
				else if (VariableType.Int == this.type)
				{
					return handler.GetInt(key);
				}
				else if (VariableType.Float == this.type)
				{
					return handler.GetFloat(key);
				}
				else if (VariableType.Vector3 == this.type)
				{
					return handler.GetVector3(key);
				}
				else if (VariableType.AxisVector3 == this.type)
				{
					// The whole Vector3 is read and only the selected axis is returned, boxed as a
					// float; for example (1, 2, 3) with axis Y gives 2f.
					UnityEngine.Vector3 value = handler.GetVector3(key);
					
					if (this.axisType == AxisType.X)
					{
						return value.x;
					}
					else if (AxisType.Y == this.axisType)
					{
						return value.y;
					}
					else if (AxisType.Z == this.axisType)
					{
						return value.z;
					}
				}
			}
			
			// Reached when the handler is null or no type or axis branch matched.
			return null;
		}
		
		/// <summary>
		/// A branch writes only when both the configured type and the runtime type of the boxed
		/// value match; otherwise the call writes nothing and reports nothing, which is what
		/// happens when value is null.
		/// </summary>
		private void SetORKVariable (string key, MivoDor.VariableHandler handler, object value)
		{
			if (this.type == VariableType.String && value is string)
			{
				handler.Set(key, (string)value);
			}
			else if (VariableType.Bool == this.type && value is bool)
			{
				handler.Set(key, (bool)value);
			}
			else if (VariableType.Int == this.type && value is int)
			{
				// The boxed value has to be unboxed as an int before the float conversion, because
				// casting a boxed int straight to float throws InvalidCastException. For example,
				// 7 is stored as 7f, and 16777217 becomes 16777216f because a float holds integers
				// exactly only up to 2^24.
				handler.Set(key, (float)((int)value));
			}
			else if ((VariableType.Float == this.type || VariableType.AxisVector3 == this.type) && value is float)
			{
				// AxisVector3 uses the float branch because GetMakinomVariable returns a single
				// float component for it.
				handler.Set(key, (float)value);
			}
			else if (VariableType.Vector3 == this.type && value is UnityEngine.Vector3)
			{
				handler.Set(key, (UnityEngine.Vector3)value);
			}
		}

		/// <summary>
		/// Produces "&lt;Makinom key info&gt;(&lt;makinomOrigin&gt;) to &lt;ORK key
		/// info&gt;(&lt;origin&gt;)", in the same order as the data flows.
		/// </summary>
		public override string ToString ()
		{
			return this.makinomKey.GetInfoText() + "(" + this.makinomOrigin.ToString() + ") to " +
				this.key.GetInfoText() + "(" + this.origin.ToString () + ")";
		}
	}
	
	/// <summary>
	/// Makinom set variable.
	/// </summary>
	public class MakinomSetVariable : MivoDor.BaseData
	{
		#region ORK Framework variable
		/// <summary>
		/// The object.
		/// </summary>
		[MivoDor.ORKEditorInfo (separator = true, labelText = "Object")]
		[MivoDor.ORKEditorLayout ("useObject", true, autoInit = true)]
		public MivoDor.Events.EventObjectSetting fromObject;
		
		/// <summary>
		/// The object.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object", "Select the game object that will be used.", "")]
		[MivoDor.ORKEditorInfo (labelText = "Object")]
		[MivoDor.ORKEditorLayout ("makinomOrigin", MakinomVariableOrigin.Object,
		                               endCheckGroup = true, autoInit = true)]
		public MivoDor.Events.EventObjectSetting makinomObject;
		
		/// <summary>
		/// The object ID.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object ID", "Define the object ID that will be used.", "")]
		[MivoDor.ORKEditorInfo(labelText = "Object ID")]
		[MivoDor.ORKEditorLayout ("makinomOrigin", MakinomVariableOrigin.ObjectID,
		                               endCheckGroup = true, autoInit = true)]
		public MivoDor.StringValue makinomObjectID;
		
		/// <summary>
		/// The key.
		/// </summary>
		[MivoDor.ORKEditorInfo (labelText = "From ORK Variable Key")]
		public MivoDor.StringValue key = new MivoDor.StringValue ();
		
		/// <summary>
		/// The origin.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Variable Origin",
		                             "Select the origin of the variables:\n" +
		                             "- Local: Local variables are only used in a running event and don't " +
		                             "interfere with global variables. The variable will be gone once the event ends.\n" +
		                             "- Global: Global variables are persistent and available everywhere, everytime. " +
		                             "They can be saved in save games.\n" +
		                             "- Object: Object variables are bound to objects in the scene by an object ID. " +
		                             "They can be saved in save games.", "")]
		public MivoDor.VariableOrigin origin = MivoDor.VariableOrigin.Global;
		
		/// <summary>
		/// Use a single object for check
		/// </summary>
		[MivoDor.ORKEditorHelp ("Use Object", "Use the 'Object Variables' component of game objects " +
				"to check the object variables.\n" +
				"The check will be made on every 'Object Variables' component that is found. " +
				"If no component is found, the check failed.\n" +
				"If disabled, you need to define the object ID used to check the object variables.", "")]
		[MivoDor.ORKEditorInfo (separator = true)]
		[MivoDor.ORKEditorLayout ("origin", MivoDor.VariableOrigin.Object)]
		public bool useObject = true;
		
		/// <summary>
		/// The object identifier.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Object ID", "Define the object ID of the object variables.\n" +
				"If the object ID doesn't exist yet, it will be created - usually resulting in a failed check.", "")]
		[MivoDor.ORKEditorInfo (expandWidth = true)]
		[MivoDor.ORKEditorLayout (elseCheckGroup = true, endCheckGroup = true, endGroups = 2)]
		public string objectID = "";
		#endregion
		
		#region Makinom variable
		/// <summary>
		/// The type.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Type", "Select the type of the variable:\n" +
		                             "- String: A string variable.\n" +
		                             "- Bool: A bool variable.\n" +
		                             "- Int: An integer variable (uses an ORK float variable).\n" +
		                             "- Float: A float variable.\n" +
		                             "- Vector3: A Vector3 variable.\n" +
		                             "- Axis Vector3: A single axis of a Vector3 variable (uses an ORK " +
		                             "float variable).", "")]
		[MivoDor.ORKEditorInfo (separator = true)]
		public VariableType type = VariableType.String;
		
		/// <summary>
		/// The axis.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Axis", "Select the axis of the Vector3 variable that will be used.", "")]
		[MivoDor.ORKEditorLayout ("type", VariableType.AxisVector3, endCheckGroup = true)]
		public AxisType axisType = AxisType.X;
		
		/// <summary>
		/// The key.
		/// </summary>
		[MivoDor.ORKEditorInfo (separator = true, labelText = "To Makinom Variable Key")]
		public MivoDor.StringValue makinomKey = new MivoDor.StringValue ();
		
		/// <summary>
		/// The origin.
		/// </summary>
		[MivoDor.ORKEditorHelp ("Makinom Variable Origin",
		                             "The origin of the Makinom variable:\n" +
		                             "- Global: A global variable.\n" +
		                             "- Object: An object variable (using a game object).\n" +
		                             "- Object ID: An object variable (using an object ID).", "")]
		public MakinomVariableOrigin makinomOrigin = MakinomVariableOrigin.Global;
		#endregion
		
		/// <summary>
		/// Transfers the ORK Framework variable to the Makinom variable.
		/// </summary>
		public void Transfer (MivoDor.Events.BaseEvent baseEvent)
		{
			// The keys are resolved once and reused for every destination; the ORK source is read
			// again inside SetMakinomVariable for each one.
			string orkKey = this.key.GetValue ();
			string makinomKey = this.makinomKey.GetValue ();
			
			// In this direction makinomOrigin picks the destination, and origin is used only
			// inside the ORK getters to find the source.
			if (this.makinomOrigin == MakinomVariableOrigin.Global)
			{
				//global variables
				this.SetMakinomVariable (orkKey, makinomKey, Maki.Game.Variables, baseEvent);
			}
			else if (MakinomVariableOrigin.Object == this.makinomOrigin)
			{
				//object variables
				List<UnityEngine.GameObject> objects = this.makinomObject.GetObject (baseEvent);
				
				// Every non-null object whose ObjectVariablesComponent has a handler receives the
				// value, unlike GetMakinomHandler, which stops at the first one found.
				for (int i =0; i < objects.Count; i++)
				{
					if (objects [i] != null)
					{
						// Only the object itself is searched; components on children are not used.
						Makinom.Behaviours.ObjectVariablesComponent obvc =
							objects [i].GetComponent<Makinom.Behaviours.ObjectVariablesComponent>();
						
						if (obvc != null && obvc.Handler != null)
						{
							this.SetMakinomVariable (orkKey, makinomKey, obvc.Handler, baseEvent);
						}
					}
				}
			}
			else if (MakinomVariableOrigin.ObjectID == this.makinomOrigin)
			{
				// The ID comes from the StringValue makinomObjectID, not from the ORK-side
				// objectID string.
				Makinom.VariableHandler handler =
					Maki.Game.GetObjectVariables(this.makinomObjectID.GetValue());
				
				// If the handler is null, nothing is written.
				if (handler != null)
				{
					this.SetMakinomVariable (orkKey, makinomKey, handler, baseEvent);
				}
			}
		}
		
		/// <summary>
		/// Finds the ORK handler from origin in the same way as the Bool, Float and Vector3 getters
		/// below; with useObject set, the first object whose own component has a handler supplies
		/// the value.
		/// </summary>
		private string GetORKString (string key, MivoDor.Events.BaseEvent baseEvent)
		{
			if (this.origin == MivoDor.VariableOrigin.Local)
			{
				return baseEvent.Variables.GetString(key);
			}
			else if (MivoDor.VariableOrigin.Global == this.origin)
			{
				return MivoDor.ORK.Game.Variables.GetString(key);
			}
			else if (MivoDor.VariableOrigin.Object == this.origin)
			{
				//object variables
				if (this.useObject)
				{
					List<UnityEngine.GameObject> objects = this.fromObject.GetObject (baseEvent);
					
					//go through all selected objects
					for (int i =0; i < objects.Count; i++)
					{
						if (objects [i] != null)
						{
							// GetComponent checks only this object, so a component placed on a
							// child is not found here, although MakinomGetVariable.Transfer would
							// write to it.
							MivoDor.Behaviours.ObjectVariablesComponent component =
								objects [i].GetComponent<MivoDor.Behaviours.ObjectVariablesComponent>();
							
							if (component != null)
							{
								MivoDor.VariableHandler handler = component.GetHandler ();
								
								if (handler != null)
								{
									// The loop returns at the first usable handler, so later
									// objects are never read.
									return handler.GetString (key);
								}
							}
						}
					}
				}
				else
				{
					// The plain objectID string is used, as in MakinomGetVariable.Transfer.
					MivoDor.VariableHandler handler =
						MivoDor.ORK.Game.Scene.GetObjectVariables(this.objectID);
					
					if (handler != null)
					{
						return handler.GetString(key);
					}
				}
			}
			
			// Returned when no handler is found, which looks the same as a stored empty string,
			// and the Makinom variable is still set to it.
			return "";
		}
		
		/// <summary>
		/// Same handler lookup as GetORKString, with false as the fallback.
		/// </summary>
		private bool GetORKBool (string key, MivoDor.Events.BaseEvent baseEvent)
		{
			if (this.origin == MivoDor.VariableOrigin.Local)
			{
				return baseEvent.Variables.GetBool(key);
			}
			else if (MivoDor.VariableOrigin.Global == this.origin)
			{
				return MivoDor.ORK.Game.Variables.GetBool(key);
			}
			else if (MivoDor.VariableOrigin.Object == this.origin)
			{
				//object variables
				if (this.useObject)
				{
					List<UnityEngine.GameObject> objects = this.fromObject.GetObject (baseEvent);
					
					//go through all selected objects
					for (int i =0; i < objects.Count; i++)
					{
						if (objects [i] != null)
						{
							MivoDor.Behaviours.ObjectVariablesComponent component =
								objects [i].GetComponent<MivoDor.Behaviours.ObjectVariablesComponent>();
							
							if (component != null)
							{
								MivoDor.VariableHandler handler = component.GetHandler ();
								
								if (handler != null)
								{
									return handler.GetBool (key);
								}
							}
						}
					}
				}
				else
				{
					MivoDor.VariableHandler handler =
						MivoDor.ORK.Game.Scene.GetObjectVariables(this.objectID);
					
					if (handler != null)
					{
						return handler.GetBool(key);
					}
				}
			}
			
			// When nothing is found, false is still written to the Makinom variable.
			return false;
		}
		
		/// <summary>
		/// Same lookup again; this getter serves the Int, Float and AxisVector3 types, because the
		/// ORK side keeps all three as floats.
		/// </summary>
		private float GetORKFloat (string key, MivoDor.Events.BaseEvent baseEvent)
		{
			if (this.origin == MivoDor.VariableOrigin.Local)
			{
				return baseEvent.Variables.GetFloat (key);
			}
			else if (MivoDor.VariableOrigin.Global == this.origin)
			{
				return MivoDor.ORK.Game.Variables.GetFloat (key);
			}
			else if (MivoDor.VariableOrigin.Object == this.origin)
			{
				//object variables
				if (this.useObject)
				{
					List<UnityEngine.GameObject> objects = this.fromObject.GetObject (baseEvent);
					
					//go through all selected objects
					for (int i =0; i < objects.Count; i++)
					{
						if (objects [i] != null)
						{
							MivoDor.Behaviours.ObjectVariablesComponent component =
								objects [i].GetComponent<MivoDor.Behaviours.ObjectVariablesComponent>();
							
							if (component != null)
							{
								MivoDor.VariableHandler handler = component.GetHandler ();
								
								if (handler != null)
								{
									return handler.GetFloat (key);
								}
							}
						}
					}
				}
				else
				{
					MivoDor.VariableHandler handler =
						MivoDor.ORK.Game.Scene.GetObjectVariables(this.objectID);
					
					if (handler != null)
					{
						return handler.GetFloat (key);
					}
				}
			}
			
			// When no handler is found, 0 is written, and for Int that is 0 as well.
			return 0;
		}
		
		/// <summary>
		/// Same lookup, returning Vector3.zero when nothing is found.
		/// </summary>
		private UnityEngine.Vector3 GetORKVector3 (string key, MivoDor.Events.BaseEvent baseEvent)
		{
			if (this.origin == MivoDor.VariableOrigin.Local)
			{
				return baseEvent.Variables.GetVector3 (key);
			}
			else if (MivoDor.VariableOrigin.Global == this.origin)
			{
				return MivoDor.ORK.Game.Variables.GetVector3 (key);
			}
			else if (MivoDor.VariableOrigin.Object == this.origin)
			{
				//object variables
				if (this.useObject)
				{
					List<UnityEngine.GameObject> objects = this.fromObject.GetObject (baseEvent);
					
					//go through all selected objects
					for (int i =0; i < objects.Count; i++)
					{
						if (objects [i] != null)
						{
							MivoDor.Behaviours.ObjectVariablesComponent component =
								objects [i].GetComponent<MivoDor.Behaviours.ObjectVariablesComponent>();
							
							if (component != null)
							{
								MivoDor.VariableHandler handler = component.GetHandler ();
								
								if (handler != null)
								{
									return handler.GetVector3 (key);
								}
							}
						}
					}
				}
				else
				{
					MivoDor.VariableHandler handler =
						MivoDor.ORK.Game.Scene.GetObjectVariables(this.objectID);
					
					if (handler != null)
					{
						return handler.GetVector3 (key);
					}
				}
			}
			
			return UnityEngine.Vector3.zero;
		}
		
		/// <summary>
		/// Writes to the Makinom handler according to type, reading the ORK value fresh on each
		/// call; because each getter returns a default value instead of failing, a write always
		/// happens for the six listed types.
		/// </summary>
		private void SetMakinomVariable (string orkKey, string key,
		                                 Makinom.VariableHandler handler, MivoDor.Events.BaseEvent baseEvent)
		{
			if (this.type == VariableType.String)
			{
				handler.Set (key, this.GetORKString (orkKey, baseEvent));
			}
			else if (VariableType.Bool == this.type)
			{
				handler.Set (key, this.GetORKBool (orkKey, baseEvent));
			}
			else if (VariableType.Int == this.type)
			{
				// Casting the float to int truncates toward zero, so 3.9f becomes 3 and -2.7f
				// becomes -2.
				handler.Set (key, (int)this.GetORKFloat (orkKey, baseEvent));
			}
			else if (VariableType.Float == this.type)
			{
				handler.Set (key, this.GetORKFloat (orkKey, baseEvent));
			}
			else if (VariableType.Vector3 == this.type)
			{
				handler.Set (key, this.GetORKVector3 (orkKey, baseEvent));
			}
			else if (VariableType.AxisVector3 == this.type)
			{
				// Only the selected axis and one float are passed, through ChangeAxisVector3 with
				// FloatOperator.Set, rather than a whole Vector3 being built and written.
				handler.ChangeAxisVector3 (this.axisType, key,
				                         this.GetORKFloat (orkKey, baseEvent), FloatOperator.Set);
			}
		}
		
		/// <summary>
		/// The same format as MakinomGetVariable.ToString with the two sides swapped, so the ORK
		/// key comes first, matching this direction.
		/// </summary>
		public override string ToString ()
		{
			return this.key.GetInfoText() + "(" + this.origin.ToString() + ") to " +
				this.makinomKey.GetInfoText () + "(" + this.makinomOrigin.ToString () + ")";
		}
	}
}
