using System.Reflection;
using UnityEngine;

namespace MivoDor.Reflection
{
	/// <summary>
	/// Changes the value of a field or property in an event.
	/// </summary>
	public class EventChangeField : BaseData
	{
		/// <summary>
		/// Name of the field.
		/// </summary>
		[ORKEditorHelp("Field Name", "The name of the field/property that will be changed.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string fieldName = "";

		/// <summary>
		/// The field is a property.
		/// </summary>
		[ORKEditorHelp("Is Property", "Changes the value of a property.\nIf disabled, the value of a field will be changed.", "")]
		public bool isProperty = false;

		/// <summary>
		/// The type of the value.
		/// </summary>
		[ORKEditorHelp("Value Type", "Select the type of the value that will be set.", "")]
		[ORKEditorInfo(separator = true)]
		public ParameterType type = ParameterType.String;

		/// <summary>
		/// The string value.
		/// </summary>
		[ORKEditorInfo(labelText = "String Value")]
		[ORKEditorLayout("type", ParameterType.String, endCheckGroup = true, autoInit = true)]
		public Events.EventString stringValue;

		/// <summary>
		/// The bool value.
		/// </summary>
		[ORKEditorHelp("Bool Value", "The bool value that will be set.", "")]
		[ORKEditorLayout("type", ParameterType.Bool, endCheckGroup = true)]
		public bool boolValue = false;

		/// <summary>
		/// The int or float value.
		/// </summary>
		[ORKEditorInfo(labelText = "Number Value")]
		[ORKEditorLayout(new string[] {"type", "type"}, new object[] {ParameterType.Int, ParameterType.Float},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public Events.EventFloat floatValue;

		/// <summary>
		/// The Vector2 or Vector3 value.
		/// </summary>
		[ORKEditorInfo(labelText = "Vector Value")]
		[ORKEditorLayout(new string[] {"type", "type"}, new object[] {ParameterType.Vector2, ParameterType.Vector3},
			needed = Needed.One, endCheckGroup = true, autoInit = true)]
		public Events.EventVector3 vectorValue;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Reflection.EventChangeField"/> class.
		/// </summary>
		public EventChangeField()
		{
		}

		/// <summary>
		/// Gets the value that will be set.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		private System.Object GetValue(Events.BaseEvent baseEvent)
		{
			if(ParameterType.String == this.type)
			{
				return this.stringValue.GetValue(baseEvent);
			}
			else if(ParameterType.Bool == this.type)
			{
				return this.boolValue;
			}
			else if(ParameterType.Int == this.type)
			{
				return (int)this.floatValue.GetValue(baseEvent);
			}
			else if(ParameterType.Float == this.type)
			{
				return this.floatValue.GetValue(baseEvent);
			}
			else if(ParameterType.Vector2 == this.type)
			{
				Vector3 v = this.vectorValue.GetValue(baseEvent);
				return new Vector2(v.x, v.y);
			}
			return this.vectorValue.GetValue(baseEvent);
		}

		/// <summary>
		/// Changes the field/property of an instance.
		/// </summary>
		/// <param name="instance">The instance.</param>
		/// <param name="classType">The type of the instance.</param>
		/// <param name="baseEvent">The event.</param>
		public void Change(System.Object instance, System.Type classType, Events.BaseEvent baseEvent)
		{
			this.Change(instance, classType, BindingFlags.Instance, baseEvent);
		}

		/// <summary>
		/// Changes the static field/property of a class.
		/// </summary>
		/// <param name="classType">The class.</param>
		/// <param name="baseEvent">The event.</param>
		public void ChangeStatic(System.Type classType, Events.BaseEvent baseEvent)
		{
			this.Change(null, classType, BindingFlags.Static, baseEvent);
		}

		private void Change(System.Object instance, System.Type classType, BindingFlags scope, Events.BaseEvent baseEvent)
		{
			if(this.fieldName != "")
			{
				BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | scope;
				try
				{
					if(this.isProperty)
					{
						PropertyInfo prop = classType.GetProperty(this.fieldName, flags);
						if(prop != null)
						{
							prop.SetValue(instance, this.GetValue(baseEvent), null);
						}
						else
						{
							Debug.LogWarning("Property not found (" + classType + "): " + this.fieldName);
						}
					}
					else
					{
						FieldInfo field = classType.GetField(this.fieldName, flags);
						if(field != null)
						{
							field.SetValue(instance, this.GetValue(baseEvent));
						}
						else
						{
							Debug.LogWarning("Field not found (" + classType + "): " + this.fieldName);
						}
					}
				}
				catch(System.Exception ex)
				{
					Debug.LogWarning("Changing value failed (" + classType + "): " + this.fieldName + "\n" + ex.Message);
				}
			}
		}
	}
}
