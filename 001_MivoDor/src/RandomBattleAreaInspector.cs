/*
 * Edits a RandomBattleArea: the battle type, the random check timing and distances, an optional
 * battle object, a weighted list of combatants or groups, variable conditions and setters, and
 * quest conditions. The combatant and chance arrays run in parallel, with chance[i] holding the
 * weight of combatant[i], so every add, copy and removal changes both arrays at the same index.
 * The chances are summed and compared against the game's maximum random value, and a warning is
 * shown whenever the sum differs from that value.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(RandomBattleArea))]
public class RandomBattleAreaInspector : BaseInspector
{
	public override void OnInspectorGUI()
	{
		this.ShowSettings(this.target as RandomBattleArea);
	}

	private void ShowSettings(RandomBattleArea target)
	{
		Undo.RecordObject(target, "Change to 'Random Battle Area' on " + target.name);
		
		this.BaseInit();

		if (ORKEditor.BeginFoldoutInspector(ref fold1, "Battle Settings"))
		{
			target.battleType = (BattleSystemType)EditorGUILayout.EnumPopup("Battle Type", target.battleType);
			EditorGUILayout.Separator();

			ORKEditor.BoldLabel("Random Settings");
			target.battleChance = EditorGUILayout.FloatField("Battle Chance (%)", target.battleChance);
			target.checkInterval = EditorGUILayout.FloatField("Check Interval (s)", target.checkInterval);
			EditorGUILayout.Separator();

			target.minMoveCheckDistance = EditorGUILayout.FloatField("Minimum Check Distance", target.minMoveCheckDistance);
			target.minBattleDistance = EditorGUILayout.FloatField("Minimum Distance", target.minBattleDistance);
			target.maxBattleDistance = EditorGUILayout.FloatField("Maximum Distance", target.maxBattleDistance);
			target.ignoreHeightDistance = EditorGUILayout.Toggle("Ignore Height Distance", target.ignoreHeightDistance);
			EditorGUILayout.Separator();

			ORKEditor.BoldLabel("Battle Object");
			EditorGUILayout.HelpBox("Select a game object from the scene with a 'BattleComponent' attached.\n" +
				"The selected battle object will be used for the battle and optionally placed between the combatants.\n" +
				"When enabling 'Use Nearest Battle', the nearest game object with a 'BattleComponent' attached (within a defined range) will be used." +
				"If no object is selected or found, a default battle component will be generated for the battle.\n" +
				"Random battles don't set a scene ID.",
				MessageType.Info);
			EditorGUILayout.Separator();
			target.battleComponentObject = (GameObject)EditorGUILayout.ObjectField("Battle Object", target.battleComponentObject, typeof(GameObject), true);
			// An object without a BattleComponent is rejected by clearing the field right after it
			// is assigned, so it never stays selected.
			if (target.battleComponentObject != null && target.battleComponentObject.GetComponent<BattleComponent>() == null)
			{
				target.battleComponentObject = null;
			}

			// The position and rotation options are drawn only while a battle object is selected;
			// their stored values are kept when it is cleared.
			if (target.battleComponentObject != null)
			{
				target.setBCPos = EditorGUILayout.Toggle("Set Position", target.setBCPos);
				target.setBCRot = EditorGUILayout.Toggle("Set Rotation", target.setBCRot);
			}
			target.useNearestArena = EditorGUILayout.Toggle("Use Nearest Battle", target.useNearestArena);
			if (target.useNearestArena)
			{
				target.arenaRange = EditorGUILayout.FloatField("Nearest Range", target.arenaRange);
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		// combatant settings
		if (ORKEditor.BeginFoldoutInspector(ref fold2, "Combatant Settings"))
		{
			// Sums all chance weights. With chances 30, 50 and 20 the total is 100, which matches
			// a maximum of 100 and shows no warning. With only 30 and 50 the total is 80, and the
			// below-maximum warning appears.
			float total = 0;
			for (int i = 0; i < target.chance.Length; ++i)
			{
				total += target.chance[i];
			}

			EditorGUILayout.LabelField("Total Chance", total + " of " + ORK.GameSettings.maxRandomRange);
			if (total > ORK.GameSettings.maxRandomRange)
			{
				ORKEditor.BoldLabel("Warning!");

				EditorGUILayout.HelpBox("Total chance is above the maximum random value!\nThis can result in some combatants/groups never being used.",
					MessageType.Info);
			}
			else if (total < ORK.GameSettings.maxRandomRange)
			{
				ORKEditor.BoldLabel("Warning!");
				EditorGUILayout.HelpBox("Total chance is below the maximum random value!\nThis can result in battles not taking place.",
					MessageType.Info);
			}

			if (ORKEditor.Button(new GUIContent("Add Group/Combatant", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
			{
				// A new entry starts with a chance of 0, so adding it leaves the total unchanged.
				ArrayHelper.Add(ref target.combatant, new BattleCombatant());
				ArrayHelper.Add(ref target.chance, 0);
			}
			for (int i = 0; i < target.combatant.Length; ++i)
			{
				EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
				EditorGUILayout.BeginHorizontal();
				// Remove is offered only while more than one entry exists, so this button can
				// never empty the list.
				if (target.combatant.Length > 1 &&
					ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
				{
					ArrayHelper.RemoveAt(ref target.combatant, i);
					ArrayHelper.RemoveAt(ref target.chance, i);
					// After a removal the open layout groups are closed and the loop stops,
					// because index i and the array lengths no longer hold for the rest of this
					// pass.
					EditorGUILayout.EndHorizontal();
					EditorGUILayout.EndVertical();
					break;
				}
				if (ORKEditor.Button(EditorContent.Instance.CopyContent, ORKEditor.W_SMALL_BUTTON))
				{
					// The copy gets the data of entry i through GetData and SetData. It is
					// inserted right after entry i with the same chance, so the loop draws it at i
					// + 1 in the same pass.
					BattleCombatant bc = new BattleCombatant();
					bc.SetData(target.combatant[i].GetData());

					ArrayHelper.Insert(ref target.combatant, i + 1, bc);
					ArrayHelper.Insert(ref target.chance, i + 1, target.chance[i]);
				}
				EditorGUILayout.EndHorizontal();

				// chance
				target.chance[i] = EditorGUILayout.FloatField("Chance (%)", target.chance[i]);

				this.BattleCombatant(target.combatant[i]);
				EditorGUILayout.Separator();
				EditorGUILayout.EndVertical();
			}
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();

		if (ORKEditor.BeginFoldoutInspector(ref fold3, "Variable Settings"))
		{
			// Conditions and setters use the inherited helpers, with the setters grouped under
			// "Set After Leaving".
			this.VariableConditions(target);
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Set After Leaving");
			this.VariableSetter(target);
			EditorGUILayout.Separator();

		}
		ORKEditor.EndFoldout();
		
		if (ORKEditor.BeginFoldoutInspector(ref fold7, "Quest Conditions"))
		{
			EditorAutomation.Automate(target.questCondition, this.baseEditor);
			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout();
		
		if (GUI.changed)
		{
			EditorUtility.SetDirty(target);
		}
	}
}
