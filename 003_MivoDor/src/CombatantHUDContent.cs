/*
 * Builds and refreshes a HUD box that shows one combatant's status elements, used by the status,
 * turn order and latest turn HUD settings. A constructor copies the settings and works out,
 * through HUDStatus.CheckUpdate, which outside events the elements depend on. Assigning Combatant
 * moves the event handlers to the new combatant, and every handler funnels into Recalculate, which
 * only sets a flag. Tick turns that flag into NewContent once the minimum update timeout has
 * passed, and Init then rebuilds: it lays out each element through MultiHUDContent, sizes the box
 * and resolves the portrait. Drawing goes through ShowBefore, ShowWindow and ShowAfter for the
 * legacy GUI or CreateNewUI for the new UI, while clicks, drops, drags and tooltips are passed to
 * the element contents in box-local coordinates.
 */
using UnityEngine;
using System;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Content class for a combatant HUD. (Status, Turn Order, Latest Turn)
	/// </summary>
	public class CombatantHUDContent : GUIBoxContent
	{
		protected HUDSetting hudSetting;
		
		/// <summary>
		/// Status elements for this HUD; each one gets a MultiHUDContent at the same index in
		/// content and a flag at the same index in elementDisplayed.
		/// </summary>
		protected HUDStatus[] element;
		
		/// <summary>
		/// Set only by the latest turn constructor; when true, Closed keeps the combatant reference
		/// instead of clearing it.
		/// </summary>
		protected bool keepOnClose = false;
		
		/// <summary>
		/// Inverse of the setting's noFlash; when true, Tick copies the combatant's fading color
		/// into the box flash.
		/// </summary>
		protected bool doFlash = false;
		
		/// <summary>
		/// When true, a drop that no element accepted is handed to the drag origin as dropped on
		/// this combatant.
		/// </summary>
		protected bool enableDrop = false;
		
		/// <summary>
		/// When true, elements without a label still take layout space and are drawn and created.
		/// </summary>
		protected bool emptyElements = false;
		
		/// <summary>
		/// When true, CalculateContent hides the box if no element took layout space.
		/// </summary>
		protected bool hideEmptyHUD = false;
		
		protected Combatant combatant;
		
		
		protected MivoDor.UI.HUDImageSettings image;
		
		/// <summary>
		/// Created on the first layout pass and reused afterwards, so its length is fixed by the
		/// element array at that time.
		/// </summary>
		protected MivoDor.UI.MultiHUDContent[] content;
		
		/// <summary>
		/// Requirement result per element, recorded at the last layout; Tick compares against it to
		/// notice an element that should appear or disappear.
		/// </summary>
		protected bool[] elementDisplayed;
		
		
		/// <summary>
		/// Forced portrait position from the settings or SetPortraitPosition; Init prefers it over
		/// every other source.
		/// </summary>
		protected PortraitPosition setPortraitPosition;
		
		/// <summary>
		/// -1 means no portrait; a value is only copied in when the settings enable portraits.
		/// </summary>
		protected int portraitTypeID = -1;
		
		
		protected IPortrait portrait;
		
		/// <summary>
		/// Position actually used for drawing; Init resolves it and a combatant change resets it to
		/// null.
		/// </summary>
		protected PortraitPosition portraitPosition;
		
		
		protected GameObject[] bgObject;
		
		protected GameObject[] fgObject;
		

		
		/// <summary>
		/// Lets UnregisterChanges remove handlers only after RegisterChanges has added them.
		/// </summary>
		protected bool isRegistered = false;
		
		
		/// <summary>
		/// Seconds after a rebuild during which a pending update is held back; with 0.5, a change
		/// right after Init waits until half a second has passed.
		/// </summary>
		protected float minUpdateTimeout = 0.0f;
		
		protected float lastUpdateTimestamp = -1f;
		
		/// <summary>
		/// Pending-update flag set by Recalculate and by the requirement check in Tick, and
		/// consumed by Tick.
		/// </summary>
		protected bool markUpdate = false;
		
		
		/// <summary>
		/// These flags are filled by HUDStatus.CheckUpdate from the element list and decide which
		/// events RegisterChanges and UnregisterChanges use.
		/// </summary>
		protected bool isUpdateTurnOrder = false;
		
		protected bool isUpdatePreview = false;
		
		protected bool isUpdatePreviewBlink = false;

		/// <summary>
		/// When true, Tick polls element requirements every frame instead of waiting for an event.
		/// </summary>
		protected bool isCheckTickUpdate = false;

		protected bool isUpdateResearch = false;

		protected bool isUpdateGlobalVariables = false;
		
		protected bool isUpdateObjectVariables = false;
		
		protected bool isUpdateTarget = false;
		
		
		
		/// <summary>
		/// init
		/// </summary>
		/// <param name="hudSetting">HUD setting.</param>
		/// <param name="setting">Setting.</param>
		public CombatantHUDContent(HUDSetting hudSetting, CombatantHUDSetting setting)
		{
			// The three constructors copy the same fields from their own setting types; only the
			// latest turn one also sets keepOnClose.
			this.hudSetting = hudSetting;
			this.emptyElements = setting.emptyElements;
			this.hideEmptyHUD = setting.HideEmptyHUD();
			this.minUpdateTimeout = setting.minUpdateTimeout;
			
			this.element = setting.element;
			
			//image
			this.image = setting.image;
			
			this.doFlash = !setting.noFlash;
			
			this.enableDrop = setting.enableDrop;
			
			// Portrait type and forced position are read only when portraits are enabled, so
			// portraitTypeID stays -1 otherwise.
			if(setting.showPortrait)
			{
				this.portraitTypeID = setting.portraitTypeID;
				if(setting.ownPortraitPosition)
				{
					this.setPortraitPosition = setting.portraitPosition;
				}
			}
			
			// Must come after element is assigned, since it sizes elementDisplayed and derives the
			// update flags from the elements.
			this.CheckElementUpdates();
			
			// Makes the first Init call build the content.
			this.NewContent = true;
		}
		
		/// <summary>
		/// init
		/// </summary>
		/// <param name="hudSetting">HUD setting.</param>
		/// <param name="setting">Setting.</param>
		public CombatantHUDContent(HUDSetting hudSetting, TurnOrderHUDSetting setting)
		{
			this.hudSetting = hudSetting;
			this.emptyElements = setting.emptyElements;
			this.hideEmptyHUD = setting.HideEmptyHUD();
			this.minUpdateTimeout = setting.minUpdateTimeout;
			
			this.element = setting.element;
			
			//image
			this.image = setting.image;
			
			this.doFlash = !setting.noFlash;
			
			this.enableDrop = setting.enableDrop;
			
			if(setting.showPortrait)
			{
				this.portraitTypeID = setting.portraitTypeID;
				if(setting.ownPortraitPosition)
				{
					this.setPortraitPosition = setting.portraitPosition;
				}
			}
			
			this.CheckElementUpdates();
			
			this.NewContent = true;
		}
		
		/// <summary>
		/// init
		/// </summary>
		public CombatantHUDContent(HUDSetting hudSetting, LatestTurnHUDSetting setting)
		{
			this.hudSetting = hudSetting;
			this.emptyElements = setting.emptyElements;
			this.hideEmptyHUD = setting.HideEmptyHUD();
			this.minUpdateTimeout = setting.minUpdateTimeout;
			
			this.element = setting.element;
			
			//image
			this.image = setting.image;
			
			this.doFlash = !setting.noFlash;
			
			this.enableDrop = setting.enableDrop;
			
			if(setting.showPortrait)
			{
				this.portraitTypeID = setting.portraitTypeID;
				if(setting.ownPortraitPosition)
				{
					this.setPortraitPosition = setting.portraitPosition;
				}
			}
			
			this.CheckElementUpdates();
			
			// The latest turn HUD keeps its combatant when closed, so reopening shows the same
			// combatant.
			this.keepOnClose = true;
			
			this.NewContent = true;
		}
		
		/// <summary>
		/// Sets the force portrait position.
		/// </summary>
		/// <param name="portraitPosition">Portrait position.</param>
		public void SetPortraitPosition(PortraitPosition portraitPosition)
		{
			// Only stored here; it takes effect the next time Init resolves the portrait.
			this.setPortraitPosition = portraitPosition;
		}
		
		/// <summary>
		/// check updates for elements
		/// </summary>
		protected void CheckElementUpdates()
		{
			//remove old
			if(this.isUpdateTurnOrder)
			{
				// Global handlers added under the old flags are removed before the flags are
				// recomputed, because once a flag is cleared UnregisterChanges no longer removes
				// its handler.
				this.isUpdateTurnOrder = false;
				ORK.Battle.SystemSettings.turnBased.UpdateHUD -= this.Recalculate;
			}
			if(this.isUpdatePreview)
			{
				this.isUpdatePreview = false;
				ORK.GUI.Tooltip.PreviewChanged -= this.Recalculate;
			}
			if(this.isUpdatePreviewBlink)
			{
				this.isUpdatePreviewBlink = false;
				ORK.GUI.Tooltip.PreviewBlink -= this.Recalculate;
			}
			if(this.isUpdateGlobalVariables)
			{
				this.isUpdateGlobalVariables = false;
				ORK.Game.Variables.Changed -= this.Recalculate;
			}
			
			// Reset before CheckUpdate recomputes the flags from the elements.
			this.isCheckTickUpdate = false;
			this.isUpdateResearch = false;
			// Reallocated to match the element count, with zero length when there are no elements.
			this.elementDisplayed = new bool[this.element != null ? this.element.Length : 0];
			
			HUDStatus.CheckUpdate(ref this.isUpdateTurnOrder,
			                      ref this.isUpdatePreview,
			                      ref this.isUpdatePreviewBlink,
			                      ref this.isCheckTickUpdate,
			                      ref this.isUpdateResearch,
			                      ref this.isUpdateGlobalVariables,
			                      ref this.isUpdateObjectVariables,
			                      ref this.isUpdateTarget,
			                      this.element);
		}
		
		
		public override void Clear()
		{
			// Dropping the created background and foreground objects lets CreateNewUI create them
			// again.
			base.Clear();
			
			this.bgObject = null;
			this.fgObject = null;
		}
		
		private void BeforeTargetChange()
		{
			// Removes element handlers tied to the current target before it changes;
			// AfterTargetChange adds them again for the new target.
			HUDStatus.UnregisterChanges(this.element, this.combatant, this.Recalculate);
		}
		
		private void AfterTargetChange()
		{
			HUDStatus.RegisterChanges(this.element, this.combatant, this.Recalculate);
			
			// The new target can change what the elements show, so an update is marked.
			this.Recalculate();
		}
		
		public override void RegisterChanges()
		{
			// Nothing is subscribed without a combatant or outside play mode, and isRegistered
			// then stays false.
			if(this.combatant != null && Application.isPlaying)
			{
				// Every handler here only sets markUpdate, so several events in one frame lead to
				// a single rebuild in Tick.
				combatant.UI.Changed += Recalculate;
				if(this.isUpdateTurnOrder)
				{
					//top order changed
					ORK.Battle.SystemSettings.turnBased.UpdateHUD += this.Recalculate;
				}
				if(this.isUpdatePreview)
				{
					//preview changed
					ORK.GUI.Tooltip.PreviewChanged += this.Recalculate;
				}
				if(this.isUpdatePreviewBlink)
				{
					ORK.GUI.Tooltip.PreviewBlink += this.Recalculate;
				}
				if(this.isUpdateResearch)
				{
					combatant.Research.StateChanged += Recalculate;
				}
				if(this.isUpdateGlobalVariables)
				{
					ORK.Game.Variables.Changed += this.Recalculate;
				}
				if(this.isUpdateObjectVariables)
				{
					combatant.Variables.Changed += Recalculate;
				}
				if(this.isUpdateTarget)
				{
					//current target "changed"
					combatant.UI.BeforeTargetChange += BeforeTargetChange;
					combatant.UI.AfterTargetChange += AfterTargetChange;
				}
				HUDStatus.RegisterChanges(element, combatant, Recalculate);
				
				this.isRegistered = true;
			}
		}
		
		public override void UnregisterChanges()
		{
			// Each removal mirrors the matching subscription in RegisterChanges, so the flags must
			// be the same as when the handlers were added.
			if(this.combatant != null && this.isRegistered && Application.isPlaying)
			{
				combatant.UI.Changed -= Recalculate;
				if(this.isUpdateTurnOrder)
				{
					//top order changed
					ORK.Battle.SystemSettings.turnBased.UpdateHUD -= this.Recalculate;
				}
				if(this.isUpdatePreview)
				{
					//preview changed
					ORK.GUI.Tooltip.PreviewChanged -= this.Recalculate;
				}
				if(this.isUpdatePreviewBlink)
				{
					ORK.GUI.Tooltip.PreviewBlink -= this.Recalculate;
				}
				if(this.isUpdateResearch)
				{
					combatant.Research.StateChanged -= Recalculate;
				}
				if(this.isUpdateGlobalVariables)
				{
					ORK.Game.Variables.Changed -= this.Recalculate;
				}
				if(this.isUpdateObjectVariables)
				{
					combatant.Variables.Changed -= Recalculate;
				}
				if(this.isUpdateTarget)
				{
					//current target changed
					combatant.UI.BeforeTargetChange -= BeforeTargetChange;
					combatant.UI.AfterTargetChange -= AfterTargetChange;
				}
				HUDStatus.UnregisterChanges(this.element, this.combatant, this.Recalculate);
				
				this.isRegistered = false;
			}
		}
		
		
		public Combatant Combatant
		{
			set
			{
				// Assigning the same combatant does nothing; a different one, including null,
				// moves every subscription from the old combatant to the new one.
				if(this.combatant != value)
				{
					this.UnregisterChanges();
					this.combatant = value;
					this.RegisterChanges();
					
					// Clearing the portrait state and setting NewContent make the next Init
					// resolve the title and portrait for the new combatant.
					this.portrait = null;
					this.portraitPosition = null;
					this.NewContent = true;
				}
			}
			get
			{
				return this.combatant;
			}
		}
		
		
		/// <summary>
		/// tick method
		/// </summary>
		public override void Tick()
		{
			base.Tick();
			
			// Nothing runs until Init has assigned a box.
			if(this.box != null)
			{
				//status timeout check
				if(this.isCheckTickUpdate)
				{
					// Skipped once an update is pending; otherwise any element whose requirement
					// result differs from the last layout marks an update.
					if(!this.markUpdate)
					{
						for(int i = 0; element != null && i < element.Length; i++)
						{
							if(this.elementDisplayed[i] != element[i].CheckRequirementsOrigin(this.combatant))
							{
								this.markUpdate = true;
							}
						}
					}
				}
				
				// A marked update waits for the timeout that began at the last Init; Init at 10.0
				// s with a timeout of 0.5 holds it until 10.5 s of real time.
				if(this.markUpdate && this.lastUpdateTimestamp <= Time.realtimeSinceStartup)
				{
					this.NewContent = true;
					this.markUpdate = false;
				}
				
				//do interface tick
				IsInterfaceTick();
				
				//flash
				if(this.doFlash)
				{
					// The box flashes in the combatant's UI color while it is fading and stops
					// when fading ends.
					if(this.combatant != null && this.combatant.UI.IsFading())
					{
						this.box.flashColor = this.combatant.UI.Color;
						this.box.doFlash = true;
					}
					else
					{
						this.box.doFlash = false;
					}
				}
			}
		}
		
		/// <summary>
		/// closes the content.
		/// </summary>
		public override void Closed()
		{
			// Handlers are removed before the combatant is cleared, because UnregisterChanges
			// needs the combatant to find them.
			this.UnregisterChanges();
			
			if(!this.keepOnClose)
			{
				combatant = null;
			}
			
			base.Closed();
		}
		
		
		/// <summary>
		/// update check on tick
		/// </summary>
		protected void CheckTickUpdate()
		{
		}
		
		
		/// <summary>
		/// inits the content.
		/// </summary>
		/// <param name="box"></param>
		public override void Init(GUIBox box)
		{
			// Only rebuilds when NewContent is set, so repeated calls without a change do nothing.
			if(this.NewContent == true)
			{
				this.box = box;
				if(this.box.uiComponent != null)
				{
					this.box.uiComponent.ToPoolRecalculate();
				}
				
				this.NewContent = false;
				this.markUpdate = false;
				
				// Starts the minimum timeout window, measured in real time and so not affected by
				// time scale.
				this.lastUpdateTimestamp = Time.realtimeSinceStartup + this.minUpdateTimeout;
				
				// Adds the handlers again after Closed has removed them while keeping the
				// combatant.
				if(this.isRegistered == false)
				{
					this.RegisterChanges();
				}
				
				if(this.hudSetting != null)
				{
					//name
					this.SetName(this.hudSetting.settings.GetTitle(combatant));
				}
				
				// Available width is the box width minus left and right padding (x and z).
				this.CalculateContent(this.box.bounds.width - (this.box.Settings.boxPadding.x + this.box.Settings.boxPadding.z),
				                      false);
				
				
				if(this.portraitTypeID >= 0 && this.combatant != null)
				{
					this.portrait = this.combatant.UI.GetPortrait(this.portraitTypeID);
					this.InitializePortrait(this.portrait);
					
					if(this.portrait != null && this.portrait.Image != null)
					{
						// Clamp wrap mode stops the texture's edge pixels from repeating when the
						// portrait is drawn.
						this.portrait.Image.wrapMode = TextureWrapMode.Clamp;
						// Position priority: forced position, then the portrait's own, then the
						// box settings, then the global GUI default.
						if(this.setPortraitPosition != null)
						{
							this.portraitPosition = this.setPortraitPosition;
						}
						else if(this.portrait.OwnPortraitPosition == true)
						{
							this.portraitPosition = this.portrait.PortraitPosition;
						}
						else if(this.box.Settings.ownPortraitPosition == true)
						{
							this.portraitPosition = this.box.Settings.portraitPosition;
						}
						else
						{
							this.portraitPosition = ORK.GUI.Settings.portraitPosition;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Lays out elements in two passes and sizes the box; baseWidth is the width left for the
		/// elements and recalced marks the second call made after reserving scrollbar width.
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
			// Becomes true once any element takes layout space; the box is hidden when it stays
			// false and hideEmptyHUD is on.
			bool hidden = false;
			if(element != null)
			{
				// The first pass uses the configured box height minus top and bottom padding.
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
					// Each element is passed the bounds of the last element that took space, or
					// the full window for the first one.
					this.content[i].UpdateCombatant(box, combatant, windowRect, contentBounds);
					if(this.isCheckTickUpdate)
					{
						this.elementDisplayed[i] = element[i].CheckRequirementsOrigin(this.combatant);
					}

					if(this.content[i].label != null || this.emptyElements == true)
					{
						contentBounds = this.content[i].bounds;
						hidden = true;
						
						// height tracks the lowest bottom edge; elements ending at 40 and 85 give
						// a height of 85.
						if(height < this.content[i].bounds.y + this.content[i].bounds.height)
						{
							height = this.content[i].bounds.y + this.content[i].bounds.height;
						}
					}
				}
				
				// The second pass sizes every element again against the measured height, starting
				// again from the full window.
				windowRect.height = height;
				contentBounds = windowRect;
				for(int i = 0; i < this.content.Length; i++)
				{
					this.content[i].RecalculateSize(windowRect, contentBounds);
					
					if(this.content[i].label != null || this.emptyElements == true)
					{
						contentBounds = this.content[i].bounds;
					}
				}
			}
			
			if(this.hideEmptyHUD == true)
			{
				this.box.Hidden = !hidden;
			}
			
			//size
			if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Auto &&
			   this.box.forceSize == false)
			{
				// Auto height is the content height plus top and bottom padding, e.g. 85 + 5 + 5 =
				// 95, raised to the configured height when the auto minimum is on.
				this.box.bounds.height = height + this.box.boxPadding.y + this.box.boxPadding.w;
				
				if(this.box.Settings.useAutoMinHeight && this.box.bounds.height < this.box.Settings.boxBounds.height)
				{
					this.box.bounds.height = this.box.Settings.boxBounds.height;
				}
			}
			else if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// Scroll mode keeps the box size and makes the scrolled area as tall as the
				// content.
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
				// When content overflows in scroll mode, layout runs once more with the width
				// reduced by the scrollbar and scroll padding; width 300, scrollbar 16 and padding
				// 4 give 280, and recalced=true stops a third pass.
				float scrollWidth = 0;
				// Scrollbar width comes from the new UI prefab's RectTransform or from the legacy
				// skin, and stays 0 if neither gives one.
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
				// Passes the spare vertical space, the content area height minus the laid-out
				// height, for vertical alignment, then tells the box the content changed.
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
					// Only elements that took layout space get new UI objects, matching the layout
					// rule.
					if(this.content[i].label != null || this.emptyElements == true)
					{
						this.content[i].CreateObjects(box, panel);
					}
				}
				
				if(this.image != null)
				{
					// Background and foreground objects are created once and kept until Clear
					// resets them.
					if(this.bgObject == null)
					{
						if(this.image.backgroundImage.Length > 0)
						{
							this.bgObject = this.image.CreateBackground(this.box);
						}
					}
					if(this.fgObject == null)
					{
						if(this.image.foregroundImage.Length > 0)
						{
							this.fgObject = this.image.CreateForeground(this.box);
						}
					}
				}
				
				this.CreatePortraitObject(this.portrait, this.portraitPosition);
				
				this.box.uiComponent.UpdateColors();
			}
		}
		
		public void Recalculate()
		{
			// Only marks the update; Tick does the rebuild once the minimum timeout allows it.
			this.markUpdate = true;
		}
		
		public override void ShowBefore()
		{
			if(this.image != null)
			{
				this.image.ShowBackground(this.box.windowRect);
			}
			
			// Portraits set to Behind are drawn before the window content.
			if(this.portrait != null && this.portraitPosition != null
			   && this.portraitPosition.boxPosition == PortraitBoxPosition.Behind)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
		}
			
		public override void ShowAfter()
		{
			if(this.image != null)
			{
				this.image.ShowForeground(this.box.windowRect);
			}
			
			if(this.portrait != null && this.portraitPosition != null
			   && this.portraitPosition.boxPosition == PortraitBoxPosition.InFront)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
		}
		
		public override void ShowWindow()
		{
			// The flash color replaces the box color while the box flashes.
			if(this.box.doFlash == true)
			{
				GUI.color = this.box.flashColor;
			}
			else
			{
				GUI.color = this.box.color;
			}
			
			if(this.box.Settings.heightAdjustment == BoxHeightAdjustment.Scroll)
			{
				// In scroll mode the elements are drawn in a group covering scrollRect inside the
				// scroll view; the group is closed before the scroll view.
				this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}
			
			if(this.portrait != null && this.portraitPosition != null
			   && this.portraitPosition.boxPosition == PortraitBoxPosition.Within)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
			
			for(int i = 0; i < this.content.Length; i++)
			{
				if(this.content[i].label != null || this.emptyElements == true)
				{
					// Each element's noFlash setting decides whether it takes the flash color, and
					// the color is reset afterwards.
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
		
		public override DragInfo GetDragOnPosition(Vector2 position)
		{
			// The position is converted to box-local coordinates first, and the first element that
			// returns a drag wins.
			this.GetInBoxPosition(ref position);
			
			if(this.content != null)
			{
				for(int i = 0; i < this.content.Length; i++)
				{
					DragInfo drag = this.content[i].GetDragOnPosition(this.box, this.combatant, position);
					if(drag != null)
					{
						return drag;
					}
				}
			}
			
			return null;
		}
		
		public override bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			// Drops outside the box are rejected before any element is asked.
			if(this.InBox(position))
			{
				this.GetInBoxPosition(ref position);
				
				if(this.content != null)
				{
					for(int i = 0; i < this.content.Length; i++)
					{
						if(this.content[i].CheckDrop(this.combatant, drag, position))
						{
							return true;
						}
					}
				}
				
				// A drop that no element took goes to the drag origin only when drops are enabled
				// and the drag has an origin.
				if(enableDrop == true && drag.Origin != null)
				{
					return drag.Origin.DroppedOnCombatant(this.combatant, drag);
				}
			}
			return false;
		}
		
		public override IContentSimple GetTooltip(Vector2 position)
		{
			// No tooltip is given while the box is missing or closing.
			if(this.box != null && this.box.IsClosing == false)
			{
				this.GetInBoxPosition(ref position);
				
				if(this.content != null)
				{
					for(int i = 0; i < this.content.Length; i++)
					{
						IContentSimple tooltip = this.content[i].GetTooltip(position);
						if(tooltip != null)
						{
							return tooltip;
						}
					}
				}
			}
			
			return null;
		}
		
		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			if(this.hudSetting != null)
			{
				// Whether a click brings the box to the front comes from the HUD setting.
				toForeground = this.hudSetting.clickToForeground;
			}
			
			if(this.box != null && this.box.IsClosing == false)
			{
				this.GetInBoxPosition(ref position);
				
				if(this.content != null)
				{
					// Elements are tested from last to first, so elements drawn later get the
					// click first; only labelled elements can be clicked.
					for(int i = this.content.Length - 1; i >= 0; i--)
					{
						if(this.content[i].label != null &&
						   this.content[i].bounds.Contains(position) &&
						   this.content[i].setting.CheckClick(this.combatant, position, releasedAfter, ref clickConsumed) == true)
						{
							return true;
						}
					}
				}
			}
			// Returns true whether or not an element handled the click.
			return true;
		}
	}
}
