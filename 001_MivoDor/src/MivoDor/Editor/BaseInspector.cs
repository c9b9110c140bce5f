/*
 * Draws a base Unity inspector whose helper methods edit the fields of interaction, condition and
 * combatant components. Each edited value is written straight back into the target component.
 * Nested settings objects are drawn by passing them to EditorAutomation.Automate together with the
 * shared baseEditor. BaseInit prepares a drawing pass: it initializes ORK from the project asset
 * if needed, clears baseEditor's show state, and can draw buttons that open or close all seven
 * foldout flags at once.
 */
namespace MivoDor.Editor
{
	using System;
    using UnityEngine;
    using UnityEditor;
	using MivoDor;
	using MivoDor.Behaviours;

	/// <summary>
	/// Default inspector.
	/// </summary>
	public class BaseInspector : UnityEditor.Editor
	{
		/// <summary>
		/// A single instance is shared by every Automate call in this inspector, and BaseInit
		/// resets its show state with ClearShow.
		/// </summary>
		protected BaseEditor baseEditor = new BaseEditor(true);

		/// <summary>
		/// Foldout states start open and are available to derived inspectors; in this class only
		/// the Close All and Open All buttons in BaseInit change them.
		/// </summary>
		protected bool fold1 = true;
		protected bool fold2 = true;
		protected bool fold3 = true;
		protected bool fold4 = true;
		protected bool fold5 = true;
		protected bool fold6 = true;
		protected bool fold7 = true;

		/// <summary>
		/// Initializes the baseEditor.
		/// </summary>
		public void BaseInit()
		{
			// Same as BaseInit(true), so the Close All and Open All buttons are drawn.
			this.BaseInit(true);
		}

		/// <summary>
		/// Initializes the baseEditor.
		/// </summary>
		public void BaseInit(bool showButtons)
		{
			// Loads the project asset and initializes ORK only while it is not yet instantiated,
			// so repeated drawing passes don't reinitialize it.
			if (!ORK.Instantiated)
			{
				ORK.Initialize(ORKAssetHelper.LoadORKProject());
			}

			// Resets the shared editor's show state before any Automate call in this pass draws
			// with it.
			this.baseEditor.ClearShow();

			if (showButtons)
			{
				// Both buttons set all seven fold flags together, and foldouts drawn later in the
				// same pass already see the new values.
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.Button("Close All"))
				{
					this.fold1 = false;
					this.fold2 = false;
					this.fold3 = false;
					this.fold4 = false;
					this.fold5 = false;
					this.fold6 = false;
					this.fold7 = false;
				}
				if (ORKEditor.Button("Open All"))
				{
					this.fold1 = true;
					this.fold2 = true;
					this.fold3 = true;
					this.fold4 = true;
					this.fold5 = true;
					this.fold6 = true;
					this.fold7 = true;
				}
				EditorGUILayout.EndHorizontal();
			}
		}

