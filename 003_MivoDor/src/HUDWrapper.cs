/*
 * Wraps a set of HUD elements around a subject (a combatant, a research item or a plain tooltip)
 * and turns them into laid-out HUD content that answers clicks, tooltips and drops. The abstract
 * base supplies defaults that return false or null. CreateHUDContent fills hudContent, which
 * CheckClick, GetTooltip and CheckDrop then read, so it has to run before them. The combatant
 * wrapper's RegisterDisplayUpdate records in flags which events it follows;
 * UnregisterDisplayUpdate reads and clears those flags, so it should follow a register call and
 * get the same notify delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Shows a combatant's status HUD elements. The casts to HUDStatus[] in the register,
	/// unregister and tick methods require the element array to have been created as a HUDStatus
	/// array.
	/// </summary>
	public class CombatantHUDWrapper : HUDWrapper
	{
		private Combatant combatant;
		
		/// <summary>
		/// Handlers hooked to the combatant's target change events, kept so they can be detached
		/// before being replaced and on unregister.
		/// </summary>
		protected Notify beforeTargetChange;
		protected Notify afterTargetChange;
		
		/// <summary>
		/// This flag and the ones below are set by HUDStatus.CheckUpdate in RegisterDisplayUpdate.
		/// UnregisterDisplayUpdate resets each of them except isCheckTickUpdate, which stays set
		/// and keeps CheckTickUpdate active.
		/// </summary>
		private bool isUpdateTurnOrder = false;
		
		protected bool isUpdatePreview = false;
		private bool isUpdatePreviewBlink = false;
		
		private bool isCheckTickUpdate = false;
		
		private bool isUpdateResearch = false;
		private bool isUpdateGlobalVariables = false;
		private bool isUpdateObjectVariables = false;
		protected bool isUpdateTarget = false;
		
		/// <summary>
		/// Last known display state with one slot per HUD element, all false at start, so the first
		/// tick check reports a change for any element that is displayed.
		/// </summary>
		private bool[] elementDisplayed;
		
		/// <summary>
		/// Passed on to each content's UpdateCombatant call.
		/// </summary>
		private bool isBestiary = false;
		
		public CombatantHUDWrapper(Combatant combatant, HUDElement[] hudElement)
			: this(combatant, hudElement, false)
		{
		}
		
		public CombatantHUDWrapper(Combatant combatant, HUDElement[] hudElement, bool isBestiary)
		{
			this.combatant = combatant;
			this.hudElement = hudElement;
			this.elementDisplayed = new bool[hudElement.Length];
			
			this.isBestiary = isBestiary;
		}
		
		public override HUDWrapper GetCopy()
		{
			// The copy shares the combatant and the element array and takes the placement. It
			// starts with no content, no subscriptions, cleared flags and fresh display states.
			CombatantHUDWrapper w = new CombatantHUDWrapper(
				this.combatant, this.hudElement, this.isBestiary);
			w.placement = this.placement;
			return w;
		}
		
		public Combatant Combatant
		{
			get
			{
				return this.combatant;
			}
		}
		
		public override Combatant User
		{
			get
			{
				return this.combatant;
			}
		}
		
		public override bool RegisterDisplayUpdate(Notify notify)
		{
			bool registered = false;
			
			// A null element array stays null here and skips the update flag check.
			HUDStatus[] hud = (HUDStatus[])this.hudElement;
			if(hud != null)
			{
				// Lets the status elements set the update flags by reference; the global
				// subscriptions below follow those flags.
				HUDStatus.CheckUpdate(
					ref this.isUpdateTurnOrder,
					ref this.isUpdatePreview,
					ref this.isUpdatePreviewBlink,
					ref this.isCheckTickUpdate,
					ref this.isUpdateResearch,
					ref this.isUpdateGlobalVariables,
					ref this.isUpdateObjectVariables,
					ref this.isUpdateTarget,
					hud);
				
				if(this.isUpdateTurnOrder == true)
				{
					ORK.Battle.SystemSettings.turnBased.UpdateHUD += notify;
					registered = true;
				}
				if(this.isUpdatePreview == true)
				{
					ORK.GUI.Tooltip.PreviewChanged += notify;
					registered = true;
				}
				if(this.isUpdatePreviewBlink == true)
				{
					ORK.GUI.Tooltip.PreviewBlink += notify;
					registered = true;
				}
				if(this.isUpdateGlobalVariables == true)
				{
					ORK.Game.Variables.Changed += notify;
					registered = true;
				}
			}
			// The combatant's UI change event is followed whenever there is a combatant, so a
			// combatant alone makes the result true.
			if(this.combatant != null)
			{
				// combatant
				this.combatant.UI.Changed += notify;
				
				if(this.isUpdateResearch == true)
				{
					this.combatant.Research.StateChanged += notify;
				}
				if(this.isUpdateObjectVariables == true)
				{
					this.combatant.Variables.Changed += notify;
				}
				
				if(this.isUpdateTarget == true)
				{
					// Any earlier handler is detached before a new one is made, so a repeated
					// register call does not stack target change handlers.
					if(this.beforeTargetChange != null)
					{
						this.combatant.UI.BeforeTargetChange -= this.beforeTargetChange;
					}
					// Before the target changes, the element subscriptions are taken off the
					// combatant. After it changes they are put back and notify is called once, so
					// the display redraws for the new target.
					this.beforeTargetChange = delegate()
					{
						HUDStatus.UnregisterChanges(hud, this.combatant, notify);
					};
					this.combatant.UI.BeforeTargetChange += this.beforeTargetChange;
					if(this.afterTargetChange != null)
					{
						this.combatant.UI.AfterTargetChange -= this.afterTargetChange;
					}
					this.afterTargetChange = delegate()
					{
						HUDStatus.RegisterChanges(hud, this.combatant, notify);
						notify();
					};
					this.combatant.UI.AfterTargetChange += this.afterTargetChange;
				}
				
				HUDStatus.RegisterChanges(hud, this.combatant, notify);
				
				registered = true;
			}
			return registered;
		}
		
		public override bool UnregisterDisplayUpdate(Notify notify)
		{
			bool unregistered = false;
			
			// Combatant-side events are detached only when there is a combatant, while the turn
			// order, preview, blink and global variable events are detached whenever their flags
			// are set. Event removal only matches a delegate equal to the one added, so notify
			// must match the register call.
			if(this.combatant != null)
			{
				// combatant
				this.combatant.UI.Changed -= notify;
				
				if(this.isUpdateResearch == true)
				{
					this.combatant.Research.StateChanged -= notify;
					this.isUpdateResearch = false;
				}
				if(this.isUpdateObjectVariables == true)
				{
					this.combatant.Variables.Changed -= notify;
					this.isUpdateObjectVariables = false;
				}
				if(this.isUpdateTarget == true)
				{
					if(this.beforeTargetChange != null)
					{
						this.combatant.UI.BeforeTargetChange -= this.beforeTargetChange;
						this.beforeTargetChange = null;
					}
					if(this.afterTargetChange != null)
					{
						this.combatant.UI.AfterTargetChange -= this.afterTargetChange;
						this.afterTargetChange = null;
					}
					this.isUpdateTarget = false;
				}
				
				HUDStatus.UnregisterChanges((HUDStatus[])this.hudElement, this.combatant, notify);

				unregistered = true;
			}
			if(this.isUpdateTurnOrder == true)
			{
				this.isUpdateTurnOrder = false;
				ORK.Battle.SystemSettings.turnBased.UpdateHUD -= notify;
				unregistered = true;
			}
			if(this.isUpdatePreview == true)
			{
				this.isUpdatePreview = false;
				ORK.GUI.Tooltip.PreviewChanged -= notify;
				unregistered = true;
			}
			if(this.isUpdatePreviewBlink == true)
			{
				this.isUpdatePreviewBlink = false;
				ORK.GUI.Tooltip.PreviewBlink -= notify;
				unregistered = true;
			}
			if(this.isUpdateGlobalVariables == true)
			{
				this.isUpdateGlobalVariables = false;
				ORK.Game.Variables.Changed -= notify;
				unregistered = true;
			}
			return unregistered;
		}
		
		public override void CreateHUDContent(GUIBox box,
		                                      bool adjustWidth, bool adjustHeight, ref Rect bounds)
		{
			// Nothing is built without a combatant or elements; hudContent then keeps whatever it
			// held before.
			if(this.combatant != null
			   && this.hudElement != null && this.hudElement.Length > 0)
			{
				float maxHUDHeight = 0;
				
				// Layout runs in two passes. The first builds each element against the base rect
				// and the previous element's bounds; the second redoes the sizing once the total
				// base height is known.
				Rect baseHUD = new Rect(bounds);
				Rect previousHUD = baseHUD;
				
				this.hudContent = new List<MultiHUDContent>();
				
				for(int i = 0; i < this.hudElement.Length; i++)
				{
					MultiHUDContent hud =  new MultiHUDContent(this.hudElement[i]);
					hud.UpdateCombatant(box, this.combatant, this.isBestiary,
					                    baseHUD, previousHUD);
					// Elements that produced no label are dropped and move neither the previous
					// bounds nor the height.
					if(hud.label != null)
					{
						previousHUD = hud.bounds;
						// Tracks the lowest bottom edge; e.g. contents at y 0 with height 20 and
						// at y 20 with height 30 give 50.
						if(maxHUDHeight < hud.bounds.y + hud.bounds.height)
						{
							maxHUDHeight = hud.bounds.y + hud.bounds.height;
						}
						this.hudContent.Add(hud);
					}
				}
				
				// set base height
				baseHUD.height = maxHUDHeight;
				// The second pass starts again from the base rect, which now has the full height.
				previousHUD = baseHUD;
				
				for(int i = 0; i < this.hudContent.Count; i++)
				{
					// set bounds
					this.hudContent[i].RecalculateSize(baseHUD, previousHUD);
					previousHUD = this.hudContent[i].bounds;
					
					// adjust bounds
					if(adjustWidth == true
					   && bounds.width < this.hudContent[i].bounds.x
					   + this.hudContent[i].bounds.width)
					{
						// Bounds only ever grow. For example, a content at x 10 with width 120
						// widens a rect 100 wide to 130.
						bounds.width = this.hudContent[i].bounds.x + this.hudContent[i].bounds.width;
					}
					if(adjustHeight == true
					   && bounds.height < this.hudContent[i].bounds.y
					   + this.hudContent[i].bounds.height)
					{
						bounds.height = this.hudContent[i].bounds.y + this.hudContent[i].bounds.height;
					}
				}
			}
		}
		
		public override bool CheckClick(Vector2 position, float releasedAfter,
		                                ref bool clickConsumed)
		{
			if(this.hudContent != null)
			{
				// Contents are checked from last to first, so a later content overlapping an
				// earlier one gets the click first; the first whose setting accepts it ends the
				// search.
				for(int i = this.hudContent.Count - 1; 0 <= i; i--)
				{
					if(this.hudContent[i].label != null
					   && this.hudContent[i].bounds.Contains(position)
					   && this.hudContent[i].setting.CheckClick(this.combatant, position, releasedAfter,
					                                            ref clickConsumed) == true)
					{
						return true;
					}
				}
				// Only an element that took the click counts as a hit.
				return false;
			}
			return false;
		}
		
		public override IContentSimple GetTooltip(Vector2 position)
		{
			if(this.hudContent != null)
			{
				// Unlike clicks, tooltips are searched from first to last, and the first non-null
				// result wins.
				for(int i = 0; i < this.hudContent.Count; i++)
				{
					IContentSimple tmp = this.hudContent[i].GetTooltip(position);
					if(tmp != null)
					{
						return tmp;
					}
				}
			}
			return null;
		}
		
		public override bool CheckTickUpdate()
		{
			// Only active when registration flagged a tick update; otherwise nothing is checked
			// and false is returned.
			if(this.isCheckTickUpdate == true && this.hudElement != null)
			{
				bool changed = false;
				for(int i = 0; i < this.hudElement.Length; i++)
				{
					// require display for update
					bool display = ((HUDStatus)this.hudElement[i]).
					   CheckRequirementsOrigin(this.combatant);
					// Stores the new state and reports a change if any element switched. For
					// example, stored [false, true] with current [true, true] returns true and
					// keeps the new states.
					if(this.elementDisplayed[i] != display)
					{
						this.elementDisplayed[i] = display;
						changed = true;
					}
				}
				return changed;
			}
			return false;
		}
		
		public override bool CheckDrop(DragInfo drag, Vector2 position)
		{
			if(this.hudContent != null)
			{
				// Each non-null content is asked about the drop, back to front, until one accepts
				// it.
				for(int i = this.hudContent.Count - 1; 0 <= i; i--)
				{
					if(this.hudContent[i] != null
					   && this.hudContent[i].CheckDrop(this.combatant, drag, position))
					{
						return true;
					}
				}
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// HUD wrapper.
	/// </summary>
	public abstract class HUDWrapper
	{
		/// <summary>
		/// The placement.
		/// </summary>
		public HUDWrapperPlacement placement = HUDWrapperPlacement.IgnoreContent;

		/// <summary>
		/// The hud element.
		/// </summary>
		protected HUDElement[] hudElement;

		/// <summary>
		/// The hud content.
		/// </summary>
		public List<MultiHUDContent> hudContent;
		
		/// <summary>
		/// Gets a copy.
		/// </summary>
		/// <returns>The copy.</returns>
		public abstract HUDWrapper GetCopy();
		
		/// <summary>
		/// Gets the hud elements.
		/// </summary>
		/// <value>The hud elements.</value>
		public virtual HUDElement[] Elements
		{
			get
			{
				return this.hudElement;
			}
			set
			{
				this.hudElement = value;
			}
		}
		
		/// <summary>
		/// Gets the user.
		/// </summary>
		/// <value>The user.</value>
		public virtual Combatant User
		{
			get
			{
				// No user by default; the wrappers in this file override it with their combatant
				// or user.
				return null;
			}
		}
		
		/// <summary>
		/// Registers an action for display updates.
		/// </summary>
		/// <param name="notify">Notify.</param>
		/// <returns>True if subscribed.</returns>
		public virtual bool RegisterDisplayUpdate(Notify notify)
		{
			// The base follows no events, so it reports that nothing was subscribed.
			return false;
		}
		
		/// <summary>
		/// Unregisters the action for display updates.
		/// </summary>
		/// <param name="notify">Notify.</param>
		/// <returns>True if unsubscribed.</returns>
		public virtual bool UnregisterDisplayUpdate(Notify notify)
		{
			return false;
		}
		
		/// <summary>
		/// Creates the hud content.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="adjustWidth">If set to <c>true</c> adjust width.</param>
		/// <param name="adjustHeight">If set to <c>true</c> adjust height.</param>
		/// <param name="bounds">Bounds.</param>
		public abstract void CreateHUDContent(GUIBox box,
		                                      bool adjustWidth, bool adjustHeight, ref Rect bounds);
		
		/// <summary>
		/// Checks the click.
		/// </summary>
		/// <returns><c>true</c>, if click was checked, <c>false</c> otherwise.</returns>
		/// <param name="position">Position.</param>
		/// <param name="releasedAfter">Released after.</param>
		/// <param name="clickConsumed">If set to <c>true</c> click consumed.</param>
		public abstract bool CheckClick(Vector2 position, float releasedAfter,
		                                ref bool clickConsumed);

		/// <summary>
		/// Gets the tooltip.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">Position.</param>
		public virtual IContentSimple GetTooltip(Vector2 position)
		{
			return null;
		}
		
		/// <summary>
		/// Checks the tick update.
		/// </summary>
		/// <returns><c>true</c>, if tick update was checked, <c>false</c> otherwise.</returns>
		public virtual bool CheckTickUpdate()
		{
			return false;
		}
		
		/// <summary>
		/// Checks the drop.
		/// </summary>
		/// <returns><c>true</c>, if drop was checked, <c>false</c> otherwise.</returns>
		/// <param name="drag">Drag.</param>
		/// <param name="position">Position.</param>
		public virtual bool CheckDrop(DragInfo drag, Vector2 position)
		{
			return false;
		}
	}
	
	/// <summary>
	/// Research item HUD wrapper.
	/// </summary>
	public class ResearchItemHUDWrapper : HUDWrapper
	{
		/// <summary>
		/// The research item shown by this wrapper; it is passed to each content and returned as
		/// the tooltip.
		/// </summary>
		private ResearchItem item;
		/// <summary>
		/// Owner of the research. Its research state changes trigger display updates, and without
		/// it no content is built.
		/// </summary>
		private Combatant combatant;
		
		/// <summary>
		/// When false, GetTooltip returns null for any position.
		/// </summary>
		private bool showTooltip = true;
		
		public ResearchItemHUDWrapper(ResearchItem item, Combatant combatant,
		                              HUDElement[] hudElement, bool showTooltip)
		{
			this.item = item;
			this.combatant = combatant;
			this.hudElement = hudElement;
			this.showTooltip = showTooltip;
		}
		
		public override HUDWrapper GetCopy()
		{
			ResearchItemHUDWrapper w = new ResearchItemHUDWrapper(
				this.item, this.combatant, this.hudElement, this.showTooltip);
			w.placement = this.placement;
			return w;
		}
		
		public override Combatant User
		{
			get
			{
				return this.combatant;
			}
		}
		
		public override bool RegisterDisplayUpdate(Notify notify)
		{
			if(this.combatant != null)
			{
				// Follows research state changes only; this wrapper uses no element-driven update
				// flags.
				this.combatant.Research.StateChanged += notify;
				return true;
			}
			return false;
		}
		
		public override bool UnregisterDisplayUpdate(Notify notify)
		{
			if(this.combatant != null)
			{
				this.combatant.Research.StateChanged -= notify;
				return true;
			}
			return false;
		}
		
		public override void CreateHUDContent(GUIBox box,
		                                      bool adjustWidth, bool adjustHeight, ref Rect bounds)
		{
			// Same two-pass layout as the combatant wrapper, with each content built from the
			// research item and the combatant.
			if(this.combatant != null
			   && this.hudElement != null && this.hudElement.Length > 0)
			{
				float maxHUDHeight = 0;
				
				Rect baseHUD = new Rect(bounds);
				Rect previousHUD = baseHUD;
				
				this.hudContent = new List<MultiHUDContent>();
				
				for(int i = 0; i < this.hudElement.Length; i++)
				{
					MultiHUDContent hud =  new MultiHUDContent(this.hudElement[i]);
					hud.UpdateResearchItem(box, this.item, this.combatant,
					                            baseHUD, previousHUD);
					if(hud.label != null)
					{
						previousHUD = hud.bounds;
						if(maxHUDHeight < hud.bounds.y + hud.bounds.height)
						{
							maxHUDHeight = hud.bounds.y + hud.bounds.height;
						}
						this.hudContent.Add(hud);
					}
				}
				
				// set base height
				baseHUD.height = maxHUDHeight;
				previousHUD = baseHUD;
				
				for(int i = 0; i < this.hudContent.Count; i++)
				{
					// set bounds
					this.hudContent[i].RecalculateSize(baseHUD, previousHUD);
					previousHUD = this.hudContent[i].bounds;
					
					// adjust bounds
					if(adjustWidth == true
					   && bounds.width < this.hudContent[i].bounds.x
					   + this.hudContent[i].bounds.width)
					{
						bounds.width = this.hudContent[i].bounds.x + this.hudContent[i].bounds.width;
					}
					if(adjustHeight == true
					   && bounds.height < this.hudContent[i].bounds.y
					   + this.hudContent[i].bounds.height)
					{
						bounds.height = this.hudContent[i].bounds.y + this.hudContent[i].bounds.height;
					}
				}
			}
		}
		
		public override bool CheckClick(Vector2 position, float releasedAfter,
		                                ref bool clickConsumed)
		{
			if(this.hudContent != null)
			{
				for(int i = this.hudContent.Count - 1; 0 <= i; i--)
				{
					if(this.hudContent[i].label != null
					   && this.hudContent[i].bounds.Contains(position)
					   && this.hudContent[i].setting.CheckClick(this.combatant, position, releasedAfter,
					                                            ref clickConsumed) == true)
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}
		
		public override IContentSimple GetTooltip(Vector2 position)
		{
			// The position is not checked, so the item is returned anywhere while showTooltip is
			// set.
			return (this.showTooltip == true) ? this.item : null;
		}
	}
	
	/// <summary>
	/// Tooltip HUD wrapper.
	/// </summary>
	public class TooltipHUDWrapper : HUDWrapper
	{
		/// <summary>
		/// Returned as the tooltip for any position; this wrapper builds no content and never takes
		/// clicks.
		/// </summary>
		private IContentSimple tooltip;
		private Combatant user;
		
		public TooltipHUDWrapper(IContentSimple tooltip, Combatant user)
		{
			this.tooltip = tooltip;
			this.user = user;
		}
		
		public override HUDWrapper GetCopy()
		{
			TooltipHUDWrapper w = new TooltipHUDWrapper(this.tooltip, this.user);
			w.placement = this.placement;
			// The constructor takes no element array, so the copy gets it assigned here.
			w.hudElement = this.hudElement;
			return w;
		}
		
		public override Combatant User
		{
			get
			{
				return this.user;
			}
		}
		
		public override IContentSimple GetTooltip(Vector2 position)
		{
			return this.tooltip;
		}
		
		public override bool CheckClick(Vector2 position, float releasedAfter,
		                                ref bool clickConsumed)
		{
			return false;
		}
		
		/// <summary>
		/// Builds nothing and leaves the bounds unchanged.
		/// </summary>
		public override void CreateHUDContent(GUIBox box,
		                                      bool adjustWidth, bool adjustHeight, ref Rect bounds)
		{
		}
	}
}
