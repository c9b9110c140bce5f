using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Tooltip HUD GUIBox content.
	/// </summary>
	public class TooltipHUDContent : GUIBoxContent
	{
		/// <summary>
		/// The object, this content instance is referencing.
		/// </summary>
		protected HUDSetting hudSetting;
		/// <summary>
		/// The tooltip HUD setting.
		/// </summary>
		protected TooltipHUDSetting setting;
		/// <summary>
		/// The content override to show a tooltip for.
		/// </summary>
		protected IContentSimple overrideTooltip = null;
		/// <summary>
		/// The multi HUD content setting elements.
		/// </summary>
		protected MultiHUDContent[] content = null;
		/// <summary>
		/// Does the override content provide a tooltip?
		/// </summary>
		protected bool showTooltip = false;
		/// <summary>
		/// The fader, if using animation for shortcut change in amount.
		/// </summary>
		protected FloatFader quantityFader = null;
		/// <summary>
		/// The shortcut for the fade animation.
		/// </summary>
		protected IShortcut quantityShortcut = null;

		/// <summary>
		/// The background image objects.
		/// </summary>
		protected GameObject[] bgObject = null;
		/// <summary>
		/// The foreground image objects.
		/// </summary>
		protected GameObject[] fgObject = null;

		// The update timeout every this amount of seconds.
		protected float minUpdateTimeout = 0f;
		// The last time update.
		protected float lastUpdateTimestamp = -1f;
		// Mark as updated (needs to update at least once after absence).
		protected bool markUpdate = false;
		// Does the update timer depends on a status effect?
		protected bool timeUpdateStatusEffect = false;
		// Does the update timer depends on a reusable item?
		protected bool timeUpdateReuse = false;
		// The last status effect update text.
		protected string timeUpdateText = "";
		// The shortcut quantity used for animation
		protected float quantity = 0;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TooltipHUDContent"/> class.
		/// </summary>
		/// <param name="hudSetting">The HUD setting.</param>
		/// <param name="setting">The tooltip setting.</param>
		public TooltipHUDContent(HUDSetting hudSetting, TooltipHUDSetting setting)
		{
			this.hudSetting = hudSetting;
			this.setting = setting;
			// The update timeout is read from the setting, so setting must not be null here.
			this.minUpdateTimeout = setting.minUpdateTimeout;

			if(ORK.GUI != null)
			{
				// This content then reacts to every tooltip change with a deferred recalculation.
				ORK.GUI.Tooltip.Changed += this.Recalculate;
			}

			this.CheckTimeUpdate();
			this.NewContent = true;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TooltipHUDContent"/> class.
		/// </summary>
		/// <param name="hudSetting">The HUD setting.</param>
		/// <param name="setting">The tooltip setting.</param>
		/// <param name="overrideTooltip">The override content to display the tooltip for.</param>
		/// <param name="showTooltip">Whether the override content provides a tooltip.</param>
		/// <param name="quantityFader">The fader lerp animation to use.</param>
		public TooltipHUDContent(HUDSetting hudSetting, TooltipHUDSetting setting,
			IContentSimple overrideTooltip, bool showTooltip, FloatFader quantityFader)
		{
			this.hudSetting = hudSetting;
			this.setting = setting;
			this.minUpdateTimeout = setting.minUpdateTimeout;
			
			this.overrideTooltip = overrideTooltip;
			this.showTooltip = showTooltip;
			if(quantityFader != null)
			{
				this.quantityShortcut = overrideTooltip as IShortcut;
				// The animation only runs for shortcuts with a positive quantity: the shown
				// quantity starts at 1 and counts up to the real one.
				if(this.quantityShortcut != null && this.quantityShortcut.Quantity > 0)
				{
					this.quantityFader = quantityFader;
					this.quantity = 1;
					this.quantityFader.Start(1, this.quantityShortcut.Quantity);
					// The shortcut's own quantity is overwritten with the animated value, so it is
					// low until the fade finishes.
					this.quantityShortcut.Quantity = 1;
				}
			}

			this.CheckTimeUpdate();
			this.NewContent = true;
		}

		/// <summary>
		/// Check for status effect. Used for updating the timing every second.
		/// </summary>
		private void CheckTimeUpdate()
		{
			this.timeUpdateStatusEffect = false;
			this.timeUpdateReuse = false;
			if(this.setting != null)
			{
				// Any element needing a timed text turns on the matching per-frame check in Tick;
				// both flags are reset first so a removed need does not linger.
				for(int i = 0; i < this.setting.element.Length; ++i)
				{
					this.setting.element[i].CheckTimeUpdate(
						ref this.timeUpdateStatusEffect, ref this.timeUpdateReuse);
				}
			}
		}
		
		// Clear this instance.
		public override void Clear()
		{
			base.Clear();
			this.bgObject = null;
			this.fgObject = null;
		}
		
		// Tick the content.
		public override void Tick()
		{
			base.Tick();

			if(this.quantityFader != null && this.quantityFader.Fading && this.box.IsOpened)
			{
				this.quantityFader.Fade(ref this.quantity, ORK.Game.DeltaTime);
				// The shortcut is only written and a rebuild requested when the whole-number part
				// changes, e.g. 3.7 → 4.1 updates 3 to 4.
				if(((int)this.quantity) != this.quantityShortcut.Quantity)
				{
					this.quantityShortcut.Quantity = (int)this.quantity;
					this.markUpdate = true;
				}
				if(!this.quantityFader.Fading)
				{
					// Dropping the fader ends the animation for good, so the quantity is never
					// animated again for this content.
					this.quantityFader = null;
				}
			}

			if(this.box != null)
			{
				if(this.timeUpdateStatusEffect)
				{
					IContentSimple t = (this.overrideTooltip != null) ? this.overrideTooltip
						: ORK.GUI.Tooltip.TooltipContent;

					StatusEffect se = t as StatusEffect;
					if(se != null)
					{
						// The text is compared to the last one, so the box only rebuilds when the
						// shown remaining time actually changes, not every frame.
						string remainingTime = se.RemainingTimeHUD(2, "");
						if(this.timeUpdateText != remainingTime)
						{
							this.timeUpdateText = remainingTime;
							this.NewContent = true;
						}
					}
				}
				if(this.timeUpdateReuse)
				{
					IContentSimple t = (this.overrideTooltip != null) ? this.overrideTooltip
						: ORK.GUI.Tooltip.TooltipContent;

					IReuseTime ri = t as IReuseTime;
					if(ri != null)
					{
						// Here the cooldown is always taken for the active group leader, while
						// Init may use a preview or wrapper user.
						Combatant c = ORK.Game.ActiveGroup.Leader;

						string remainingTime = ri.GetReuseTimeText(c, 2);
						if(this.timeUpdateText != remainingTime)
						{
							this.timeUpdateText = remainingTime;
							this.NewContent = true;
						}
					}
				}

				// Recalculation requests are throttled: a rebuild waits until the timeout set in
				// Init has passed.
				if(this.markUpdate && this.lastUpdateTimestamp <= Time.realtimeSinceStartup)
				{
					this.NewContent = true;
					this.markUpdate = false;
				}
				
				this.IsInterfaceTick();
			}
		}
		
		/// <summary>
		/// Gets or sets the override tooltip content.
		/// </summary>
		/// <value>The override tooltip.</value>
		public IContentSimple OverrideTooltip
		{
			get
			{
				return this.overrideTooltip;
			}
			set
			{
				if(this.overrideTooltip != value)
				{
					// Only a different reference forces a rebuild; setting the same content again
					// does nothing.
					this.overrideTooltip = value;
					this.NewContent = true;
				}
			}
		}
		
		/// <summary>
		/// Checks, if the content is a tooltip.
		/// </summary>
		public override bool IsTooltip
		{
			get
			{
				// Only the box that follows the global tooltip counts as a tooltip; a box with
				// fixed override content does not.
				return this.overrideTooltip == null;
			}
		}
		
		/// <summary>
		/// Inits the content.
		/// </summary>
		/// <param name="box">The box GUI object.</param>
		public override void Init(GUIBox box)
		{
			IContentSimple t = (this.overrideTooltip != null) ? this.overrideTooltip
				: ORK.GUI.Tooltip.TooltipContent;
			Combatant user = ORK.Game.ActiveGroup.Leader;

			// A preview shows its wrapped content with the preview's user; a wrapper only replaces
			// the user when it has one.
			if(t is PreviewSelection)
			{
				PreviewSelection p = (PreviewSelection)t;
				t = p.Content;
				user = p.User;
			}
			else if(t is HUDWrapper)
			{
				HUDWrapper w = (HUDWrapper)t;
				if(w.User != null)
				{
					user = w.User;
				}
			}

			if(this.timeUpdateStatusEffect)
			{
				StatusEffect se = t as StatusEffect;
				if(se != null)
				{
					string remainingTime = se.RemainingTimeHUD(2, "");
					if(this.timeUpdateText != remainingTime)
					{
						this.timeUpdateText = remainingTime;
						this.NewContent = true;
					}
				}
			}
			if(this.timeUpdateReuse)
			{
				IReuseTime ri = t as IReuseTime;
				if(ri != null)
				{
					string remainingTime = ri.GetReuseTimeText(user, 2);
					if(this.timeUpdateText != remainingTime)
					{
						this.timeUpdateText = remainingTime;
						this.NewContent = true;
					}
				}
			}

			if(this.NewContent)
			{
				this.box = box;
				if(this.box.uiComponent != null)
				{
					this.box.uiComponent.ToPoolRecalculate();
				}
				this.NewContent = false;
				this.markUpdate = false;

				// Stores when the next deferred recalculation may happen, e.g. now 10.0 with a
				// timeout of 0.5 gives 10.5.
				this.lastUpdateTimestamp = Time.realtimeSinceStartup
					+ this.minUpdateTimeout;

				if(this.setting != null)
				{
					this.SetName(this.setting.GetTitle(t));
				}
				
				this.CalculateContent(this.box.bounds.width - (this.box.Settings.boxPadding.x
					+ this.box.Settings.boxPadding.z), false);
			}
		}
		
		/// <summary>
		/// Calculates the content.
		/// </summary>
		/// <param name="baseWidth">The width.</param>
		/// <param name="recalced">If set to <c>true</c> the content has been recalculated once..</param>
		protected void CalculateContent(float baseWidth, bool recalced)
		{
			this.box.boxPadding = this.box.Settings.boxPadding;
			
			if(this.content == null)
			{
				this.content = new MultiHUDContent[this.setting.element != null
					? this.setting.element.Length : 0];
			}

			float elementHeight = 0;
			bool hasContent = false;

			if(this.setting.element != null)
			{
				Rect boundsLeft = new Rect(0, 0, baseWidth, this.box.Settings.boxBounds.height
					- (this.box.boxPadding.y + this.box.boxPadding.w));
				Rect previousBounds = boundsLeft;

				IContentSimple t = (this.overrideTooltip != null) ? this.overrideTooltip
					: ORK.GUI.Tooltip.TooltipContent;
				Combatant user = ORK.Game.ActiveGroup.Leader;

				if(t is PreviewSelection)
				{
					PreviewSelection p = (PreviewSelection)t;
					t = p.Content;
					user = p.User;
				}
				else if(t is HUDWrapper)
				{
					HUDWrapper w = (HUDWrapper)t;
					if(w.User != null)
					{
						user = w.User;
					}
				}
				else
				{
					// Without an explicit user, the menu user wins over the shop user, and the
					// group leader is the fallback.
					Combatant menuUser = ORK.Menu.GetMenuUser();
					if(menuUser != null)
					{
						user = menuUser;
					}
					else
					{
						menuUser = ORK.Menu.GetShopUser();
						if(menuUser != null)
						{
							user = menuUser;
						}
					}
				}

				for(int i = 0; i < this.setting.element.Length; ++i)
				{
					if(this.content[i] == null)
					{
						this.content[i] = new MultiHUDContent(this.setting.element[i]);
					}
					
					this.content[i].UpdateTooltip(this.box, t, user, boundsLeft, previousBounds);
					
					if(this.content[i].label != null
						|| (this.setting != null && this.setting.emptyElements))
					{
						previousBounds = this.content[i].bounds;
						hasContent = true;

						if(elementHeight < (this.content[i].bounds.y + this.content[i].bounds.height))
						{
							elementHeight = (this.content[i].bounds.y + this.content[i].bounds.height);
						}
					}
				}
				
				boundsLeft.height = elementHeight;
				previousBounds = boundsLeft;

				for(int i = 0; i < this.content.Length; ++i)
				{
					this.content[i].RecalculateSize(boundsLeft, previousBounds);

					if(this.content[i].label != null
						|| (this.setting != null && this.setting.emptyElements))
					{
						previousBounds = this.content[i].bounds;
					}
				}
			}
			
			if(this.setting != null && this.setting.hideEmptyHUD)
			{
				this.box.Hidden = !hasContent;
			}
			
			if(BoxHeightAdjustment.Auto == this.box.Settings.heightAdjustment && !this.box.forceSize)
			{
				this.box.bounds.height = elementHeight + this.box.boxPadding.y
					+ this.box.boxPadding.w;
				
				if(this.box.Settings.useAutoMinHeight
					&& this.box.bounds.height < this.box.Settings.boxBounds.height)
				{
					this.box.bounds.height = this.box.Settings.boxBounds.height;
				}
			}
			else if(BoxHeightAdjustment.Scroll == this.box.Settings.heightAdjustment)
			{
				this.scrollRect = new Rect(this.box.boxPadding.x, this.box.boxPadding.y,
					baseWidth, elementHeight);
			}
			
			this.contentBounds = new Rect(this.box.boxPadding.x, this.box.boxPadding.y,
				this.box.bounds.width
					- (this.box.boxPadding.x + this.box.boxPadding.z),
				this.box.bounds.height
					- (this.box.boxPadding.y + this.box.boxPadding.w));
			
			if(!recalced
				&& elementHeight > this.contentBounds.height
				&& BoxHeightAdjustment.Scroll == this.box.Settings.heightAdjustment)
			{
				float barSize = 0;
				if(ORK.GUI.IsNewUI)
				{
					GameObject scrollbarPrefab = this.box.Skins.scrollbarPrefab;
					if(scrollbarPrefab != null)
					{
						RectTransform rect = scrollbarPrefab.GetComponent<RectTransform>();
						if(rect != null)
						{
							barSize = rect.sizeDelta.x;
						}
					}
				}
				else if(this.box.lastSkin != null)
				{
					barSize = this.box.lastSkin.verticalScrollbar.fixedWidth;
				}
				
				this.CalculateContent(baseWidth - (barSize + this.box.Settings.scrollPadding), true);
			}
			else
			{
				this.AdjustVerticalContentPosition(this.contentBounds.height - elementHeight);
				this.box.ContentUpdated();
			}
		}

		/// <summary>
		/// Creates an new UI.
		/// </summary>
		public override void CreateNewUI()
		{
			if(ORK.GUI.IsNewUI && this.box.gameObject != null)
			{
				GameObject panelObject = this.UpdatePanel();

				for(int i = 0; i < this.content.Length; ++i)
				{
					// Only elements that are shown get UI objects, matching the filter used in
					// ShowWindow.
					if(this.content[i].label != null
						|| (this.setting != null && this.setting.emptyElements))
					{
						this.content[i].CreateObjects(this.box, panelObject);
					}
				}

				if(this.setting != null
					&& this.bgObject == null
					&& this.setting.image.backgroundImage.Length != 0)
				{
					this.bgObject = this.setting.image.CreateBackground(this.box);
				}
				if(this.setting != null
					&& this.fgObject == null
					&& this.setting.image.foregroundImage.Length != 0)
				{
					this.fgObject = this.setting.image.CreateForeground(this.box);
				}

				this.box.uiComponent.UpdateColors();
			}
		}

		/// <summary>
		/// Recalculates the box, after next update.
		/// </summary>
		public void Recalculate()
		{
			this.markUpdate = true;
		}
		
		/// <summary>
		/// Shows the box, before the actual window contents.
		/// </summary>
		public override void ShowBefore()
		{
			if(this.setting != null)
			{
				this.setting.image.ShowBackground(this.box.windowRect);
			}
		}
		
		/// <summary>
		/// Shows the box, after the actual window contents.
		/// </summary>
		public override void ShowAfter()
		{
			if(this.setting != null)
			{
				this.setting.image.ShowForeground(this.box.windowRect);
			}
		}

		/// <summary>
		/// Fills the content in the box.
		/// </summary>
		public override void ShowWindow()
		{
			GUI.color = this.box.color;

			if(BoxHeightAdjustment.Scroll == this.box.Settings.heightAdjustment)
			{
				this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}

			// The content array must already exist, so Init has to have run before drawing.
			for(int i = 0; i < this.content.Length; ++i)
			{
				if(this.content[i].label != null
					|| (this.setting != null && this.setting.emptyElements))
				{
					this.box.SetGUIColor(this.content[i].setting.noFlash);
					this.content[i].Show();
					this.box.SetGUIColor(false);
				}
			}
			
			GUI.EndGroup();

			if(BoxHeightAdjustment.Scroll == this.box.Settings.heightAdjustment)
			{
				GUI.EndScrollView();
			}
		}
		
		/// <summary>
		/// Checks if item can be dropped at the position in this window.
		/// </summary>
		/// <returns><c>true</c>, if it can be dropped, <c>false</c> otherwise.</returns>
		/// <param name="drag">The item.</param>
		/// <param name="position">The position.</param>
		/// <param name="playDropAudio">The audio output.</param>
		public override bool CheckDrop(DragInfo drag, Vector2 position,
			ref GUIBoxAudioType playDropAudio)
		{
			return false;
		}
		
		/// <summary>
		/// Checks, if click on a position is consumed.
		/// </summary>
		/// <returns><c>true</c>, if it has been consumed, <c>false</c> otherwise.</returns>
		/// <param name="position">the position, where the click was.</param>
		/// <param name="releasedAfter">The time, the click has been released.</param>
		/// <param name="clickConsumed">Has the click been consumed from an element?</param>
		/// <param name="toForeground">The variable, that will be set, if this box should be moved to
		/// the foreground.</param>
		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed,
			ref bool toForeground)
		{
			if(this.hudSetting != null)
			{
				toForeground = this.hudSetting.clickToForeground;
			}
			return true;
		}
		
		/// <summary>
		/// Gets the tooltip on the position.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">The position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			// The tooltip is offered only for fixed override content the box was told to show, and
			// not while the box is closing.
			if(this.box != null && !this.box.IsClosing && this.showTooltip
				&& this.overrideTooltip != null)
			{
				return this.overrideTooltip;
			}
			return null;
		}
	}
}
