using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Interaction HUD GUIBox content.
	/// </summary>
	public class InteractionHUDContent : GUIBoxContent
	{
		/// <summary>
		/// The object, this content instance is referencing.
		/// </summary>
		protected HUDSetting hudSetting;
		/// <summary>
		/// The HUD setting.
		/// </summary>
		protected InteractionHUDSetting setting;
		/// <summary>
		/// The multi content setting elements.
		/// </summary>
		protected MultiHUDContent[] content = null;
		/// <summary>
		/// The background image objects.
		/// </summary>
		protected GameObject[] bgObject = null;
		/// <summary>
		/// The foreground image objects.
		/// </summary>
		protected GameObject[] fgObject = null;

		/// <summary>
		/// Mark as updated (needs to update at least once after absence).
		/// </summary>
		protected bool markUpdate = false;
		/// <summary>
		/// The last <see cref="MivoDor.Behaviours.BaseInteraction"/> this content has loaded.
		/// </summary>
		protected BaseInteraction lastInteraction = null;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.InteractionHUDContent"/> class.
		/// </summary>
		/// <param name="hudSetting">The HUD object.</param>
		/// <param name="setting">The HUD setting.</param>
		public InteractionHUDContent(HUDSetting hudSetting, InteractionHUDSetting setting)
		{
			// Content starts marked new so the first Init lays out the box even before any
			// interaction has changed.
			this.hudSetting = hudSetting;
			this.setting = setting;
			this.NewContent = true;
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
			
			if(this.box != null)
			{
				// A pending Recalculate request wins over the interaction check; both paths only
				// set NewContent, and the rebuild itself happens in Init.
				if(this.markUpdate)
				{
					this.NewContent = true;
					this.markUpdate = false;
				}
				else if(this.lastInteraction != this.setting.interaction.GetFirst(this.setting.interactionSource))
				{
					this.NewContent = true;
				}
				
				this.IsInterfaceTick();
			}
		}
		
		/// <summary>
		/// This method gets called, when the box gets closed to get fully removed.
		/// </summary>
		public override void Closed()
		{
			// Dropping the cached interaction means the next Tick after reopening sees a change
			// and rebuilds.
			this.lastInteraction = null;
			base.Closed();
		}
		
		/// <summary>
		/// Inits the content.
		/// </summary>
		/// <param name="box">The box GUI object.</param>
		public override void Init(GUIBox box)
		{
			// Init does nothing unless something flagged new content, so calling it every frame is
			// cheap.
			if(this.NewContent)
			{
				BaseInteraction interaction = this.setting.interaction.GetFirst(
					this.setting.interactionSource);
				// The box is taken over at once, so the tick sees an interaction come into reach;
				// it is only laid out when an interaction is in reach, otherwise the previous
				// layout stays untouched.
				this.box = box;
				if(interaction != null)
				{
					if(this.box.uiComponent != null)
					{
						this.box.uiComponent.ToPoolRecalculate();
					}
					this.NewContent = false;
					this.markUpdate = false;
					
					this.lastInteraction = interaction;
					if(this.setting != null)
					{
						this.SetName(this.setting.GetTitle(this.lastInteraction != null
							? ComponentHelper.GetContent(this.lastInteraction.gameObject) : null));
					}
					
					// Available width is the box width minus left (x) and right (z) padding, e.g.
					// 300 - (10 + 10) = 280.
					this.CalculateContent(this.box.bounds.width
						- (this.box.Settings.boxPadding.x + this.box.Settings.boxPadding.z), false);
				}
				// no content
				else
				{
					this.NewContent = false;
					this.markUpdate = false;
					// Stores null here, so Tick keeps comparing against null until an interaction
					// comes into reach.
					this.lastInteraction = interaction;
				}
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
			
			// The element array is sized once from the setting; later changes to the setting's
			// element count are not picked up.
			if(this.content == null)
			{
				this.content = new MultiHUDContent[this.setting.element != null
					? this.setting.element.Length : 0];
			}

			float elementHeight = 0;
			bool hasContent = false;

			if(this.setting.element != null)
			{
				// Elements are laid out against the configured box height minus top (y) and bottom
				// (w) padding, not the current box height.
				Rect boundsLeft = new Rect(0, 0, baseWidth, this.box.Settings.boxBounds.height
					- (this.box.boxPadding.y + this.box.boxPadding.w));
				Rect previousBounds = boundsLeft;

				for(int i = 0; i < this.setting.element.Length; ++i)
				{
					if(this.content[i] == null)
					{
						this.content[i] = new MultiHUDContent(this.setting.element[i]);
					}

					this.content[i].UpdateInteraction(this.box, this.lastInteraction,
						boundsLeft, previousBounds);

					// Elements without a label only take space, and only count as content, when
					// empty elements are allowed.
					if(this.content[i].label != null
						|| (this.setting != null && this.setting.emptyElements))
					{
						previousBounds = this.content[i].bounds;
						hasContent = true;

						// Total height is the lowest bottom edge of any shown element, e.g.
						// elements ending at 20 and 45 give 45.
						if(elementHeight < (this.content[i].bounds.y + this.content[i].bounds.height))
						{
							elementHeight
								= (this.content[i].bounds.y + this.content[i].bounds.height);
						}
					}
				}
				
				// Second pass: now that the real content height is known, each element is resized
				// against it, e.g. for bottom alignment.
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
				// Auto height: the box grows or shrinks to the content plus top and bottom
				// padding.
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
				this.scrollRect = new Rect(0, 0,
					baseWidth, elementHeight);
			}
			
			this.contentBounds = new Rect(this.box.boxPadding.x, this.box.boxPadding.y,
				this.box.bounds.width
					- (this.box.boxPadding.x + this.box.boxPadding.z),
				this.box.bounds.height
					- (this.box.boxPadding.y + this.box.boxPadding.w));
			
			// If content overflows a scroll box, the layout runs once more with the scrollbar
			// width taken off; recalced stops a second recursion.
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
				
				// E.g. a base width of 280, a scrollbar of 16 and scroll padding 4 give 260 for
				// the second pass.
				this.CalculateContent(baseWidth - (barSize + this.box.Settings.scrollPadding), true);
			}
			else
			{
				// Only the final pass positions content and notifies the box, so the overflowing
				// first pass leaves no trace.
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

				// Unlike the tooltip box, objects are created for every element, including ones
				// without a label.
				for(int i = 0; i < this.content.Length; ++i)
				{
					this.content[i].CreateObjects(this.box, panelObject);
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
			// Only flags the request; the rebuild happens on the next Tick and Init.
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
				// The group uses scrollRect, which starts at the origin of the scroll view, inside the
				// scroll view.
				GUI.BeginGroup(this.scrollRect);
			}
			else
			{
				GUI.BeginGroup(this.contentBounds);
			}

			if(this.content != null)
			{
				for(int i = 0; i < this.content.Length; ++i)
				{
					if(this.content[i].label != null
						|| (this.setting != null && this.setting.emptyElements))
					{
						// Each element can opt out of the box's flash colour; the colour is reset
						// after each element so it does not leak to the next.
						this.box.SetGUIColor(this.content[i].setting.noFlash);
						this.content[i].Show();
						this.box.SetGUIColor(false);
					}
				}
			}

			GUI.EndGroup();

			if(BoxHeightAdjustment.Scroll == this.box.Settings.heightAdjustment)
			{
				GUI.EndScrollView();
			}
		}
		
		/// <summary>
		/// Gets the DragObject on a position.
		/// </summary>
		/// <returns>The DragObject.</returns>
		/// <param name="position">The position.</param>
		public override DragInfo GetDragOnPosition(Vector2 position)
		{
			// A click on the box triggers the interaction for the player's interaction controller,
			// searched from the root of the player's hierarchy; nothing is ever dragged.
			if(this.setting != null && this.setting.interactClick)
			{
				GameObject player = ORK.Game.GetPlayer();
				if(player != null)
				{
					InteractionController controller
						= player.transform.root.GetComponentInChildren<InteractionController>();
					if(controller != null)
					{
						this.setting.interaction.Interact(controller);
					}
				}
			}
			return null;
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
			// Every click on this box counts as consumed.
			return true;
		}
	}
}
