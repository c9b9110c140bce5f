/*
 * Draws the move AI tab: the list of move AIs, a drag bar, then the search settings and an editor
 * built by EditorAutomation.Automate for the selected setting. After the automated fields are
 * drawn, ShowSettings corrects the target check distances when detection is on: the first is set
 * to 0 and each later one is raised to at least the one before it. The selected setting is stored
 * in moveAI so that AutomationCallback can use it. For the "button:movecomopnent" key, that
 * callback draws a preset button only when the component type is Custom. The button fills in the
 * component name and method names for a wrapper component.
 */
using UnityEditor;
using UnityEngine;
using System;
using System.Linq;

namespace MivoDor.Editor
{
	public sealed class MoveAIsTab : ORKEditorTab
	{
		/// <summary>
		/// Setting last drawn by ShowSettings; AutomationCallback reads and edits it, and it is
		/// null until a valid entry has been shown.
		/// </summary>
		private AI.MoveAISetting moveAI;

		public MoveAIsTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.MoveAIs;
		}
		
		public override void ShowTab()
		{
			ClearShow();

			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.MoveAIs);
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();		
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();	
		}
		
		public override void ShowSettings()
		{
			if(index >= 0 && index < ORK.MoveAIs.Count)
			{
				moveAI = ORK.MoveAIs.Get(index);
				EditorAutomation.Automate(moveAI,this);
				// The correction runs after Automate, so values just typed are fixed in the same
				// pass; e.g. distances 4, 10, 6, 12 become 0, 10, 10, 12.
				if(moveAI.useDetection)
				{
					for(int i=0;i<moveAI.targetPositionCheck.targetCheck.Length;i++)
					{
						if(i == 0)
						{
							moveAI.targetPositionCheck.targetCheck[i].distance = 0;
						}
						else if(moveAI.targetPositionCheck.targetCheck[i].distance < moveAI.targetPositionCheck.targetCheck[i-1].distance)
						{
							moveAI.targetPositionCheck.targetCheck[i].distance = moveAI.targetPositionCheck.targetCheck[i-1].distance;
						}
					}
				}
			}		
		}
		

		public override void AutomationCallback(string info)
		{
			// The key must match the string exactly as spelled here; any other key goes to the
			// base class.
			if(info == "button:movecomopnent")
			{
				if(moveAI != null)
				{
					// The preset button only appears when the component type is Custom.
					if(MoveComponentType.Custom == moveAI.compType)
					{
						if(ORKEditor.MediumButton("Poly|Nav 2D",
							                          "Set up the component name and functions for the ORK PolyNav 2D Wrapper component.\nThe component isn't part of ORK Framework and must be added to the Unity project separately.\nPlease note that you also need PolyNav 2D in your Unity project.",""))
						{
							// Overwrites the name and the three method fields at once; any values
							// entered by hand before are lost.
							moveAI.compName = "ORKPolyNav2DWrapper";
							moveAI.compSpeedMethod = "SetSpeed";
							moveAI.compPositionMethod = "SetDestination";
							moveAI.compStopMethod = "Stop";
						}
					}
				}
			}
			else
				base.AutomationCallback(info);			
		}
	}
}
