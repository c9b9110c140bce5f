/*
 * Database entry for a GUI layout: a name, a type name string and a settings object of that type.
 * EditorAutoSetup keeps the settings object in line with the type string, creating it through
 * reflection and carrying the old data across.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// The GUI layouts defined in the database.
	/// </summary>
	public class ORKGUILayout : BaseIndexData
	{
		[
			ORKEditorHelp("Name", "The name of the GUI layout.", ""),
			ORKEditorInfo("GUI Layout Settings",
				"GUI layouts are used to arrange GUI boxes when displayed, " +
				"e.g. multiple boxes of a 'Combatant' HUD.\nLayouts can be shared by multiple sources " +
				"(e.g. arranging GUI boxes of multiple HUDs) or used for individual sources. " +
				"This is defined where the layout is used.", "",
				expandWidth = true)
		]
		public string name = "";

		/// <summary>
		/// Stores the settings class name as a string; the default matches the
		/// GUIListLayoutSettings instance below.
		/// </summary>
		[
			ORKEditorHelp("Layout Type", "Select which type of layout is used:", ""),
			ORKEditorInfo(settingBaseType = typeof(UI.GUIBaseLayoutSettings),
			              settingAutoSetup = "settings", endFoldout = true)
		]
		public string type = typeof(UI.GUIListLayoutSettings).ToString();
		public UI.GUIBaseLayoutSettings settings = new UI.GUIListLayoutSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ORKGUILayout"/> class.
		/// </summary>
		public ORKGUILayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ORKGUILayout"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public ORKGUILayout(string name)
		{
			this.name = name;
		}

		public override void EditorAutoSetup(string fieldName)
		{
			// Rebuilds only when there are no settings yet or their type differs from the stored
			// type name.
			if (this.settings == null || !this.settings.IsType(this.type))
			{
				// The old settings data is read before they are replaced so their values carry
				// over; it is null when there were none.
				DataObject data = (this.settings != null ? this.settings.GetData() : null);
				object o = ReflectionTypeHandler.Instance.CreateInstance(this.type, typeof(UI.GUIBaseLayoutSettings));
				if (o is UI.GUIBaseLayoutSettings)
				{
					this.settings = (UI.GUIBaseLayoutSettings)o;
					this.settings.SetData(data);
				}
				else
				{
					// Falls back to a list layout when the type name yields no
					// GUIBaseLayoutSettings. Resetting type to match stops the check above from
					// rebuilding again.
					this.settings = new UI.GUIListLayoutSettings();
					this.settings.SetData(data);
					this.type = this.settings.GetType().ToString();
				}
			}
		}
	}
}
