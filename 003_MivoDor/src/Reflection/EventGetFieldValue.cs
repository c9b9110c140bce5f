using System;
using System.Collections.Generic;
using System.Reflection;

namespace MivoDor.Reflection
{
	/// <summary>
	/// Retrieve the value of a field or property in an event.
	/// </summary>
	public class EventGetFieldValue : BaseData
	{
		/// <summary>
		/// Name of the field.
		/// </summary>
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorHelp("Field Name", "The name of the field/property that will be used.", "")]
		public string fieldName = "";

		/// <summary>
		/// The field is a property.
		/// </summary>
		[ORKEditorHelp("Is Property", "Uses the value of a property.\nIf disabled, the value of a field will be used.", "")]
		public bool isProperty = false;

		/// <summary>
		/// The field is an array.
		/// </summary>
		[ORKEditorHelp("Is Array", "The field/property is an array.\nA defined index of the array is used.", "")]
		public bool isArray = false;

		/// <summary>
		/// The array index.
		/// </summary>
		[ORKEditorLayout("useArrayLength", false, autoInit = true, endCheckGroup = true, endGroups = 2), ORKEditorInfo (labelText = "Array Index")]
		public Events.EventFloat arrayIndex;

		/// <summary>
		/// Use the length of the array.
		/// </summary>
		[ORKEditorHelp("Use Array Length", "Use the length of the array instead of the value of a defined index in the array.", "")]
		[ORKEditorLayout("isArray", true), ORKEditorInfo(indent = true)]
		public bool useArrayLength = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Reflection.EventGetFieldValue"/> class.
		/// </summary>
		public EventGetFieldValue ()
		{
		}
		
		/// <summary>
		/// Gets the value of a the assigned field in the array.
		/// </summary>
		/// <returns>The array value.</returns>
		/// <param name="baseEvent">The event.</param>
		/// <param name="value">Value.</param>
		private System.Object GetArrayValue (Events.BaseEvent baseEvent, System.Object value)
		{
			System.Array array = value as System.Array;
			if (array != null)
			{
				// The index value is cast to int, truncating toward zero, so 2.9 selects index
				// 2. An index outside the array throws, and the caller's catch logs it.
				return (this.useArrayLength == true) ? array.Length : array.GetValue ((int)this.arrayIndex.GetValue (baseEvent));
			}
			else
			{
				// Non-array lists such as List<T> are read the same way, with Count used for the
				// length.
				System.Collections.IList list = value as System.Collections.IList;
				if (list != null)
				{
					return (this.useArrayLength == true) ? list.Count : list [(int)this.arrayIndex.GetValue (baseEvent)];
				}
			}
			// A member value that is neither an array nor an IList, including null, gives null
			// without a warning.
			return null;
		}

		/// <summary>
		/// Gets the value of a field/property.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="instance">Instance.</param>
		/// <param name="className">Class name.</param>
		/// <param name="isStatic">Get static member.</param>
		/// <param name="baseEvent">The event.</param>
		public System.Object GetValue (System.Object instance, string className, bool isStatic, Events.BaseEvent baseEvent)
		{
			if (className != "")
			{
				// Instance lookups pass UnityEngine.Component to TypeHandler, while static lookups
				// pass only the name.
				System.Type type = (isStatic == true) ? ORK.Core.TypeHandler.GetType(className) : ORK.Core.TypeHandler.GetType(className, typeof(UnityEngine.Component));
				if (type != null)
				{
					// A null instance for a non-static read returns null without a warning.
					if (isStatic == true || instance != null)
					{
						if (this.fieldName != "")
						{
							if (this.isProperty == true)
							{
								// Public and non-public members are both searched; isStatic picks
								// static or instance members, never both.
								System.Reflection.PropertyInfo prop = type.GetProperty (this.fieldName, BindingFlags.Public | BindingFlags.NonPublic | (isStatic == true ? BindingFlags.Static : BindingFlags.Instance));
								if (prop != null)
								{
									// Any exception from the getter or the array access is logged,
									// and execution falls through to return null.
									try
									{
										return (this.isArray == true) ? GetArrayValue (baseEvent, prop.GetValue (instance, null)) : prop.GetValue (instance, null);
									}
									catch (System.Exception ex)
									{
										UnityEngine.Debug.LogWarning ("Getting property value failed (" + type + "): " + this.fieldName + "\n" + ex.Message + "\n" + ex.StackTrace);
									}
								}
								else
								{
									UnityEngine.Debug.LogWarning ("Property not found (" + type + "): " + this.fieldName);
								}
							}
							else
							{
								System.Reflection.FieldInfo field = type.GetField (this.fieldName, BindingFlags.Public | BindingFlags.NonPublic | (isStatic == true ? BindingFlags.Static : BindingFlags.Instance));
								if (field != null)
								{
									try
									{
										return (this.isArray == true) ? GetArrayValue (baseEvent, field.GetValue (instance)) : field.GetValue (instance);
									}
									catch (System.Exception ex)
									{
										UnityEngine.Debug.LogWarning ("Getting field value failed (" + type + "): " + this.fieldName + "\n" + ex.Message + "\n" + ex.StackTrace);
									}
								}
								else
								{
									UnityEngine.Debug.LogWarning ("Field not found (" + type + "): " + this.fieldName);
								}
							}
						}
					}
				}
				else
				{
					UnityEngine.Debug.LogWarning ("Component type not found: " + className);
				}
			}
			// Null marks every failure, so callers cannot tell a failed read from a member whose
			// value is null.
			return null;
		}
	}
}
