/*
 * Holds the prefab, the child color fade mode and the inactive color used to display buttons in
 * the new UI, and loads them from stored data in two ways. The override runs the base load and
 * then upgrades the prefab from the fixed key "prefab". The three-argument overload reads only the
 * prefab and the fade mode from key names given by the caller, without running the base load.
 */
using MivoDor;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor.UI
{
    /// <summary>
    /// Settings for the new UI buttons.
    /// </summary>
    public class NewUIButtonSettings : BaseData
    {

        [ORKEditorHelp("Prefab", "Select the prefab that will be used to display the buttons.", "")]
        public AssetSource<GameObject> prefab = new AssetSource<GameObject>();

        [ORKEditorHelp("Fade Button Children", "Fade the color of child objects (e.g. text, image) displaying the button's content on button state changes:\n" +
            "- None: Doesn't fade child objects.\n" +
            "- Alpha: Only fades alpha values.\n" +
            "- Color: Fades the color.", "")]
        [ORKEditorLayout("prefab", null, elseCheckGroup = true)]
        public ChildColorFadeMode fadeMode = ChildColorFadeMode.None;

        /// <summary>
        /// Only offered when fadeMode is not None; when off, the button's own color drives the
        /// fade.
        /// </summary>
        [ORKEditorHelp("Use Inactive Color",
            "Define an color that will be used to fade the child objects when the button is inactive.\n" +
            "If disabled, the color of the button will be used. Please note that the button's color only changes when using 'Color Tint' for the 'Button' component's transition.", "")]
        [ORKEditorLayout("fadeMode", ChildColorFadeMode.None, elseCheckGroup = true)]
        public bool useInactiveColor = false;

        /// <summary>
        /// Default is white at half alpha.
        /// </summary>
        [ORKEditorHelp("Inactive Color", "The color used for fading the inactive button.", "")]
        [ORKEditorLayout("useInactiveColor", true, endCheckGroup = true, endGroups = 3)]
        public Color inactiveColor = new Color(1f, 1f, 1f, 0.5f);


        public NewUIButtonSettings()
        {
        }

        public override void SetData(DataObject data)
        {
            base.SetData(data);
            this.prefab.Upgrade(data, "prefab");
        }

        /// <summary>
        /// The key names come from the caller, so data stored under other keys can be mapped onto
        /// these fields; base.SetData is not called, so every other field keeps its current value.
        /// </summary>
        public void SetData(DataObject data, string prefabName, string fadeName)
        {
            this.prefab.Upgrade(data, prefabName);
            data.Get(fadeName, ref fadeMode);
        }
    }
}
