/*
 * Custom inspector for UpdateUISlider that draws its settings in one foldout, records an undo step
 * before any change, and marks the component dirty when the GUI reports a change. Which value
 * fields appear depends on the value origin. The content origin decides which of contentObject,
 * findObject and memberIndex are shown, and references the chosen origin does not use are set to
 * null on every draw. Negative times and member indices are clamped to zero.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;
using UnityEditor;

[CustomEditor(typeof(UpdateUISlider))]
public class UpdateUISliderInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(base.target as UpdateUISlider);
	}

	private void ShowSettings(UpdateUISlider target)
	{
		// Recorded before the fields are drawn, so edits made during this call can be undone.
		Undo.RecordObject(target, "Change to 'Update UI Slider' on " + target.name);
		this.BaseInit();
		if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Slider Update Settings"))
		{
			target.sliderComponent = (UnityEngine.UI.Slider)EditorGUILayout.ObjectField("Slider Component", target.sliderComponent, typeof(UnityEngine.UI.Slider), true, new GUILayoutOption[0]);
			target.updateTime = EditorGUILayout.FloatField("Update Every (s)", target.updateTime, new GUILayoutOption[0]);
			if (target.updateTime < 0f)
			{
				target.updateTime = 0f;
			}
			EditorGUILayout.Separator();
			target.valueOrigin = (UINumberOrigin)EditorGUILayout.EnumPopup("Value Origin", target.valueOrigin, new GUILayoutOption[0]);
			if (target.valueOrigin == UINumberOrigin.StatusValue)
			{
				target.statusValueID = EditorGUILayout.Popup("Status Value", target.statusValueID, ORK.StatusValues.GetNames(true), new GUILayoutOption[0]);
			}
			else if (UINumberOrigin.AttackAttribute == target.valueOrigin)
			{
				target.attributeID = EditorGUILayout.Popup("Attack Attribute", target.attributeID, ORK.AttackAttributes.GetNames(true), new GUILayoutOption[0]);
				// The sub-attribute names come from the attribute picked just above, so the list
				// follows attributeID within the same draw.
				target.subAttributeID = EditorGUILayout.Popup("Attribute", target.subAttributeID, ORK.AttackAttributes.GetNames(target.attributeID, true), new GUILayoutOption[0]);
			}
			else if (UINumberOrigin.DefenceAttribute == target.valueOrigin)
			{
				target.attributeID = EditorGUILayout.Popup("Defence Attribute", target.attributeID, ORK.DefenceAttributes.GetNames(true), new GUILayoutOption[0]);
				target.subAttributeID = EditorGUILayout.Popup("Attribute", target.subAttributeID, ORK.DefenceAttributes.GetNames(target.attributeID, true), new GUILayoutOption[0]);
			}
			ORKEditor.BoldLabel("Content Game Object");
			target.contentOrigin = (UIContentOrigin)EditorGUILayout.EnumPopup("Content Origin", target.contentOrigin, new GUILayoutOption[0]);
			if (target.contentOrigin == UIContentOrigin.Player)
			{
				// Player and Member origins use neither a fixed object nor a search, so both
				// references are cleared.
				target.contentObject = null;
				target.findObject = null;
			}
			else if (UIContentOrigin.Member == target.contentOrigin)
			{
				target.contentObject = null;
				target.findObject = null;
				target.memberIndex = EditorGUILayout.IntField("Member Index", target.memberIndex, new GUILayoutOption[0]);
				if (target.memberIndex < 0)
				{
					target.memberIndex = 0;
				}
			}
			else if (UIContentOrigin.FindObject == target.contentOrigin)
			{
				target.contentObject = null;
				if (target.findObject == null)
				{
					// A search setting is created on demand, so Automate always has an object to
					// draw.
					target.findObject = new FindObjectSetting();
				}
				EditorAutomation.Automate(target.findObject, this.baseEditor);
			}
			else if (UIContentOrigin.GameObject == target.contentOrigin)
			{
				// With a fixed object, updateObject is forced off, and the toggle below is not
				// shown for this origin.
				target.updateObject = false;
				target.findObject = null;
				target.contentObject = (GameObject)EditorGUILayout.ObjectField("Content Object", target.contentObject, typeof(GameObject), true, new GUILayoutOption[0]);
			}
			EditorGUILayout.Separator();
			if (UIContentOrigin.GameObject != target.contentOrigin)
			{
				target.updateObject = EditorGUILayout.Toggle("Update Object", target.updateObject, new GUILayoutOption[0]);
				if (target.updateObject)
				{
					target.objectUpdateTime = EditorGUILayout.FloatField("Update Every (s)", target.objectUpdateTime, new GUILayoutOption[0]);
					if (target.objectUpdateTime < 0f)
					{
						target.objectUpdateTime = 0f;
					}
				}
				EditorGUILayout.Separator();
			}
		}
		// EndFoldout is called whether or not the foldout is open.
		ORKEditor.EndFoldout();
		if (GUI.changed)
		{
			// Marks the component as changed so the editor saves the new values.
			EditorUtility.SetDirty(target);
		}
	}
}
