/*
 * HUD box content that shows a set of multi-part HUD elements for a single game object. Setting
 * GameObject moves requirement notifications to the new object and flags a recalculation; Tick
 * turns the flag into NewContent, and Init then rebuilds the title and layout through
 * CalculateContent. CalculateContent places each element after the previous visible one, sizes the
 * box or its scroll area, and may run once more with the width reduced by a scrollbar. The result
 * is drawn by CreateNewUI for the new UI or ShowWindow for the legacy GUI, and CheckClick passes
 * clicks to visible elements from last to first.
 */
using UnityEngine;
using MivoDor;
using MivoDor.UI;
using System;
using System.Linq;

namespace MivoDor
{
	/// <summary>
	/// Object HUD content.
	/// </summary>
	public class ObjectHUDContent : GUIBoxContent
	{
		protected GameObject gameObject;

		protected MivoDor.UI.MultiHUDContent[] content;

		/// <summary>
		/// Created once in CreateNewUI and dropped in Clear, so they are rebuilt the next time the
		/// UI is created.
		/// </summary>
		protected GameObject[] bgObject;
		protected GameObject[] fgObject;

		/// <summary>
		/// Set by Recalculate, including from requirement notifications, and consumed on the next
		/// Tick once a box exists.
		/// </summary>
		protected bool markUpdate = false;
		/// <summary>
		/// Keeps registration and unregistration paired so each element registers at most once per
		/// object.
		/// </summary>
		protected bool registered = false;

		protected HUDSetting hudSetting;
		protected MivoDor.UI.ObjectHUDSetting setting;



		/// <summary>
		/// NewContent starts true so the first Init builds the layout.
		/// </summary>
		public ObjectHUDContent(HUDSetting hudSetting, MivoDor.UI.ObjectHUDSetting setting)
		{
			this.hudSetting = hudSetting;
			this.setting = setting;
			this.NewContent = true;
		}



		public override void Clear()
		{
			base.Clear();

			this.bgObject = null;
			this.fgObject = null;
		}

		public override void Tick()
		{
			base.Tick();
			// Before Init has assigned a box, ticking does nothing beyond the base class.
			if (this.box != null)
			{
				if (this.markUpdate)
				{
					//Recalculate
					this.NewContent = true;
					this.markUpdate = false;
				}

				this.IsInterfaceTick();
			}
		}


		/// <summary>
		/// The game object.
		/// </summary>
		/// <value>The game object.</value>
		public GameObject GameObject
		{
			get
			{
				return this.gameObject;
			}

			set
			{
				// Notifications were registered against the old object, so they are removed before
				// the field changes.
				this.UnregisterChanges();
				this.gameObject = value;
				this.RegisterChanges();

				this.Recalculate();
			}
		}


		public override void RegisterChanges()
		{
			if (!this.registered)
			{
				// Only elements with useRequirements register, each with Recalculate as its
				// callback.
				for (int i = 0; i < this.setting.element.Length; i++)
				{
					if (this.setting.element[i].useRequirements)
					{
						this.setting.element[i].requirements.Register(this.gameObject,
							new Notify(this.Recalculate));
					}
				}
				this.registered = true;
			}
		}

		public override void UnregisterChanges()
		{
			if (this.registered)
			{
				for (int i = 0; i < this.setting.element.Length; i++)
				{
					if (this.setting.element[i].useRequirements)
					{
						// A new Notify built from the same target and method compares equal to the
						// delegate passed at registration.
						this.setting.element[i].requirements.Unregister(this.gameObject,
							new Notify(this.Recalculate));
					}
				}
				this.registered = false;
			}
		}

		public override void Closed()
		{
			base.Closed();
			// Unregistering on close stops requirement changes from flagging this content.
			this.UnregisterChanges();
		}


