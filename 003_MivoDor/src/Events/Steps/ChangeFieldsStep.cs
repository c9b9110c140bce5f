using System.Collections.Generic;
using UnityEngine;
using MivoDor.Reflection;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Changes the values of fields or properties of a component, a class or a class instance
	/// stored in selected data.
	/// </summary>
	[ORKEditorHelp("Change Fields", "Changes the values of fields or properties.\n" +
		"Supports string, bool, int/float and Vector2/Vector3 values.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Function")]
	public class ChangeFieldsStep : BaseEventStep
	{
		/// <summary>
		/// The class origin.
		/// </summary>
		[ORKEditorHelp("Class Origin", "Select where the defined class/field/property comes from:\n" +
			"- Component: A component on a defined game object.\n" +
			"- Static: A static field/property of the class.\n" +
			"- Selected Data: A class instance stored in selected data.", "")]
		public ReflectionClassOrigin classOrigin = ReflectionClassOrigin.Component;

		/// <summary>
		/// The name of the component or class.
		/// </summary>
		[ORKEditorHelp("Class Name", "The name of the component or class that contains the fields/properties.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string name = "";

		/// <summary>
		/// The game objects holding the component.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Component Object")]
		[ORKEditorLayout("classOrigin", ReflectionClassOrigin.Component, endCheckGroup = true)]
		public EventObjectSetting functionObject = new EventObjectSetting();

		/// <summary>
		/// The selected data holding the class instances.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("classOrigin", ReflectionClassOrigin.SelectedData, endCheckGroup = true, autoInit = true)]
		public EventSelectedData selectedData;

		/// <summary>
		/// The changed fields.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		public EventChangeFields fields = new EventChangeFields();

		/// <summary>
		/// Creates a change fields step.
		/// </summary>
		public ChangeFieldsStep()
		{
		}

		/// <summary>
		/// Changes the fields of every found instance (or the static fields of the class).
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			if(ReflectionClassOrigin.Component == this.classOrigin)
			{
				List<GameObject> objects = this.functionObject.GetObject(baseEvent);
				for(int i = 0; i < objects.Count; i++)
				{
					this.fields.Change(ComponentHelper.Get(objects[i], this.name), baseEvent);
				}
			}
			else if(ReflectionClassOrigin.Static == this.classOrigin)
			{
				this.fields.ChangeStatic(this.name, baseEvent);
			}
			else if(ReflectionClassOrigin.SelectedData == this.classOrigin)
			{
				List<object> selected = SelectedDataHelper.GetClass(
					this.selectedData.GetSelectedData(baseEvent), this.name);
				for(int i = 0; i < selected.Count; i++)
				{
					this.fields.Change(selected[i], baseEvent);
				}
			}
			baseEvent.StepFinished(this.next);
		}

		/// <summary>
		/// Gets the details of the node shown in the node editor.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.classOrigin + ": " + this.name;
		}
	}
}
