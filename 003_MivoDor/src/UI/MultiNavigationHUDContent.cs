/*
 * Holds labels already created for one navigation HUD element and fixes their size and placement
 * once, in the constructor. The bounds grow to fit the labels, are capped to or forced to the
 * setting's size, and may be widened by the background. In play mode with the new UI, the
 * constructor builds a hidden template object. CreateObjects(position, ...) later clones that
 * template for each placed element. ShowAt draws with IMGUI at an offset and restores the bounds
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// Class for multiple hud content in navigation hud.
	/// </summary>
	public class MultiNavigationHUDContent
	{
		public HUDNavigation setting;
		public List<BaseLabel> label;
		public Rect bounds;
		
		public GameObject gameObject;
		
		/// <summary>
		/// label must not be null, since its Count is read directly. Example: a label at x=20 width
		/// 40 with a bounds width of 30 gives 60; a setting width of 50 then caps it to 50.
		/// </summary>
		public MultiNavigationHUDContent(GUIBox box, HUDNavigation setting, List<BaseLabel> label, Rect bounds)
		{
			this.setting = setting;
			this.label = label;
			this.bounds = bounds;
			
			for (int i = 0; i < this.label.Count; i++)
			{
				if (this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
				{
					this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
				}
				if (this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
				{
					this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
				}
			}
			// forceSize takes the setting's size even when the labels need less; otherwise the
			// setting's size acts only as a maximum.
			if (this.setting.forceSize == true || this.bounds.width > this.setting.bounds.width)
			{
				this.bounds.width = this.setting.bounds.width;
			}
			if (this.setting.forceSize == true || this.bounds.height > this.setting.bounds.height)
			{
				this.bounds.height = this.setting.bounds.height;
			}
			
			// The labels are shifted before the background check, so the background can still
			// widen the bounds without moving them.
			if (this.setting.outsideBounds == true || ORK.GUI.IsNewUI == true)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeX(this.bounds.x);
					this.label[i].ChangeY(this.bounds.y);
				}
			}
			
			if (this.setting.showBackground == true && this.setting.bg != null
				&& (this.setting.expandBoundsBG == true || ORK.GUI.IsNewUI == true))
			{
				if (this.bounds.width < this.setting.bg.bounds.x + this.setting.bg.bounds.width)
				{
					this.bounds.width = this.setting.bg.bounds.x + this.setting.bg.bounds.width;
				}
				if (this.bounds.height < this.setting.bg.bounds.y + this.setting.bg.bounds.height)
				{
					this.bounds.height = this.setting.bg.bounds.y + this.setting.bg.bounds.height;
				}
			}
			// The template sits under the new UI pool object, and HideAndDontSave keeps it out of
			// the hierarchy and out of saved scenes.
			if (Application.isPlaying == true && ORK.GUI.IsNewUI == true)
			{
				this.gameObject = UIHelper.CreateBaseObject("NavHUD " + this.setting.type.ToString(),
															this.bounds, ORK.GUI.NewUIPool.GameObject);
				this.gameObject.hideFlags = HideFlags.HideAndDontSave;
				this.CreateObjects(box, this.gameObject);
			}
		}
		
		/// <summary>
		/// The offset is added here and removed at the end, so the stored bounds stay unchanged
		/// between calls.
		/// </summary>
		public void ShowAt(Vector2 position)
		{
			this.bounds.x += position.x;
			this.bounds.y += position.y;
			
			if (this.setting.box == true)
			{
				GUI.Box(this.bounds, "");
			}
			if (this.setting.showBackground == true && this.setting.bg != null)
			{
				this.setting.bg.Show(this.bounds.x, this.bounds.y);
			}
			if (this.label != null)
			{
				if (this.setting.outsideBounds == true)
				{
					for (int i = 0; i < this.label.Count; i++)
					{
						this.label[i].ShowAt(position);
					}
				}
				else
				{
					GUI.BeginGroup(this.bounds);
					{
						for (int i = 0; i < this.label.Count; i++)
						{
							this.label[i].Show();
						}
					}
					GUI.EndGroup();
				}
			}
			this.bounds.x -= position.x;
			this.bounds.y -= position.y;
		}
		/// <summary>
		/// Needs the template built in the constructor. Example: position.x=10 with OneDegreeWidth
		/// 4 places the element at x=40, while y is used as given.
		/// </summary>
		public NavHUDElementComponent CreateObjects(Vector2 position, GameObject parent, NavigationHUDContent navHUD)
		{
			GameObject objNav = UIHelper.CreateBaseObject(this.setting.type.ToString(),
											new Rect(position.x * navHUD.OneDegreeWidth, position.y,
														this.bounds.width, this.bounds.height), parent);
			
			GameObject objContent = UIHelper.InstantiateObject(this.gameObject, "Content",
											new Rect(0, 0, this.bounds.width, this.bounds.height), objNav);
			
			NavHUDElementComponent navHUDComponent = objNav.AddComponent<NavHUDElementComponent>();
			navHUDComponent.Init(objNav.GetComponent<RectTransform>(), objContent,
												navHUD, this.setting, position.x);
			return navHUDComponent;
		}
		
		
		/// <summary>
		/// Labels and background get a null box, so they skip registration with a box's
		/// uiComponent. The box prefab branch still reads the passed box.
		/// </summary>
		private void CreateObjects(GUIBox box, GameObject parent)
		{
			if (this.setting.box == true)
			{
				GameObject boxPrefab = box.Skins.contentBoxPrefab;
				if (boxPrefab != null)
				{
					GameObject boxObject = UIHelper.InstantiateObject(boxPrefab, "HUD Element Box", this.bounds, parent);
					box.uiComponent.AddPrefab(boxPrefab, boxObject);
				}
			}
			if (this.setting.showBackground == true && this.setting.bg != null)
			{
				ImageLabel bg = this.setting.bg.Create(this.bounds.x, this.bounds.y);
				if (bg != null)
				{
					bg.CreateObject(null, parent, false, false);
				}
			}

			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].CreateObject(null, parent, this.setting.noFlash, false);
				}
			}
		}
	}
}
