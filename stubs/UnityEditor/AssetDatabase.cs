// Stand-in for the engine's editor: the asset database, keeping assets as JSON files under a root folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
	/// <summary>
	/// Assets as files under the root folder (the current directory unless set). An asset file holds its type
	/// and public fields as JSON; loading reads them into a new instance.
	/// </summary>
	public static class AssetDatabase
	{
		private static string root;

		private static Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();

		private static Dictionary<Object, string> paths = new Dictionary<Object, string>();

		private static Dictionary<string, string> guids = new Dictionary<string, string>();

		/// <summary>The folder asset paths are relative to (the current directory unless set).</summary>
		public static string Root
		{
			get { return root ?? Directory.GetCurrentDirectory(); }
			set
			{
				root = value;
				loaded.Clear();
				paths.Clear();
				guids.Clear();
			}
		}

		private static string Full(string path)
		{
			return Path.Combine(Root, path.Replace('\\', '/').TrimStart('/'));
		}

		private static string Normalize(string path)
		{
			return path.Replace('\\', '/').TrimEnd('/');
		}

		#region Create and save
		/// <summary>Makes the object an asset at the path and writes its file.</summary>
		public static void CreateAsset(Object asset, string path)
		{
			path = Normalize(path);
			if(paths.TryGetValue(asset, out string old) && loaded.ContainsKey(old))
			{
				loaded.Remove(old);
			}
			if(loaded.TryGetValue(path, out List<Object> previous))
			{
				foreach(Object o in previous)
				{
					paths.Remove(o);
				}
			}
			loaded[path] = new List<Object> { asset };
			paths[asset] = path;
			asset.name = Path.GetFileNameWithoutExtension(path);
			Write(path);
		}

		/// <summary>Writes all loaded assets to their files.</summary>
		public static void SaveAssets()
		{
			foreach(string path in new List<string>(loaded.Keys))
			{
				Write(path);
			}
		}

		/// <summary>Reads changes of the files (the files are read on load here).</summary>
		public static void Refresh()
		{
		}

		/// <summary>Starts a batch of asset changes.</summary>
		public static void StartAssetEditing()
		{
		}

		/// <summary>Ends a batch of asset changes.</summary>
		public static void StopAssetEditing()
		{
		}
		#endregion

		#region Load
		/// <summary>The asset of the type at the path, or null.</summary>
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			foreach(Object o in LoadAllAssetsAtPath(assetPath))
			{
				if(type.IsInstanceOfType(o))
				{
					return o;
				}
			}
			return null;
		}

		/// <summary>The asset of the type at the path, or null.</summary>
		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			return (T)LoadAssetAtPath(assetPath, typeof(T));
		}

		/// <summary>The objects of the asset file at the path.</summary>
		private static Object[] LoadAllAssetsAtPath(string assetPath)
		{
			string path = Normalize(assetPath);
			if(!loaded.TryGetValue(path, out List<Object> list) || list.Exists(o => o == null))
			{
				LoadAll(path);
				loaded.TryGetValue(path, out list);
			}
			return list != null ? list.ToArray() : new Object[0];
		}

		private static void LoadAll(string path)
		{
			loaded.Remove(path);
			string file = Full(path);
			if(!File.Exists(file))
			{
				return;
			}
			JsonNode node;
			try
			{
				node = JsonNode.Parse(File.ReadAllText(file));
			}
			catch(Exception)
			{
				return;
			}
			if(!(node is JsonObject main) || !(main["objects"] is JsonArray array))
			{
				return;
			}
			List<Object> list = new List<Object>();
			loaded[path] = list;
			foreach(JsonNode item in array)
			{
				Type type = item?["type"] != null ? Type.GetType((string)item["type"]) : null;
				if(type == null || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
				{
					continue;
				}
				Object obj = (Object)Activator.CreateInstance(type, true);
				obj.name = item["name"] != null ? (string)item["name"] : Path.GetFileNameWithoutExtension(path);
				list.Add(obj);
				paths[obj] = path;
			}
			for(int i = 0; i < list.Count; i++)
			{
				ReadFields(list[i], array[i]?["fields"] as JsonObject);
				Host.CallMethod(list[i], "OnEnable");
			}
		}
		#endregion

		#region Paths and GUIDs
		/// <summary>The path of an asset, or "".</summary>
		public static string GetAssetPath(Object assetObject)
		{
			string path;
			return assetObject != null && paths.TryGetValue(assetObject, out path) ? path : "";
		}

		/// <summary>The GUID of the asset path (from the path itself).</summary>
		public static string AssetPathToGUID(string path)
		{
			path = Normalize(path);
			if(!File.Exists(Full(path)) && !Directory.Exists(Full(path)))
			{
				return "";
			}
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(path));
			string guid = Convert.ToHexString(hash).ToLowerInvariant();
			guids[guid] = path;
			return guid;
		}

		/// <summary>The asset path of a GUID, or "".</summary>
		public static string GUIDToAssetPath(string guid)
		{
			string path;
			return guids.TryGetValue(guid, out path) ? path : "";
		}

		/// <summary>
		/// The GUIDs of the asset files in the folders (default "Assets") matching the filter: "t:Type" matches the
		/// type or a derived type, other words match the file name.
		/// </summary>
		public static string[] FindAssets(string filter, string[] searchInFolders)
		{
			List<string> typeNames = new List<string>();
			List<string> words = new List<string>();
			foreach(string part in (filter ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				if(part.StartsWith("t:"))
				{
					typeNames.Add(part.Substring(2));
				}
				else
				{
					words.Add(part);
				}
			}
			List<string> result = new List<string>();
			foreach(string folder in searchInFolders ?? new string[] { "Assets" })
			{
				string full = Full(Normalize(folder));
				if(!Directory.Exists(full))
				{
					continue;
				}
				foreach(string file in Directory.GetFiles(full, "*", SearchOption.AllDirectories))
				{
					string path = Normalize(Path.GetRelativePath(Root, file));
					string name = Path.GetFileNameWithoutExtension(path);
					if(!words.TrueForAll(w => name.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
					{
						continue;
					}
					if(typeNames.Count > 0)
					{
						Object main = LoadAssetAtPath(path, typeof(Object));
						if(main == null || !typeNames.Exists(t => IsOfTypeName(main.GetType(), t)))
						{
							continue;
						}
					}
					string guid = AssetPathToGUID(path);
					if(!result.Contains(guid))
					{
						result.Add(guid);
					}
				}
			}
			return result.ToArray();
		}

		/// <summary>The GUIDs of the asset files in Assets matching the filter.</summary>
		public static string[] FindAssets(string filter)
		{
			return FindAssets(filter, null);
		}

		private static bool IsOfTypeName(Type type, string name)
		{
			for(; type != null; type = type.BaseType)
			{
				if(type.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The path, or the path with a number added if it is taken.</summary>
		public static string GenerateUniqueAssetPath(string path)
		{
			path = Normalize(path);
			if(!File.Exists(Full(path)) && !Directory.Exists(Full(path)))
			{
				return path;
			}
			string dir = Path.GetDirectoryName(path)?.Replace('\\', '/');
			string name = Path.GetFileNameWithoutExtension(path);
			string ext = Path.GetExtension(path);
			for(int i = 1; ; i++)
			{
				string candidate = (string.IsNullOrEmpty(dir) ? "" : dir + "/") + name + " " + i + ext;
				if(!File.Exists(Full(candidate)) && !Directory.Exists(Full(candidate)))
				{
					return candidate;
				}
			}
		}

		/// <summary>The asset bundle an asset belongs to ("" : there are no bundles).</summary>
		public static string GetImplicitAssetBundleName(string assetPath)
		{
			return "";
		}

		/// <summary>The asset bundle variant of an asset ("" : there are no bundles).</summary>
		public static string GetImplicitAssetBundleVariantName(string assetPath)
		{
			return "";
		}

		/// <summary>The paths of an asset in a bundle (none: there are no bundles).</summary>
		public static string[] GetAssetPathsFromAssetBundleAndAssetName(string assetBundleName, string assetName)
		{
			return new string[0];
		}
		#endregion

		#region Files and folders
		/// <summary>Copies an asset file; true on success.</summary>
		public static bool CopyAsset(string path, string newPath)
		{
			path = Normalize(path);
			newPath = Normalize(newPath);
			if(loaded.ContainsKey(path))
			{
				Write(path);
			}
			if(!File.Exists(Full(path)))
			{
				return false;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Full(newPath)));
			File.Copy(Full(path), Full(newPath), true);
			Forget(newPath);
			return true;
		}

		/// <summary>Deletes an asset file or folder; true on success.</summary>
		public static bool DeleteAsset(string path)
		{
			path = Normalize(path);
			string full = Full(path);
			Forget(path);
			if(File.Exists(full))
			{
				File.Delete(full);
				return true;
			}
			else if(Directory.Exists(full))
			{
				Directory.Delete(full, true);
				return true;
			}
			return false;
		}

		private static void Forget(string path)
		{
			if(loaded.TryGetValue(path, out List<Object> list))
			{
				foreach(Object o in list)
				{
					paths.Remove(o);
				}
				loaded.Remove(path);
			}
		}
		#endregion

		#region Serialization
		private static JsonSerializerOptions options;

		private static JsonSerializerOptions Options
		{
			get
			{
				if(options == null)
				{
					options = new JsonSerializerOptions
					{
						IncludeFields = true,
						WriteIndented = true,
						ReferenceHandler = ReferenceHandler.IgnoreCycles,
						NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
						TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
					};
					options.Converters.Add(new ObjectReferenceConverter());
					options.Converters.Add(new RectConverter());
				}
				return options;
			}
		}

		/// <summary>Keeps the public fields (not [NonSerialized]) of the project's types, like the engine does.</summary>
		private static void FieldsOnly(JsonTypeInfo info)
		{
			if(info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			bool engineType = info.Type.Assembly == typeof(Object).Assembly;
			for(int i = info.Properties.Count - 1; i >= 0; i--)
			{
				JsonPropertyInfo p = info.Properties[i];
				bool keep = p.AttributeProvider is FieldInfo field ? !field.IsNotSerialized :
					engineType && p.Set != null && p.Get != null;
				if(!keep)
				{
					info.Properties.RemoveAt(i);
				}
			}
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if(!field.IsNotSerialized && !field.IsInitOnly && field.DeclaringType != typeof(Object))
				{
					yield return field;
				}
			}
		}

		private static void Write(string path)
		{
			if(!loaded.TryGetValue(path, out List<Object> list))
			{
				return;
			}
			JsonArray array = new JsonArray();
			foreach(Object o in list)
			{
				if(o == null)
				{
					continue;
				}
				JsonObject fields = new JsonObject();
				foreach(FieldInfo field in SerializedFields(o.GetType()))
				{
					fields[field.Name] = JsonSerializer.SerializeToNode(field.GetValue(o), field.FieldType, Options);
				}
				array.Add(new JsonObject
				{
					["type"] = o.GetType().AssemblyQualifiedName,
					["name"] = o.name,
					["fields"] = fields
				});
			}
			string file = Full(path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, new JsonObject { ["objects"] = array }.ToJsonString(Options));
		}

		private static void ReadFields(Object obj, JsonObject fields)
		{
			if(fields == null)
			{
				return;
			}
			foreach(FieldInfo field in SerializedFields(obj.GetType()))
			{
				if(fields.TryGetPropertyValue(field.Name, out JsonNode value))
				{
					try
					{
						field.SetValue(obj, value == null ? null : value.Deserialize(field.FieldType, Options));
					}
					catch(Exception ex) when (ex is JsonException || ex is NotSupportedException || ex is InvalidOperationException)
					{
						// a field the file can't give keeps its default, as the engine does
					}
				}
			}
		}

		/// <summary>Writes engine objects as references to their asset file; others as null.</summary>
		private sealed class ObjectReferenceConverter : JsonConverterFactory
		{
			public override bool CanConvert(Type typeToConvert)
			{
				return typeof(Object).IsAssignableFrom(typeToConvert);
			}

			public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
			{
				return (JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(typeToConvert));
			}

			private sealed class Reference<T> : JsonConverter<T> where T : Object
			{
				public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
				{
					JsonNode node = JsonNode.Parse(ref reader);
					if(node is JsonObject o && o["asset"] != null)
					{
						Object[] list = LoadAllAssetsAtPath((string)o["asset"]);
						int index = o["index"] != null ? (int)o["index"] : 0;
						return index < list.Length ? list[index] as T : null;
					}
					return null;
				}

				public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
				{
					string path = GetAssetPath(value);
					if(path == "")
					{
						writer.WriteNullValue();
						return;
					}
					writer.WriteStartObject();
					writer.WriteString("asset", path);
					writer.WriteNumber("index", loaded.TryGetValue(path, out List<Object> list) ? Math.Max(0, list.IndexOf(value)) : 0);
					writer.WriteEndObject();
				}
			}
		}

		/// <summary>Writes a rectangle by position and size.</summary>
		private sealed class RectConverter : JsonConverter<Rect>
		{
			public override Rect Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
			{
				JsonNode node = JsonNode.Parse(ref reader);
				return new Rect((float)node["x"], (float)node["y"], (float)node["width"], (float)node["height"]);
			}

			public override void Write(Utf8JsonWriter writer, Rect value, JsonSerializerOptions options)
			{
				writer.WriteStartObject();
				writer.WriteNumber("x", value.x);
				writer.WriteNumber("y", value.y);
				writer.WriteNumber("width", value.width);
				writer.WriteNumber("height", value.height);
				writer.WriteEndObject();
			}
		}
		#endregion
	}
}
