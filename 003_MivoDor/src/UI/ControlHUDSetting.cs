using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// "Control" HUD setting.
	/// </summary>
	public class ControlHUDSetting : BaseHUDSetting
	{
		[ORKEditorHelp("Use GUI Layout", "Uses a defined GUI layout to place the GUI box, ignores the position and anchor of the used GUI box.", "")]
		[ORKEditorInfo("Control Settings", "Define the settings for this 'Control' HUD.", "")]
		public bool useLayout = false;
		[ORKEditorLayout("useLayout", true, endCheckGroup=true, autoInit=true)]
		public GUILayoutSelection layout;
		
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;
		[ORKEditorHelp("Title", "The title of the HUD.", "")]
		[ORKEditorInfo(endFoldout=true, expandWidth=true)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		[ORKEditorArray(ORKDataType.String)]
		public string[] title;
		
		[ORKEditorInfo(new string[] {"Display Conditions", "Set when this HUD will be displayed.", "",
					"Required Game State", "Check for defined game states, e.g. being in battle," +
					" player controls being enabled, etc.", ""},
					endFoldout=true)]
		public GameRunningState gameState = new GameRunningState(Consider.No);
		[ORKEditorInfo("Variable Conditions", "Check for defined variable conditions.", "",
				endFoldout=true, endFolds=2)]
		public VariableCondition variableCondition = new VariableCondition();
		
		
		public HUDImageSettings image = new HUDImageSettings();
		
		
		[ORKEditorArray(false, null,
			"Add Control Element", "Adds a control element to this HUD.",
			"", "Remove", "Removes this control element.", "", isMove=true, isCopy=true,
			foldout=true, foldoutText=new string[] {"Control Element",
			"Set the position, size, content and background image of this element.\n" +
			"The coordinates X=0, Y=0 are located at the upper left corner of the GUI box" +
			" this HUD uses.", ""})]
		public HUDControl[] element = new HUDControl[0];



		public ControlHUDSetting()
		{}
		public ControlHUDSetting(DataObject data)
		{
			this.SetData(data);
		}
		public override void SetData (DataObject data)
		{
			base.SetData(data);

			// Only older saves store "showBackground", so its presence marks image settings that
			// still sit at this level and must be moved into the image settings.
			if(data.Contains<bool>("showBackground"))
			{
				this.image.SetData(data);
			}
			// Older saves keep the control elements under "controlElement". When that key is
			// present, its entries replace the elements that were already loaded.
			if(data.ContainsArray<DataObject>("controlElement"))
			{
				DataObject[] members = data.GetFileArray("controlElement");
				if(members != null)
				{
					this.element = new HUDControl[members.Length];
					for(int n = 0; n < this.element.Length; n++)
					{
						this.element[n] = new HUDControl();
						this.element[n].SetData(members[n]);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true, if the HUD is of a specific type.
		/// </summary>
		/// <returns><c>true</c>, if type, <c>false</c> otherwise.</returns>
		/// <param name="type">HUD type.</param>
		public override bool IsType(HUDType type)
		{
			return HUDType.Control == type;
		}
		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <returns>The layout.</returns>
		public override GUIBaseLayout GetLayout()
		{
			// The layout field is only initialized when useLayout is on. Otherwise the GUI box's
			// own position and anchor are used.
			if(this.useLayout)
			{
				return this.layout.GetScreen();
			}
			return null;
		}
		/// <summary>
		/// Creates the HUD instance.
		/// </summary>
		/// <returns>The instance.</returns>
		public override HUDInstance CreateInstance(HUDSetting settings)
		{
			return new ControlHUDInstance(settings, this);
		}
		/// <summary>
		/// Creates the HUD content.
		/// </summary>
		/// <returns>The content.</returns>
		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new ControlHUDContent(hud, this);
		}
		/// <summary>
		/// Gets the title of this HUD.
		/// </summary>
		/// <returns>The title.</returns>
		/// <param name="content">Target.</param>
		public override string GetTitle(IContentSimple content)
		{
			if(this.useTitle)
			{
				// The title array holds one entry per language and is indexed by the current
				// language, with no text codes replaced.
				return this.title[ORK.Game.Language];
			}
			return "";
		}
		/// <summary>
		/// Returns whether the HUD is visible.
		/// </summary>
		/// <returns><c>true</c> if this instance is visible; otherwise, <c>false</c>.</returns>
		/// <param name="instance">Instance.</param>
		public override bool IsVisible(HUDInstance instance)
		{
			return this.gameState.Check() && this.variableCondition.CheckVariables();
		}
	}
}
