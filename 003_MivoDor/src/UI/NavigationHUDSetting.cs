/*
 * Holds the options of a navigation bar HUD: how many degrees the bar spans, angle offsets for
 * north and forward, whether the player or the camera supplies the facing, the bar's line
 * position, and the elements placed along it. SetData loads the image settings and the element
 * list from stored data. NavigationHUDContent receives this object and draws from these values.
 * The HUD is visible only while the game runs and both condition sets pass.
 */
using System;

namespace MivoDor.UI
{
	/// <summary>
	/// HUD Setting of HUD Type: 'Navigation'
	/// </summary>
	public class NavigationHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo("Navigation Settings", "Define the settings for this 'Navigation' HUD.", "")]
		public bool useLayout = false;


		/// <summary>
		/// The editor clamps this to 0–360. The span is split evenly around the facing, so the
		/// default of 90 covers 45 degrees on each side.
		/// </summary>
		[ORKEditorHelp("Display Range", "The range in degree the navigation bar will display (0-360).\nE.g. 180 will display navigation information of 90° to the left and 90° to the right.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLimit(0, 360)]
		public float navDisplayRange = 90;
		/// <summary>
		/// Both offsets are limited to -180..180 in the editor, which is half a turn either way.
		/// </summary>
		[ORKEditorHelp("North Offset", "The offset in degree added to the cardinal direction 'North'.\nNorth is located at rotation Y=0.", "")]
		[ORKEditorLimit(-180, 180)]
		public float navNorthOffset = 0;
		[ORKEditorHelp("Forward Offset", "The offset in degree added to the forward angle.", "")]
		[ORKEditorLimit(-180, 180)]
		public float navForwardOffset = 0;
		[ORKEditorHelp("From Player", "The navigation uses the player's looking direction to display information.\nIf disabled, the camera's looking direction is used.", "")]
		public bool navFromPlayer = false;

		[ORKEditorHelp("Line Y Position", "The Y position of the navigation bar's display line.\nElements like 'North' will use this line as position for Y=0 to place them on the navigation bar.", "")]
		public float navLineY = 0;
		public HorizontalPlaneOverride horizontalPlane = new HorizontalPlaneOverride();

		/// <summary>
		/// Shown under the useLayout check group; GetLayout reads it only when useLayout is on.
		/// </summary>
		[ORKEditorLayout("useLayout", true, endCheckGroup = true, autoInit = true)]
		public GUILayoutSelection layout;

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
			"Add Navigation Element",
			"Adds a navigation element to this HUD.", "",
			"Remove",
			"Removes this navigation element.", "",
			foldout = true,
			isMove = true,
			isCopy = true,
			foldoutText = new string[]
			{
				"Navigation Element",
				"Set the position, size, content and background image of this element.\nIn navigation elements, the coordinates X=0, Y=0 are located at the position of the selected information in the navigation bar.",
				""})]
		public HUDNavigation[] element = new HUDNavigation[0];


		public NavigationHUDSetting()
		{
			
		}

		#region Data / Types

		public NavigationHUDSetting(DataObject data)
		{
			this.SetData(data);
		}

		/// <summary>
		/// Image settings are read only when the data carries showBackground. A stored element list
		/// replaces the whole array with one new HUDNavigation per entry in stored order, and a
		/// null list keeps the current array.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			if (data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			if (data.ContainsArray<DataObject>("navigationElement"))
			{
				DataObject[] elements = data.GetFileArray("navigationElement");
				if (elements != null)
				{
					this.element = new HUDNavigation[elements.Length];
					for (int i = 0; i < this.element.Length; i++)
					{
						this.element[i] = new HUDNavigation();
						this.element[i].SetData(elements[i]);
					}
				}
			}
		}

		public override bool IsType(HUDType type)
		{
			return HUDType.Navigation == type;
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
			return new NavigationHUDContent(hud, this);
		}

		/// <summary>
		/// Returns the title for the current language index, which needs an entry while useTitle is
		/// on, or an empty string when titles are off.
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
		/// The checks stop at the first failure, so gameState and the variables are not evaluated
		/// while the game is not running.
		/// </summary>
		public override bool IsVisible(HUDInstance instance)
		{
			return ORK.Game.Running	&& this.gameState.Check() && this.variableCondition.CheckVariables();
		}

		#endregion
	}
}
