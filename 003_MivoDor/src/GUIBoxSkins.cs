using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// The skins and prefabs of a GUI box, loaded from its settings.
	/// </summary>
	public class GUIBoxSkins
	{
		/// <summary>
		/// The GUI skin of the box.
		/// </summary>
		public GUISkin skin;

		/// <summary>
		/// The GUI skin of a selected choice.
		/// </summary>
		public GUISkin selectSkin;

		/// <summary>
		/// The prefab of the box (new UI).
		/// </summary>
		public GameObject contentBoxPrefab;

		/// <summary>
		/// The choice button settings (new UI).
		/// </summary>
		public NewUIButtonSettings button;

		/// <summary>
		/// The mask texture of scrolled content (new UI).
		/// </summary>
		public Texture contentMask;

		/// <summary>
		/// The scrollbar prefab (new UI).
		/// </summary>
		public GameObject scrollbarPrefab;

		/// <summary>
		/// Scrolling only uses the scrollbar (new UI).
		/// </summary>
		public bool limitToScrollbar;

		/// <summary>
		/// The slider input prefab (new UI).
		/// </summary>
		public GameObject sliderInputPrefab;

		/// <summary>
		/// Value inputs keep the height of the slider prefab (new UI).
		/// </summary>
		public bool keepSliderInputHeight;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBoxSkins"/> class.
		/// </summary>
		/// <param name="settings">The GUI box settings.</param>
		public GUIBoxSkins(GUIBoxSetting settings)
		{
			this.skin = settings.skin;
			this.selectSkin = settings.selectSkin;
			this.contentBoxPrefab = settings.contentBoxPrefab;
			this.button = settings.button;
			this.contentMask = settings.contentMask;
			this.scrollbarPrefab = settings.scrollbarPrefab;
			this.limitToScrollbar = settings.limitToScrollbar;
			this.sliderInputPrefab = settings.sliderInputPrefab;
			this.keepSliderInputHeight = settings.keepSliderInputHeight;
		}
	}
}