		public override void Init(GUIBox box)
		{
			// Work happens only when NewContent is set, which the constructor, Tick or a prior
			// recalculation flag supplies.
			if (this.NewContent)
			{
				this.box = box;
				if (this.box.uiComponent != null)
				{
					this.box.uiComponent.ToPoolRecalculate();
				}

				this.NewContent = false;
				this.markUpdate = false;

				IContent content = ComponentHelper.GetContent(this.gameObject);

				this.SetName(this.setting.GetTitle(content));

				// Available width is the box width minus left (x) and right (z) padding, e.g. 300
				// - (10 + 10) = 280.
				this.CalculateContent(content, this.box.bounds.width - 
					(this.box.Settings.boxPadding.x + this.box.Settings.boxPadding.z), false);
			}
		}

		protected void CalculateContent(IContent content, float baseWidth, bool recalced)
		{
			this.box.boxPadding = this.box.Settings.boxPadding;

			// The element array is created once, sized by the element count, and reused on later
			// recalculations.
			if (this.content == null)
			{
				this.content = new MivoDor.UI.MultiHUDContent[this.setting.element != null ?
					this.setting.element.Length : 0];
			}

			float maxHeight = 0.0f;
			bool visible = false;

			Rect contentBounds = new Rect(0.0f, 0.0f, baseWidth, this.box.Settings.boxBounds.height - 
				(this.box.boxPadding.y + this.box.boxPadding.w));
			// Each element is laid out relative to nextBounds, the bounds of the last counted
			// element.
			Rect nextBounds = contentBounds;
			for (int i = 0; i < this.setting.element.Length; i++)
			{
				if (this.content[i] == null)
				{
					this.content[i] = new MivoDor.UI.MultiHUDContent(this.setting.element[i]);
				}

				this.content[i].UpdateObject(
					this.box, 
					this.gameObject,
					content,
					contentBounds,
					nextBounds);
				
				// Elements without a label count only when emptyElements is set; otherwise they do
				// not move the chain and do not make the box visible.
				if (this.content[i].label != null || (this.setting != null && this.setting.emptyElements))
				{
					nextBounds = this.content[i].bounds;
					visible = true;

					// maxHeight tracks the lowest bottom edge, e.g. an element at y 40 with height
					// 20 gives 60.
					if (maxHeight < this.content[i].bounds.y + this.content[i].bounds.height)
					{
						maxHeight = this.content[i].bounds.y + this.content[i].bounds.height;
					}
				}
			}
			// A second pass resizes every element once the total content height is known.
			contentBounds.height = maxHeight;
			nextBounds = contentBounds;

			for (int i = 0; i < this.content.Length; i++)
			{
				this.content[i].RecalculateSize(
					contentBounds,
					nextBounds);
				
				if (this.content[i].label != null || (this.setting != null && this.setting.emptyElements))
				{
					nextBounds = this.content[i].bounds;
				}
			}

			if (this.setting != null && this.setting.hideEmptyHUD)
			{
				this.box.Hidden = !visible;
			}


			//height adjustment
			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Auto &&
				!this.box.forceSize)
			{
				// Auto height is content height plus top (y) and bottom (w) padding, raised to the
				// configured box height when useAutoMinHeight is on.
				this.box.bounds.height = maxHeight + this.box.boxPadding.y + this.box.boxPadding.w;
				if (this.box.Settings.useAutoMinHeight && 
					this.box.bounds.height < this.box.Settings.boxBounds.height)
				{
					this.box.bounds.height = this.box.Settings.boxBounds.height;
				}
			}
			else if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				this.scrollRect = new Rect(
					this.box.boxPadding.x,
					this.box.boxPadding.y,
					baseWidth,
					maxHeight);
			}

