using System;
using System.Collections.Generic;
using System.Reflection;

namespace MivoDor
{
	/// <summary>
	/// Finds types by name in the loaded assemblies (found types are cached).
	/// </summary>
	public class TypeHandler
	{
		private Dictionary<string, Type> types = new Dictionary<string, Type>();

		/// <summary>
		/// Returns the type with the full name (or, if none has it, the name), or null.
		/// </summary>
		public Type GetType(string name)
		{
			Type type;
			if(string.IsNullOrEmpty(name))
			{
				return null;
			}
			if(!this.types.TryGetValue(name, out type))
			{
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				for(int i = 0; i < assemblies.Length && type == null; i++)
				{
					type = assemblies[i].GetType(name);
				}
				for(int i = 0; i < assemblies.Length && type == null; i++)
				{
					Type[] all;
					try
					{
						all = assemblies[i].GetTypes();
					}
					catch(ReflectionTypeLoadException)
					{
						continue;
					}
					for(int j = 0; j < all.Length; j++)
					{
						if(all[j].Name == name)
						{
							type = all[j];
							break;
						}
					}
				}
				if(type != null)
				{
					this.types.Add(name, type);
				}
			}
			return type;
		}

		/// <summary>
		/// Returns the named type if it is the base type or derives from it, else null.
		/// </summary>
		public Type GetType(string name, Type baseType)
		{
			Type type = this.GetType(name);
			return type != null && baseType.IsAssignableFrom(type) ? type : null;
		}
	}
}
