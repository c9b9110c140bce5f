/*
 * Holds the options of a HUD that shows interactions: where it is placed, which source supplies
 * the interaction, which interactions count, and how the title is filled. SetData loads stored
 * data and also turns the stored useLayout and interactionAtPosition flags into a placement value.
 * The class creates both an InteractionHUDContent and an InteractionHUDInstance, and each receives
 * this object, so all of them read these fields. GetLayout depends on placement, and GetTitle
 * depends on the content passed in when the HUD is drawn.
 */
using System;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD Setting of HUD Type: 'Interaction'
	/// </summary>
	public class InteractionHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\nIf disabled, empty HUD elements will be hidden.", "")]
		[ORKEditorInfo("Interaction Settings", "Define the settings for this 'Interaction' HUD.", "")]
		public bool emptyElements;
		[ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
		public bool hideEmptyHUD;
		[ORKEditorHelp("Interact on Click", "A click on the HUD will start the first available interaction of the selected types.\nIf disabled, interaction's can't be started through the HUD.", "")]
		public bool interactClick;

		/// <summary>
		/// placement drives GetLayout. Only GUILayout returns a layout screen; every other value
		/// makes GetLayout return null.
		/// </summary>
		[ORKEditorHelp("HUD Placement", "Select where the HUD is displayed:\n- GUI Box: Using the bounds of the used GUI box.\n- GUI Layout: Using a GUI layout.\n- Interaction: At the position of the interaction's game object.\n- Player: At the position of the player's game object.", "")]
		[ORKEditorInfo(separator = true)]
		public InteractionHUDPlacement placement;

		/// <summary>
		/// Shown in the editor only when placement is GUILayout, which is also the only case in
		/// which GetLayout reads it.
		/// </summary>
		[ORKEditorLayout("placement", InteractionHUDPlacement.GUILayout, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;

		[ORKEditorHelp("Path to Child", "The HUD is positioned at a child object of the game object.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string interactionChildName;

		[ORKEditorHelp("Offset", "Offset added to the game object's position.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 interactionPositionOffset;

		[ORKEditorHelp("Interaction Source", "Select where the interaction is coming from:\n- Interaction Controller: Only from the 'Interaction Controller' of the player.\n- Cursor: Only from the game object the cursor is currently placed above.\n- Interaction Controller First: Uses both IC and cursor, checking the IC first.\n- Cursor First: Uses both IC and cursor, checking the cursor first.", "")]
		[ORKEditorInfo(separator = true, labelText = "Interactions")]
		public InteractionHUDSource interactionSource;

		[ORKEditorInfo(separator = true)]
		public InteractionCheck interaction;

		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorInfo(endFoldout = true, expandWidth = true, label = new string[] { "%n = name, %short name, %d == description, %i = icon" })]
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		public string[] title;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle;

		[ORKEditorInfo("Display Conditions", "Set when this HUD will be displayed.", "",
			endFoldout = true,
			labelText = "Variable Conditions")]
		public VariableCondition variableCondition;

		public HUDImageSettings image;

		[ORKEditorArray(false,
			"Add Interaction Element",
			"Adds an interaction element to this HUD.", "",
			"Remove",
			"Removes this interaction element.", "",
			foldout = true,
			isMove = true,
			isCopy = true,
			foldoutText = new string[]
			{
				"Interaction Element",
				"Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDInteraction[] element;


		#region Data / Types

		/// <summary>
		/// Sets every field to its default explicitly; the data constructor repeats the same
		/// defaults before it loads data.
		/// </summary>
		public InteractionHUDSetting()
		{
			this.emptyElements = false;
			this.hideEmptyHUD = false;
			this.interactClick = false;

			this.placement = InteractionHUDPlacement.GUIBox;

			this.interactionChildName = "";
			this.interactionPositionOffset = Vector2.zero;

			this.interactionSource = InteractionHUDSource.InteractionController;

			this.interaction = new InteractionCheck();

			this.useTitle = false;

			this.variableCondition = new VariableCondition();

			this.image = new HUDImageSettings();

			this.element = new HUDInteraction[0];
		}

		/// <summary>
		/// The defaults are assigned before SetData, so any key that is missing from data still
		/// leaves a defined value. For example, placement stays GUIBox unless the data sets it.
		/// </summary>
		public InteractionHUDSetting(DataObject data)
		{
			this.emptyElements = false;
			this.hideEmptyHUD = false;
			this.interactClick = false;

			this.placement = InteractionHUDPlacement.GUIBox;

			this.interactionChildName = "";
			this.interactionPositionOffset = Vector2.zero;

			this.interactionSource = InteractionHUDSource.InteractionController;

			this.interaction = new InteractionCheck();

			this.useTitle = false;

			this.variableCondition = new VariableCondition();

			this.image = new HUDImageSettings();

			this.element = new HUDInteraction[0];

			this.SetData(data);
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			if (data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			// A stored element list replaces the whole array, with one new HUDInteraction per
			// entry in stored order. A null list keeps the current elements.
			if (data.ContainsArray<DataObject>("interactionElement"))
			{
				DataObject[] elements = data.GetFileArray("interactionElement");
				if (elements != null)
				{
					this.element = new HUDInteraction[elements.Length];
					for (int i = 0; i < this.element.Length; i++)
					{
						this.element[i] = new HUDInteraction();
						this.element[i].SetData(elements[i]);
					}
				}
			}

			// Turns two stored flags into placement, and useLayout takes precedence. If useLayout
			// is true, placement becomes GUILayout whatever interactionAtPosition holds. If
			// useLayout is false and interactionAtPosition is true, it becomes Interaction. If
			// neither sets a value, placement keeps its current value.
			if (data.Contains<bool>("useLayout") || data.Contains<bool>("interactionAtPosition"))
			{
				bool check = false;
				data.Get("useLayout", ref check);
				if (check)
				{
					this.placement = InteractionHUDPlacement.GUILayout;
				}
				else
				{
					// Reuses the same local; this read runs only after useLayout came out false.
					data.Get("interactionAtPosition", ref check);
					if (check)
					{
						this.placement = InteractionHUDPlacement.Interaction;
					}
				}
			}
		}

		public override bool IsType(HUDType type)
		{
			return HUDType.Interaction == type;
		}

		#endregion
		#region Layout / Content / Instance

		public override GUIBaseLayout GetLayout()
		{
			if (InteractionHUDPlacement.GUILayout == this.placement)
			{
				return this.layout.GetScreen();
			}

			return null;
		}

		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new InteractionHUDContent(hud, this);
		}

		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			return new InteractionHUDInstance(settings, this);
		}

		/// <summary>
		/// Placeholders are replaced in the order %n, %sn, %d, %i. With a content named "Key" and
		/// short name "K", the title "%n (%sn)" becomes "Key (K)". Without content every
		/// placeholder is removed, so the same title becomes " ()".
		/// </summary>
		public override string GetTitle(IContentSimple content)
		{
			if (this.useTitle)
			{
				if(content != null)
				{
					return this.title[ORK.Game.Language]
						.Replace("%n", content.GetName())
						.Replace("%sn", content.GetShortName())
						.Replace("%d", content.GetDescription())
						.Replace("%i", content.GetIconTextCode());
				}
				return this.title[ORK.Game.Language]
					.Replace("%n", "")
					.Replace("%sn", "")
					.Replace("%d", "")
					.Replace("%i", "");
			}

			return "";
		}

		/// <summary>
		/// Reads neither instance nor placement. The HUD shows while the game runs, control is not
		/// blocked and the variable conditions pass, and the checks stop at the first one that
		/// fails.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return ORK.Game.Running
				&& !ORK.Control.Blocked
				&& this.variableCondition.CheckVariables();
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}
		#endregion
	}
}
