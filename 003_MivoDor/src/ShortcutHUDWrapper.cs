/*
 * Wraps one ability, item or other shortcut together with the combatant who owns it, so a HUD can
 * show it and act on it. CreateHUDContent builds one content entry per HUD element and sizes the
 * bounds around them, and CheckClick later hit-tests those entries. ClickUse, UseOn, AutoUse and
 * GetAction all stop when isAvailable is false. ClickUse either uses the shortcut directly or
 * starts battle-menu target selection. SetShortcutSlot writes into the group or combatant shortcut
 * list chosen by the grouping fields.
 */
using System;
using System.Collections.Generic;
using MivoDor;

namespace MivoDor
{
	public class ShortcutHUDWrapper : HUDWrapper
	{
		private IShortcut shortcut;
		private Combatant user;
		public CheckShortcutClick clickCheck;
		public bool clickAutoTarget = false;
		public bool isAvailable = true;

		// grouping
		private bool isGroupShortcut = false;
		/// <summary>
		/// Both indexes stay -1 until set through their properties, and SetShortcutSlot uses them
		/// to find the list and the slot inside it.
		/// </summary>
		private int shortcutListIndex = -1;
		private int shortcutSlot = -1;
		
		public ShortcutHUDWrapper(IShortcut shortcut, Combatant user)
		{
			this.shortcut = shortcut;
			this.user = user;
		}
		
		/// <summary>
		/// The copy keeps the grouping indexes, placement and HUD elements. It does not copy
		/// clickCheck, clickAutoTarget, isAvailable or hudContent, so those return to null, false,
		/// true and unset, and the copy must build its own content.
		/// </summary>
		public override HUDWrapper GetCopy()
		{
			ShortcutHUDWrapper copy = new ShortcutHUDWrapper(this.shortcut, this.user);
			
			copy.isGroupShortcut = this.isGroupShortcut;
			copy.shortcutListIndex = this.shortcutListIndex;
			copy.shortcutSlot = this.shortcutSlot;
			copy.placement = this.placement;
			copy.hudElement = this.hudElement;
			
			return copy;
		}
		
		// gets the current user
		public override Combatant User
		{
			get
			{
				return this.user;
			}
		}
		
		// gets the current shortcut
		public IShortcut Shortcut
		{
			get
			{
				return this.shortcut;
			}
		}
		
		// gets or sets if group shortcut
		public bool IsGroupShortcut
		{
			get
			{
				return this.isGroupShortcut;
			}
			set
			{
				this.isGroupShortcut = value;
			}
		}
		
		// gets or sets the shortcut list index
		public int ShortcutListIndex
		{
			get
			{
				return this.shortcutListIndex;
			}
			set
			{
				this.shortcutListIndex = value;
			}
		}
		
		// gets or sets the shortcut slot
		public int ShortcutSlot
		{
			get
			{
				return this.shortcutSlot;
			}
			set
			{
				this.shortcutSlot = value;
			}
		}
		
		// tries to executes the shortcut on the given target
		public bool UseOn(Combatant target, bool animate)
		{
			if(this.shortcut != null && this.isAvailable)
			{
				List<Combatant> targets = new List<Combatant>();
				TargetSettings targetSettings = TargetSettings.Get(this.shortcut);
				// For group targets the given target must be among the user's possible targets, or
				// nothing is used and the method returns false. Otherwise the target is passed on
				// alone and is not checked here.
				if(targetSettings != null && targetSettings.IsGroupTarget())
				{
					targetSettings.GetPossibleTargets(ref targets, this.user, 
					                                  null, this.shortcut as IVariableSource);
					if(!targets.Contains(target))
					{
						return false;
					}
				}
				else
				{
					targets.Add(target);
				}
				return ORK.Access.Action.UseShortcut(this.shortcut, this.user, 
				                                                   targets, animate);
			}
			return false;
		}
		
		// auto use ability or item
		public bool AutoUse()
		{
			if(this.isAvailable)
			{
				if(this.shortcut is AbilityShortcut)
				{
					return (this.shortcut as AbilityShortcut).AutoUse(this.user);
				}
				else if(this.shortcut is ItemShortcut)
				{
					return (this.shortcut as ItemShortcut).AutoUse(this.user);
				}
			}
			return false;
		}
		
		// use shortcut on click
		public bool ClickUse(GUIBox boxOrigin)
		{
			if(this.shortcut != null && this.isAvailable)
			{
				// When the setting is on, clicking the shortcut that is already active switches it
				// off and counts as handled.
				if(ORK.ShortcutSettings.deactivateOn2ndCall && 
				   this.user.Shortcuts.Active == this.shortcut)
				{
					this.user.Shortcuts.DisableActive();
					return true;
				}
				else if(this.shortcut.CanUse(this.user, true, true))
				{
					if(this.shortcut is AbilityShortcut)
					{
						TargetSettings targetSettings = TargetSettings.Get(this.shortcut);
						// Self-targeting shortcuts are used on the user at once. Otherwise target
						// selection opens and remembers the clicked box. The method returns false
						// when there are no possible targets or selection could not start.
						if(targetSettings != null && targetSettings.TargetSelf())
						{
							return this.UseOn(this.user, true);
						}
						else if((this.shortcut as AbilityShortcut).HasPossibleTargets(this.user, null))
						{
							if(this.user.Battle.BattleMenu.StartTargetSelection(this.shortcut, false))
							{
								this.user.Battle.BattleMenu.targetOriginBox = boxOrigin;
								return true;
							}
						}
					}
					else if(this.shortcut is ItemShortcut)
					{
						TargetSettings targetSettings = TargetSettings.Get(this.shortcut);
						if(targetSettings != null && targetSettings.TargetSelf())
						{
							return this.UseOn(this.user, true);
						}
						else if((this.shortcut as ItemShortcut).HasPossibleTargets(this.user, null))
						{
							if(this.user.Battle.BattleMenu.StartTargetSelection(this.shortcut, false))
							{
								this.user.Battle.BattleMenu.targetOriginBox = boxOrigin;
								return true;
							}
						}
					}
					else
					{
						// Shortcuts that are neither abilities nor items are used straight on the
						// user, with no target selection.
						return this.UseOn(user, true);
					}
				}
			}
			return false;
		}
		
