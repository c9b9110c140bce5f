using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor.Display
{
	/// <summary>
	/// Content for a multi navHUD.
	/// </summary>
	public class MultiNavigationHUDContent
	{
		/// <summary>
		/// The nav hud setting.
		/// </summary>
		public HUDNavigation setting;
		/// <summary>
		/// The label.
		/// </summary>
		public List<BaseLabel> label;
		/// <summary>
		/// The actual bounds.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// The game object.
		/// </summary>
		public GameObject gameObject;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.MultiNavigationHUDContent"/> class.
		/// </summary>
		/// <param name="box">The gui box.</param>
		/// <param name="setting">The setting.</param>
		/// <param name="label">The labels.</param>
		/// <param name="bounds">The bounds.</param>
		public MultiNavigationHUDContent (GUIBox box, HUDNavigation setting, List<BaseLabel> label, Rect bounds)
		{
			// The given label list is kept, not copied, and must not be null since it is iterated
			// right away.
			this.setting = setting;
			this.label = label;
			this.bounds = bounds;

			// Unlike MultiHUDContent, the passed bounds are the starting size, so labels can only
			// enlarge them before the cap below.
			for (int i = 0; i < this.label.Count; i++) {
				if (this.bounds.width < this.label [i].bounds.x + this.label [i].bounds.width) {
					this.bounds.width = this.label [i].bounds.x + this.label [i].bounds.width;
				}
				if (this.bounds.height < this.label [i].bounds.y + this.label [i].bounds.height) {
					this.bounds.height = this.label [i].bounds.y + this.label [i].bounds.height;
				}
			}
			if (this.setting.forceSize || this.bounds.width > this.setting.bounds.width) {
				this.bounds.width = this.setting.bounds.width;
			}
			if (this.setting.forceSize || this.bounds.height > this.setting.bounds.height) {
				this.bounds.height = this.setting.bounds.height;
			}
			// Labels are moved by this content's own bounds position, not the setting's.
			if (this.setting.outsideBounds || ORK.GUI.IsNewUI) {
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].ChangeX (this.bounds.x);
					this.label [i].ChangeY (this.bounds.y);
				}
			}
			if (this.setting.showBackground && this.setting.bg != null && (this.setting.expandBoundsBG || ORK.GUI.IsNewUI)) {
				if (this.bounds.width < this.setting.bg.bounds.x + this.setting.bg.bounds.width) {
					this.bounds.width = this.setting.bg.bounds.x + this.setting.bg.bounds.width;
				}
				if (this.bounds.height < this.setting.bg.bounds.y + this.setting.bg.bounds.height) {
					this.bounds.height = this.setting.bg.bounds.y + this.setting.bg.bounds.height;
				}
			}
			// The object UI only exists in play mode; it gets one hidden object per nav HUD under
			// the pool, which later serves as the template for CreateObjects.
			if (Application.isPlaying && ORK.GUI.IsNewUI) {
				// create the nav hud bar gameobject
				this.gameObject = UIHelper.CreateBaseObject ("NavHUD " + this.setting.type.ToString (), this.bounds, ORK.GUI.NewUIPool.GameObject);
				// HideAndDontSave keeps the template out of the hierarchy and out of saved scenes.
				this.gameObject.hideFlags = HideFlags.HideAndDontSave;
				// create the content
				this.CreateObjects (box, this.gameObject);
			}
		}

		/// <summary>
		/// Show the specified navigation HUD.
		/// </summary>
		/// <param name="textStyle">The text style.</param>
		public void Show (GUIStyle textStyle)
		{
			// background box
			if (this.setting.box) {
				GUI.Box (this.bounds, "");
			}
			// display the background image
			if (this.setting.showBackground && this.setting.bg != null) {
				this.setting.bg.Show (this.bounds.x, this.bounds.y);
			}
			// show the content labels
			if (this.label != null) {
				if (this.setting.outsideBounds) {
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].Show (textStyle);
					}
				} else {
					GUI.BeginGroup (this.bounds);
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].Show (textStyle);
					}
					GUI.EndGroup ();
				}
			}
		}

		/// <summary>
		/// Shows the navigation HUD offset by the specified position.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="textStyle">The text style.</param>
		public void ShowAt (Vector2 position, GUIStyle textStyle)
		{
			// The offset is applied temporarily and undone at the end, so bounds stay unchanged
			// after the call.
			this.bounds.x += position.x;
			this.bounds.y += position.y;
			// background box
			if (this.setting.box) {
				GUI.Box (this.bounds, "");
			}
			// display the background image
			if (this.setting.showBackground && this.setting.bg != null) {
				this.setting.bg.Show (this.bounds.x, this.bounds.y);
			}
			// show the content labels
			if (this.label != null) {
				// Only outside-bounds labels need the offset passed on; grouped labels draw
				// relative to the already moved group.
				if (this.setting.outsideBounds) {
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].ShowAt (position, textStyle);
					}
				} else {
					GUI.BeginGroup (this.bounds);
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].Show (textStyle);
					}
					GUI.EndGroup ();
				}
			}
			// Must mirror the addition above, or the bounds would drift every frame.
			this.bounds.x -= position.x;
			this.bounds.y -= position.y;
		}

		/// <summary>
		/// Creates the object.
		/// </summary>
		/// <returns>The new nav HUD element component.</returns>
		/// <param name="position">The position.</param>
		/// <param name="parent">The parent.</param>
		/// <param name="navHUD">The nav hud content.</param>
		public NavHUDElementComponent CreateObjects (Vector2 position, GameObject parent, NavigationHUDContent navHUD)
		{
			// create base
			GameObject go = UIHelper.CreateBaseObject (this.setting.type.ToString (),
				new Rect (position.x * navHUD.oneDegreeWidth, position.y, this.bounds.width, this.bounds.height), parent);
			// create content
			GameObject content = UIHelper.InstantiateObject (this.gameObject, "Content", new Rect (0, 0,
				this.bounds.width, this.bounds.height), go);

			// element component for position
			NavHUDElementComponent scrollbarElement = go.AddComponent<NavHUDElementComponent> ();
			// The element gets the raw x position, not the scaled one, for its own placement.
			scrollbarElement.Init (go.GetComponent<RectTransform> (), content, navHUD, this.setting, position.x);
			return scrollbarElement;
		}

		/// <summary>
		/// Creates the objects.
		/// </summary>
		/// <param name="box">The gui box.</param>
		/// <param name="parent">The parent object.</param>
		private void CreateObjects (GUIBox box, GameObject parent)
		{
			// background box
			if (this.setting.box && box.Skins.contentBoxPrefab != null) {
				GameObject boxObject = UIHelper.InstantiateObject (box.Skins.contentBoxPrefab, "HUD Element Box", this.bounds, parent);
				box.uiComponent.AddPrefab (box.Skins.contentBoxPrefab, boxObject);
			}
			// display the background image
			if (this.setting.showBackground && this.setting.bg != null) {
				var bgObject = this.setting.bg.Create (this.bounds.x, this.bounds.y);
				if (bgObject != null) {
					// No box is passed, so these objects are not registered with any box UI
					// component.
					bgObject.CreateObject (null, parent, false, false);
				}
			}
			// show the content label
			if (this.label != null) {
				for (int i = 0; i < this.label.Count; i++) {
					this.label [i].CreateObject (null, parent, this.setting.noFlash, false);
				}
			}
		}
	}
}
