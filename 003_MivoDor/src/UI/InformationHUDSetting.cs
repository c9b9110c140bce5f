/*
 * Holds the editor-set options of a HUD that shows information elements, and hands them to the
 * runtime HUD code. SetData fills the fields from a stored DataObject, and the HUD system then
 * asks this object for its layout, content, title, visibility and empty-HUD behaviour.
 * CreateContent gives this instance to InformationHUDContent, so that content reads the same field
 * values that are set here.
 */
using System;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD Setting of HUD Type: 'Information'
	/// </summary>
	public class InformationHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\nIf disabled, empty HUD elements will be hidden.", "")]
		[ORKEditorInfo("Information Settings", "Define the settings for this 'Information' HUD.", "")]
		public bool emptyElements = false;
		[ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
		public bool hideEmptyHUD = false;

		[ORKEditorHelp("Auto Update", "The HUD will automatically be updated (i.e. recalculated) periodically.\nUse this if you use information text codes that need regular updates (e.g. #time).", "")]
		public bool autoUpdate = false;
		/// <summary>
		/// Sits in an editor check group on autoUpdate, so it is shown only while autoUpdate is on;
		/// the default of 1 asks for one update per second.
		/// </summary>
		[ORKEditorHelp("Update Interval (s)", "The time in seconds between HUD updates.", "")]
		[ORKEditorInfo(indent = true)]
		[ORKEditorLayout("autoUpdate", true, endCheckGroup = true)]
		public float updateInterval = 1;
		[ORKEditorHelp("Update By Inventory", "Changes in the player's inventory will update this HUD.", "")]
		public bool updateByInventory = false;
		[ORKEditorHelp("Update By Variables", "Changes in the global game variables will update this HUD.", "")]
		public bool updateByVariables = false;
		[ORKEditorHelp("Update By Group", "Changes in the player group will update this HUD.", "")]
		public bool updateByGroup = false;

		/// <summary>
		/// The editor limit holds this at 0 or above; 0 sets no minimum gap between two updates.
		/// </summary>
		[ORKEditorHelp("Min. Update Timeout (s)", "The time in seconds that'll at least be between 2 HUD udpates.\nUse this setting to improve performance when a HUD is often udpated.", "")]
		[ORKEditorLimit(0, false)]
		public float minUpdateTimeout = 0f;

		/// <summary>
		/// Shown under the useLayout check group; GetLayout reads it only when useLayout is true.
		/// </summary>
		[ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useLayout = false;

		/// <summary>
		/// Holds one title per language. GetTitle indexes it with ORK.Game.Language, so while
		/// useTitle is on it needs an entry at the current language index.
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
		public GameRunningState gameState = new GameRunningState(Consider.No);
		[ORKEditorInfo(
			"Variable Conditions", "Check for defined variable conditions.", "",
			endFoldout = true,
			endFolds = 2)]
		public VariableCondition variableCondition = new VariableCondition();

		public HUDImageSettings image = new HUDImageSettings();

		[ORKEditorArray(false,
			"Add Information Element",
			"Adds an information element to this HUD.", "",
			"Remove",
			"Removes this information element.", "",
			foldout = true,
			isMove = true,
			isCopy = true,
			foldoutText = new string[]
			{
				"Information Element",
				"Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",
				""})]
		public HUDText[] element = new HUDText[0];


		public InformationHUDSetting()
		{

		}

		#region Data / Types

		/// <summary>
		/// Fields that SetData does not touch keep their initializer values, because the
		/// initializers run before this body.
		/// </summary>
		public InformationHUDSetting(DataObject data)
		{
			this.SetData(data);
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The background image settings are read from the same data object, and only when it
			// carries a showBackground flag; otherwise image keeps its current values.
			if (data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			// A stored element list replaces the whole element array. An empty list leaves zero
			// elements, and a null result keeps the old array. Each entry gets a new HUDText that
			// reads its own sub-object, in stored order.
			if (data.ContainsArray<DataObject>("infoElement"))
			{
				DataObject[] elements = data.GetFileArray("infoElement");
				if (elements != null)
				{
					this.element = new HUDText[elements.Length];
					for (int i = 0; i < this.element.Length; i++)
					{
						this.element[i] = new HUDText();
						this.element[i].SetData(elements[i]);
					}
				}
			}
		}

		public override bool IsType(HUDType type)
		{
			return type == HUDType.Information;
		}

		#endregion
		#region Layout / Content

		/// <summary>
		/// Returns null when no GUI layout is selected, so callers get a layout screen only in the
		/// useLayout case.
		/// </summary>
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
			return new InformationHUDContent(hud, this);
		}

		/// <summary>
		/// The content argument is not read here; the result is the title for the current language,
		/// or an empty string when titles are off.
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
		/// Visibility depends only on the required game state and the variable conditions; the
		/// instance argument is not read.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return this.gameState.Check() && this.variableCondition.CheckVariables();
		}

		public override bool HideEmptyHUD()
		{
			return this.hideEmptyHUD;
		}

		#endregion
	}
}
