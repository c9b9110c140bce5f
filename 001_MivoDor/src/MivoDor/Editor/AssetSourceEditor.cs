/*
 * Editor helpers for AssetSource values. Edit draws one source's asset and type fields and reports
 * the user's picks back to the source. GetResourcePath turns an asset under a Resources folder
 * into its load path. Two families of batch methods rewrite sources across all settings and event
 * assets, and both have the same shape. A top entry point loops over ORK.Data.All or over the
 * event assets in a folder, a generic method walks an object's fields by reflection and recurses
 * into IBaseData values and arrays, and an AssetSource overload makes the change. UpdateSource
 * switches sources to another source kind, while UpdateAssetBundlePath only rewrites the load path
 * of asset bundle sources.
 */
using System;
using System.Reflection;
using MivoDor;
using MivoDor.Events;
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
	public static class AssetSourceEditor
	{
		/// <summary>
		/// Draws one source in the inspector and tracks whether the user picked a different asset
		/// or source type. The flag and assetFilename carry that result to EditorAfter at the end,
		/// so EditorBefore and EditorAfter bracket the drawing on both branches.
		/// </summary>
		public static void Edit(ref AssetSource asset, string[] text, BaseEditor baseEditor)
		{
			asset.Source.EditorBefore();
			bool flag = false;
			string assetFilename = "";
			if (asset.Source.EditorHasAssetField)
			{
				IAssetBundleAssetSource assetBundleAssetSource = asset.Source as IAssetBundleAssetSource;
				// A bundle source with no editor asset loaded yet is resolved through the
				// AssetDatabase from its bundle name and asset name, so the asset field can show
				// the object.
				if (assetBundleAssetSource != null && asset.Source.EditorAsset == null)
				{
					string[] assetPathsFromAssetBundleAndAssetName = AssetDatabase.GetAssetPathsFromAssetBundleAndAssetName(assetBundleAssetSource.AssetBundle.Name, assetBundleAssetSource.AssetName);
					// The first path that loads as the asset's type wins; if none loads,
					// EditorAsset stays null.
					for (int i = 0; i < assetPathsFromAssetBundleAndAssetName.Length; i++)
					{
						asset.Source.EditorAsset = AssetDatabase.LoadAssetAtPath(assetPathsFromAssetBundleAndAssetName[i], asset.GetAssetType());
						if (asset.Source.EditorAsset != null)
						{
							break;
						}
					}
				}
				// The asset and the settings type are captured before the fields are drawn, so a
				// change the user makes in this pass can be detected afterwards.
				UnityEngine.Object editorAsset = asset.Source.EditorAsset;
				string settingsType = asset.GetSettingsType();
				EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
				ORKEditor.Title(text[0], text[1], text[2]);
				EditorAutomation.Automate("asset", asset.Source, baseEditor, true);
				EditorAutomation.Automate("type", asset, baseEditor);
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				if (editorAsset != asset.Source.EditorAsset || settingsType != asset.GetSettingsType())
				{
					flag = true;
					if (asset.Source.EditorAsset != null)
					{
						// After a source type change the cast is repeated on the current Source,
						// so the bundle naming below follows the newly selected kind rather than
						// the one seen before drawing.
						if (settingsType != asset.GetSettingsType())
						{
							assetBundleAssetSource = (asset.Source as IAssetBundleAssetSource);
						}
						assetFilename = AssetDatabase.GetAssetPath(asset.Source.EditorAsset);
						// Bundle sources get the bundle name instead of the asset path. For
						// example, bundle 'ui' with variant 'hd' gives 'ui.hd', a bundle with no
						// variant gives 'ui', and an asset not assigned to any bundle gives an
						// empty string.
						if (assetBundleAssetSource != null)
						{
							string implicitAssetBundleName = AssetDatabase.GetImplicitAssetBundleName(assetFilename);
							if (string.IsNullOrEmpty(implicitAssetBundleName))
							{
								assetFilename = "";
							}
							else
							{
								string implicitAssetBundleVariantName = AssetDatabase.GetImplicitAssetBundleVariantName(assetFilename);
								if (string.IsNullOrEmpty(implicitAssetBundleVariantName))
								{
									assetFilename = implicitAssetBundleName;
								}
								else
								{
									assetFilename = implicitAssetBundleName + "." + implicitAssetBundleVariantName;
								}
							}
						}
					}
				}
			}
			else
			{
				// Sources without an asset field only show the type selection.
				EditorGUILayout.BeginHorizontal(new GUILayoutOption[0]);
				ORKEditor.Title(text[0], text[1], text[2]);
				EditorAutomation.Automate("type", asset, baseEditor);
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
			}
			EditorAutomation.Automate(asset.Source, baseEditor);
			// assetFilename stays empty when nothing changed, when the newly picked asset is null,
			// or when a bundle source's asset belongs to no bundle.
			asset.Source.EditorAfter(flag, assetFilename);
		}

		/// <summary>
		/// Returns the part of the asset path after the first '/Resources/' (case ignored), without
		/// its extension, which is the form Resources.Load takes. For example,
		/// 'Assets/Game/Resources/Icons/sword.png' matches at 11, skips the 11 characters of the
		/// marker to reach 22, and yields 'Icons/sword'. A null asset, or no match after index 0,
		/// yields an empty string.
		/// </summary>
		public static string GetResourcePath(UnityEngine.Object asset)
		{
			string text = "";
			if (asset != null)
			{
				text = AssetDatabase.GetAssetPath(asset);
				int num = text.IndexOf("/Resources/", StringComparison.OrdinalIgnoreCase);
				if (num > 0)
				{
					num += 11;
					text = text.Substring(num, text.LastIndexOf('.') - num);
				}
				else
				{
					text = "";
				}
			}
			return text;
		}

		/// <summary>
		/// Runs the source conversion over every settings object in ORK.Data.All; type is an open
		/// generic source definition such as ResourcesAssetSource&lt;&gt;.
		/// </summary>
		public static void UpdateSource(Type type, ApplicationPath path)
		{
			CoreSettings[] all = ORK.Data.All;
			for (int i = 0; i < all.Length; i++)
			{
				AssetSourceEditor.UpdateSource<CoreSettings>(all[i], type, path);
			}
		}

		public static void UpdateEventsSource(string folder, Type type, ApplicationPath path)
		{
			// Asset imports are paused while the event assets are rewritten, then resumed, saved
			// and refreshed, so the edits are written to disk in one pass.
			AssetDatabase.StartAssetEditing();
			// Event data is encrypted only when ORK is initialized and its game settings ask for
			// it.
			bool flag = ORK.Initialized ? ORK.GameSettings.encryptData : false;
			AssetSourceEditor.UpdateEventsSource<global::MivoDor.Events.GameEvent, global::ORKGameEvent>(folder, "gameEvent", flag, type, path);
			AssetSourceEditor.UpdateEventsSource<MoveEvent, global::ORKMoveEvent>(folder, "gameEvent", flag, type, path);
			AssetSourceEditor.UpdateEventsSource<BattleEvent, global::ORKBattleEvent>(folder, "battleEvent", flag, type, path);
			AssetSourceEditor.UpdateEventsSource<BattleStartEvent, global::ORKBattleStartEvent>(folder, "battleStartEvent", flag, type, path);
			AssetSourceEditor.UpdateEventsSource<BattleEndEvent, global::ORKBattleEndEvent>(folder, "battleEndEvent", flag, type, path);
			AssetSourceEditor.UpdateEventsSource<PhaseChangeEvent, global::ORKPhaseChangeEvent>(folder, "phaseChangeEvent", flag, type, path);
			AssetDatabase.StopAssetEditing();
			AssetDatabase.SaveAssets();
			AssetDatabase.Refresh();
		}

		/// <summary>
		/// Each event asset of type V in the folder is read into a fresh T and converted. It is
		/// then serialized back under xmlName with the given encryption and marked dirty, so
		/// SaveAssets writes it.
		/// </summary>
		public static void UpdateEventsSource<T, V>(string folder, string xmlName, bool encrypt, Type type, ApplicationPath path) where T : global::MivoDor.Events.BaseEvent, new() where V : global::ORKEventAsset
		{
			foreach (V v in ORKAssetHelper.GetAllEvents<V>(folder))
			{
				if ((UnityEngine.Object)v != null)
				{
					T instance = Activator.CreateInstance<T>();
					instance.SetData(v.GetData().ToDataObject());
					AssetSourceEditor.UpdateSource<T>(instance, type, path);
					v.SetData(instance.GetData().GetDataFile(xmlName, encrypt));
					EditorUtility.SetDirty(v);
				}
			}
		}

		/// <summary>
		/// Walks the fields returned for the instance's runtime type. AssetSource fields and arrays
		/// go to the single-source overload, and IBaseData fields and arrays recurse; fields of any
		/// other type are not visited. Null IBaseData array entries are skipped here, and null
		/// AssetSource entries are ignored by the overload.
		/// </summary>
		public static void UpdateSource<T>(T instance, Type type, ApplicationPath path) where T : global::MivoDor.IBaseData
		{
			if (instance == null)
			{
				return;
			}
			FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(instance.GetType());
			for (int i = 0; i < fields.Length; i++)
			{
				object value = fields[i].GetValue(instance);
				if (value is AssetSource)
				{
					AssetSourceEditor.UpdateSource((AssetSource)value, type, path);
				}
				else if (value is AssetSource[])
				{
					AssetSource[] array = (AssetSource[])value;
					for (int j = 0; j < array.Length; j++)
					{
						AssetSourceEditor.UpdateSource(array[j], type, path);
					}
				}
				else if (value is global::MivoDor.IBaseData)
				{
					AssetSourceEditor.UpdateSource<global::MivoDor.IBaseData>((global::MivoDor.IBaseData)value, type, path);
				}
				else if (value is global::MivoDor.IBaseData[])
				{
					global::MivoDor.IBaseData[] array2 = (global::MivoDor.IBaseData[])value;
					for (int k = 0; k < array2.Length; k++)
					{
						if (array2[k] != null)
						{
							AssetSourceEditor.UpdateSource<global::MivoDor.IBaseData>(array2[k], type, path);
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves one source to the kind given by type, an open generic definition. Sources without
		/// an asset field, or already of that kind, are left as they are.
		/// </summary>
		public static void UpdateSource(AssetSource asset, Type type, ApplicationPath path)
		{
			if (asset == null || !asset.Source.EditorHasAssetField)
			{
				return;
			}
			if (asset.Source.GetType().GetGenericTypeDefinition().Equals(type))
			{
				return;
			}
			if (asset.Source.EditorAsset == null)
			{
				// With no editor asset loaded, bundle sources look theirs up by bundle and asset
				// name. Other sources run EditorBefore, the same step Edit runs before drawing.
				IAssetBundleAssetSource assetBundleAssetSource = asset.Source as IAssetBundleAssetSource;
				if (assetBundleAssetSource != null)
				{
					string[] assetPathsFromAssetBundleAndAssetName = AssetDatabase.GetAssetPathsFromAssetBundleAndAssetName(assetBundleAssetSource.AssetBundle.Name, assetBundleAssetSource.AssetName);
					for (int i = 0; i < assetPathsFromAssetBundleAndAssetName.Length; i++)
					{
						asset.Source.EditorAsset = AssetDatabase.LoadAssetAtPath(assetPathsFromAssetBundleAndAssetName[i], asset.GetAssetType());
						if (asset.Source.EditorAsset != null)
						{
							break;
						}
					}
				}
				else
				{
					asset.Source.EditorBefore();
				}
			}
			// If no asset could be found, the source keeps its current kind.
			if (asset.Source.EditorAsset != null)
			{
				if (type.Equals(typeof(ReferenceAssetSource<>)))
				{
					asset.SetSettingsType(ReflectionTypeHandler.GetGenericTypeName(typeof(ReferenceAssetSource<>)));
				}
				else if (type.Equals(typeof(ResourcesAssetSource<>)))
				{
					string assetPath = AssetDatabase.GetAssetPath(asset.Source.EditorAsset);
					// A Resources source needs the asset to sit inside a Resources folder;
					// otherwise the source is left unchanged.
					if (assetPath.IndexOf("/Resources/", StringComparison.OrdinalIgnoreCase) == -1)
					{
						return;
					}
					asset.SetSettingsType(ReflectionTypeHandler.GetGenericTypeName(typeof(ResourcesAssetSource<>)));
					asset.Source.EditorAfter(true, assetPath);
				}
				else if (type.Equals(typeof(AssetBundleAssetSource<>)))
				{
					string assetPath2 = AssetDatabase.GetAssetPath(asset.Source.EditorAsset);
					string implicitAssetBundleName = AssetDatabase.GetImplicitAssetBundleName(assetPath2);
					// Assets not assigned to any bundle cannot become bundle sources and are
					// skipped.
					if (string.IsNullOrEmpty(implicitAssetBundleName))
					{
						return;
					}
					asset.SetSettingsType(ReflectionTypeHandler.GetGenericTypeName(typeof(AssetBundleAssetSource<>)));
					// The cast is taken after SetSettingsType, on whatever Source now holds.
					IAssetBundleAssetSource assetBundleAssetSource2 = asset.Source as IAssetBundleAssetSource;
					if (assetBundleAssetSource2 != null)
					{
						string implicitAssetBundleVariantName = AssetDatabase.GetImplicitAssetBundleVariantName(assetPath2);
						if (!string.IsNullOrEmpty(implicitAssetBundleVariantName))
						{
							implicitAssetBundleName = implicitAssetBundleName + "." + implicitAssetBundleVariantName;
						}
						asset.Source.EditorAfter(true, implicitAssetBundleName);
						// When a path is given, the bundle switches to its own path, and the
						// origin and path values are copied from the argument rather than sharing
						// the object.
						if (path != null)
						{
							assetBundleAssetSource2.AssetBundle.OwnPath = true;
							assetBundleAssetSource2.AssetBundle.Path.pathOrigin = path.pathOrigin;
							assetBundleAssetSource2.AssetBundle.Path.path = path.path;
						}
					}
				}
			}
		}

		/// <summary>
		/// Rewrites the load path of bundle sources across all settings; unlike UpdateSource, it
		/// changes no source kind and never sets OwnPath.
		/// </summary>
		public static void UpdateAssetBundlePath(ApplicationPath path)
		{
			CoreSettings[] all = ORK.Data.All;
			for (int i = 0; i < all.Length; i++)
			{
				AssetSourceEditor.UpdateAssetBundlePath<CoreSettings>(all[i], path);
			}
		}

		public static void UpdateEventsAssetBundlePath(string folder, ApplicationPath path)
		{
			AssetDatabase.StartAssetEditing();
			bool flag = ORK.Initialized ? ORK.GameSettings.encryptData : false;
			AssetSourceEditor.UpdateEventsAssetBundlePath<global::MivoDor.Events.GameEvent, global::ORKGameEvent>(folder, "gameEvent", flag, path);
			AssetSourceEditor.UpdateEventsAssetBundlePath<MoveEvent, global::ORKMoveEvent>(folder, "gameEvent", flag, path);
			AssetSourceEditor.UpdateEventsAssetBundlePath<BattleEvent, global::ORKBattleEvent>(folder, "battleEvent", flag, path);
			AssetSourceEditor.UpdateEventsAssetBundlePath<BattleStartEvent, global::ORKBattleStartEvent>(folder, "battleStartEvent", flag, path);
			AssetSourceEditor.UpdateEventsAssetBundlePath<BattleEndEvent, global::ORKBattleEndEvent>(folder, "battleEndEvent", flag, path);
			AssetSourceEditor.UpdateEventsAssetBundlePath<PhaseChangeEvent, global::ORKPhaseChangeEvent>(folder, "phaseChangeEvent", flag, path);
			AssetDatabase.StopAssetEditing();
			AssetDatabase.SaveAssets();
			AssetDatabase.Refresh();
		}

		public static void UpdateEventsAssetBundlePath<T, V>(string folder, string xmlName, bool encrypt, ApplicationPath path) where T : global::MivoDor.Events.BaseEvent, new() where V : global::ORKEventAsset
		{
			foreach (V v in ORKAssetHelper.GetAllEvents<V>(folder))
			{
				if ((UnityEngine.Object)v != null)
				{
					T instance = Activator.CreateInstance<T>();
					instance.SetData(v.GetData().ToDataObject());
					AssetSourceEditor.UpdateAssetBundlePath<T>(instance, path);
					v.SetData(instance.GetData().GetDataFile(xmlName, encrypt));
					EditorUtility.SetDirty(v);
				}
			}
		}

		public static void UpdateAssetBundlePath<T>(T instance, ApplicationPath path) where T : global::MivoDor.IBaseData
		{
			if (instance == null)
			{
				return;
			}
			FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(instance.GetType());
			for (int i = 0; i < fields.Length; i++)
			{
				object value = fields[i].GetValue(instance);
				if (value is AssetSource)
				{
					AssetSourceEditor.UpdateAssetBundlePath((AssetSource)value, path);
				}
				else if (value is AssetSource[])
				{
					AssetSource[] array = (AssetSource[])value;
					for (int j = 0; j < array.Length; j++)
					{
						AssetSourceEditor.UpdateAssetBundlePath(array[j], path);
					}
				}
				else if (value is global::MivoDor.IBaseData)
				{
					AssetSourceEditor.UpdateAssetBundlePath<global::MivoDor.IBaseData>((global::MivoDor.IBaseData)value, path);
				}
				else if (value is global::MivoDor.IBaseData[])
				{
					global::MivoDor.IBaseData[] array2 = (global::MivoDor.IBaseData[])value;
					for (int k = 0; k < array2.Length; k++)
					{
						if (array2[k] != null)
						{
							AssetSourceEditor.UpdateAssetBundlePath<global::MivoDor.IBaseData>(array2[k], path);
						}
					}
				}
			}
		}

		public static void UpdateAssetBundlePath(AssetSource asset, ApplicationPath path)
		{
			if (asset == null || !asset.Source.EditorHasAssetField)
			{
				return;
			}
			// Only AssetBundleAssetSource sources are touched.
			if (!asset.Source.GetType().GetGenericTypeDefinition().Equals(typeof(AssetBundleAssetSource<>)))
			{
				return;
			}
			IAssetBundleAssetSource assetBundleAssetSource = asset.Source as IAssetBundleAssetSource;
			// Only bundles that already use their own path and have a bundle name get the new
			// origin and path; the rest keep theirs.
			if (assetBundleAssetSource != null &&
				assetBundleAssetSource.AssetBundle.OwnPath &&
				!string.IsNullOrEmpty(assetBundleAssetSource.AssetBundle.Name))
			{
				assetBundleAssetSource.AssetBundle.Path.pathOrigin = path.pathOrigin;
				assetBundleAssetSource.AssetBundle.Path.path = path.path;
			}
		}
	}
}
