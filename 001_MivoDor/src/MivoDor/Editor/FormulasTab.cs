/*
 * Editor tab for formulas: the formula at the selected index is shown in a node editor whose add
 * and remove callbacks write into that formula's step array. Beneath the nodes, a scroll area
 * draws either the selected step's settings or the formula's own. A test panel builds a user and a
 * target combatant from CombatantInit settings, plus optional ability or item selected data, runs
 * Calculate and shows the result. The cached formula, last index and test inputs persist between
 * repaints until Reloaded resets them. The list can be filtered by formula type through filter
 * slot 0.
 */
using System;
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Formulas;
using MivoDor.Formulas.Steps;
using MivoDor.AI;

namespace MivoDor.Editor
{
	public sealed class FormulasTab : ORKEditorTab
	{
		/// <summary>
		/// Test-only settings for the data stored under the 'action' selected key; the layout
		/// attributes show abilityID and abilityLevel only for Ability, and item only for Item.
		/// </summary>
		public class FormulaTestSelectedData : BaseData
		{
			public enum ActionType
			{
				None, Ability, Item
			}
			
			[ORKEditorHelp("Action Type", "Select what will be passed on to the formula as selected data with the 'action' selected key:\n" +
				"- None: Nothing.\n" +
				"- Ability: An ability.\n" +
				"- Item: An item, equipment, currency, etc.", "")]
			public ActionType type = ActionType.None;
			[ORKEditorHelp("Ability", "Select the ability that will be used.", "")]
			[ORKEditorInfo(ORKDataType.Ability)]
			[ORKEditorLayout("type", ActionType.Ability)]
			public int abilityID = 0;
			[ORKEditorHelp("Ability Level", "Define the ability level that will be used.", ""), ORKEditorLayout(endCheckGroup = true), ORKEditorLimit(1, false)]
			public int abilityLevel = 1;
			[ORKEditorLayout("type", ActionType.Item, endCheckGroup = true)]
			public ItemGainSimple item = new ItemGainSimple();
			
			
			/// <summary>
			/// Creates the selected data for the test.
			/// </summary>
			/// <returns>The selected data handler.</returns>
			public SelectedDataHandler Create()
			{
				// Ability data comes from a new AbilityShortcut in the Normal state at the chosen
				// level; item data is stored under the Action key and built from the item's
				// shortcut.
				if(ActionType.Ability == this.type)
				{
					AbilityShortcut shortcut = new AbilityShortcut(this.abilityID, this.abilityLevel, AbilityState.Normal);
					return shortcut.GetSelectedData();
				}
				else if(ActionType.Item == this.type)
				{
					return SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this.item.CreateShortcut());
				}
				// With None the formula call receives null selected data.
				return null;
			}
		}
		
		
		// the current formula
		private Formula formula = null;
		// the node editor
		private ORKNodeEditor nodeEditor;
		// the last selected index
		private int lastIndex = -1;
		// the formula test calculation variables
		private float initialValue = 0.0f;
		/// <summary>
		/// Settings from which new user and target combatants are created on each test calculation.
		/// </summary>
		private CombatantInit user = new CombatantInit();
		private CombatantInit target = new CombatantInit();
		private FormulaTestSelectedData selectedData = new FormulaTestSelectedData();
		private float result = 0.0f;
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FormulasTab"/> class.
		/// </summary>
		public FormulasTab() : base()
		{
			// One filter slot, read back as useFilter[0] and filterID[0] by ShowFilter and
			// CheckFilterCondition.
			this.filter = new ORKEditorTab.FilteredList(1);
			this.type = ORKDataType.Formulas;
			// The node editor calls AddNode and RemoveNode, so node changes land in the current
			// formula's step array; the available node types come from FormulaStepHelper.
			this.nodeEditor = new ORKNodeEditor(AddNode, RemoveNode);
			this.nodeEditor.SetNodeInfos(FormulaStepHelper.GetSteps());
		}

