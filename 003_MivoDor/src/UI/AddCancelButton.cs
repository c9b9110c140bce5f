/*
 * Holds the editor settings that decide whether a cancel button goes at the front or the end of a
 * choice list, and builds that button. GetButton picks either the custom button or the global
 * default cancel button and renders it through a content layout when one is given. Each AddButton
 * overload calls GetButton and, where an action list is passed, adds an entry at the same index so
 * both lists stay aligned. The overloads differ only in what marks the cancel slot: nothing, -1,
 * null or a value the caller supplies. DataUpgrade turns two stored booleans into the type
 * setting.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.UI;

namespace MivoDor.UI
{
    /// <summary>
    /// Settings for adding cancel buttons.
    /// </summary>
    public class AddCancelButton : BaseData
    {

        [ORKEditorHelp("Add Cancel Button", 
            "Select if a cancel button will be added:\n" +
            "- None: No back button will be used.\n" +
            "- First: The cancel button will be the first button in the list.\n" +
            "- Last: The cancel button will be the last button in the list.", "")]
        public AddButtonType type = AddButtonType.None;

        /// <summary>
        /// When false, GetButton ignores customButton and reads the cancel button from
        /// ORK.GUI.Settings.defaultButtons.
        /// </summary>
        [ORKEditorHelp("Use Custom Cancel Button",
            "Use a custom cancel button instead of the default cancel button.", "")]
        [ORKEditorLayout("type", AddButtonType.None, elseCheckGroup = true)]
        public bool useCustomButton = false;

        [ORKEditorInfo("Custom Cancel Button",
            "Define the custom cancel button that will be used.", "", endFoldout = true)]
        [ORKEditorLayout("useCustomButton", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
        public ContentButton customButton;


        public AddCancelButton()
        {
        }

        /// <summary>
        /// If the add key is false the current type is kept; otherwise the first key chooses First
        /// or Last. Example: add=true and first=true gives First.
        /// </summary>
        public void DataUpgrade(DataObject data, string add, string first) {
            bool upgAdd = false;
            bool upgFirst = false; 
            data.Get(add, ref upgAdd);
            data.Get(first, ref upgFirst);
            if(upgAdd)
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
        /// Gets the cancel button.
        /// </summary>
        public ChoiceContent GetButton(ContentLayout contentLayout)
        {
            ChoiceContent button = null;
            // contentLayout may be null: the button then builds its own choice content instead of
            // going through a layout.
            if(contentLayout != null)
            {
                button = this.useCustomButton 
                    ? contentLayout.GetChoiceContent(this.customButton) 
                    : contentLayout.GetChoiceContent(ORK.GUI.Settings.defaultButtons.cancelButton);
            }
            else
            {
                button = this.useCustomButton
                    ? this.customButton.GetChoiceContent()
                    : ORK.GUI.Settings.defaultButtons.cancelButton.GetChoiceContent();
            }
            if(button != null)
            {
                // The flag is set once here, so every overload that adds the cancel button adds it
                // flagged as noDragSort.
                button.noDragSort = true;
            }
            return button;
        }

        /// <summary>
        /// Adds a cancel button.
        /// </summary>
        public void AddButton(ContentLayout contentLayout, List<ChoiceContent> contentList)
        {
            // Only the content list changes; use one of the overloads with an action list when
            // indices must match another list.
            if(AddButtonType.First == this.type)
            {
                contentList.Insert(0, this.GetButton(contentLayout));
            }
            else if(AddButtonType.Last == this.type)
            {
                contentList.Add(this.GetButton(contentLayout));
            }
        }

        /// <summary>
        /// Adds the cancel button.
        /// </summary>
        public void AddButton(ContentLayout contentLayout, List<ChoiceContent> contentList, List<int> actionList)
        {
            // The -1 is placed at the same index as the button. Example: content [A,B] with
            // actions [0,1] and type First becomes [Cancel,A,B] and [-1,0,1].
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
        /// Adds the cancel button.
        /// </summary>
        public void AddButton<T>(ContentLayout contentLayout, List<ChoiceContent> contentList, List<T> actionList) where T : class
        {
            // null marks the cancel slot, so T must be a reference type.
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
        /// Adds the cancel button.
        /// </summary>
        public void AddButton<T>(ContentLayout contentLayout, List<ChoiceContent> contentList, List<T> actionList, T value)
        {
            // The caller chooses the marker stored for the cancel slot; T has no class constraint,
            // so value types can be used as well.
            if(AddButtonType.First == this.type)
            {
                contentList.Insert(0, this.GetButton(contentLayout));
                actionList.Insert(0, value);
            }
            else if(AddButtonType.Last == this.type)
            {
                contentList.Add(this.GetButton(contentLayout));
                actionList.Add(value);
            }
        }
    }
}
