using System;
using System.IO;
using MivoDor;
using MivoDor.Behaviours;
using UnityEngine;
using MivoDor.AI;


namespace MivoDor.UI
{
	/// <summary>
	/// HUD class for individual objects.
	/// </summary>
	public class ObjectHUDSetting : BaseHUDSetting
	{
		/// <summary>
		/// Displays Empty Hud elements.
		/// </summary>
		[ORKEditorInfo("Object Settings", "Define the settings for this 'Object' HUD.", ""),
		 ORKEditorHelp("Display Empty Elements", "Empty HUD elements will be displayed.\nIf disabled, empty HUD elements will be hidden.", "")]
		public bool emptyElements = false;

        /// <summary>
        /// Hide this HUD if it doesn't have anything to display.
        /// </summary>
        [ORKEditorHelp("Hide Empty HUD", "Hide this HUD if it doesn't have anything to display.", "")]
        public bool hideEmptyHUD = false;
		
		/// <summary>
		/// Checks if the cursor is over the object.
		/// </summary>
		[ORKEditorInfo(separator = true),
		 ORKEditorHelp("Cursor Over", "The HUD is only displayed when the cursor is over the game object.", "")]
		public bool curOver = false;
		
		/// <summary>
		/// Reverses the cursor check.
		/// </summary>
		[ORKEditorLayout("curOver", true),
		 ORKEditorHelp("Reverse Cursor Over", "Reverses the cursor over behaviour, i.e. the HUD is only displayed when the cursor is not over the game object.", "")]
		public bool cursorOverReverse = false;
		
		/// <summary>
		/// The cursor over checks if the HUD or other GUI boxes are between the cursor position and game object.
		/// </summary>
		[ORKEditorHelp("UI Blocks Cursor", "If a GUI box is between cursor and game object, it'll be treated as not cursor over.", "")]
		public bool cursorOverUIBlocks = false;
		
		/// <summary>
		/// The cursor over HUD.
		/// </summary>
		[ORKEditorLayout("cursorOverReverse", false, endCheckGroup = true, endGroups = 2),
		 ORKEditorHelp("Cursor Over HUD", "The cursor being within the HUD's GUI box also counts as being over the game object.", "")]
		public bool cursorOverHUD = false;
		
		/// <summary>
		/// Name of a Child Object.
		/// </summary>
		[ORKEditorInfo(separator = true, expandWidth = true),
		 ORKEditorHelp("Path to Child", "The HUD is positioned at a child object of the game object.\nLeave empty if no child object should be used.", "")]
		public string childName = "";
		
		/// <summary>
		/// The offset to the child.
		/// </summary>
		[ORKEditorHelp("Offset", "Offset added to the HUD position.", "")]
		public Vector2 offset = Vector2.zero;
		
		/// <summary>
		/// Limits the distance to the player.
		/// </summary>
		[ORKEditorInfo(separator = true),
		 ORKEditorHelp("Use Range Limit", "Only display the HUD if the game object is within a defined range of the player.", "")]
		public bool useRangeLimit = false;
		
		/// <summary>
		/// Reverses the distance check.
		/// </summary>
		[ORKEditorLayout("useRangeLimit", true),
		 ORKEditorHelp("Invert Range Check", "Check for the game object being out of range instead of within range.", "")]
		public bool invertRange = false;
		
		// distance to camera
		[ORKEditorHelp("Distance To Camera", "Check the combatant's distance to the camera instead of the player.", "")]
		public bool rangeToCamera = false;
		
		/// <summary>
		/// Displays a title in the name box of the GUI box.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Title Settings"),
		 ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		public bool useTitle = false;
        /// <summary>
        /// The title of the HUD (you can use scene object or combatant component information).
        /// </summary>
        [ORKEditorInfo(label = new string[]{"You can use scene object or combatant component information:",
			"%n = name, %sn = short name, %d = description, %i = icon", "%tn = name, %tsn = type short name, %td = description, %ti = icon"}, 
			endFoldout = true, expandWidth = true),
         ORKEditorArray(MivoDor.ORKDataType.ResourcesSingle), 
         ORKEditorHelp("Title", "The title of the HUD.", ""), 
		 ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true,
                autoLangSize = true)]
		public string[] title;
        
