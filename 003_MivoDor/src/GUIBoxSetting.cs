/*
 * Holds the editor-set configuration of one GUI box: its layer, bounds, name box, text layout,
 * choices, tabs, portrait, open and close behaviour, skins, prefabs and audio. The attributes on
 * each field drive how the editor shows it, including foldout groups and fields that appear only
 * under a toggle. The Skins property builds a GUIBoxSkins from this setting's skin, prefab and new
 * UI fields the first time it is read, then keeps returning that same object.
 */
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A GUI box: its layer, bounds, paddings, text format, choice buttons, skins and audio.
	/// </summary>
	public class GUIBoxSetting : BaseIndexData
	{
		[ORKEditorHelp("Name", "The name of the GUI box.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the GUI box.", "", expandWidth = true)]
		public string name = "";

		/// <summary>
		/// GUIBoxesSettings.GetTypedNames looks up this ID with ORK.GUILayers.GetName to put the
		/// layer name in front of the box name.
		/// </summary>
		[ORKEditorHelp("GUI Layer", "Select the GUI layer the box is displayed in.", "")]
		[ORKEditorInfo(ORKDataType.GUILayers)]
		public int layerID = 0;

		[ORKEditorHelp("Show Box", "The box background is displayed.", "")]
		public bool showBox = true;

		[ORKEditorHelp("Cursor Over", "The box blocks the mouse cursor, e.g. clicks don't reach the game.", "")]
		public bool cursorOver = true;

		[ORKEditorHelp("Drag Window", "The box can be dragged with the mouse.", "")]
		public bool dragWindow = false;

		/// <summary>
		/// The editor limits this to 0 to 1, so the default 0.5 draws inactive choices at half
		/// alpha.
		/// </summary>
		[ORKEditorHelp("Inactive Alpha", "The alpha value (0-1) of inactive choices.", "")]
		[ORKEditorLimit(0.0f, 1.0f)]
		[ORKEditorInfo(endFoldout = true)]
		public float inactiveAlpha = 0.5f;

		// bounds
		[ORKEditorHelp("Box Bounds", "The position and size of the box.", "")]
		[ORKEditorInfo("Bounds", "The bounds and paddings of the box.", "")]
		public Rect boxBounds = new Rect(0, 0, 300, 200);

		/// <summary>
		/// GUIHelper turns an anchor into an offset within a size, e.g. MiddleCenter on the default
		/// 300x200 bounds gives (150, 100) and UpperLeft gives (0, 0).
		/// </summary>
		[ORKEditorHelp("Box Anchor", "The anchor of the box position.", "")]
		public TextAnchor boxAnchor = TextAnchor.UpperLeft;

		/// <summary>
		/// The components are used as x = left, y = top, z = right, w = bottom, the same order as
		/// namePadding and tabsPadding.
		/// </summary>
		[ORKEditorHelp("Box Padding", "The padding of the content (left, top, right, bottom).", "")]
		public Vector4 boxPadding = new Vector4(10, 10, 10, 10);

		[ORKEditorHelp("Height Adjustment", "Select how the box height follows its content.", "")]
		public BoxHeightAdjustment heightAdjustment = BoxHeightAdjustment.None;

		/// <summary>
		/// The help text ties this to boxBounds, so an automatic height doesn't drop below the
		/// height of the bounds.
		/// </summary>
		[ORKEditorHelp("Use Auto Min Height", "An auto height is at least the height of the box bounds.", "")]
		public bool useAutoMinHeight = false;

		[ORKEditorHelp("Scroll Padding", "The space between content and scrollbar.", "")]
		public float scrollPadding = 5;

		[ORKEditorHelp("Scroll Speed", "The scroll speed of the mouse wheel.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public float scrollSpeed = 10;

		// name box
		[ORKEditorHelp("Name Bounds", "The position and size of the name box.", "")]
		[ORKEditorInfo("Name Box", "The bounds of the name box.", "")]
		public Rect nameBounds = new Rect(0, -40, 150, 35);

		[ORKEditorHelp("Name Anchor", "The anchor of the name box position.", "")]
		public TextAnchor nameAnchor = TextAnchor.UpperLeft;

		[ORKEditorHelp("Name Relative", "The name box is placed relative to the box.", "")]
		public bool nameRelative = true;

		/// <summary>
		/// The layout attribute links this field to nameRelative being true; it matters only for a
		/// name box placed relative to the box.
		/// </summary>
		[ORKEditorHelp("Relative To", "The anchor of the box the name box is placed at.", "")]
		[ORKEditorLayout("nameRelative", true, endCheckGroup = true)]
		public TextAnchor nameRelativeTo = TextAnchor.UpperLeft;

		[ORKEditorHelp("Name Padding", "The padding of the name (left, top, right, bottom).", "")]
		[ORKEditorInfo(endFoldout = true)]
		public Vector4 namePadding = new Vector4(5, 5, 5, 5);

		// text
		[ORKEditorInfo("Text Format", "The format of the box text.", "", endFoldout = true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;

		[ORKEditorHelp("Text Alignment", "The horizontal alignment of the text.", "")]
		[ORKEditorInfo("Text Settings", "The placing of the text.", "")]
		public TextAlignment alignment = TextAlignment.Left;

		[ORKEditorHelp("Vertical Alignment", "The vertical alignment of the text.", "")]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Top;

		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		public float lineSpacing = 0;

		[ORKEditorHelp("One Line", "The text is displayed in one line.", "")]
		public bool oneline = false;

		/// <summary>
		/// The editor keeps this at 1 or more, so the text always has at least one column.
		/// </summary>
		[ORKEditorHelp("Text Columns", "The number of columns the text is displayed in.", "")]
		[ORKEditorLimit(1, false)]
		public int textColumns = 1;

		[ORKEditorHelp("Column Spacing", "The space between text columns.", "")]
		public float textColumnSpacing = 10;

		[ORKEditorHelp("Input Field Spacing", "The space between value input fields.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public float inputFieldSpacing = 5;

		[ORKEditorInfo("Number Input", "The buttons or slider of number value inputs.", "", endFoldout = true)]
		public NumberInputSettings numberInput = new NumberInputSettings();

		[ORKEditorInfo("Header Settings", "The settings of the header texts.", "", endFoldout = true)]
		public HeaderSettings header = new HeaderSettings();

		// choices
		[ORKEditorHelp("Choice Mode", "Select how the choices are displayed.", "")]
		[ORKEditorInfo("Choice Settings", "The placing of the choices.", "")]
		public ChoiceButtonMode choiceMode = ChoiceButtonMode.List;

		[ORKEditorHelp("Choice Spacing", "The space between choices (x, y).", "")]
		public Vector2 choiceSpacing = new Vector2(5, 5);

		[ORKEditorHelp("Selected Choice Offset", "The horizontal offset of the selected choice.", "")]
		public float selectedChoiceOffset = 0;

		[ORKEditorHelp("Set Title Width", "Choice titles use a fixed width.", "")]
		public bool choiceSetTitleWidth = false;

		/// <summary>
		/// This width is shown only while choiceSetTitleWidth is true, through the layout check on
		/// that field.
		/// </summary>
		[ORKEditorHelp("Title Width", "The width of choice titles.", "")]
		[ORKEditorLayout("choiceSetTitleWidth", true, endCheckGroup = true)]
		public float choiceTitleWidth = 100;

		[ORKEditorHelp("Title Padding", "The space between choice title and content.", "")]
		public float choiceTitlePadding = 5;

		[ORKEditorInfo("Choice Button Settings", "The settings of the choice buttons.", "", endFoldout = true)]
		public ButtonSettings buttonSettings = new ButtonSettings();

		[ORKEditorInfo("Ok/Cancel Buttons", "The 'Ok' and 'Cancel' buttons of the box, " +
			"displayed when what the box shows asks for them.", "", endFoldout = true)]
		public GUIBoxButtons okCancelButtons = new GUIBoxButtons();

		[ORKEditorHelp("Tabs Padding", "The padding of the tabs (left, top, right, bottom).", "")]
		public Vector4 tabsPadding = new Vector4(0, 0, 0, 0);

		[ORKEditorHelp("Tabs Spacing", "The space between tabs.", "")]
		public float tabsSpacing = 5;

		[ORKEditorInfo("Tab Button Settings", "The settings of the tab buttons.", "", endFoldout = true)]
		public ButtonSettings tabsButtonSettings = new ButtonSettings();

		[ORKEditorInfo("Icon Size", "The size of icons displayed in the box.", "", endFoldout = true)]
		public IconSizeSetting iconSize = new IconSizeSetting();

		// portrait
		[ORKEditorHelp("Own Portrait Position", "The box uses its own portrait position.", "")]
		public bool ownPortraitPosition = false;

		/// <summary>
		/// This field has no initializer, so in code it stays null until something assigns it; it
		/// sits under the check of ownPortraitPosition.
		/// </summary>
		[ORKEditorLayout("ownPortraitPosition", true, endCheckGroup = true, autoInit = true)]
		public PortraitPosition portraitPosition;

		// open and close
		[ORKEditorInfo("Open Box", "How the box opens.", "", endFoldout = true)]
		public GUIBoxBehaviour openBoxBehaviour = new GUIBoxBehaviour();

		[ORKEditorInfo("Close Box", "How the box closes.", "", endFoldout = true)]
		public GUIBoxBehaviour closeBoxBehaviour = new GUIBoxBehaviour();

		// skins
		[ORKEditorHelp("Skin", "The GUI skin of the box.", "")]
		[ORKEditorInfo("Skins", "The skins and prefabs of the box.", "")]
		public AssetSource<GUISkin> skin = new AssetSource<GUISkin>();

		/// <summary>
		/// Copied into GUIBoxSkins.selectSkin when Skins is first read, alongside skin.
		/// </summary>
		[ORKEditorHelp("Selected Choice Skin", "The GUI skin of a selected choice.", "")]
		public AssetSource<GUISkin> selectSkin = new AssetSource<GUISkin>();

		/// <summary>
		/// This and the following new UI fields, up to button, are each copied into the GUIBoxSkins
		/// built by Skins.
		/// </summary>
		[ORKEditorHelp("Box Prefab", "The prefab of the box (new UI).", "")]
		public AssetSource<GameObject> contentBoxPrefab = new AssetSource<GameObject>();

		[ORKEditorHelp("Content Mask", "The mask texture of scrolled content (new UI).", "")]
		public AssetSource<Texture> contentMask = new AssetSource<Texture>();

		[ORKEditorHelp("Scrollbar Prefab", "The scrollbar prefab (new UI).", "")]
		public AssetSource<GameObject> scrollbarPrefab = new AssetSource<GameObject>();

		[ORKEditorHelp("Limit To Scrollbar", "Scrolling only uses the scrollbar (new UI).", "")]
		public bool limitToScrollbar = false;

		[ORKEditorHelp("Slider Input Prefab", "The slider input prefab (new UI).", "")]
		public AssetSource<GameObject> sliderInputPrefab = new AssetSource<GameObject>();

		[ORKEditorHelp("Keep Slider Input Height", "Value inputs keep the height of the slider prefab (new UI).", "")]
		public bool keepSliderInputHeight = false;

		[ORKEditorInfo("Choice Button", "The choice button (new UI).", "", endFoldout = true)]
		public NewUIButtonSettings button = new NewUIButtonSettings();

		// audio
		[ORKEditorHelp("Own Audio", "The box uses its own audio clips instead of the default clips.", "")]
		public bool ownAudio = false;

		/// <summary>
		/// Like portraitPosition, this has no initializer and is null until assigned; it sits under
		/// the check of ownAudio.
		/// </summary>
		[ORKEditorLayout("ownAudio", true, endCheckGroup = true, autoInit = true)]
		public MenuAudioClips audio;

		/// <summary>
		/// The cache behind Skins; null until the property is first read.
		/// </summary>
		private GUIBoxSkins skins;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBoxSetting"/> class.
		/// </summary>
		public GUIBoxSetting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBoxSetting"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public GUIBoxSetting(string name)
		{
			// This replaces the empty-string default of the field, so a null argument leaves name
			// null.
			this.name = name;
		}

		/// <summary>
		/// Gets the skins and prefabs of the box, loaded once.
		/// </summary>
		public GUIBoxSkins Skins
		{
			get
			{
				// The skins are built only on the first read; after that, changes to skin,
				// selectSkin or the new UI fields don't reach the cached object.
				if(this.skins == null)
				{
					// GUIBoxSkins reads each field from this setting at construction, so the cache
					// holds the values present at this moment.
					this.skins = new GUIBoxSkins(this);
				}
				return this.skins;
			}
		}
	}
}
