using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Game controls are a single settings object with no list, so this tab draws only search and
	/// settings, without the horizontal list layout.
	/// </summary>
	public sealed class GameControlsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GameControlsTab"/> class.
		/// </summary>
		public GameControlsTab() : base()
		{
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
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
			EditorAutomation.Automate(ORK.GameControls, this);
		}

		public override void AutomationCallback(string info)
		{
			// The key must match the string passed in by the automated settings exactly. The
			// button appears only for the Custom component type. Clicking it fills in the
			// component name and its speed, destination and stop method names. All other keys go
			// to the base class.
			if(info == "button:movecomopnent")
			{
				if (MoveComponentType.Custom == ORK.GameControls.interaction.moveToInteraction.compType)
				{
					if (ORKEditor.MediumButton("Poly|Nav 2D", "Set up the component name and functions for the ORK PolyNav 2D Wrapper component.\n"
						+ "The component isn't part of ORK Framework and must be added to the Unity project separately.\nPlease note that you also need Poly|Nav 2D in your Unity project.", ""))
					{
						ORK.GameControls.interaction.moveToInteraction.compName = "ORKPolyNav2DWrapper";
						ORK.GameControls.interaction.moveToInteraction.compSpeedMethod = "SetSpeed";
						ORK.GameControls.interaction.moveToInteraction.compPositionMethod = "SetDestination";
						ORK.GameControls.interaction.moveToInteraction.compStopMethod = "Stop";
					}
				}
			}
			else
			{
				base.AutomationCallback (info);
			}
		}
	}
}
