namespace MivoDor
{
	using MivoDor.Behaviours;
	using System;
    using UnityEngine;

	/// <summary>
	/// Tooltip handler class used for tooltip and preview updates.
	/// </summary>
	public class TooltipHandler
	{
		/// <summary>
		/// While above 0, TooltipContent returns null. The setter never lets it go below 0.
		/// </summary>
		private int blockTooltips = 0;
		/// <summary>
		/// A positive value is the remaining display time of the forced tooltip. -1 means no
		/// countdown.
		/// </summary>
		private float tooltipResetTime = -1f;
		/// <summary>
		/// Batches changes so Changed fires at most once per Tick.
		/// </summary>
		private bool markChanged = false;
		private IContentSimple tooltipContent, forcedTooltipContent;

		/// <summary>
		/// Preview resolves which of these three wins, together with a PreviewSelection set as
		/// tooltip.
		/// </summary>
		private PreviewSelection currentPreview, forcedPreview, selectionPreview;

		private float previewBlinkTime = 0f;
		private bool previewBlinkVisible = true;

		private ShortcutSlotOrigin highlightedSlot = new ShortcutSlotOrigin();

		/// <summary>
		/// Delegate for preview updates.
		/// </summary>
		public event MivoDor.Notify PreviewBlink;

		/// <summary>
		/// Delegate for preview updates.
		/// </summary>
		public event MivoDor.Notify PreviewChanged;

		/// <summary>
		/// Delegate for tooltip updates.
		/// </summary>
		public event MivoDor.Notify Changed;


		/// <summary>
		/// Initializes a new instance of the MivoDor.TooltipHandler class.
		/// </summary>
		public TooltipHandler()
		{

		}

		/// <summary>
		/// Marks the tooltip/preview changed.
		/// </summary>
		public void MarkChanged()
		{
			this.markChanged = true;
		}

		/// <summary>
		/// Tick this instance.
		/// </summary>
		public void Tick()
		{
			// cooldown for forced tooltips
			if (this.tooltipResetTime > 0)
			{
				// A display time of 0 or less never enters this branch, so such a forced tooltip
				// stays until replaced or removed.
				this.tooltipResetTime -= ORK.Core.GUITimeDelta;
				if (this.tooltipResetTime < 0)
				{
					this.tooltipResetTime = -1;
					this.forcedTooltipContent = null;
					MarkChanged();
				}
			}
			
			// preview blink time
			if (ORK.GUI.Settings.preview.blinkPreview == true
				&& this.Preview != null)
			{
				this.previewBlinkTime += ORK.Core.GUITimeDelta;
				// Blinking only advances while a preview exists. The PreviewBlinkVisible setter
				// resets the timer and raises PreviewBlink.
				if (this.previewBlinkTime >= ORK.GUI.Settings.preview.blinkTime)
				{
					this.PreviewBlinkVisible = !this.previewBlinkVisible;
				}
			}
			
			if (this.markChanged == true)
			{
				// The flag is cleared before invoking, so a handler calling MarkChanged gets
				// another notification next tick.
				this.markChanged = false;
				if (this.Changed != null)
				{
					this.Changed();
				}
			}
		}

		/// <summary>
		/// Gets or sets the blocked tooltips counter.
		/// </summary>
		/// <value>The block tooltips.</value>
		public int BlockTooltips
		{
			get
			{
				return this.blockTooltips;
			}
			set
			{
				this.blockTooltips = value;
				if (this.blockTooltips < 0)
				{
					// Extra decrements clamp at 0 instead of leaving a debt that later increments
					// would have to cancel.
					this.blockTooltips = 0;
				}
				MarkChanged();
			}
		}

