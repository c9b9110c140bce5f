/*
 * Draws the Unity inspector for a DamageDealer and writes every edit straight into the component's
 * public fields. OnInspectorGUI passes the target to ShowSettings, which records an undo step,
 * runs the base setup and then draws up to three foldouts: collision, always-on and destroy
 * options; damage options; and activation tags. Whether the always-on toggle is set decides which
 * sections appear, though hidden fields keep their stored values. Every add/remove list returns
 * early after a removal, and any GUI change marks the target dirty so Unity saves it.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

[CustomEditor(typeof(DamageDealer))]
public class DamageDealerInspector : BaseInspector
{
	public override void OnInspectorGUI ()
	{
		this.ShowSettings (this.target as DamageDealer);
	}
	
	private void ShowSettings (DamageDealer target)
	{
		// Recording before any field is assigned lets all edits made during this GUI pass be
		// undone as one step.
		Undo.RecordObject (target, "Change to 'Damage Dealer' on " + target.name);
		
		this.BaseInit ();

		if (ORKEditor.BeginFoldoutInspector (ref fold1, "Collision Settings"))
		{
			target.type = (DamageDealerType)EditorGUILayout.EnumPopup ("Type", target.type);

			// A missing component gives null, and null fails every 'is' test, so only box, sphere
			// or capsule 3D colliders and box or circle 2D colliders offer collider growth; a
			// MeshCollider, for example, takes the else branch.
			if (target.GetComponent<Collider>() is BoxCollider ||
			    target.GetComponent<Collider>() is SphereCollider ||
			    target.GetComponent<Collider>() is CapsuleCollider ||
			    target.GetComponent<Collider2D>() is BoxCollider2D ||
			    target.GetComponent<Collider2D>() is CircleCollider2D)
			{
				target.changeCollider = EditorGUILayout.Toggle("Change Collider", target.changeCollider);
				
				if (target.changeCollider)
				{
					target.expand = EditorGUILayout.FloatField("World Units per Second", target.expand);
				}
			}
			else
			{
				// Forcing the flag off means a stored true can't remain on a collider shape that
				// isn't supported.
				target.changeCollider = false;
			}

			EditorGUILayout.Separator();

			ORKEditor.BoldLabel ("Environmental Damage (Always On)");

			string info = "You can enable a damage dealer to do environmental damage.\nThe damage dealer will always be acitvated without having an action fired.\nYou can use this to create traps, hazardous areas or add contact damage to combatants.\nAn environmental damage dealer always requires a combatant - you can either define a combatant here, or let the damage dealer find a 'CombatantComponent' attached to the game object (e.g. when on an already spawned combatant).\nThe combatant needs to know the selected ability (not used as a base/counter attack) and be able to use it.";

			EditorGUILayout.HelpBox(info, MessageType.Info);

			target.alwaysOn = EditorGUILayout.Toggle ("Always On", target.alwaysOn);

			if (target.alwaysOn)
			{
				target.alwaysOnAbilityID = EditorGUILayout.Popup("Ability", target.alwaysOnAbilityID, ORK.GetTypedNames(ORKDataType.Ability, true));

				target.alwaysOnConsumeCosts = EditorGUILayout.Toggle("Consume Costs", target.alwaysOnConsumeCosts);

				target.setCombatant = EditorGUILayout.Toggle ("Set Combatant", target.setCombatant);

				if (target.setCombatant)
				{
					// The combatant settings are created here the first time so that Automate
					// below always has an instance to draw.
					if (target.combatantSetting == null)
					{
						target.combatantSetting = new CombatantInit();
					}

					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);

					ORKEditor.BoldLabel("Combatant Settings");

					target.factionID = EditorGUILayout.Popup ("Faction", target.factionID, ORK.Factions.GetNames(true));

					EditorAutomation.Automate(target.combatantSetting, this.baseEditor);

					EditorGUILayout.EndVertical();
				}
			}

			EditorGUILayout.Separator();

			ORKEditor.BoldLabel ("Destroy Settings");

			target.destroyAfterTime = EditorGUILayout.Toggle ("After Time", target.destroyAfterTime);
			
			if (target.destroyAfterTime)
			{
				target.destroyTime = EditorGUILayout.FloatField ("Destroy Time (s)", target.destroyTime);
				
				// Negative input is clamped, so typing -2 stores 0.
				if (target.destroyTime < 0.0f)
				{
					target.destroyTime = 0.0f;
				}
			}

			target.destroyOnDamage = EditorGUILayout.Toggle ("On Damage", target.destroyOnDamage);
			target.destroyOnCollision = EditorGUILayout.Toggle ("On Collision", target.destroyOnCollision);

			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout ();

		if (ORKEditor.BeginFoldoutInspector (ref fold2, "Damage Settings"))
		{
			target.zoneFromChildren = EditorGUILayout.Toggle ("Damage Zone From Children", target.zoneFromChildren);
			target.zoneFromParent = EditorGUILayout.Toggle ("Damage Zone From Parent", target.zoneFromParent);

			if (!target.alwaysOn)
			{

				EditorGUILayout.Separator();
				ORKEditor.BoldLabel ("Auto Activate on Action");
		        
				target.autoField = EditorGUILayout.Toggle("Field", target.autoField);
				target.autoTurnBased = EditorGUILayout.Toggle("Turn Based Battles", target.autoTurnBased);
				target.autoActiveTime = EditorGUILayout.Toggle("Active Time Battles", target.autoActiveTime);
				target.autoRealTime = EditorGUILayout.Toggle("Real Time Battles", target.autoRealTime);
				target.autoPhase = EditorGUILayout.Toggle("Phase Battles", target.autoPhase);
		        
				target.autoGridBattles = (Consider)EditorGUILayout.EnumPopup ("Grid Battles", target.autoGridBattles);
			}

			EditorGUILayout.Separator();

			target.oneTimeDamage = EditorGUILayout.Toggle ("One Time Damage", target.oneTimeDamage);

			target.oneTarget = EditorGUILayout.Toggle ("One Target", target.oneTarget);

			// Resetting targets only matters when hits are limited per target or to one target, so
			// the option is shown only then.
			if (target.oneTimeDamage || target.oneTarget)
			{
				target.resetTargets = EditorGUILayout.Toggle("Reset Targets", target.resetTargets);

				if (target.resetTargets)
				{
					target.targetResetTime = EditorGUILayout.FloatField("Reset After (s)", target.targetResetTime);

					if (target.targetResetTime < 0.0f)
					{
						target.targetResetTime = 0.0f;
					}
				}
			}


			EditorGUILayout.Separator();

			// The repeat interval is offered only for the two trigger types, and negative values
			// are clamped to 0.
			if (DamageDealerType.Trigger == target.type || DamageDealerType.VariousTrigger == target.type)
			{
				target.damageEvery = EditorGUILayout.FloatField("Damage Every (s)", target.damageEvery);

				if (target.damageEvery < 0.0f)
				{
					target.damageEvery = 0.0f;
				}
			}

			EditorGUILayout.Separator();

			// Always-on dealers use the single ability chosen above, so action-based activation,
			// abilities and items are hidden for them.
			if (!target.alwaysOn)
			{
				target.baseAttack = EditorGUILayout.Toggle ("Base Attack", target.baseAttack);
				target.counterAttack = EditorGUILayout.Toggle ("Counter Attack", target.counterAttack);

				EditorGUILayout.Separator();
				
				if (ORKEditor.Button (new GUIContent ("Add Ability", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
				{
					// A new entry starts at index 0, the first name in the ability popup.
					ArrayHelper.Add(ref target.abilityID, 0);
				}
				for (int i = 0; i < target.abilityID.Length; i++)
				{
					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
					if (ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
					{
						// After removing entry i, the open vertical group and the foldout are
						// closed to keep GUILayout's begin/end calls balanced. The target is
						// marked dirty, and the method returns so the loop never reads past the
						// shortened array. The rest of the inspector is skipped until the next
						// repaint.
						ArrayHelper.RemoveAt(ref target.abilityID, i);
						EditorGUILayout.EndVertical();
						ORKEditor.EndFoldout ();
						EditorUtility.SetDirty (target);
						return;
					}
					target.abilityID[i] = EditorGUILayout.Popup ("Ability", target.abilityID[i], ORK.GetTypedNames(ORKDataType.Ability, true));
					EditorGUILayout.Separator();
					EditorGUILayout.EndVertical();
				}

				EditorGUILayout.Separator();

				if (ORKEditor.Button (new GUIContent ("Add Item", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
				{
					ArrayHelper.Add(ref target.itemID, 0);
				}
				for (int i = 0; i < target.itemID.Length; i++)
				{
					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
					if (ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
					{
						ArrayHelper.RemoveAt(ref target.itemID, i);
						EditorGUILayout.EndVertical();
						ORKEditor.EndFoldout ();
						EditorUtility.SetDirty (target);
						return;
					}
					target.itemID[i] = EditorGUILayout.Popup ("Item", target.itemID[i], ORK.GetTypedNames(ORKDataType.Item, true));
					EditorGUILayout.Separator();
					EditorGUILayout.EndVertical();
				}
			}

			EditorGUILayout.Separator();
		}
		ORKEditor.EndFoldout ();

		if (!target.alwaysOn)
		{
			if (ORKEditor.BeginFoldoutInspector (ref fold3, "Activation Tags"))
			{
				string info = "You can enable damage dealers via tags, without setting them up for a specific ability or item.\nThe damage dealer will be activated/deactivated if one of the tags is used in an 'Activate Damage Dealer' step or auto activation settings of a battle event.";

				EditorGUILayout.HelpBox(info, MessageType.Info);

				if (ORKEditor.Button (new GUIContent ("Add Tag", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
				{
					// A new tag starts as an empty string.
					ArrayHelper.Add(ref target.activationTag, "");
				}
				for (int i = 0; i < target.activationTag.Length; i++)
				{
					EditorGUILayout.BeginHorizontal();
					if (ORKEditor.Button(new GUIContent("Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
					{
						// This uses the same early exit as the ability and item lists, except that
						// it closes a horizontal row instead of a vertical box.
						ArrayHelper.RemoveAt(ref target.activationTag, i);
						EditorGUILayout.EndHorizontal();
						ORKEditor.EndFoldout ();
						EditorUtility.SetDirty (target);
						return;
					}
					target.activationTag[i] = EditorGUILayout.TextField(target.activationTag[i]);
					EditorGUILayout.EndHorizontal();
				}

				EditorGUILayout.Separator();
			}
			ORKEditor.EndFoldout ();
		}

		// Marking the target dirty makes Unity keep the changed field values.
		if (GUI.changed)
		{
			EditorUtility.SetDirty (target);
		}
	}
}
