/*
 * Edits an UpdateUIText component: the Text to write into, how often to refresh it, the template
 * text with its text codes, where the content object comes from, and where variables are read.
 * Each Content Origin choice clears the fields used only by other origins, so the component holds
 * data only for the selected origin. Negative intervals and member indexes are clamped to zero as
 * they are entered.
 */
using UnityEngine;
using UnityEditor;
using UnityEngine.UI;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(UpdateUIText))]
public class UpdateUITextInspector : BaseInspector
{
	/// <summary>
	/// Fold state of the nested text code help, kept on this inspector instance rather than in the
	/// base class fold flags.
	/// </summary>
	private bool textCodeFold = false;

	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as UpdateUIText);
	}

	private void ShowSettings(UpdateUIText target)
	{
		Undo.RecordObject(target, "Change to 'Update UI Text' on " + target.name);

		this.BaseInit();
		
		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Text Update Settings"))
		{
			target.textComponent = (Text)EditorGUILayout.ObjectField("Text Component", target.textComponent, typeof(Text), true);
			target.updateTime = EditorGUILayout.FloatField("Update Every (s)", target.updateTime);
			// A negative interval is clamped to 0, so typing -2 stores 0.
			if (target.updateTime < 0)
			{
				target.updateTime = 0;
			}
			EditorGUILayout.Separator();

			// This nested foldout holds only help text and changes no data.
			if (ORKEditor.BeginFoldoutInspector(ref textCodeFold, "Text Codes"))
			{
				EditorGUILayout.HelpBox("You can also use standard text codes (e.g. #statusvalue.nameX# to display the name of status value X).", MessageType.None);

				EditorGUILayout.HelpBox("%n = name\n%sn = short name\n%d = description\n%tn = type/class name\n%tsn = type/class short name\n%td = type/class description", MessageType.Info);
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Status Values (requires a combatant)");
				EditorGUILayout.HelpBox("'X' must be replaced by the ID/index of the status value you want to display.", MessageType.None);
				EditorGUILayout.HelpBox("%svX% = current value\n%sv.baseX% = base value\n%sv.minX% = minimum value\n%sv.maxX% = maximum value\n%sv.displayX% = display valueX\n%sv.previewX% = preview value\n%sv.previewmaxX% = preview maximum", MessageType.Info);
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Attack Attributes (requires a combatant)");
				EditorGUILayout.HelpBox("'X' must be replaced by the ID/index of the attack attribute you want to display.\n'Y' must be replaced by the ID/index of the sub-attribute you want to display.", MessageType.None);
				EditorGUILayout.HelpBox("%atkattrX%Y% = current value\n%atkattr.baseX%Y% = base value\n%atkattr.minX% = minimum value\n%atkattr.maxX% = maximum value\n%atkattr.startX%Y% = display valueX\n%atkattr.previewX%Y% = preview value", MessageType.Info);
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Defence Attributes (requires a combatant)");
				EditorGUILayout.HelpBox("'X' must be replaced by the ID/index of the defence attribute you want to display.\n'Y' must be replaced by the ID/index of the sub-attribute you want to display.", MessageType.None);
				EditorGUILayout.HelpBox("%defattrX%Y% = current value\n%defattr.baseX%Y% = base value\n%defattr.minX% = minimum value\n%defattr.maxX% = maximum value\n%defattr.startX%Y% = display valueX\n%defattr.previewX%Y% = preview value", MessageType.Info);
			}
			ORKEditor.EndFoldout();

			ORKEditor.BoldLabel("Text");
			target.text = EditorGUILayout.TextArea(target.text, GUILayout.MinHeight(50));
			EditorGUILayout.Separator();

			ORKEditor.BoldLabel("Content Game Object");
			target.contentOrigin = (UIContentOrigin)EditorGUILayout.EnumPopup("Content Origin", target.contentOrigin);
			// The Player origin needs neither a fixed object nor a search setting, so both are
			// cleared.
			if (UIContentOrigin.Player == target.contentOrigin)
			{
				target.contentObject = null;
				target.findObject = null;
			}
			else if (UIContentOrigin.Member == target.contentOrigin)
			{
				target.contentObject = null;
				target.findObject = null;
				target.memberIndex = EditorGUILayout.IntField("Member Index", target.memberIndex);
				// A member index below 0 is reset to 0, so -1 becomes 0.
				if (target.memberIndex < 0)
				{
					target.memberIndex = 0;
				}
			}
			else if (UIContentOrigin.FindObject == target.contentOrigin)
			{
				target.contentObject = null;
				// A search setting is created on demand, so Automate always receives an object to
				// draw.
				if (target.findObject == null)
				{
					target.findObject = new FindObjectSetting();
				}
				EditorAutomation.Automate(target.findObject, this.baseEditor);
			}
			else if (UIContentOrigin.GameObject == target.contentOrigin)
			{
				// A fixed content object turns object updating off, and the Update Object toggle
				// below is hidden for this origin, so the value stays false.
				target.updateObject = false;
				target.findObject = null;
				target.contentObject = (GameObject)EditorGUILayout.ObjectField("Content Object", target.contentObject, typeof(GameObject), true);
			}
			EditorGUILayout.Separator();

			// Object update options appear for every origin except a fixed game object.
			if (UIContentOrigin.GameObject != target.contentOrigin)
			{
				target.updateObject = EditorGUILayout.Toggle("Update Object", target.updateObject);
				if (target.updateObject)
				{
					target.objectUpdateTime = EditorGUILayout.FloatField("Update Every (s)", target.objectUpdateTime);
					// The object update interval is clamped to 0 the same way as the text
					// interval.
					if (target.objectUpdateTime < 0)
					{
						target.objectUpdateTime = 0;
					}
				}
				EditorGUILayout.Separator();
			}
			
			ORKEditor.BoldLabel("Variable Origin");
			target.variableOrigin = (UIVariableOrigin)EditorGUILayout.EnumPopup("Variable Origin", target.variableOrigin);
			if (UIVariableOrigin.Object == target.variableOrigin)
			{
				target.objectVariablesComponent = (ObjectVariablesComponent)EditorGUILayout.ObjectField("Object Variables Component", target.objectVariablesComponent, typeof(ObjectVariablesComponent), true);
				EditorGUILayout.Separator();
			}
			else
			{
				// Any other variable origin clears the component reference, so no unused reference
				// is kept.
				target.objectVariablesComponent = null;
			}
		}
		ORKEditor.EndFoldout();

		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