		// gets the shortcuts action object or null
		public BaseAction GetAction()
		{
			// The result is null for unavailable shortcuts and for any shortcut that is not an
			// ability or an item.
			if(this.isAvailable)
			{
				if(this.shortcut is AbilityShortcut)
				{
					return new AbilityAction(this.user, this.shortcut as AbilityShortcut);
				}
				else if(this.shortcut is ItemShortcut)
				{
					return new ItemAction(this.user, this.shortcut as ItemShortcut);
				}
			}
			return null;
		}
		
		// sets the shortcut for the individual/group shortcuts
		public void SetShortcutSlot(Combatant combatant, IShortcut newShortcut)
		{
			// A group slot stores the combatant together with the shortcut, and passing null
			// clears the slot. A list index with no matching list changes nothing.
			if(this.isGroupShortcut)
			{
				GroupShortcutList typeList = combatant.Group.Shortcuts.GetList(this.shortcutListIndex);
				if(typeList != null)
				{
					if(newShortcut == null)
					{
						typeList[this.shortcutSlot] = null;
					}
					else
					{
						typeList[this.shortcutSlot] = new GroupShortcutSlot(combatant, newShortcut);
					}
				}
			}
			else
			{
				MivoDor.Combatants.CombatantShortcutList typeList = combatant.Shortcuts.GetList(this.shortcutListIndex);
				if(typeList != null)
				{
					typeList[this.shortcutSlot] = newShortcut;
				}
			}
		}
		
		// create requested content
		public override void CreateHUDContent(GUIBox box, bool adjustWidth,
		                                      bool adjustHeight, ref UnityEngine.Rect bounds)
		{
			if(this.shortcut != null && this.user != null 
			   && this.hudElement != null && this.hudElement.Length > 0)
			{
				// The first pass lays out each element and records the lowest bottom edge. For
				// example, content bottoms of 20 and 35 set the shared height to 35, and the
				// second pass recalculates every element against that height.
				float tempBoundsHeight = 0f;
				UnityEngine.Rect setBounds = new UnityEngine.Rect(bounds);
				
				UnityEngine.Rect last = setBounds;
				
				this.hudContent = new List<MivoDor.UI.MultiHUDContent>();
				for(int i = 0; i < this.hudElement.Length; ++i)
				{
					MivoDor.UI.MultiHUDContent content = new MivoDor.UI.MultiHUDContent(this.hudElement[i]);
					content.UpdateShortcut(box, this.shortcut, this.user, setBounds, last);
					// Content without a label is dropped and does not become the anchor for the
					// next element.
					if(content.label != null)
					{
						last = content.bounds;
						if(tempBoundsHeight < content.bounds.y + content.bounds.height)
						{
							tempBoundsHeight = content.bounds.y + content.bounds.height;
						}
						this.hudContent.Add(content);
					}
				}
				setBounds.height = tempBoundsHeight;
				last = setBounds;
				for(int i = 0; i < this.hudContent.Count; ++i)
				{
					this.hudContent[i].RecalculateSize(setBounds, last);
					last = this.hudContent[i].bounds;
					
					// The passed bounds only grow to fit the content, never shrink, and only along
					// the axes that the flags allow.
					if(adjustWidth && bounds.width < this.hudContent[i].bounds.x + this.hudContent[i].bounds.width)
					{
						bounds.width = this.hudContent[i].bounds.x + this.hudContent[i].bounds.width;
					}
					if(adjustHeight && bounds.height < this.hudContent[i].bounds.y + this.hudContent[i].bounds.height)
					{
						bounds.height = this.hudContent[i].bounds.y + this.hudContent[i].bounds.height;
					}
				}
			}
		}
		
		// check for click
		public override bool CheckClick(UnityEngine.Vector2 position,
		                                float releasedAfter, ref bool clickConsumed)
		{
			if(this.hudContent != null)
			{
				// The last-added content is tested first, so where entries overlap the later one
				// takes the click.
				for(int i = this.hudContent.Count-1; i >= 0; --i)
				{
					if(this.hudContent[i].label != null 
					   && this.hudContent[i].bounds.Contains(position)
					   && this.hudContent[i].setting.CheckClick(this.user, position, 
					                                            releasedAfter, ref clickConsumed))
					{
						return true;
					}
				}
				// Only a label that took the click counts as a hit.
				return false;
			}
			return false;
		}
	}
}
