using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Helpers for arrays and lists: creating, adding, inserting, removing, moving, and vectors as
	/// float arrays.
	/// </summary>
	public static class ArrayHelper
	{
		#region Create

		/// <summary>
		/// Creates an array with a new instance in each slot.
		/// </summary>
		public static T[] CreateArray<T>(int count) where T : new()
		{
			T[] array = new T[count];
			for(int i = 0; i < count; i++)
			{
				array[i] = new T();
			}
			return array;
		}

		/// <summary>
		/// Creates an array with the value in each slot.
		/// </summary>
		public static T[] CreateArray<T>(int count, T value)
		{
			T[] array = new T[count];
			for(int i = 0; i < count; i++)
			{
				array[i] = value;
			}
			return array;
		}

		/// <summary>
		/// Creates an array with an instance made by the constructor of the parameter types in
		/// each slot.
		/// </summary>
		public static T[] CreateArray<T>(int count, Type[] constTypes, object[] constValues)
		{
			return (T[])CreateArray(count, typeof(T), typeof(T[]), constTypes, constValues);
		}

		/// <summary>
		/// Creates an array of the array type with a new element instance in each slot.
		/// </summary>
		public static Array CreateArray(int count, Type elementType, Type arrayType)
		{
			Array array = Array.CreateInstance(elementType, count);
			for(int i = 0; i < count; i++)
			{
				array.SetValue(ReflectionTypeHandler.Instance.CreateInstance(elementType), i);
			}
			return array;
		}

		/// <summary>
		/// Creates an array of the array type with an element instance made by the constructor of
		/// the parameter types in each slot.
		/// </summary>
		public static Array CreateArray(int count, Type elementType, Type arrayType, Type[] constTypes, object[] constValues)
		{
			Array array = Array.CreateInstance(elementType, count);
			for(int i = 0; i < count; i++)
			{
				array.SetValue(ReflectionTypeHandler.Instance.CreateInstance(elementType, constTypes, constValues), i);
			}
			return array;
		}

		/// <summary>
		/// Creates the list if it is null, else clears it.
		/// </summary>
		public static void GetBlank<T>(ref List<T> list)
		{
			if(list == null)
			{
				list = new List<T>();
			}
			else
			{
				list.Clear();
			}
		}

		#endregion

		#region Add, remove, move

		/// <summary>
		/// Adds the item at the end of the array.
		/// </summary>
		public static void Add<T>(ref T[] array, T item)
		{
			Array.Resize(ref array, array.Length + 1);
			array[array.Length - 1] = item;
		}

		/// <summary>
		/// Inserts the item at the index (clamped to the array).
		/// </summary>
		public static void Insert<T>(ref T[] array, int index, T item)
		{
			index = Math.Max(0, Math.Min(index, array.Length));
			T[] result = new T[array.Length + 1];
			Array.Copy(array, 0, result, 0, index);
			result[index] = item;
			Array.Copy(array, index, result, index + 1, array.Length - index);
			array = result;
		}

		/// <summary>
		/// Removes the item at the index; an index out of range changes nothing.
		/// </summary>
		public static void RemoveAt<T>(ref T[] array, int index)
		{
			if(index >= 0 && index < array.Length)
			{
				T[] result = new T[array.Length - 1];
				Array.Copy(array, 0, result, 0, index);
				Array.Copy(array, index + 1, result, index, array.Length - index - 1);
				array = result;
			}
		}

		/// <summary>
		/// Removes the first occurrence of the item.
		/// </summary>
		public static void Remove<T>(ref T[] array, T item)
		{
			RemoveAt(ref array, Array.IndexOf(array, item));
		}

		/// <summary>
		/// Removes all null entries of the list (the list itself, null gives an empty list).
		/// </summary>
		public static List<T> RemoveAllNull<T>(List<T> list) where T : class
		{
			if(list == null)
			{
				return new List<T>();
			}
			list.RemoveAll(delegate(T item) { return item == null || item.Equals(null); });
			return list;
		}

		/// <summary>
		/// Swaps the item at the index with the one before it.
		/// </summary>
		public static void MoveUp<T>(ref T[] array, int index)
		{
			if(index > 0 && index < array.Length)
			{
				T item = array[index];
				array[index] = array[index - 1];
				array[index - 1] = item;
			}
		}

		/// <summary>
		/// Swaps the item at the index with the one after it.
		/// </summary>
		public static void MoveDown<T>(ref T[] array, int index)
		{
			if(index >= 0 && index < array.Length - 1)
			{
				T item = array[index];
				array[index] = array[index + 1];
				array[index + 1] = item;
			}
		}

		#endregion

		#region Vectors

		/// <summary>
		/// The vector as float array (x, y, z).
		/// </summary>
		public static float[] ToArray(Vector3 vector)
		{
			return new float[] {vector.x, vector.y, vector.z};
		}

		/// <summary>
		/// The vector of a float array (x, y); missing values are 0.
		/// </summary>
		public static Vector2 GetVector2(float[] array)
		{
			return new Vector2(Value(array, 0), Value(array, 1));
		}

		/// <summary>
		/// The vector of a float array (x, y, z); missing values are 0.
		/// </summary>
		public static Vector3 GetVector3(float[] array)
		{
			return new Vector3(Value(array, 0), Value(array, 1), Value(array, 2));
		}

		/// <summary>
		/// The rect of a float array (x, y, width, height); missing values are 0.
		/// </summary>
		public static Rect GetRect(float[] array)
		{
			return new Rect(Value(array, 0), Value(array, 1), Value(array, 2), Value(array, 3));
		}

		private static float Value(float[] array, int index)
		{
			return array != null && index < array.Length ? array[index] : 0;
		}

		#endregion
	}
}
