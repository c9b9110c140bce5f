using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace MivoDor
{
	/// <summary>
	/// Keeps stored references to project data in step with the editor's changes: records added,
	/// removed and moved entries and rewrites the data IDs held by settings, events and components.
	/// </summary>
	public static class DataHelper
	{
		#region Record changes
		/// <summary>
		/// An entry of the data type was added (appended).
		/// </summary>
		public static void Added(ORKDataType type)
		{
			DataHelper.Added(type, -1);
		}

		/// <summary>
		/// A sub-entry was added to the entry at index (or, with -1, an entry was appended).
		/// </summary>
		public static void Added(ORKDataType type, int index)
		{
			if(ORK.Data.addList == null)
			{
				ORK.Data.addList = new List<KeyValuePair<ORKDataType, int>>();
			}
			ORK.Data.addList.Add(new KeyValuePair<ORKDataType, int>(type, index));
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				DataHelper.DataAdded(all[i], type, index);
			}
		}

		/// <summary>
		/// The entry at index was removed.
		/// </summary>
		public static void Removed(ORKDataType type, int index)
		{
			DataHelper.Removed(type, index, -1);
		}

		/// <summary>
		/// The sub-entry at arrayIndex of the entry at index was removed (or, with -1, the entry).
		/// </summary>
		public static void Removed(ORKDataType type, int index, int arrayIndex)
		{
			if(ORK.Data.removeList == null)
			{
				ORK.Data.removeList = new List<KeyValuePair<ORKDataType, KeyValuePair<int, int>>>();
			}
			ORK.Data.removeList.Add(new KeyValuePair<ORKDataType, KeyValuePair<int, int>>(
				type, new KeyValuePair<int, int>(index, arrayIndex)));
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				DataHelper.DataRemoved(all[i], type, index, arrayIndex);
			}
		}

		/// <summary>
		/// The entry at index was moved down (or up) by one.
		/// </summary>
		public static void Moved(ORKDataType type, bool down, int index)
		{
			if(ORK.Data.moveList == null)
			{
				ORK.Data.moveList = new List<KeyValuePair<ORKDataType, DataMoveInformation>>();
			}
			ORK.Data.moveList.Add(new KeyValuePair<ORKDataType, DataMoveInformation>(
				type, new DataMoveInformation(down, index, -1)));
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				DataHelper.DataMoved(all[i], type, down, index, -1);
			}
		}

		/// <summary>
		/// Adds a new entry to the settings of the data type.
		/// </summary>
		/// <returns>The index of the new entry, or -1 if no settings hold the data type.</returns>
		public static int Add(ORKDataType type)
		{
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				BaseSettings settings = all[i] as BaseSettings;
				if(settings != null && settings.DataType == type)
				{
					return settings.Add();
				}
			}
			return -1;
		}
		#endregion

		#region Update data
		/// <summary>
		/// Follows an added entry: language texts of the object get a text for the new language,
		/// arrays with an element per entry of the data type get one for the new entry.
		/// </summary>
		public static void DataAdded<T>(T data, ORKDataType type, int index)
		{
			if(ORKDataType.Language == type)
			{
				int count = ORK.Languages.Count;
				DataHelper.Walk(data, new HashSet<object>(), delegate(object owner, FieldInfo field, ORKEditorInfoAttribute info)
				{
					string[] texts = field.GetValue(owner) as string[];
					if(texts != null && texts.Length == count - 1)
					{
						ArrayHelper.Add(ref texts, "");
						field.SetValue(owner, texts);
					}
				});
			}
			if(index < 0)
			{
				DataHelper.ChangeArrays(data, type, false, delegate(ArrayList list, ORKEditorArrayAttribute array, Type elementType)
				{
					if(list.Count < ORK.Count(type))
					{
						list.Add(ReflectionTypeHandler.Instance.CreateInstance(elementType));
					}
				});
			}
		}

		/// <summary>
		/// Follows a removed entry: the element of arrays with an element per entry of the data type
		/// and the elements of arrays removed with entries of the data type that name it are removed,
		/// IDs of the removed entry fall back to 0, higher IDs move down by one.
		/// </summary>
		public static void DataRemoved<T>(T data, ORKDataType type, int index, int index2)
		{
			if(index2 < 0)
			{
				DataHelper.ChangeArrays(data, type, false, delegate(ArrayList list, ORKEditorArrayAttribute array, Type elementType)
				{
					if(list.Count > ORK.Count(type) && index < list.Count)
					{
						list.RemoveAt(index);
					}
				});
				DataHelper.ChangeArrays(data, type, true, delegate(ArrayList list, ORKEditorArrayAttribute array, Type elementType)
				{
					for(int i = list.Count - 1; i >= 0; i--)
					{
						object id;
						if(ReflectionTypeHandler.GetFieldValue(out id, list[i], array.removeCheckField) && object.Equals(id, index))
						{
							list.RemoveAt(i);
						}
					}
				});
				DataHelper.ChangeIDs(data, type, delegate(int id)
				{
					return id == index ? 0 : (id > index ? id - 1 : id);
				});
			}
		}

		/// <summary>
		/// Follows a moved entry: the elements of the two swapped entries in arrays with an element per
		/// entry of the data type and the IDs of the two entries are swapped.
		/// </summary>
		public static void DataMoved<T>(T data, ORKDataType type, bool down, int index, int index2)
		{
			if(index2 < 0)
			{
				int other = down ? index + 1 : index - 1;
				DataHelper.ChangeArrays(data, type, false, delegate(ArrayList list, ORKEditorArrayAttribute array, Type elementType)
				{
					if(index < list.Count && other >= 0 && other < list.Count)
					{
						object element = list[index];
						list[index] = list[other];
						list[other] = element;
					}
				});
				DataHelper.ChangeIDs(data, type, delegate(int id)
				{
					return id == index ? other : (id == other ? index : id);
				});
			}
		}

		/// <summary>
		/// The equipment parts of the weapon at index changed: start equipment that puts it on a
		/// part it can't be equipped on any more is cleared.
		/// </summary>
		public static void WeaponEPChanged(int index)
		{
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				DataHelper.CheckEquipParts(all[i], true, index);
			}
		}

		/// <summary>
		/// The equipment parts of the armor at index changed: start equipment that puts it on a
		/// part it can't be equipped on any more is cleared.
		/// </summary>
		public static void ArmorEPChanged(int index)
		{
			CoreSettings[] all = ORK.Data.All;
			for(int i = 0; i < all.Length; i++)
			{
				DataHelper.CheckEquipParts(all[i], false, index);
			}
		}

		private static void CheckEquipParts(object data, bool isWeapon, int index)
		{
			DataHelper.Walk(data, new HashSet<object>(), delegate(object owner, FieldInfo field, ORKEditorInfoAttribute info)
			{
				EquipGain[] equipment = field.GetValue(owner) as EquipGain[];
				if(equipment != null)
				{
					for(int part = 0; part < equipment.Length; part++)
					{
						EquipGain gain = equipment[part];
						if(gain != null && gain.equipID == index &&
							((isWeapon && gain.IsWeapon() && !ORK.Weapons.Get(index).IsEquipableOn(part)) ||
							(!isWeapon && gain.IsArmor() && !ORK.Armors.Get(index).IsEquipableOn(part))))
						{
							gain.equipID = -1;
						}
					}
				}
			});
		}

		/// <summary>
		/// Changes the arrays of the object that hold an element per entry of the data type (marked
		/// with the data type, the status value developments, or the weapons and armors of the
		/// available equipment), or with remove check true those that lose their elements naming a
		/// removed entry of the data type (marked with it as remove type); the change gets the
		/// elements, the array's attribute and the element type.
		/// </summary>
		private static void ChangeArrays(object data, ORKDataType type, bool removeCheck,
			Action<ArrayList, ORKEditorArrayAttribute, Type> change)
		{
			DataHelper.Walk(data, new HashSet<object>(), delegate(object owner, FieldInfo field, ORKEditorInfoAttribute info)
			{
				ORKEditorArrayAttribute array = (ORKEditorArrayAttribute)Attribute.GetCustomAttribute(
					field, typeof(ORKEditorArrayAttribute));
				Array value = field.GetValue(owner) as Array;
				if(value != null && ORKDataType.None != type && (removeCheck ?
					array != null && array.removeType == type && array.removeCheckField != "" :
					(array != null && array.dataType == type) ||
					(ORKDataType.StatusValue == type && typeof(LearnStatusValue[]) == field.FieldType) ||
					(owner is AvailableEquipment && ((ORKDataType.Weapon == type && "weapon" == field.Name) ||
					(ORKDataType.Armor == type && "armor" == field.Name)))))
				{
					ArrayList list = new ArrayList(value);
					change(list, array, field.FieldType.GetElementType());
					field.SetValue(owner, list.ToArray(field.FieldType.GetElementType()));
				}
			});
		}

		private static void ChangeIDs(object data, ORKDataType type, Func<int, int> change)
		{
			DataHelper.Walk(data, new HashSet<object>(), delegate(object owner, FieldInfo field, ORKEditorInfoAttribute info)
			{
				if(info != null &&
					(((info.isPopup || info.isLimitedPopup) && info.popupType == type) ||
					info.dataType == type))
				{
					if(typeof(int) == field.FieldType)
					{
						field.SetValue(owner, change((int)field.GetValue(owner)));
					}
					else if(typeof(int[]) == field.FieldType)
					{
						int[] ids = (int[])field.GetValue(owner);
						if(ids != null)
						{
							for(int i = 0; i < ids.Length; i++)
							{
								ids[i] = change(ids[i]);
							}
						}
					}
				}
			});
		}

		/// <summary>
		/// Calls the action for every public field of the object and of the objects it holds.
		/// </summary>
		private static void Walk(object data, HashSet<object> visited, Action<object, FieldInfo, ORKEditorInfoAttribute> action)
		{
			if(data == null || !visited.Add(data))
			{
				return;
			}
			FieldInfo[] fields = data.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			for(int i = 0; i < fields.Length; i++)
			{
				ORKEditorInfoAttribute info = (ORKEditorInfoAttribute)Attribute.GetCustomAttribute(
					fields[i], typeof(ORKEditorInfoAttribute));
				action(data, fields[i], info);

				Type fieldType = fields[i].FieldType;
				if(fieldType.IsPrimitive || typeof(string) == fieldType || fieldType.IsEnum ||
					typeof(UnityEngine.Object).IsAssignableFrom(fieldType))
				{
					continue;
				}
				object value = fields[i].GetValue(data);
				if(value is IList)
				{
					IList list = (IList)value;
					for(int j = 0; j < list.Count; j++)
					{
						if(list[j] != null && !list[j].GetType().IsPrimitive &&
							!(list[j] is string) && !(list[j] is UnityEngine.Object))
						{
							DataHelper.Walk(list[j], visited, action);
						}
					}
				}
				else if(value != null && !fieldType.IsValueType)
				{
					DataHelper.Walk(value, visited, action);
				}
			}
		}
		#endregion
	}
}