        // required game state
        [ORKEditorInfo(new string[] { "Display Conditions", "Set when this HUD will be displayed.", "",
            "Required Game State", "Check for defined game states, e.g. being in battle, player controls being enabled, etc.", "" }, endFoldout = true)]
        public GameRunningState gameState = new GameRunningState(Consider.No);

		// variable check
		[ORKEditorInfo("Variable Conditions", "Check for defined variable conditions.", "", endFoldout = true, endFolds = 2)]
        public VariableCondition variableCondition = new VariableCondition();

		// image
		public HUDImageSettings image = new HUDImageSettings();
		
		// Element on the HUD
		[ORKEditorArray(false, "Add Object Element", "Adds an object element to this HUD.", "", "Remove", "Removes this object element.", "", 
			foldout = true, isMove = true, isCopy = true,
		    foldoutText = new string[]{"Object Element", "Set the position, size, content and background image of this element.\nThe coordinates X=0, Y=0 are located at the upper left corner of the GUI box this HUD uses.",""})]
		public HUDObject[] element = new HUDObject[0];
		
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public ObjectHUDSetting()
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">Data.</param>
		public ObjectHUDSetting(DataObject data)
		{
			this.SetData(data);
		}
		
		// override
		public override bool IsType(HUDType type)
		{
			return (HUDType.Object == type);
		}

		public override GUIBoxContent CreateContent(HUDSetting hud)
		{
			return new ObjectHUDContent(hud, this);
		}

        public override string GetTitle(IContentSimple content)
		{
			if(this.useTitle)
            {
                IContentSimple type = content is IContent ? ((IContent)content).GetTypeContent() : null;
                // Title codes are replaced short first ("%n" before "%tn"); "%n" inside "%tn" thus
                // becomes the name with a leading "t", and the later type codes no longer match.
                return this.title[ORK.Game.Language].Replace("%n", content != null ? content.GetName() : "").Replace("%sn", content != null ? content.GetShortName() : "")
                    .Replace("%d", content != null ? content.GetDescription() : "").Replace("%i", content != null ? content.GetIconTextCode() : "")
                    .Replace("%tn", type != null ? type.GetName() : "").Replace("%tsn", type != null ? type.GetShortName() : "")
                    .Replace("%td", type != null ? type.GetDescription() : "").Replace("%ti", type != null ? type.GetIconTextCode() : "");
            }
            return "";
		}
		
		/// <summary>
		/// Is this HUD visible?
		/// </summary>
		/// <returns>Visible?</returns>
		/// <param name="instance">Instance.</param>
		public override bool IsVisible(HUDInstance instance)
		{
            // Visible only when both the game state and the variable conditions hold.
            return this.gameState.Check() && this.variableCondition.CheckVariables();
		}

		/// <summary>
		/// Is this HUD an individual 'Object' HUD?
		/// </summary>
		/// <value><c>true</c> if this instance is an individual 'Object' HUD; otherwise, <c>false</c>.</value>
		public override bool IsIndividual
		{
			get
			{
				return true;
			}
		}

        /// <summary>
        /// Hides the HUD if it would be empty, i.e. not display anything.
        /// </summary>
        /// <returns></returns>
        public override bool HideEmptyHUD()
        {
            return this.hideEmptyHUD;
        }

