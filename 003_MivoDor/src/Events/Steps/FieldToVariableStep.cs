using UnityEngine;
using System;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Reflection;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Field To Variable Step.
	/// </summary>
	[ORKEditorHelp("Field To Variable", "Stores the value of a component's field or property into a game variable.\n" +
	               "Supports string, bool, int/float and Vector2/Vector3 return values.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo(new string[] { "Value/Variable", "Function" })]
	public class FieldToVariableStep : BaseEventCheckStep
	{
		/// <summary>
		/// The selected data.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("classOrigin", ReflectionClassOrigin.SelectedData, 
		endCheckGroup=true, autoInit=true)]
		public EventSelectedData selectedData;
		/// <summary>
		/// The origin of the variable.
		/// </summary>
		[ORKEditorInfo(labelText="Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		/// <summary>
		/// The key of the variable.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Variable Key")]
		public EventString key = new EventString();
		/// <summary>
		/// The function class origin.
		/// </summary>
		[ORKEditorHelp("Class Origin", "Select where the defined class/field/property comes from:\n" +
		"- Component: A component on a defined game object.\n" +
		"- Static: A static field/property of the class.\n" +
		"- Selected Data: A class instance stored in selected data.", "")]
		[ORKEditorInfo(separator=true, labelText="Field Settings")]
		public ReflectionClassOrigin classOrigin = ReflectionClassOrigin.Component;
		/// <summary>
		/// The name of the component.
		/// </summary>
		[ORKEditorHelp("Component Name", "The name of the component that contains the field/property.", "")]
		[ORKEditorInfo(expandWidth=true)]
		public string name = "";
		/// <summary>
		/// The object setting, defining to which object a function namespace/class/function/field/property refers to.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Function Object")]
		[ORKEditorLayout("classOrigin", ReflectionClassOrigin.Component, endCheckGroup=true)]
		public EventObjectSetting functionObject = new EventObjectSetting();
		/// <summary>
		/// Gets the value of the field.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		public EventGetFieldValue field = new EventGetFieldValue();

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldToVariableStep"/> class.
		/// </summary>
		public FieldToVariableStep()
			: base()
		{
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData (DataObject data)
		{
			base.SetData (data);

			// Without a stored "nextFail" entry, the fail branch points at the same step as the
			// success branch, so a failed read still continues there.
			if(!data.Contains<int>("nextFail"))
			{
				data.Get("next", ref this.nextFail);
			}

			// Variable settings are only read when an "origin" entry exists. Otherwise the
			// defaults from the field initializer stay.
			if(data.Contains<int>("origin"))
			{
				this.variableOrigin.SetData(data);

				// The object source is read from its own "variableObject" sub-data. This happens
				// after the origin itself is read, because origin and useObject are only known
				// then.
				if(VariableOrigin.Object == this.variableOrigin.origin && this.variableOrigin.useObject)
				{
					this.variableOrigin.fromObject = new EventObjectSetting();
					this.variableOrigin.fromObject.SetData(data.GetFile("variableObject"));
				}
			}

			// A stored true "isStatic" switches the origin to Static. A false or missing entry
			// leaves the current class origin untouched.
			if(data.Contains<bool>("isStatic"))
			{
				bool isStatic = false;
				data.Get("isStatic", ref isStatic);

				if(isStatic)
				{
					this.classOrigin = ReflectionClassOrigin.Static;
				}
			}
		}

		/// <summary>
		/// Execute the specified event.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// This becomes true once any value is written to any variable, and it alone decides
			// between next and nextFail.
			bool isSet = false;

			if(ReflectionClassOrigin.Component == this.classOrigin)
			{
				// Every found object is read in turn. Null objects and objects without the named
				// component are skipped, and each hit writes again to the same key.
				List<GameObject> objects = this.functionObject.GetObject(baseEvent);

				for(int i = 0; i < objects.Count; i++)
				{
					if(objects[i] != null)
					{
						Component component = ComponentHelper.Get(objects[i], this.name);

						if(component != null)
						{
							this.SetValue(baseEvent, this.field.GetValue(component, this.name, false, baseEvent), ref isSet);
						}
					}
				}
			}
			else if(ReflectionClassOrigin.Static == this.classOrigin)
			{
				// Static members are read without an instance, so null is passed with the static
				// flag set.
				this.SetValue(baseEvent, this.field.GetValue(null, this.name, true, baseEvent), ref isSet);
			}
			else if(ReflectionClassOrigin.SelectedData == this.classOrigin)
			{
				List<object> selected = SelectedDataHelper.GetClass(
					this.selectedData.GetSelectedData(baseEvent), this.name);

				for(int i = 0; i < selected.Count; i++)
				{
					// Null entries in the selected data list are skipped.
					if(selected[i] != null)
					{
						this.SetValue(baseEvent, this.field.GetValue(selected[i], this.name, false, baseEvent), ref isSet);
					}
				}
			}

			// Success needs at least one write. An empty object list, a missing component or an
			// unsupported value type all lead to nextFail.
			baseEvent.StepFinished(isSet ? this.next : this.nextFail);
		}

		/// <summary>
		/// Sets the value to the variable.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="value">Value.</param>
		/// <param name="isSet">If set to <c>true</c> is set.</param>
		private void SetValue(BaseEvent baseEvent, object value, ref bool isSet)
		{
			// Values of any other type, including null, are dropped here without setting isSet.
			if(value is string || value is bool || value is int || value is float || 
			   value is Vector2 || value is Vector3)
			{
				if(this.variableOrigin.IsSingle)
				{
					this.SetValue(baseEvent, this.variableOrigin.GetSingle(baseEvent), value, ref isSet);
				}
				else
				{
					List<VariableHandler> handlers = this.variableOrigin.GetMulti(baseEvent);

					// A null handler list writes nothing and leaves isSet unchanged.
					if(handlers != null)
					{
						for(int i = 0; i < handlers.Count; i++)
						{
							this.SetValue(baseEvent, handlers[i], value, ref isSet);
						}
					}
				}
			}
		}

		/// <summary>
		/// Sets the value to the variable.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="handler">Handler.</param>
		/// <param name="value">Value.</param>
		/// <param name="isSet">If set to <c>true</c> is set.</param>
		private void SetValue(BaseEvent baseEvent, VariableHandler handler, object value, ref bool isSet)
		{
			if(handler != null)
			{
				if(value is string)
				{
					isSet = true;
					handler.Set(this.key.GetValue(baseEvent), (string)value);
				}
				else if(value is bool)
				{
					isSet = true;
					handler.Set(this.key.GetValue(baseEvent), (bool)value);
				}
				else if(value is int)
				{
					isSet = true;
					// Ints are stored as float numbers, e.g. 3 becomes 3.0. Values beyond 16777216
					// in magnitude can lose precision.
					handler.Set(this.key.GetValue(baseEvent), (float)(int)value);
				}
				else if(value is float)
				{
					isSet = true;
					handler.Set(this.key.GetValue(baseEvent), (float)value);
				}
				else if(value is Vector2)
				{
					isSet = true;
					// A Vector2 is widened to a Vector3 with z set to 0, e.g. (1, 2) becomes (1,
					// 2, 0).
					handler.Set(this.key.GetValue(baseEvent), (Vector3)(Vector2)value);
				}
				else if(value is Vector3)
				{
					isSet = true;
					handler.Set(this.key.GetValue(baseEvent), (Vector3)value);
				}
			}
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.variableOrigin.GetInfoText()+": "+this.key.GetInfoText();
		}
	}
}