		/// <summary>
		/// Draws the event start settings
		/// </summary>
		public void EventStartSettings(BaseInteraction target)
		{
			// The start type is written back first, so the branch drawn below follows the value
			// just picked; start types not matched by any branch show only the orientation block.
			target.startType = (EventStartType)EditorGUILayout.EnumPopup(
                "Start Type", target.startType);
			target.inBlockedControl = EditorGUILayout.Toggle(
				"In Blocked Control", target.inBlockedControl);

			if (target.startType == EventStartType.Auto)
			{
				target.autoStartAfter = EditorGUILayout.FloatField(
					"Start After (s)", target.autoStartAfter);
				// Negative delays are clamped, so typing -2 stores 0.
				if (target.autoStartAfter < 0)
				{
					target.autoStartAfter = 0;
				}
			}
			else if (target.startType == EventStartType.OnClick)
			{
				target.overrideClickDistance = EditorGUILayout.Toggle(
					"Override Click Distance", target.overrideClickDistance);
				if (target.overrideClickDistance)
				{
					GUILayout.Label("0 = No click interaction");
					GUILayout.Label("-1 = No distance limit");
					target.maxClickDistance = EditorGUILayout.FloatField(
						"Max Click Distance", target.maxClickDistance);
					// Per the labels, 0 and -1 are special values; anything lower is clamped up,
					// so -5 becomes -1.
					if (target.maxClickDistance < -1)
					{
						target.maxClickDistance = -1;
					}
				}

				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Move To Interaction");
				target.useMoveToInteraction = EditorGUILayout.Toggle(
					"Move To Interaction", target.useMoveToInteraction);
				if (target.useMoveToInteraction)
				{
					target.destinationObject = (GameObject)EditorGUILayout.ObjectField(
						"Destination Object", target.destinationObject, typeof(GameObject), true);
					// Interaction radius and stop distance are offered only when no destination
					// object is assigned.
					if (target.destinationObject == null)
					{
						target.overrideInteractionRadius = EditorGUILayout.Toggle(
							"Override Interaction Radius", target.overrideInteractionRadius);
						if (target.overrideInteractionRadius)
						{
							target.interactionRadius = EditorGUILayout.FloatField(
								"Interaction Radius", target.interactionRadius);
						}
						
						target.overrideStopDistance = EditorGUILayout.Toggle(
							"Override Stop Distance", target.overrideStopDistance);
						if (target.overrideStopDistance)
						{
							target.stopDistance = EditorGUILayout.FloatField(
								"Stop Distance", target.stopDistance);
						}
					}

					target.overrideMoveToSpeed = EditorGUILayout.Toggle(
						"Override Speed", target.overrideMoveToSpeed);
					if (target.overrideMoveToSpeed)
					{
						// Creates a default speed (Walk, 5) the first time the override is
						// enabled, so Automate always has an instance to draw.
						if (target.moveToSpeed == null)
						{
							// Creates a default speed of Walk at 5 the first time the override is
							// enabled, so Automate always has an instance to draw.
							target.moveToSpeed = new MoveSpeed(
								MoveSpeedType.Walk, 5);
						}

						EditorAutomation.Automate(target.moveToSpeed, this.baseEditor);
					}
					else if (target.moveToSpeed != null)
					{
						target.moveToSpeed = null;
					}
				}
				else if (target.moveToSpeed != null)
				{
					target.moveToSpeed = null;
				}
			}
			else if (target.startType == EventStartType.ActionKey)
			{
				// keyToPress is stored as an index into the names returned by
				// ORK.InputKeys.GetNames(true).
				target.keyToPress = EditorGUILayout.Popup(
					"Key To Press", target.keyToPress, ORK.InputKeys.GetNames(true));

				target.keyPressInTrigger = EditorGUILayout.Toggle(
					"In Trigger", target.keyPressInTrigger);
				target.keyPressWhileColliding = EditorGUILayout.Toggle(
					"While Colliding", target.keyPressWhileColliding);
				// The collider and trigger options appear only when In Trigger is on, while Start
				// By Root Object is always shown.
				if (target.keyPressInTrigger)
				{
					target.startByCollider = EditorGUILayout.Toggle(
						"Start By Collider", target.startByCollider);
					target.startByTrigger = EditorGUILayout.Toggle(
						"Start By Trigger", target.startByTrigger);
				}
				target.startByRootObject = EditorGUILayout.Toggle(
					"Start By Root Object", target.startByRootObject);
			}
			else if (target.startType == EventStartType.DropItemAbility)
			{
				if (target is EventInteraction)
				{
					EditorGUILayout.HelpBox("The dropped ability/item is available in started game "
						+ "events as selected data via the 'action' selected key.", MessageType.Info);
				}

				target.dropType = (EventDropType)EditorGUILayout.EnumPopup(
					"Drop Type", target.dropType);
				// Automate edits either dropItem or dropAbility, depending on dropType. Consume
				// Item is offered only for items.
				if (target.dropType == EventDropType.Item)
				{
					EditorAutomation.Automate(target.dropItem, this.baseEditor);
					target.consumeDrop = EditorGUILayout.Toggle(
						"Consume Item", target.consumeDrop);
				}
				else if (target.dropType == EventDropType.Ability)
				{
					EditorAutomation.Automate(target.dropAbility, this.baseEditor);
				}
			}
			else if (target.startType == EventStartType.Interact
				|| target.startType == EventStartType.ActionOrAttack
				|| target.startType == EventStartType.ActionOrSpellItem
				|| target.startType == EventStartType.ActionOrAbility
				|| target.startType == EventStartType.ActionOrSkill
				|| target.startType == EventStartType.DifferentAction)
			{
				// Only Interact, ActionOrAttack and ActionOrSpellItem show the collider and
				// trigger toggles; the other three start types in this branch show only the root
				// object toggle.
				if (target.startType == EventStartType.Interact
					|| target.startType == EventStartType.ActionOrAttack
					|| target.startType == EventStartType.ActionOrSpellItem)
				{
					target.startByCollider = EditorGUILayout.Toggle(
						"Start By Collider", target.startByCollider);
					target.startByTrigger = EditorGUILayout.Toggle(
						"Start By Trigger", target.startByTrigger);
				}

				target.startByRootObject = EditorGUILayout.Toggle(
					"Start By Root Object", target.startByRootObject);

				// The help box reads useOtherObject before the toggle below updates it, so a
				// change shows on the next repaint.
				if (target.useOtherObject)
				{
					EditorGUILayout.HelpBox("The event will be started by other objects.\n"
						+ "You can check the starting object by name or tag, and if defined "
						+ "components are attached.", MessageType.Info);
				}
				else
				{
					EditorGUILayout.HelpBox("The event will be started by the player.", MessageType.Info);
				}

				target.useOtherObject = EditorGUILayout.Toggle("Start by Other", target.useOtherObject);

				if (target.useOtherObject)
				{
					// The check object is created when Start by Other is turned on and set back to
					// null when it is off.
					if (target.startObjectCheck == null)
					{
						target.startObjectCheck = new EventStartObject();
					}

					target.startObjectCheck.checkName = EditorGUILayout.Toggle(
						"Check Name/Tag", target.startObjectCheck.checkName);
					if (target.startObjectCheck.checkName)
					{
						target.startObjectCheck.isTag = EditorGUILayout.Toggle(
							"Is Tag", target.startObjectCheck.isTag);
						target.startObjectCheck.name = EditorGUILayout.TextField(
							"Name/Tag", target.startObjectCheck.name);
					}
					if (ORKEditor.Button(new GUIContent("Add Component Check", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
					{
						// Appends an empty component name for the user to fill in.
						ArrayHelper.Add(ref target.startObjectCheck.components, "");
					}
					for (int cnt = 0; cnt < target.startObjectCheck.components.Length; cnt++)
					{
						EditorGUILayout.BeginHorizontal();
						if (ORKEditor.Button(new GUIContent(
							"Remove", EditorContent.Instance.RemoveIcon), ORKEditor.W_SMALL_BUTTON))
						{
							// Removing shortens the array, so the row's horizontal group is closed
							// and the loop stops to avoid indexing past the end; the remaining
							// rows are drawn on the next pass.
							ArrayHelper.RemoveAt(ref target.startObjectCheck.components, cnt);
							EditorGUILayout.EndHorizontal();
							break;
						}
						target.startObjectCheck.components[cnt] = 
							EditorGUILayout.TextField(target.startObjectCheck.components[cnt]);
						EditorGUILayout.EndHorizontal();
					}
				}
				else
				{
					target.startObjectCheck = null;
				}
			}
			
			// The orientation block is drawn for every start type.
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("Orientation (Player)");

			target.horizontalPlane.type = (HorizontalPlaneOverrideType)
				EditorGUILayout.EnumPopup("Horizontal Plane", target.horizontalPlane.type);

			target.useFront = EditorGUILayout.Toggle("Front", target.useFront);
			target.useBack = EditorGUILayout.Toggle("Back", target.useBack);
			target.useLeft = EditorGUILayout.Toggle("Left", target.useLeft);
			target.useRight = EditorGUILayout.Toggle("Right", target.useRight);

			EditorGUILayout.Separator();
		}

		/// <summary>
		/// Draws the variable conditions.
		/// </summary>
		public void VariableConditions(BaseConditionComponent target)
		{
			GUILayout.Label("General Condition Settings", EditorStyles.boldLabel);

			target.autoDestroy = EditorGUILayout.Toggle("Auto Destroy", target.autoDestroy);
			// Repeat Check and its interval are shown only when Auto Destroy is on;
			// destroyCheckTime is not clamped.
			if (target.autoDestroy)
			{
				target.repeatDestroy = EditorGUILayout.Toggle("Repeat Check", target.repeatDestroy);
				if (target.repeatDestroy)
				{
					target.destroyCheckTime = EditorGUILayout.FloatField(
						"Check Every (s)", target.destroyCheckTime);
				}
			}

			EditorGUILayout.Separator();
			GUILayout.Label("Variable Conditions", EditorStyles.boldLabel);

			target.checkObjectVariables = EditorGUILayout.Toggle(
				"Check Object Variables", target.checkObjectVariables);

			// The condition object is drawn through Automate with the shared editor state.
			EditorAutomation.Automate(target.variableCondition, this.baseEditor);
		}

		/// <summary>
		/// Draws the variable setter.
		/// </summary>
		public void VariableSetter(BaseConditionComponent target)
		{
			target.setObjectVariables = EditorGUILayout.Toggle(
					"Set Object Variables", target.setObjectVariables);

			// The setter object is drawn through Automate after its toggle.
			EditorAutomation.Automate(target.variableSetter, this.baseEditor);
		}

		/// <summary>
		/// Draws the battle combatant.
		/// </summary>
		public void BattleCombatant(BattleCombatant bc)
		{
			// The whole combatant is drawn by Automate, with no fields handled by hand.
			EditorAutomation.Automate(bc, this.baseEditor);
		}
	}
}