		// range check
		public bool CheckPlayerRangeStatus(GameObject gameObject)
		{
			bool inRange = true;
			// Without a range limit the HUD always counts as in range.
			if(this.useRangeLimit)
			{	
				if(gameObject != null)
				{	
					if(this.rangeToCamera)
					{
						// Camera range is checked against the camera when one exists; without a
						// camera, or without a game object, the HUD counts as out of range.
						if(ORK.Game.Camera != null)
						{
							this.rangeLimit.CheckInRangeStatus(gameObject.transform.position, ORK.Game.Camera.transform.position, this.invertRange, ref inRange);
						}
						else
						{
							inRange = false;
						}
					}
					else
					{
						this.rangeLimit.CheckInRangeStatus(gameObject.transform.position, ORK.Game.ActiveGroup.Leader, this.invertRange, ref inRange);
					}
				}
				else
				{
					inRange = false;
				}
			}
			return inRange;
		}
        
        // range limit
        [ORKEditorLayout(endCheckGroup = true, autoInit = true)]
        public Range rangeLimit;
	}
	
	/// <summary>
	/// Object hud selection.
	/// </summary>
	public class ObjectHUDSelection : BaseData
	{
		/// <summary>
		/// HUD instance.
		/// </summary>
		private ObjectHUDInstance hudInstance;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ObjectHUDSelection()
		{
			this.hudID = 0;
			this.requirements = new ObjectRequirement();

			this.changed = true;
			this.lastConditionCheck = false;
		}
		
		/// <summary>
		/// Selects the correct HUD for this object.
		/// </summary>
		[ORKEditorHelp("Object HUD", "Select the 'Object' type HUD that will be used.", "")]
		public int hudID;
		
		/// <summary>
		/// Gets the requirements that have to be fulfilled to display this objects HUD (third person display objects).
		/// </summary>
		public ObjectRequirement requirements;
		
		// updating
		private bool changed;
		/// <summary>
		/// Cached result of the object requirements, recomputed only when the conditions are marked
		/// as changed.
		/// </summary>
		private bool lastConditionCheck;
		
		// tick
		public void Tick(GameObject gameObject)
		{
			if(this.changed)
			{
				this.changed = false;
				// Requirements are checked once after a change, not on every tick.
				this.lastConditionCheck = this.requirements.Check(gameObject);
			}
			if(this.hudInstance != null)
			{
				// An existing HUD instance is kept and only shown or hidden; it also needs the
				// range check to pass.
				this.hudInstance.visible = this.lastConditionCheck && hudInstance.HUDSettings.CheckPlayerRangeStatus(gameObject);
				
				this.hudInstance.Tick();
			}
			else
			{
				if(this.lastConditionCheck)
				{
					// An instance is created on the first tick where the requirements hold, and
					// only for a displayable HUD of the Object type.
					HUDSetting setting = ORK.HUDs.Get(this.hudID);
					if(!setting.noDisplay && HUDType.Object == setting.type)
					{
						ObjectHUDSetting hud = setting.settings as ObjectHUDSetting;
						if(hud != null)
						{
							this.hudInstance = new ObjectHUDInstance(setting, hud);
							// Visibility is set before the object is assigned and the first tick
							// runs, so an out of range object isn't shown on that first tick.
							this.hudInstance.visible = this.hudInstance.HUDSettings.CheckPlayerRangeStatus(gameObject);
							this.hudInstance.SetObject(gameObject);
							this.hudInstance.Tick();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Marks this hud to be updated.
		/// </summary>
		public void ConditionsChanged()
		{
			this.changed = true;
		}
		
		/// <summary>
		/// Register to game setting changes.
		/// </summary>
		/// <param name="gameObject">Game object, leave null for global setting changes.</param>
		public void Register(GameObject gameObject)
		{
			this.requirements.Register(gameObject, ConditionsChanged);
			// Forces the requirements to be checked again on the next tick.
			this.changed = true;
		}
		
		/// <summary>
		/// Unregister to game setting changes.
		/// </summary>
		/// <param name="gameObject">Game object, leave null for global setting changes.</param>
		public void Unregister(GameObject gameObject)
		{
			this.requirements.Unregister(gameObject, ConditionsChanged);
			// Only a HUD being displayed is closed; the instance stays for later reuse.
			if(this.hudInstance != null && this.hudInstance.Displaying)
			{
				this.hudInstance.CloseHUD();
			}
		}
	}
}
