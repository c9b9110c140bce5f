using System.Reflection;
using UnityEngine;

namespace MivoDor.Reflection
{
	/// <summary>
	/// Calls a method of a component, with or without a parameter.
	/// </summary>
	public class CallMethod : BaseData
	{
		/// <summary>
		/// Name of the method.
		/// </summary>
		[ORKEditorHelp("Method Name", "The name of the method that will be called.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string methodName = "";

		/// <summary>
		/// The method is called with a parameter.
		/// </summary>
		[ORKEditorHelp("Use Parameter", "The method is called with a parameter.", "")]
		public bool useParameter = false;

		/// <summary>
		/// The type of the parameter.
		/// </summary>
		[ORKEditorHelp("Parameter Type", "Select the type of the parameter.", "")]
		[ORKEditorLayout("useParameter", true)]
		public ParameterType type = ParameterType.String;

		/// <summary>
		/// The string value.
		/// </summary>
		[ORKEditorHelp("Value", "The string value of the parameter.", "")]
		[ORKEditorLayout("type", ParameterType.String, endCheckGroup = true)]
		public string stringValue = "";

		/// <summary>
		/// The bool value.
		/// </summary>
		[ORKEditorHelp("Value", "The bool value of the parameter.", "")]
		[ORKEditorLayout("type", ParameterType.Bool, endCheckGroup = true)]
		public bool boolValue = false;

		/// <summary>
		/// The int or float value.
		/// </summary>
		[ORKEditorHelp("Value", "The number value of the parameter.", "")]
		[ORKEditorLayout(new string[] {"type", "type"}, new object[] {ParameterType.Int, ParameterType.Float},
			needed = Needed.One, endCheckGroup = true)]
		public float floatValue = 0;

		/// <summary>
		/// The Vector2 or Vector3 value.
		/// </summary>
		[ORKEditorHelp("Value", "The vector value of the parameter.", "")]
		[ORKEditorLayout(new string[] {"type", "type"}, new object[] {ParameterType.Vector2, ParameterType.Vector3},
			needed = Needed.One, endCheckGroup = true, endGroups = 2)]
		public Vector3 vectorValue = Vector3.zero;


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Reflection.CallMethod"/> class.
		/// </summary>
		public CallMethod()
		{
		}

		private object GetParameter()
		{
			if(ParameterType.String == this.type)
			{
				return this.stringValue;
			}
			else if(ParameterType.Bool == this.type)
			{
				return this.boolValue;
			}
			else if(ParameterType.Int == this.type)
			{
				return (int)this.floatValue;
			}
			else if(ParameterType.Float == this.type)
			{
				return this.floatValue;
			}
			else if(ParameterType.Vector2 == this.type)
			{
				return new Vector2(this.vectorValue.x, this.vectorValue.y);
			}
			return this.vectorValue;
		}

		/// <summary>
		/// Calls the method on a component.
		/// </summary>
		/// <param name="component">The component.</param>
		public void Call(Component component)
		{
			if(component != null && this.methodName != "")
			{
				object[] parameters = this.useParameter ? new object[] {this.GetParameter()} : new object[0];
				System.Type[] types = this.useParameter ? new System.Type[] {parameters[0].GetType()} : new System.Type[0];
				MethodInfo method = component.GetType().GetMethod(this.methodName,
					BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, types, null);
				if(method != null)
				{
					try
					{
						method.Invoke(component, parameters);
					}
					catch(System.Exception ex)
					{
						Debug.LogWarning("Calling method failed (" + component.GetType() + "): " + this.methodName + "\n" + ex.Message);
					}
				}
				else
				{
					Debug.LogWarning("Method not found (" + component.GetType() + "): " + this.methodName);
				}
			}
		}
	}
}
