using System;

namespace MivoDor.Reflection
{
	/// <summary>
	/// Event change fields.
	/// </summary>
	public class EventChangeFields : BaseData
	{
		/// <summary>
		/// Fields.
		/// </summary>
		[ORKEditorArrayAttribute(false, "Add Field", "Adds a field that will be changed.", "",
		                         "Remove", "Removes this field.", "",
		                         isMove = true, isCopy = true, foldout = true,
		                         foldoutText = new string[]{"Field", "The field's value will be changed.", ""})]
		public EventChangeField[] field = new EventChangeField[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Reflection.EventChangeFields"/> class.
		/// </summary>
		public EventChangeFields ()
		{
		}
		
		/// <summary>
		/// Change the values of the fields that are assigned to this instance.
		/// </summary>
		/// <param name="instance">Instance.</param>
		/// <param name="baseEvent">Base event.</param>
		public void Change (System.Object instance, Events.BaseEvent baseEvent)
		{
			// A null instance leaves every field unchanged and logs nothing.
			if (instance != null)
			{
				System.Type classType = instance.GetType ();
				if (classType != null)
				{
					// Entries are applied in array order; an empty array changes nothing.
					for (int i = 0; i < this.field.Length; i++)
					{
						this.field [i].Change (instance, classType, baseEvent);
					}
				}
			}
		}

		/// <summary>
		/// Change the values of the static fields that are assigned to this instance.
		/// </summary>
		/// <param name="className">Name of the class.</param>
		/// <param name="baseEvent">Base event.</param>
		public void ChangeStatic (string className, Events.BaseEvent baseEvent)
		{
			// An empty class name is skipped silently; only a name that resolves to no type is
			// warned about.
			if (className != "")
			{
				System.Type classType = ORK.Core.TypeHandler.GetType(className);
				if (classType != null)
				{
					for (int i = 0; i < this.field.Length; i++)
					{
						this.field [i].ChangeStatic (classType, baseEvent);
					}
				}
				else
				{
					// No field is changed when the class cannot be resolved.
					UnityEngine.Debug.LogWarning ("Class not found: " + className);
				}
			}
		}
	}
}
