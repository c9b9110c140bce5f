/*
 * Holds the editor settings that decide whether a back button goes at the front or the end of a
 * choice list, and builds that button. GetButton picks either the custom button or the global
 * default back button and renders it through a content layout when one is given. Each AddButton
 * overload calls GetButton, and where a parallel action list is passed it adds a marker entry at
 * the same index so both lists stay aligned. DataUpgrade turns two stored booleans into the type
 * setting.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.UI;

namespace MivoDor.UI
{
    /// <summary>
    /// Settings for adding back buttons.
    /// </summary>
    public class AddBackButton : BaseData
    {

        /// <summary>
        /// None makes every AddButton overload a no-op; First inserts at index 0 and Last appends
        /// at the end.
        /// </summary>
        [ORKEditorHelp("Add Back Button", 
            "Select if a back button will be added:\n" +
            "- None: No back button will be used.\n" +
            "- First: The back button will be the first button in the list.\n" +
            "- Last: The back button will be the last button in the list.", "")]
        public AddButtonType type = AddButtonType.None;

        /// <summary>
        /// When false, GetButton ignores customButton and reads the back button from
        /// ORK.GUI.Settings.defaultButtons instead.
        /// </summary>
        [ORKEditorHelp("Use Custom Back Button",
            "Use a custom back button instead of the default back button.", "")]
        [ORKEditorLayout("type", AddButtonType.None, elseCheckGroup = true)]
        public bool useCustomButton = false;

        [ORKEditorInfo("Custom Back Button",
            "Define the custom back button that will be used.", "", endFoldout = true)]
        [ORKEditorLayout("useCustomButton", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
        public ContentButton customButton;


        public AddBackButton()
        {
        }

        /// <summary>
        /// Reads two boolean keys and maps them onto the enum. If the first key is false, type is
        /// left as it was; if it is true, the second key picks First (true) or Last (false).
        /// Example: back=true and first=false gives Last.
        /// </summary>
        public void DataUpgrade(DataObject data, string back, string first) {
            bool upgBack = false;
            bool upgFirst = false; 
            data.Get(back, ref upgBack);
            data.Get(first, ref upgFirst);
            if(upgBack)
            {
                this.type = upgFirst ? AddButtonType.First : AddButtonType.Last; 
            }
        }

        /// <summary>
        /// Gets if no button will be added.
        /// </summary>
        public bool None
        {
            get
            {
                return this.type == AddButtonType.None;
            }
        }

        /// <summary>
        /// Gets if the button will be added to the front.
        /// </summary>
        public bool First
        {
            get
            {
                return AddButtonType.First == this.type;
            }
        }

        /// <summary>
        /// Gets if the button will be added to the end.
        /// </summary>
        public bool Last
        {
            get
            {
                return AddButtonType.Last == this.type;
            }
        }

        /// <summary>
        /// Gets the back button.
        /// </summary>
        public ChoiceContent GetButton(ContentLayout contentLayout)
        {
            ChoiceContent button = null;
            // Both branches give the same button choice; the layout is optional, and without one
            // the button's own GetChoiceContent is used, so contentLayout may be null here.
            if(contentLayout != null)
            {
                button = this.useCustomButton 
                    ? contentLayout.GetChoiceContent(this.customButton) 
                    : contentLayout.GetChoiceContent(ORK.GUI.Settings.defaultButtons.backButton);
            }
            else
            {
                button = this.useCustomButton
                    ? this.customButton.GetChoiceContent()
                    : ORK.GUI.Settings.defaultButtons.backButton.GetChoiceContent();
            }
            if(button != null)
            {
                // The button is flagged with noDragSort before it is handed out, so every
                // AddButton overload inserts an already flagged button.
                button.noDragSort = true;
            }
            return button;
        }

        /// <summary>
        /// Adds the back button.
        /// </summary>
        public void AddButton(ContentLayout contentLayout, List<ChoiceContent> contentList, List<int> actionList)
        {
            // The -1 sits at the same index as the button, so index i in the content list still
            // matches index i in the action list. Example: content [A,B] with actions [0,1]
            // becomes [Back,A,B] and [-1,0,1].
            if(AddButtonType.First == this.type)
            {
                contentList.Insert(0, this.GetButton(contentLayout));
                actionList.Insert(0, -1);
            }
            else if(AddButtonType.Last == this.type)
            {
                contentList.Add(this.GetButton(contentLayout));
                actionList.Add(-1);
            }
        }

        /// <summary>
        /// Adds the back button.
        /// </summary>
        public void AddButton<T>(ContentLayout contentLayout, List<ChoiceContent> contentList, List<T> actionList) where T : class
        {
            // Works like the int overload, but null marks the back button's action slot, which is
            // why T is limited to reference types.
            if(AddButtonType.First == this.type)
            {
                contentList.Insert(0, this.GetButton(contentLayout));
                actionList.Insert(0, null);
            }
            else if(AddButtonType.Last == this.type)
            {
                contentList.Add(this.GetButton(contentLayout));
                actionList.Add(null);
            }
        }
        
        /// <summary>
        /// Adds the back to the buttons list.
        /// </summary>
        public void AddButton(ContentLayout contentLayout, List<BMItem> list)
        {
            // Wraps the button in a BackBMItem so one list carries it; nothing is added when type
            // is None.
            if(AddButtonType.First == this.type)
            {
                list.Insert(0, new BackBMItem(this.GetButton(contentLayout)));
            }
            else if(AddButtonType.Last == this.type)
            {
                list.Add(new BackBMItem(this.GetButton(contentLayout)));
            }
        }
    }
}
