using UnityEngine;

using MivoDor;

namespace MivoDor.UI
{
	/// <summary>
	/// ChoiceSkin data.
	/// Contains GUIStyles for choice buttons states and the button settings template.
	/// </summary>
	[System.Serializable]
	public class ChoiceSkin : BaseData
	{
		/// <summary>
		/// The skin.
		/// The GUISkin used to display the choice button.
		/// Uses the label and button style of the skin.
		/// If no skin is selected, the base skin is used.
		/// </summary>
		[ORKEditorHelp("Choice Button", "The GUISkin used to display the choice button.\n" +
		                "Uses the label and button style of the skin.\n" +
		                "If no skin is selected, the base skin is used.", "")]
		[ORKEditorLayout("gui:legacy")]
		public AssetSource<GUISkin> skin = new AssetSource<GUISkin>();
		/// <summary>
		/// The select skin.
		/// The GUISkin used to display a selected choice. 
		/// Uses the label and button style of the skin.
		/// If no skin is selected, the base skin is used.
		/// </summary>
		[ORKEditorHelp("Selected Choice Button", "The GUISkin used to display a selected choice.\n" + 
		                "Uses the label and button style of the skin.\n" +
		                "If no skin is selected, the base skin is used.", "")]
		public AssetSource<GUISkin> selectSkin = new AssetSource<GUISkin>();

		/// <summary>
		/// If this choice uses a custom inactive alpha.
		/// </summary>
		[ORKEditorHelp("Own Inactive Alpha", "This choice button uses a custom inactive alpha value.", "")]
		public bool ownInactiveAlpha = false;
		/// <summary>
		/// The alpha value of inactive choices.
		/// The alpha value (0-1) to use when displaying an inactive choice 
		/// (e.g. an ability that can't be used).
		/// </summary>
		[ORKEditorHelp("Inactive Alpha", "The alpha value (0-1) to use when displaying an " +
		                "inactive choice (e.g. an ability that can't be used).", "")]
		[ORKEditorLimit(0f, 1f)]
		[ORKEditorLayout("ownInactiveAlpha", true, endGroups = 2, endCheckGroup = true)]
		public float inactiveAlpha = 0.5f;

		/// <summary>
		/// The button settings.
		/// A template for the NewUIChoiceButton prefab.
		/// </summary>
		[ORKEditorLayout("gui:newui")]
		public NewUIButtonSettings button = new NewUIButtonSettings();

		/// <summary>
		/// The button events.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public NewUIChoiceButtonEvents buttonEvents = new NewUIChoiceButtonEvents();


		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ChoiceSkin"/> class.
		/// </summary>
		public ChoiceSkin()
		{
		}

		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base data is applied first so the skin sources below are upgraded on top of what
			// it has already read.
			base.SetData(data);

			// Each asset source reads its own key from the stored data, letting older saved skin
			// settings load into the current asset source format.
			this.skin.Upgrade(data, "skin");
			this.selectSkin.Upgrade(data, "selectSkin");
		}
	}
}