			this.contentBounds = new Rect(
				this.box.boxPadding.x,
				this.box.boxPadding.y,
				this.box.bounds.width - (this.box.boxPadding.x + this.box.boxPadding.z),
				this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w));
			
			// When scrolled content overflows, layout runs once more with the width reduced by
			// scrollbar width plus scrollPadding, e.g. 280 - (16 + 4) = 260; passing true as
			// recalced stops further recursion.
			if (!recalced && maxHeight > this.contentBounds.height &&
				this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				float scrollbarWidth = 0;
				if (ORK.GUI.IsNewUI)
				{
					GameObject scrollbarPrefab = this.box.Skins.scrollbarPrefab;
					if (scrollbarPrefab != null)
					{
						RectTransform trans = scrollbarPrefab.GetComponent<RectTransform>();
						if (trans != null)
						{
							scrollbarWidth = trans.sizeDelta.x;
						}
					}
				}
				else if (this.box.lastSkin != null)
				{
					scrollbarWidth = this.box.lastSkin.verticalScrollbar.fixedWidth;
				}

				this.CalculateContent(content, baseWidth - (scrollbarWidth + this.box.Settings.scrollPadding), true);
			}
			else
			{
				// Spare vertical space (content height minus used height) goes to the vertical
				// alignment step.
				this.AdjustVerticalContentPosition(this.contentBounds.height - maxHeight);
				this.box.ContentUpdated();
			}
		}

		/// <summary>
		/// For NewUI
		/// </summary>
		public override void CreateNewUI()
		{
			// Only runs for the new UI and only when the box has a game object.
			if (ORK.GUI.IsNewUI && this.box.gameObject != null)
			{
				GameObject panelObject = this.UpdatePanel();

				for (int i = 0; i < this.content.Length; i++)
				{
					if (this.content[i].label != null || (this.setting != null && this.setting.emptyElements))
					{
						this.content[i].CreateObjects(
							this.box, 
							panelObject);
					}
				}

				// Background and foreground are created only if not already present and only when
				// images are configured.
				if (this.setting != null && this.bgObject == null && this.setting.image.backgroundImage.Length > 0)
				{
					this.bgObject = this.setting.image.CreateBackground(this.box);
				}
				if (this.setting != null && this.fgObject == null && this.setting.image.foregroundImage.Length > 0)
				{
					this.fgObject = this.setting.image.CreateForeground(this.box);
				}
				this.box.uiComponent.UpdateColors();
			}
		}


		/// <summary>
		/// Recalculates the box content.
		/// </summary>
		public void Recalculate()
		{
			this.markUpdate = true;
		}

		public override void ShowBefore()
		{
			if (this.setting != null)
			{
				this.setting.image.ShowBackground(this.box.windowRect);
			}
		}

		public override void ShowAfter()
		{
			if (this.setting != null)
			{
				this.setting.image.ShowForeground(this.box.windowRect);
			}
		}

		public override void ShowWindow()
		{
			//render
			GUI.color = this.box.color;

			//begin scroll, if set to scroll
			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// In scroll mode the visible area is contentBounds, and the group spans the full
				// scrollRect inside it.
				this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}

			for (int i = 0; i < this.content.Length; i++)
			{
				if (this.content[i].label != null || (this.setting != null && this.setting.emptyElements))
				{
					// Each element is drawn with its own noFlash colour setting, and the colour is
					// restored afterwards.
					this.box.SetGUIColor(this.content[i].setting.noFlash);
					this.content[i].Show();
					this.box.SetGUIColor(false);
				}
			}

			GUI.EndGroup();

			//end window and scroll, if scrolling is used
			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				GUI.EndScrollView();
			}
		}

		/// <summary>
		/// This content never accepts drops.
		/// </summary>
		public override bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			return false;
		}

		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, 
			ref bool toForeground)
		{
			if (this.hudSetting != null)
			{
				toForeground = this.hudSetting.clickToForeground;
			}

			if (this.box != null && !this.box.IsClosing)
			{
				// Converts the click to box-local coordinates before it is tested against element
				// bounds.
				this.GetInBoxPosition(ref position);

				if (this.content != null)
				{
					// Goes from last to first so the element drawn last, which sits on top, is
					// checked first.
					for (int i = this.content.Length - 1; i >= 0; i--)
					{
						if (this.content[i].label != null && this.content[i].bounds.Contains(position))
						{
							if (this.content[i].setting.CheckClick(ORK.Game.ActiveGroup.Leader, 
								position, releasedAfter, ref clickConsumed))
							{
								return true;
							}
						}
					}
				}
			}
			// The click is reported as handled even when no element handled it.
			return true;
		}
	}
}
