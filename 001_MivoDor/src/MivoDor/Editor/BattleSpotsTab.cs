/*
 * Shows ORK.BattleSpots in one scroll panel and handles two automation callbacks. One callback
 * keeps the player spot array the same length as the player group's maximum battle group size. The
 * other prints help text about additional spots.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class BattleSpotsTab : ORKEditorTab
	{
		public BattleSpotsTab()
		{
		}
		
		public override void ShowTab()
		{
			ClearShow();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.BattleSpots, this);
		}
		
		public override void AutomationCallback(string info)
		{
			if(info == "check:spots")
			{
				// Resizing keeps existing spots by index and fills any new slots. With 3 spots and
				// a maximum of 5, entries 0–2 are kept and 3–4 get new GroupSpots; with a maximum
				// of 2, the third entry is dropped.
				if(ORK.BattleSpots.playerSpot.Length != ORK.GameSettings.playerGroup.maxBattleGroup)
				{
					GroupSpots[] spots = ORK.BattleSpots.playerSpot;
					ORK.BattleSpots.playerSpot = new GroupSpots[ORK.GameSettings.playerGroup.maxBattleGroup];
					for(int i=0; i<ORK.BattleSpots.playerSpot.Length; i++)
					{
						if(i < spots.Length)
						{
							ORK.BattleSpots.playerSpot[i] = spots[i];
						}
						else
						{
							ORK.BattleSpots.playerSpot[i] = new GroupSpots();
						}
					}
				}
			}
			else if(info == "label:additional")
			{
				GUILayout.Label("Additional battle spots are used when a spot exceeding the number of defined spots is needed.\n" +
								"Use the random offset to vary different positions.");
			}
			else
			{
				// Any other info string is handled by the base class.
				base.AutomationCallback(info);
			}
		}
	}
}
