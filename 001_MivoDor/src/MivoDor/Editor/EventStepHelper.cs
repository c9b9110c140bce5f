using System;
using System.Collections.Generic;
using System.Reflection;
using MivoDor.Events;

namespace MivoDor.Editor
{
	/// <summary>
	/// Finds the event steps that the node editor offers for an event type.
	/// </summary>
	public static class EventStepHelper
	{
		/// <summary>
		/// The node information of all event steps available in events of the type
		/// (the step's event step attribute names the type or one of its base types),
		/// from all loaded assemblies (the link part adds steps too).
		/// </summary>
		/// <param name="eventType">The event type (e.g. GameEvent).</param>
		public static Dictionary<Type, NodeInfo> GetSteps(Type eventType)
		{
			Dictionary<Type, NodeInfo> steps = new Dictionary<Type, NodeInfo>();
			foreach(Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] list;
				try
				{
					list = assembly.GetTypes();
				}
				catch(ReflectionTypeLoadException ex)
				{
					list = Array.FindAll(ex.Types, t => t != null);
				}
				foreach(Type type in list)
				{
					if(!type.IsAbstract && typeof(BaseEventStep).IsAssignableFrom(type))
					{
						object[] attributes = type.GetCustomAttributes(typeof(ORKEventStepAttribute), false);
						if(attributes.Length > 0)
						{
							Type[] types = ((ORKEventStepAttribute)attributes[0]).types;
							for(int i = 0; i < types.Length; i++)
							{
								if(types[i].IsAssignableFrom(eventType))
								{
									steps.Add(type, EventStepHelper.GetNodeInfo(type));
									break;
								}
							}
						}
					}
				}
			}
			return steps;
		}

		/// <summary>
		/// The node information of a node type: its help texts and sub menus.
		/// </summary>
		public static NodeInfo GetNodeInfo(Type type)
		{
			object[] attributes = type.GetCustomAttributes(typeof(ORKNodeInfoAttribute), false);
			return new NodeInfo(EditorAttributes.GetTypeHelpText(type),
				attributes.Length > 0 ? ((ORKNodeInfoAttribute)attributes[0]).subMenu : null);
		}
	}
}