		/// <summary>
		/// Clears the cached formula, result and test combatants; lastIndex of -1 forces the next
		/// ShowSettings to fetch the formula again even if index is unchanged.
		/// </summary>
		public override void Reloaded()
		{
			this.formula = null;
			this.initialValue = 0.0f;
			this.user = new CombatantInit();
			this.target = new CombatantInit();
			this.result = 0.0f;
			this.lastIndex = -1;
		}
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Formulas);
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
			// Any GUI change during this pass triggers a repaint of the whole window.
			if(GUI.changed)
			{
				ORKWindow.Instance().Repaint();
			}
		}
		public override void ShowSettings()
		{
			if(this.index >= 0 && this.index < ORK.Formulas.Count)
			{
				// The formula is fetched and Selected reset only when the index changes, since
				// reassigning Selected every pass would discard a step the user picked in the node
				// editor.
				if(this.index != this.lastIndex)
				{
					this.formula = ORK.Formulas.Get(this.index);
					this.nodeEditor.Selected = this.formula;
					this.lastIndex = this.index;
					// Null steps become comment steps once per selection, so the node editor never
					// receives a null entry; a three-step array with index 1 null ends with a
					// comment step at 1 and one warning.
					for(int i = 0; i < this.formula.step.Length; i++)
					{
						if(this.formula.step[i] == null)
						{
							this.formula.step[i] = new CommentStep()
							{
								comment = "null node loaded"
							};
							Debug.LogWarning("Replacing null node at index " + i + " with comment node.\n"
								+ "This can be the result of a custom node script that has been removed from the project.\n"
								+ "Saving the formula will also save the comment the node.");
						}
					}
				}
			}
			else
			{
				// An out-of-range index, such as -1 with nothing selected, clears the formula so
				// nothing below is drawn.
				this.formula = null;
			}
			if(this.formula != null)
			{
				// The settings area below is drawn only when ShowNodes returns true.
				if(this.nodeEditor.ShowNodes(this.formula, this.formula.step))
				{
					ORKWindow.Instance().FormulaDrag();
					this.ShowSearchSettings();
					// The scroll area's height is the window's formulaDrag value, read after
					// FormulaDrag is called.
					this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll, 
					GUILayout.Height(ORKWindow.Instance().formulaDrag.value));
					if(this.nodeEditor.Selected != null)
					{
						// A non-null NewStartNode means a limited node view; the button clears it
						// to show every node again.
						if(this.nodeEditor.NewStartNode != null && ORKEditor.Button("View All Nodes", "Exits the current limited node view and displays all nodes.", ""))
						{
							this.nodeEditor.NewStartNode = null;
						}
						// For a selected step, the 'active' field is drawn first and the remaining
						// settings only while the step is enabled; when the formula itself is
						// selected, its settings are drawn directly.
						if(this.nodeEditor.Selected != this.formula)
						{
							string[] title = EditorAttributes.GetTypeHelpText(this.nodeEditor.Selected.GetType());
							
							if(this.BeginFoldout(title[0], title[1], title[2], true))
							{
								EditorAutomation.Automate("active", this.nodeEditor.Selected, this, true);
								if(this.nodeEditor.Selected.IsEnabled)
								{
									EditorGUILayout.Separator();
									EditorAutomation.Automate(this.nodeEditor.Selected, this);
								}
								EditorGUILayout.Separator();
							}
							this.EndFoldout();
						}
						else
						{
							EditorAutomation.Automate(this.nodeEditor.Selected, this);
						}
						if(this.BeginFoldout("Test Formula", "Run a test calculation using selected combatants.", "", true))
						{
							if(ORKEditor.Button("Calculate", "Calculate this formula using the selected user and target combatant.", ""))
							{
								// Each click creates new combatants in new groups at Vector3.zero
								// and new selected data, and the result stays displayed until the
								// next click or a reload.
								this.result = this.formula.Calculate(new FormulaCall(this.initialValue, 
										this.user.Create(new Group(), false, Vector3.zero),
										this.target.Create(new Group(), false, Vector3.zero),
										this.selectedData.Create())
								);
							}
							ORKEditor.BoldLabel("Result: " + this.result);
							EditorGUILayout.Separator();
							ORKEditor.Field<float>("Initial Value", ref this.initialValue, 
							                       "The initial value passed to the formula.\nThe formula will use the initial value as it's base and start the calculation with that value.", "", null, this);
							if(this.BeginFoldout("User", "Select the user of the formula.", "", true))
							{
								EditorAutomation.Automate(this.user, this);
								EditorGUILayout.Separator();
							}
							this.EndFoldout();
							if(this.BeginFoldout("Target", "Select the target of the formula.", "", true))
							{
								EditorAutomation.Automate(this.target, this);
								EditorGUILayout.Separator();
							}
							this.EndFoldout();
							if(this.BeginFoldout("Selected Data", "Select the selected data that will be stored in the 'action' selected key when using the formula.", "", true))
							{
								EditorAutomation.Automate(this.selectedData, this);
								EditorGUILayout.Separator();
							}
							this.EndFoldout();
							EditorGUILayout.Separator();
						}
						this.EndFoldout();
					}
					EditorGUILayout.EndScrollView();
				}
			}
		}


		public override void InstanceCallback(string info, object instance)
		{
			if(info == "buttons:randomstep")
			{
				if(instance is RandomStep)
				{
					if(ORKEditor.Button("Add Step", "Adds a random step to the list.", ""))
					{
						// Appends -1 as the new entry of the random array.
						ArrayHelper.Add(ref ((RandomStep)instance).random, -1);
					}
					// Hidden when only one entry remains, so this button never removes the last
					// one.
					if(((RandomStep)instance).random.Length > 1 && ORKEditor.Button("Remove Step", "Removes the last random step from the list.", ""))
					{
						ArrayHelper.RemoveAt(ref ((RandomStep)instance).random, ((RandomStep)instance).random.Length - 1);
					}
				}
			}
			else
			{
				base.InstanceCallback(info, instance);
			}
		}
		
		/// <summary>
		/// Returns the updated step array to the node editor, or null when no formula is loaded or
		/// the node isn't a formula step, leaving the array untouched.
		/// </summary>
		public BaseNode[] AddNode(BaseNode node)
		{
			if(this.formula != null && node is BaseFormulaStep)
			{
				ArrayHelper.Add(ref this.formula.step, node as BaseFormulaStep);
				return this.formula.step;
			}
			return null;
		}
		
		/// <summary>
		/// Same contract as AddNode, but removes the step from the array instead.
		/// </summary>
		public BaseNode[] RemoveNode(BaseNode node)
		{
			if(this.formula != null && node is BaseFormulaStep)
			{
				ArrayHelper.Remove(ref this.formula.step, node as BaseFormulaStep);
				return this.formula.step;
			}
			return null;
		}
		
		
		public override void ShowFilter()
		{
			// The toggle and popup write into filter slot 0; the popup's chosen index is stored as
			// the formula type ID.
			this.filter.useFilter[0] = EditorGUILayout.Toggle("Formula Type", this.filter.useFilter[0]);
			ORKEditor.CheckHelpText("Formula Type", "Filter the formula list by formula type.", "");
			if(this.filter.useFilter[0])
			{
				this.filter.filterID[0] = EditorGUILayout.Popup(this.filter.filterID[0], ORK.FormulaTypes.GetNames(true));
				ORKEditor.CheckHelpText("Formula Type", "Select the formula type the list will be filtered by.", "");
			}
		}
		protected override bool CheckFilterCondition(int index)
		{
			// An entry passes when filtering is off or its typeID equals the chosen ID; with
			// filterID 2, only formulas of type 2 stay listed.
			return !this.filter.useFilter[0] || this.filter.filterID[0] == ORK.Formulas.Get(index).typeID;
		}
	}
}
