/*
 * Builds and draws a HUD box holding a single timebar image, for both the new UI (game objects)
 * and the immediate-mode GUI. Init runs the layout once for fresh content, and CalculateContent
 * sizes the box or its scroll area from the image height. CreateNewUI then instantiates the image
 * and any background or foreground objects, while ShowWindow draws the image inside a group or
 * scroll view. Clicks may bring the box to the front depending on the HUD setting, and drops are
 * always refused.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Timebar hud content.
	/// </summary>
	public class TimebarHUDContent : GUIBoxContent
	{
		//
		// Fields
		//
		protected HUDSetting hudSetting;
		protected MivoDor.UI.TimebarHUDSetting setting;

		protected MivoDor.UI.ImageLabel timebarImage;

		/// <summary>
		/// Background and foreground objects are created once and kept until Clear resets them to
		/// null.
		/// </summary>
		protected GameObject[] bgObject;
		protected GameObject[] fgObject;
		
		//
		// Constructors
		//
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TimebarHUDContent"/> class.
		/// </summary>
		public TimebarHUDContent(HUDSetting hudSetting,
			MivoDor.UI.TimebarHUDSetting setting) : base()
		{
			this.hudSetting = hudSetting;
			this.setting = setting;

			// Marks the content as fresh so that the next Init lays it out.
			this.NewContent = true;
		}
		
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			this.bgObject = null;
			this.fgObject = null;
		}

		public override void Init(GUIBox box)
		{
			if (this.NewContent)
			{
				this.box = box;
			
				if (this.box.uiComponent != null)
				{
					this.box.uiComponent.ToPoolRecalculate();
				}
			
				this.NewContent = false;
			
				if (this.setting != null)
				{
					this.SetName(this.setting.GetTitle(null));
				}
				
				// The starting content width is the box width minus the left (x) and right (z)
				// padding.
				this.CalculateContent(this.box.bounds.width
					- (this.box.Settings.boxPadding.x + this.box.Settings.boxPadding.z), false);
			}
		}
		
		protected void CalculateContent(float baseWidth, bool recalced)
		{
			this.box.boxPadding = this.box.Settings.boxPadding;

			this.timebarImage = this.setting.barImage.Create(0f, 0f);

			// Content height is the bottom edge of the image, which is created at the origin.
			float contentHeight = (this.timebarImage.bounds.y + this.timebarImage.bounds.height);

			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Auto && !this.box.forceSize)
			{
				// Auto height fits the box to the image plus top (y) and bottom (w) padding. When
				// the auto minimum is on, the box never shrinks below the configured box height.
				this.box.bounds.height = contentHeight + this.box.boxPadding.y + this.box.boxPadding.w;
				if (this.box.Settings.useAutoMinHeight && this.box.bounds.height < this.box.Settings.boxBounds.height)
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
					contentHeight);
			}
			
			this.contentBounds = new Rect(this.box.boxPadding.x, this.box.boxPadding.y,
				this.box.bounds.width - (this.box.boxPadding.x + this.box.boxPadding.z),
				this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w));
				
			// If the image overflows a scrolling box, the layout is redone once with the width
			// reduced by the scrollbar width and the scroll padding. For example, a width of 300,
			// a 16-wide scrollbar and a padding of 4 give 280. The recalced flag stops a second
			// retry.
			if (!recalced && contentHeight > this.contentBounds.height &&
				this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// pre size to rebuild scroll area
				float scrollbarWidth = 0f;
				if (ORK.GUI.IsNewUI)
				{
					GameObject prefab = this.box.Skins.scrollbarPrefab;
					if (prefab != null)
					{
						RectTransform rect = prefab.GetComponent<RectTransform>();
						if (rect != null)
						{
							scrollbarWidth = rect.sizeDelta.x;
						}
					}
				}
				else if (this.box.lastSkin != null)
				{
					scrollbarWidth = this.box.lastSkin.verticalScrollbar.fixedWidth;
				}
				this.CalculateContent(baseWidth - (scrollbarWidth + this.box.Settings.scrollPadding), true);
			}
			else
			{
				// Leftover vertical space is passed on for vertical alignment, and then the box is
				// told that its content changed.
				this.AdjustVerticalContentPosition(this.contentBounds.height - contentHeight);
				this.box.ContentUpdated();
			}
		}
		
		public override void CreateNewUI()
		{
			if (ORK.GUI.IsNewUI && this.box.gameObject != null)
			{
				GameObject panel = this.UpdatePanel();
				
				if (this.timebarImage != null)
				{
					this.timebarImage.CreateObject(this.box, panel, this.setting.noFlash,
						false);
				}

				if (this.setting != null && this.bgObject == null &&
					this.setting.image.backgroundImage.Length != 0)
				{
					this.bgObject = this.setting.image.CreateBackground(this.box);
				}

				if (this.setting != null && this.fgObject == null &&
					this.setting.image.foregroundImage.Length != 0)
				{
					this.fgObject = this.setting.image.CreateForeground(this.box);
				}
				
				this.box.uiComponent.UpdateColors();
			}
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
			GUI.color = this.box.color;

			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// The Begin and End calls in this method must stay paired in matching branches, or
				// the GUI group stack is left unbalanced.
				this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}

			if (this.timebarImage != null)
			{
				// The box colour is applied with the noFlash setting for the image only, and reset
				// with false once the image is drawn.
				this.box.SetGUIColor(this.setting.noFlash);

				this.timebarImage.Show();
					
				this.box.SetGUIColor(false);
			}
			
			GUI.EndGroup();
			
			if (this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				GUI.EndScrollView();
			}
		}
		
		public override bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			return false;
		}

		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			// clickConsumed is left unchanged, and the method returns true whether or not a HUD
			// setting exists.
			if (this.hudSetting != null)
			{
				toForeground = this.hudSetting.clickToForeground;
			}

			return true;
		}
	}
}
