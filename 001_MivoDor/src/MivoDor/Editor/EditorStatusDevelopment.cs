using System;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Edits the level values of a status value development in the editor window.
	/// The changes are written to the level values when 'Ok' is pressed.
	/// </summary>
	public class EditorStatusDevelopment
	{
		private string name;

		private int statusID;

		private int minLevel;

		private int[] levelValue;

		private int[] values;

		private Vector2 scroll = Vector2.zero;

		/// <summary>
		/// Creates the editor of the level values of a status value.
		/// </summary>
		/// <param name="name">The name of the status value.</param>
		/// <param name="statusID">The ID of the status value.</param>
		/// <param name="minLevel">The level of the first value.</param>
		/// <param name="levelValue">The level values.</param>
		public EditorStatusDevelopment(string name, int statusID, int minLevel, ref int[] levelValue)
		{
			this.name = name;
			this.statusID = statusID;
			this.minLevel = minLevel;
			this.levelValue = levelValue;
			this.values = (int[])levelValue.Clone();
		}

		/// <summary>
		/// Shows the level values; returns true when the editing ends ('Ok' or 'Cancel').
		/// </summary>
		public bool Show()
		{
			bool close = false;
			StatusValueSetting status = ORK.StatusValues.Get(this.statusID);
			ORKEditor.BoldLabel(this.name + " Development");
			this.scroll = EditorGUILayout.BeginScrollView(this.scroll);
			for(int i = 0; i < this.values.Length; i++)
			{
				this.values[i] = EditorGUILayout.IntField("Level " + (i + this.minLevel), this.values[i], ORKEditor.WIDTH);
				if(status != null && status.maxValue > status.minValue)
				{
					this.values[i] = Mathf.Clamp(this.values[i], status.minValue, status.maxValue);
				}
			}
			EditorGUILayout.EndScrollView();
			EditorGUILayout.BeginHorizontal();
			if(ORKEditor.Button(EditorContent.Instance.CancelContent))
			{
				close = true;
			}
			if(ORKEditor.Button(EditorContent.Instance.ConfirmContent))
			{
				Array.Copy(this.values, this.levelValue, Math.Min(this.values.Length, this.levelValue.Length));
				close = true;
			}
			EditorGUILayout.EndHorizontal();
			return close;
		}
	}
}
