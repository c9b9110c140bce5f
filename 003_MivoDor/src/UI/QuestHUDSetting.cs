/*
 * Holds the options of a HUD that lists quest elements, and gives them to the runtime HUD code.
 * SetData loads the image settings and the element list from stored data, and QuestHUDContent
 * receives this object to draw from these fields. The HUD is visible only while the game runs and
 * both the game state and the variable conditions pass. An empty HUD is hidden according to
 * hideEmptyHUD.
 */
using System;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD Setting of HUD Type: 'Quest'
	/// </summary>
	public class QuestHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\nIf disabled, empty HUD elements will be hidden.", "")]
		[ORKEditorInfo("Quest Settings", "Define the settings for this 'Quest' HUD.", "")]
		public bool emptyElements = false;
		[ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
		public bool hideEmptyHUD = false;

		/// <summary>
		/// Shown under the useLayout check group; GetLayout reads it only when useLayout is on.
		/// </summary>
		[ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useLayout = false;

		/// <summary>
		/// Holds one title per language, indexed by ORK.Game.Language in GetTitle, so it needs an
		/// entry at that index while useTitle is on.
		/// </summary>
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		[ORKEditorArray(ORKDataType.String)]
		[ORKEditorInfo(endFoldout = true, expandWidth = true)]
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		public string[] title;
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		[ORKEditorInfo(
			"Display Conditions", "Set when this HUD will be displayed.", "",
			"Required Game State", "Check for defined game states, e.g. being in battle, player controls being enabled, etc.", "",
			endFoldout = true)]
		public GameState gameState = new GameState(Consider.No);
		[ORKEditorInfo(
			"Variable Conditions", "Check for defined variable conditions.", "",
			endFoldout = true,
			endFolds = 2)]
		public VariableCondition variableCondition = new VariableCondition();

		public HUDImageSettings image = new HUDImageSettings();

		[ORKEditorArray(false,
			"Add Quest Element",
			"Adds a quest element to this HUD.", "",
			"Remove",
			"Removes this quest element.", "",
			foldout = true,
			isMove = true,
			isCopy = true,
			foldoutText = new string[]
			{
				"Quest Element",
				"Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDQuest[] element = new HUDQuest[0];
		

		public QuestHUDSetting()
		{

		}

		#region Data / Types

		public QuestHUDSetting(DataObject data)
		{
			this.SetData(data);
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The background image is read from the same data object, and only when it carries a
			// showBackground flag.
			if (data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			// A stored element list replaces the whole array, with one new HUDQuest per entry in
			// stored order. An empty list leaves zero elements, and a null list keeps the current
			// array.
			if (data.ContainsArray<DataObject>("questElement"))
			{
				DataObject[] elements = data.GetFileArray("questElement");
				if (elements != null)
				{
					this.element = new HUDQuest[elements.Length];
					for (int i = 0; i < this.element.Length; i++)
					{
						this.element[i] = new HUDQuest();
						this.element[i].SetData(elements[i]);
					}
				}
			}
		}

		public override bool IsType(HUDType type)
		{
			return HUDType.Quest == type;
		}

		#endregion
		#region Layout / Content

		public override GUIBaseLayout GetLayout()
		{
			if (this.useLayout)
			{
				return this.layout.GetScreen();
			}

			return null;
		}

		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new QuestHUDContent(hud, this);
		}

		/// <summary>
		/// The content argument is not read; the result is the title for the current language, or
		/// an empty string when titles are off.
		/// </summary>
		public override string GetTitle(IContentSimple content)
		{
			if (this.useTitle)
			{
				return this.title[ORK.Game.Language];
			}

			return "";
		}

		/// <summary>
		/// The checks run in order and stop at the first failure; the instance argument is not
		/// read.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return ORK.Game.Running && this.gameState.Check() && this.variableCondition.CheckVariables();
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}

		#endregion
	}
}