		/// <summary>
		/// Gets or sets the tooltip content.
		/// </summary>
		/// <value>The tooltip content.</value>
		public IContentSimple TooltipContent
		{
			get
			{
				// Priority: blocked gives null, then hovered content, then the forced tooltip.
				// After that comes preview content, forced before current, if previews are enabled
				// as tooltips. The selection preview is never used here.
				if (this.blockTooltips > 0)
				{
					return null;
				}
				if (this.tooltipContent != null)
				{
					return this.tooltipContent;
				}
				if (this.forcedTooltipContent != null)
				{
					return this.forcedTooltipContent;
				}
				if (ORK.GUI.Settings.tooltip.previewTooltip == true)
				{
					if (this.forcedPreview != null)
					{
						return this.forcedPreview.Content;
					}
					if (this.currentPreview != null)
					{
						return this.currentPreview.Content;
					}
				}
				return null;
			}
			set
			{	
				// A change means null to non-null, or non-null with Equals returning false.
				// Assigning null while already null does nothing.
				if (this.tooltipContent == null && this.tooltipContent != value
					|| this.tooltipContent != null && this.tooltipContent.Equals(value) == false)
				{
					// Captured before the swap because the Preview getter can read the tooltip
					// content.
					var oldPreview = ORK.GUI.Settings.preview.tooltipPreview ? this.Preview : null;
					
					var oldComponent = ComponentHelper.GetSceneObjectComponent(this.tooltipContent);
					if (oldComponent != null)
					{
						// The old scene object receives CursorExit before the new one receives
						// CursorEnter.
						oldComponent.CursorExit();
					}
					this.tooltipContent = value;
					var newComponent = ComponentHelper.GetSceneObjectComponent(this.tooltipContent);
					if (newComponent != null)
					{
						newComponent.CursorEnter();
					}
					if (ORK.GUI.Settings.preview.tooltipPreview == true
						&& oldPreview != this.Preview)
					{
						this.FireSelectedShortcut(this.Preview);
					}
					MarkChanged();
					
					// Only in grid battles with a selecting combatant's battle menu. The target
					// highlight gets the ability or item of a tooltip preview, otherwise null.
					if (ORK.Battle.Grid != null
						&& ORK.Battle.SelectingCombatant != null
						&& ORK.Battle.SelectingCombatant.Battle.BattleMenu != null)
					{
						IShortcut shortcut = null;
						if (this.tooltipContent is PreviewSelection)
						{
							PreviewSelection selection = (PreviewSelection)this.tooltipContent;
							if (selection.IsTooltip == true)
							{
								if (selection.Content is AbilityShortcut)
								{
									shortcut = (AbilityShortcut)selection.Content;
								}
								else if (selection.Content is ItemShortcut)
								{
									shortcut = (ItemShortcut)selection.Content;
								}
								else if (selection.Content is AbilityLinkShortcut)
								{
									shortcut = ((AbilityLinkShortcut)selection.Content).Shortcut;
								}
							}
						}
						ORK.Battle.SelectingCombatant.Battle.BattleMenu.TargetHighlight.TooltipAction(
							shortcut);
					}
				}
			}
		}

		/// <summary>
		/// Forces a certain content to be displayed as tooltip.
		/// </summary>
		/// <param name="tooltip">IContentSimple for the tooltip.</param>
		/// <param name="displayTime">Display time for the tooltip (&lt;=0 for constant display time).</param>
		/// <param name="closeSame">Close the tooltip if the tooltip is the same forced tooltip.</param>
		public void ForceTooltip(IContentSimple tooltip, float displayTime, bool closeSame)
		{
			// Captured first because changing the forced tooltip can change Preview through
			// TooltipContent.
			PreviewSelection oldPreview = ORK.GUI.Settings.preview.tooltipPreview
				? this.Preview : null;
			// With closeSame, forcing the same instance again (reference comparison) toggles it
			// off.
			if (closeSame == true && this.forcedTooltipContent == tooltip)
			{
				this.forcedTooltipContent = null;
				this.tooltipResetTime = -1;
			}
			else
			{
				this.forcedTooltipContent = tooltip;
				// A displayTime of 0 or less is stored as is, so Tick never counts it down.
				this.tooltipResetTime = displayTime;
			}
			if (ORK.GUI.Settings.preview.tooltipPreview == true
				&& oldPreview != this.Preview)
			{
				this.FireSelectedShortcut(this.Preview);
			}
			MarkChanged();
		}

