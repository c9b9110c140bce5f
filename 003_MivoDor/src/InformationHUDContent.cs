/*
 * Builds and refreshes an information HUD box made of text elements that are not bound to a
 * displayed combatant. Updates come from an interval timer in Tick or from subscribed events for
 * the player's inventory, game variables, the active group and tooltip-dependent text codes. Every
 * trigger only sets markUpdate, and Tick turns it into NewContent once the minimum timeout has
 * passed. Init then subscribes the handlers again and lays out the elements in two passes, sizing
 * the box or its scroll area. Drawing goes through ShowBefore, ShowWindow and ShowAfter or
 * CreateNewUI, and clicks are checked against the active group leader.
 */
using UnityEngine;
using System;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Content class for information HUD.
	/// </summary>
	public class InformationHUDContent : GUIBoxContent
	{
		protected HUDSetting hudSetting;
		
		protected HUDText[] element;
		
		
		/// <summary>
		/// Null when built from the element-only constructor; then empty elements are not shown,
		/// the box is never hidden and no title or images are used.
		/// </summary>
		protected MivoDor.UI.InformationHUDSetting setting;
		
		/// <summary>
		/// One MultiHUDContent per text element at the same index, created on the first layout
		/// pass.
		/// </summary>
		protected MivoDor.UI.MultiHUDContent[] content;
		
		
		protected GameObject[] bgObject;
		
		protected GameObject[] fgObject;
		
		
		
		/// <summary>
		/// On only for a positive interval; updateTime counts down from updateInterval by the GUI
		/// time delta.
		/// </summary>
		protected bool autoUpdate = false;
		
		protected float updateInterval = 0f;
		
		protected float updateTime = 0f;
		
		
		/// <summary>
		/// Seconds after a rebuild during which a marked update is held back.
		/// </summary>
		protected float minUpdateTimeout = 0.0f;
		
		protected float lastUpdateTimestamp = -1f;
		
		protected bool markUpdate = false;
		
		/// <summary>
		/// The updateBy flags choose the sources to follow, and the matching Registered flags
		/// record the subscriptions actually made so none are added twice.
		/// </summary>
		protected bool updateByInventory = false;
		
		protected bool isInventoryRegistered = false;
		
		protected bool updateByGroup = false;
		
		protected bool isGroupRegistered = false;
		
		protected bool isPlayerChangeRegistered = false;
		
		protected bool updateByVariables = false;
		
		protected bool isVariableRegistered = false;
		
		/// <summary>
		/// Set when any element's text codes depend on the tooltip, which adds a tooltip change
		/// subscription.
		/// </summary>
		protected bool updateTooltip = false;
		

		
		/// <summary>
		/// init
		/// </summary>
		/// <param name="hudSetting">HUD setting.</param>
		/// <param name="setting">Setting.</param>
		public InformationHUDContent (HUDSetting hudSetting, InformationHUDSetting setting)
		{
			this.hudSetting = hudSetting;
			
			this.setting = setting;
			this.minUpdateTimeout = setting.minUpdateTimeout;
			
			this.element = this.setting.element;
			
			// An interval of -1 when auto update is off keeps autoUpdate false.
			this.SetUpdate(setting.autoUpdate ? setting.updateInterval : -1,
			               setting.updateByInventory,
			               setting.updateByVariables,
			               setting.updateByGroup);
			
			// Must follow assigning element, since it scans the elements' text codes.
			this.CheckTooltipUpdate();
			
			// Makes the first Init call build the content.
			this.NewContent = true;
		}
		
		/// <summary>
		/// init
		/// </summary>
		public InformationHUDContent (HUDText[] element)
		{
			// This constructor sets no HUD setting and no update sources, and does not set
			// NewContent.
			this.element = element;
			
			this.CheckTooltipUpdate();
		}
		
		
		public override void Clear()
		{
			base.Clear();
			
			this.bgObject = null;
			this.fgObject = null;
		}
		
		/// <summary>
		/// calculates the HUD
		/// </summary>
		public override void Tick()
		{
			base.Tick();
			
			if(this.box != null)
			{
				if(this.autoUpdate == true)
				{
					// With an interval of 2, updateTime reaches 0 after about 2 s of GUI time,
					// marks an update and restarts at 2.
					this.updateTime -= ORK.Core.GUITimeDelta;
					if(this.updateTime <= 0)
					{
						this.markUpdate = true;
						this.updateTime = this.updateInterval;
					}
				}
				
				// A marked update waits until the timeout that began at the last Init has passed.
				if(this.markUpdate && this.lastUpdateTimestamp <= Time.realtimeSinceStartup)
				{
					this.NewContent = true;
					this.markUpdate = false;
				}
				
				//do interface tick
				this.IsInterfaceTick();
			}
		}
		
		/// <summary>
		/// Sets the update type.
		/// </summary>
		/// <param name="interval">Interval.</param>
		/// <param name="updateByInventory">If set to <c>true</c> update by inventory.</param>
		/// <param name="updateByVariables">If set to <c>true</c> update by variables.</param>
		/// <param name="updateByGroup">If set to <c>true</c> update by group.</param>
		public void SetUpdate(float interval, bool updateByInventory, bool updateByVariables, bool updateByGroup)
		{
			// An interval of 0 or less turns auto update off; updateTime starts full, so the first
			// automatic update comes one interval later.
			this.autoUpdate = interval > 0;
			this.updateInterval = interval;
			this.updateTime = interval;
			
			this.updateByInventory = updateByInventory;
			this.updateByVariables = updateByVariables;
			this.updateByGroup = updateByGroup;
		}
		
		private void CheckTooltipUpdate()
		{
			// Starts false, and each element can set it through the ref parameter.
			this.updateTooltip = false;
			if(this.element != null)
			{
				for(int i = 0; i < this.element.Length; i++)
				{
					this.element[i].CheckTextCodeUpdates(ref this.updateTooltip);
				}
			}
		}
		
		public override void RegisterChanges ()
		{
			if(this.updateByInventory)
			{
				// Following player changes lets PlayerChanged move the inventory subscription to
				// the new player.
				if(this.isPlayerChangeRegistered == false)
				{
					this.isPlayerChangeRegistered = true;
					ORK.Game.PlayerHandler.Changed += this.PlayerChanged;
				}
				
				// The inventory subscription needs a group leader; without one it is left for
				// PlayerChanged to add.
				if(this.isInventoryRegistered == false && ORK.Game.ActiveGroup.Leader != null)
				{
					this.isInventoryRegistered = true;
					ORK.Game.ActiveGroup.Leader.Inventory.Changed += this.Recalculate;
				}
			}
			if(this.updateByVariables)
			{
				if(!this.isVariableRegistered)
				{
					this.isVariableRegistered = true;
					ORK.Game.Variables.Changed += this.Recalculate;
				}
			}
			// The tooltip subscription has no registered flag, so the handler is removed before
			// it is added to keep a single subscription.
			if(this.updateTooltip)
			{
				ORK.GUI.Tooltip.Changed -= this.Recalculate;
				ORK.GUI.Tooltip.Changed += this.Recalculate;
			}
			if(this.updateByGroup)
			{
				if(!this.isGroupRegistered)
				{
					this.isGroupRegistered = true;
					ORK.Game.ActiveGroup.Changed += this.GroupChanged;
				}
			}
		}
		
		public override void UnregisterChanges ()
		{
			if(this.isPlayerChangeRegistered == true)
			{
				this.isPlayerChangeRegistered = false;
				ORK.Game.PlayerHandler.Changed -= this.PlayerChanged;
			}
			if(this.isInventoryRegistered == true)
			{
				// The flag is only cleared when a leader exists to unsubscribe from; with no
				// leader it stays set.
				if(ORK.Game.ActiveGroup.Leader != null)
				{
					this.isInventoryRegistered = false;
					ORK.Game.ActiveGroup.Leader.Inventory.Changed -= this.Recalculate;
				}
			}
			if(this.isVariableRegistered)
			{
				this.isVariableRegistered = false;
				ORK.Game.Variables.Changed -= this.Recalculate;
			}
			// The tooltip handler has no registered flag, so it is removed whenever updateTooltip
			// is set.
			if(this.updateTooltip)
			{
				ORK.GUI.Tooltip.Changed -= this.Recalculate;
			}
			if(this.isGroupRegistered)
			{
				this.isGroupRegistered = false;
				ORK.Game.ActiveGroup.Changed -= this.GroupChanged;
			}
		}
		
		/// <summary>
		/// Moves the inventory handler from the old player to the new one, only when inventory
		/// updates are on; it does not mark an update itself.
		/// </summary>
		public void PlayerChanged (Combatant newPlayer, Combatant oldPlayer)
		{
			if(this.updateByInventory)
			{
				if(this.isInventoryRegistered && oldPlayer != null)
				{
					this.isInventoryRegistered = false;
					oldPlayer.Inventory.Changed -= this.Recalculate;
				}
				if(newPlayer != null)
				{
					this.isInventoryRegistered = true;
					newPlayer.Inventory.Changed += this.Recalculate;
				}
			}
		}
		
		/// <summary>
		/// Any change to the active group marks an update when group updates are on.
		/// </summary>
		public void GroupChanged (Group group)
		{
			if(this.updateByGroup)
			{
				this.Recalculate();
			}
		}
		
		
		/// <summary>
		/// closes the content.
		/// </summary>
		public override void Closed()
		{
			// base.Closed runs first, then every subscription is removed.
			base.Closed();
			
			this.UnregisterChanges();
		}
		
		public override void Init(GUIBox box)
		{
			// Only rebuilds when NewContent is set.
			if(this.NewContent == true)
			{
				this.box = box;
				if(this.box.uiComponent != null)
				{
					this.box.uiComponent.ToPoolRecalculate();
				}
				
				this.NewContent = false;
				this.markUpdate = false;
				
				// Starts the minimum timeout window in real time.
				this.lastUpdateTimestamp = Time.realtimeSinceStartup + this.minUpdateTimeout;
				
				// Called on every rebuild; the registered flags, and removing the tooltip handler
				// before adding it, stop duplicate subscriptions.
				this.RegisterChanges();
				
				// The title is taken without a combatant.
				if(this.setting != null)
				{
					//name
					this.SetName(this.setting.GetTitle(null));
				}
				
				// Available width is the box width minus left and right padding.
				this.CalculateContent(this.box.bounds.width - (this.box.Settings.boxPadding.x + this.box.Settings.boxPadding.z),
				                      false);
			}
		}
		
		/// <summary>
		/// Same two-pass layout as the combatant HUD, but elements update without a combatant, and
		/// showing empty elements or hiding the box counts as off when setting is null.
		/// </summary>
		protected void CalculateContent(float baseWidth, bool recalced)
		{
			this.box.boxPadding = this.box.Settings.boxPadding;
			
			if(this.content == null)
			{
				this.content = new MivoDor.UI.MultiHUDContent[element != null ? element.Length : 0];
			}
			
			//calculate element bounds
			float height = 0;
			bool hidden = false;
			if(element != null)
			{
				Rect windowRect = new Rect(0, 0,
				                           baseWidth,
				                           this.box.Settings.boxBounds.height - (this.box.boxPadding.y + this.box.boxPadding.w));
				Rect contentBounds = windowRect;
				
				for(int i = 0; i < element.Length; i++)
				{
					if(this.content[i] == null)
					{
						this.content[i] = new MivoDor.UI.MultiHUDContent(element[i]);
					}
					// Each element is passed the bounds of the last element that took space.
					this.content[i].Update(box, windowRect, contentBounds);

					if(this.content[i].label != null ||
					   (this.setting != null && this.setting.emptyElements))
					{
						contentBounds = this.content[i].bounds;
						hidden = true;
						
						// height tracks the lowest bottom edge among elements that took space.
						if(height < this.content[i].bounds.y + this.content[i].bounds.height)
						{
							height = this.content[i].bounds.y + this.content[i].bounds.height;
						}
					}
				}
				
				// The second pass sizes every element again against the measured height.
				windowRect.height = height;
				contentBounds = windowRect;
				for(int i = 0; i < this.content.Length; i++)
				{
					this.content[i].RecalculateSize(windowRect, contentBounds);
					if(this.content[i].label != null ||
					   (this.setting != null && this.setting.emptyElements))
					{
						contentBounds = this.content[i].bounds;
					}
				}
			}
			
			if(this.setting != null && this.setting.hideEmptyHUD == true)
			{
				this.box.Hidden = !hidden;
			}
			
			//size
			if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Auto &&
			   this.box.forceSize == false)
			{
				// Auto height is the content height plus top and bottom padding, raised to the
				// configured height when the auto minimum is on.
				this.box.bounds.height = height + this.box.boxPadding.y + this.box.boxPadding.w;
				
				if(this.box.Settings.useAutoMinHeight && this.box.bounds.height < this.box.Settings.boxBounds.height)
				{
					this.box.bounds.height = this.box.Settings.boxBounds.height;
				}
			}
			else if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				this.scrollRect = new Rect(this.box.boxPadding.x,
				                         this.box.boxPadding.y,
				                         baseWidth,
				                         height);
			}
			
			//calculate bounds
			this.contentBounds = new Rect(this.box.boxPadding.x,
			    this.box.boxPadding.y,
			    this.box.bounds.width - (this.box.boxPadding.x + this.box.boxPadding.z),
			    this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w));
			
			
			//check content bounds, width
			if(recalced == false
			   && height > this.contentBounds.height
			   && this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// On overflow in scroll mode, layout runs once more with the width reduced by the
				// scrollbar width and scroll padding; recalced=true stops further passes.
				float scrollWidth = 0;
				if(ORK.GUI.IsNewUI == true)
				{
					GameObject bgObject = this.box.Skins.scrollbarPrefab;
					if(bgObject != null)
					{
						RectTransform rectTransform = bgObject.GetComponent<RectTransform>();
						if(rectTransform != null)
						{
							scrollWidth = rectTransform.sizeDelta.x;
						}
					}
				}
				else if(this.box.lastSkin != null)
				{
					scrollWidth = this.box.lastSkin.verticalScrollbar.fixedWidth;
				}
				CalculateContent(baseWidth - (scrollWidth + this.box.Settings.scrollPadding), true);
			}
			else
			{
				// Passes the spare vertical space for alignment, then tells the box the content
				// changed.
				this.AdjustVerticalContentPosition(this.contentBounds.height - height);
				this.box.ContentUpdated();
			}
		}
		
		public override void CreateNewUI()
		{
			if(ORK.GUI.IsNewUI && this.box.gameObject != null)
			{
				GameObject panel = this.UpdatePanel();
				for(int i = 0; i < this.content.Length; i++)
				{
					if(this.content[i].label != null ||
					   (this.setting != null && this.setting.emptyElements))
					{
						this.content[i].CreateObjects(box, panel);
					}
				}
				
				// Images are only created when a setting exists, and each is created once until
				// Clear resets it.
				if(this.setting != null)
				{
					if(this.bgObject == null)
					{
						if(this.setting.image.backgroundImage.Length > 0)
						{
							this.bgObject = this.setting.image.CreateBackground(this.box);
						}
					}
					if(this.fgObject == null)
					{
						if(this.setting.image.foregroundImage.Length > 0)
						{
							this.fgObject = this.setting.image.CreateForeground(this.box);
						}
					}
				}
				
				this.box.uiComponent.UpdateColors();
			}
		}
		
		public void Recalculate()
		{
			// Only marks the update; Tick does the rebuild.
			this.markUpdate = true;
		}
		
		public override void ShowBefore()
		{
			if(this.setting != null)
			{
				this.setting.image.ShowBackground(this.box.windowRect);
			}
		}
			
		public override void ShowAfter()
		{
			if(this.setting != null)
			{
				this.setting.image.ShowForeground(this.box.windowRect);
			}
		}
		
		public override void ShowWindow()
		{
			// This HUD has no flash handling, so the box color is always used.
			GUI.color = this.box.color;
			
			if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}
			
			for(int i = 0; i < this.content.Length; i++)
			{
				if(this.content[i].label != null ||
				   (this.setting != null && this.setting.emptyElements))
				{
					this.box.SetGUIColor(this.content[i].setting.noFlash);
					this.content[i].Show();
					this.box.SetGUIColor(false);
				}
			}
			
			GUI.EndGroup();
			
			if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				GUI.EndScrollView();
			}
		}
		
		public override bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			// Drops are never accepted.
			return false;
		}
		
		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			if(this.hudSetting != null)
			{
				toForeground = this.hudSetting.clickToForeground;
			}
			
			if(this.box != null && this.box.IsClosing == false)
			{
				this.GetInBoxPosition(ref position);
				
				if(this.content != null)
				{
					// The click is checked for the active group leader, testing elements from last
					// to first; the method returns true even when no element handled it.
					for(int i = this.content.Length - 1; i >= 0; i--)
					{
						if(this.content[i].label != null &&
						   this.content[i].bounds.Contains(position) &&
						   this.content[i].setting.CheckClick(ORK.Game.ActiveGroup.Leader, position, releasedAfter, ref clickConsumed) == true)
						{
							return true;
						}
					}
				}
			}
			return true;
		}
	}
}
