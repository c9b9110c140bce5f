using UnityEngine;
using MivoDor.UI;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// An element of a navigation HUD (e.g. a marker): its UI object, content and angle on the navigation bar.
	/// </summary>
	public class NavHUDElementComponent : MonoBehaviour
	{
		// element
		private RectTransform rectTransform;

		private GameObject content;

		private NavigationHUDContent navigationHUD;

		private HUDNavigation setting;

		private float angle = 0;


		/// <summary>
		/// Sets up the element.
		/// </summary>
		/// <param name="rectTransform">The rect transform of the element.</param>
		/// <param name="content">The content object of the element.</param>
		/// <param name="navigationHUD">The navigation HUD.</param>
		/// <param name="setting">The settings of the element.</param>
		/// <param name="angle">The angle of the element on the navigation bar.</param>
		public void Init(RectTransform rectTransform, GameObject content, NavigationHUDContent navigationHUD,
			HUDNavigation setting, float angle)
		{
			this.rectTransform = rectTransform;
			this.content = content;
			this.navigationHUD = navigationHUD;
			this.setting = setting;
			this.angle = angle;
		}
	}
}