		/// <summary>
		/// Removes the forced tooltip.
		/// </summary>
		/// <param name="tooltip">Tooltip.</param>
		public void RemoveForceTooltip(IContentSimple tooltip)
		{
			// Only the current forced instance is removed, so a caller holding an older one cannot
			// clear a newer tooltip.
			if (this.forcedTooltipContent == tooltip)
			{
				PreviewSelection oldPreview = ORK.GUI.Settings.preview.tooltipPreview
					? this.Preview : null;
				this.forcedTooltipContent = null;
				this.tooltipResetTime = -1;
				if (ORK.GUI.Settings.preview.tooltipPreview == true
					&& oldPreview != this.Preview)
				{
					this.FireSelectedShortcut(this.Preview);
				}
				MarkChanged();
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the items
		/// of the displayed previews are visible.
		/// 
		/// Only relevant if the preview item blink feature is enabled.
		/// </summary>
		/// <value><c>true</c> if preview items are visible; otherwise, <c>false</c>.</value>
		public bool PreviewBlinkVisible
		{
			get
			{
				return this.previewBlinkVisible;
			}
			set
			{
				// The timer is reset and PreviewBlink raised even when the value does not change.
				this.previewBlinkTime = 0f;
				this.previewBlinkVisible = value;
				this.FirePreviewBlink();
			}
		}

		/// <summary>
		/// Triggers the blink update.
		/// </summary>
		private void FirePreviewBlink()
		{
			if (this.PreviewBlink != null)
			{
				this.PreviewBlink();
			}
		}

		/// <summary>
		/// Fires the selected shortcut.
		/// SelectedShortcutChanged will be called for every watched entity.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		private void FireSelectedShortcut(PreviewSelection shortcut)
		{
			// reset blink timer
			this.PreviewBlinkVisible = ORK.GUI.Settings.preview.blinkStartWithPreview;
			
			// send to player group
			var group = ORK.Game.ActiveGroup.GetGroup();
			// Every active group member is always notified. Other combatants are notified only
			// under the conditions below.
			for (int i = 0; i < group.Count; i++)
			{
				group[i].Status.SelectedShortcutChanged(shortcut);
			}
			// Others get the preview only when not limited to the player group and the preview
			// kind is enabled for them. Null always goes out so they drop a previous preview.
			if (ORK.GUI.Settings.preview.onlyPlayerGroup == false
				&& (shortcut == null
					|| (shortcut.Content is AbilityShortcut && ORK.GUI.Settings.preview.othersPreviewAbilities == true)
					|| (shortcut.Content is ItemShortcut && ORK.GUI.Settings.preview.othersPreviewItems == true)
					|| ((shortcut.Content is EquipShortcut
							|| shortcut.Content is EquipPartWrapperShortcut)
						&& ORK.GUI.Settings.preview.othersPreviewEquipment == true)))
			{
				// send to other (enemies)
				var others = ORK.Game.Combatants.Get(
					ORK.Game.ActiveGroup.Leader, false, null,
					ORK.GUI.Settings.preview.isEnemy, ORK.GUI.Settings.preview.isDead,
					ORK.GUI.Settings.preview.inBattle, null);
				for (int i = 0; i < others.Count; i++)
				{
					others[i].Status.SelectedShortcutChanged(shortcut);
				}
			}
			
			// Raised after all combatants have been updated.
			if (this.PreviewChanged != null)
			{
				this.PreviewChanged();
			}
		}

		/// <summary>
		/// Removes the BoxPreview from all positions it might be stored (SelectedPreview, CurrentPreview, ForcedPreview).
		/// </summary>
		/// <param name="box">Box.</param>
		public void RemoveBoxPreview(GUIBox box)
		{
			// Cleared through the properties so that combatants are notified only if the effective
			// preview changes.
			if (this.forcedPreview != null && this.forcedPreview.BoxOrigin == box)
			{
				ForcedPreview = null;
			}
			if (this.selectionPreview != null && this.selectionPreview.BoxOrigin == box)
			{
				SelectionPreview = null;
			}
			if (this.currentPreview != null && this.currentPreview.BoxOrigin == box)
			{
				Preview = null;
			}
		}
		
		/// <summary>
		/// Called when the mouse is over the UI has changed.
		/// </summary>
		public void CursorOverChanged()
		{
			// The selection preview's visibility depends on IsCursorOver here, so combatants are
			// re-notified even if Preview returns the same object.
			if (this.selectionPreview != null && ORK.GUI.Settings.preview.uiHidesSelectionPreviews == true)
			{
				this.FireSelectedShortcut(this.Preview);
				MarkChanged();
			}
		}

		/// <summary>
		/// Gets or sets the preview.
		/// </summary>
		/// <value>The preview.</value>
		public PreviewSelection Preview
		{
			get
			{
				// With overrule on, the order is forced, tooltip preview, current, then selection.
				// Otherwise it is forced, selection, tooltip preview, then current.
				if (ORK.GUI.Settings.preview.overruleSelectionPreviews == true)
				{
					if (this.forcedPreview != null)
					{
						return this.forcedPreview;
					}
					if (ORK.GUI.Settings.preview.tooltipPreview == true
						&& this.TooltipContent is PreviewSelection)
					{
						return (PreviewSelection)this.TooltipContent;
					}
					if (this.currentPreview != null)
					{
						return this.currentPreview;
					}
					// The selection preview is hidden while the cursor is over the UI, if the
					// setting asks for it.
					if (this.selectionPreview != null
						&& (ORK.GUI.IsCursorOver == false
							|| ORK.GUI.Settings.preview.uiHidesSelectionPreviews == false))
					{
						return this.selectionPreview;
					}
				}
				else
				{
					if (this.forcedPreview != null)
					{
						return this.forcedPreview;
					}
					if (this.selectionPreview != null
						&& (ORK.GUI.IsCursorOver == false
							|| ORK.GUI.Settings.preview.uiHidesSelectionPreviews == false))
					{
						return this.selectionPreview;
					}
					if (ORK.GUI.Settings.preview.tooltipPreview == true
						&& this.TooltipContent is PreviewSelection)
					{
						return (PreviewSelection)this.TooltipContent;
					}
					return this.currentPreview;
				}
				// Reached only with overrule on and no preview source available.
				return null;
			}
			set
			{
				if (this.currentPreview != value)
				{
					// Taken before assignment because Preview depends on all sources. Setting a
					// preview hidden by a higher one notifies nobody.
					var oldPreview = this.Preview;
					this.currentPreview = value;
					if (oldPreview != this.Preview)
					{
						this.FireSelectedShortcut(this.Preview);
						MarkChanged();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the forced preview.
		/// </summary>
		/// <value>The forced preview.</value>
		public PreviewSelection ForcedPreview
		{
			get
			{
				return this.forcedPreview;
			}
			set
			{
				if (this.forcedPreview != value)
				{
					// Same rule as Preview: notify only when the effective preview changes.
					var oldPreview = this.Preview;
					this.forcedPreview = value;
					if (oldPreview != this.Preview)
					{
						this.FireSelectedShortcut(this.Preview);
						MarkChanged();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the selection preview.
		/// </summary>
		/// <value>The selection preview.</value>
		public PreviewSelection SelectionPreview
		{
			get
			{
				return this.selectionPreview;
			}
			set
			{
				if (this.selectionPreview != value)
				{
					// Same rule as Preview: notify only when the effective preview changes.
					var oldPreview = this.Preview;
					this.selectionPreview = value;
					if (oldPreview != this.Preview)
					{
						this.FireSelectedShortcut(this.Preview);
						MarkChanged();
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the highlighted slot.
		/// </summary>
		/// <value>The highlighted slot.</value>
		public ShortcutSlotOrigin HighlightedSlot
		{
			get
			{
				return this.highlightedSlot;
			}
		}
	}
}
