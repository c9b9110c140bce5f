/*
 * Shows one HUD box per battle combatant and slides each box along a time bar while an active time
 * battle runs. The constructor subscribes to battle and active time events. Battle start, system
 * changes and joining combatants build boxes through CreateCombatantBox, while removals and battle
 * end take them away. Each active time HUD update repositions every box through SetTimebarPosition
 * and GetTimebarPosition. boxList is the state these handlers share, and CloseAndUnregister
 * detaches them from the events again.
 */
using System.Collections.Generic;
using UnityEngine;

using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// The instance for the <see cref="UI.TimebarHUDSetting"/> HUD.
	/// </summary>
	public class TimebarHUDInstance : HUDInstance
	{
		/// <summary>
		/// The hud settings that is used.
		/// </summary>
		protected UI.TimebarHUDSetting hudSettings;
		
		/// <summary>
		/// The boxes for the combatants.
		/// </summary>
		protected List<GUIBox> boxList = new List<GUIBox>();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TimebarHUDInstance"/> class.
		/// </summary>
		/// <param name="settings">Settings.</param>
		/// <param name="hudSettings">Hud settings.</param>
		public TimebarHUDInstance(HUDSetting settings, UI.TimebarHUDSetting hudSettings)
			: base()
		{
			this.settings = settings;
			
			this.hudSettings = hudSettings;
			// The layout comes from the HUD settings; the main box created below is also the one
			// whose content adjusts bar positions in SetTimebarPosition.
			this.layout = this.hudSettings.GetLayout();
			
			// These six subscriptions are mirrored in CloseAndUnregister; the events keep this
			// instance reachable and keep calling it until they are removed there.
			ORK.Battle.BattleStarted += BattleStarted;
			ORK.Battle.SystemChanged += SystemChanged;
			ORK.Battle.BattleEnded += BattleEnded;
			ORK.Battle.CombatantJoined += AddCombatant;
			ORK.Battle.CombatantRemoved += RemoveCombatant;
			ORK.Battle.SystemSettings.activeTime.UpdateHUD += UpdateTimebar;
			
			this.box = this.CreateBox();
		}
		
		/// <summary>
		/// Closes and unregister event handler.
		/// </summary>
		public override void CloseAndUnregister()
		{
			ORK.Battle.BattleStarted -= BattleStarted;
			ORK.Battle.SystemChanged -= SystemChanged;
			ORK.Battle.BattleEnded -= BattleEnded;
			ORK.Battle.CombatantJoined -= AddCombatant;
			ORK.Battle.CombatantRemoved -= RemoveCombatant;
			ORK.Battle.SystemSettings.activeTime.UpdateHUD -= UpdateTimebar;
			// Each combatant box content is unregistered from its own changes before the base
			// class closes the HUD itself.
			for(int i=0; i<this.boxList.Count; ++i)
			{
				if(this.boxList[i]!=null && this.boxList[i].Content!=null)
				{
					this.boxList[i].Content.UnregisterChanges();
				}
			}
			base.CloseAndUnregister();
		}
		
		/// <summary>
		/// Create a box for the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		protected virtual void CreateCombatantBox(Combatant combatant)
		{
			Vector2 position = Vector2.zero;
			// GetHUDFor picks the HUD setting for this combatant and writes its offset into
			// position; a null result means the combatant gets no box and nothing is added to
			// boxList.
			HUDSetting hudsetting = this.hudSettings.GetHUDFor(combatant, ref position);
			if(hudsetting!=null)
			{
				GUIBox box = ORK.GUIBoxes.Create(hudsetting.guiBoxID);
				box.inPause = true;
				box.controlable = false;
				box.focusable = false;
				box.BaseOffset = position;
				box.Hidden = hudsetting.settings.HideEmptyHUD();
				box.Content = hudsetting.settings.CreateContent(hudsetting);
				((CombatantHUDContent)box.Content).Combatant = combatant;
				box.Content.SetName(hudsetting.settings.GetTitle(combatant));
				
				// If the HUD is already shown, the new box is brought in and placed on the bar
				// right away; otherwise OpenHUD brings it in later.
				if(this.displaying)
				{
					box.Reset();
					box.InitIn();
					this.SetTimebarPosition(box);
				}
				this.boxList.Add(box);
			}
		}
		
		/// <summary>
		/// Called when a battle has started.
		/// </summary>
		public virtual void BattleStarted()
		{
			// Boxes are only built in active time battles; in other battle systems the list stays
			// empty.
			if(ORK.Battle.IsActiveTime())
			{
				List<Combatant> list = ORK.Game.Combatants.GetInBattle();
				for(int i=0; i<list.Count; ++i)
				{
					if(list[i]!=null)
					{
						this.CreateCombatantBox(list[i]);
					}
				}
			}
		}
		
		/// <summary>
		/// Called when the battle system was changed.
		/// </summary>
		public virtual void SystemChanged()
		{
			// Switching to active time builds boxes for the combatants in battle, switching away
			// closes the HUD and drops all boxes.
			if(ORK.Battle.IsActiveTime())
			{
				this.BattleStarted();
			}
			else
			{
				this.BattleEnded();
			}
		}
		
		/// <summary>
		/// Called when a battle has ended.
		/// </summary>
		public virtual void BattleEnded()
		{
			if(this.displaying)
			{
				this.CloseHUD();
			}
			// The list is cleared after the boxes were brought out, so no box from the finished
			// battle is moved by later timebar updates.
			this.boxList.Clear();
		}
		
		/// <summary>
		/// Called when a timebar was updated.
		/// </summary>
		public virtual void UpdateTimebar()
		{
			// Runs on each active time HUD update event and places every box by its combatant's
			// current state.
			for(int i=0; i<this.boxList.Count; ++i)
			{
				this.SetTimebarPosition(this.boxList[i]);
			}
		}
		
		/// <summary>
		/// Sets the timebar position of the specified box.
		/// </summary>
		/// <param name="box">Box.</param>
		protected virtual void SetTimebarPosition(GUIBox box)
		{
			if(box!=null)
			{
				Combatant combatant = ((CombatantHUDContent)box.Content).Combatant;
				Vector2 position = Vector2.zero;
				// With cast time shown, a casting combatant moves between the empty and full cast
				// positions by its cast progress, and a living combatant in any other action state
				// stays at the full cast position; only otherwise does the action bar decide the
				// position.
				if(this.hudSettings.showCastTime)
				{
					if(combatant.Actions.IsCasting)
					{
						position = Vector2.Lerp(this.hudSettings.emptyCastPosition, this.hudSettings.fullCastPosition, ValueHelper.GetPercent(combatant.Actions.CastTime, 0, combatant.Actions.CastTimeMax));
					}
					else if(combatant.Actions.ActionState!=CombatantActions.ActionStateType.None && !combatant.Status.IsDead)
					{
						position = this.hudSettings.fullCastPosition;
					}
					else
					{
						this.GetTimebarPosition(combatant, ref position);
					}
				}
				else
				{
					this.GetTimebarPosition(combatant, ref position);
				}
				// The bar image's position is added so the positions from the settings are
				// relative to the bar, then the main box content adjusts the result through
				// GetOutOfBoxPosition before it becomes the box's base position.
				position += this.hudSettings.barImage.bounds.position;
				this.box.Content.GetOutOfBoxPosition(ref position);
				box.SetBasePosition(position.x, position.y);
			}
		}
		
		/// <summary>
		/// Gets the timebar position of the specified combatant.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="position">Position.</param>
		protected virtual void GetTimebarPosition(Combatant combatant, ref Vector2 position)
		{
			// The bar is split into segments at the enabled borders, checked in the order they lie
			// on the bar, and the segment holding the action bar value decides which two positions
			// are interpolated. For example with menuBorder 100 and actionBorder 200, an action
			// bar of 150 lies in the middle segment, so the box is placed between
			// menuBorderPosition and actionBorderPosition.
			if(this.hudSettings.useMenuBorder && this.hudSettings.useActionBorder)
			{
				if(ORK.Battle.SystemSettings.activeTime.menuBorder < ORK.Battle.SystemSettings.activeTime.actionBorder)
				{
					if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.menuBorder)
					{
						position = Vector2.Lerp(this.hudSettings.emptyTimebarPosition, this.hudSettings.menuBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar, 0, ORK.Battle.SystemSettings.activeTime.menuBorder));
					}
					else if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.actionBorder)
					{
						position = Vector2.Lerp(this.hudSettings.menuBorderPosition, this.hudSettings.actionBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.actionBorder));
					}
					else
					{
						position = Vector2.Lerp(this.hudSettings.actionBorderPosition, this.hudSettings.maxTimebarPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.maxTimebar));
					}
				}
				else
				{
					// Same segments with the two borders swapped, for an action border that is not
					// above the menu border.
					if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.actionBorder)
					{
						position = Vector2.Lerp(this.hudSettings.emptyTimebarPosition, this.hudSettings.actionBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar, 0, ORK.Battle.SystemSettings.activeTime.actionBorder));
					}
					else if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.menuBorder)
					{
						position = Vector2.Lerp(this.hudSettings.actionBorderPosition, this.hudSettings.menuBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.menuBorder));
					}
					else
					{
						position = Vector2.Lerp(this.hudSettings.menuBorderPosition, this.hudSettings.maxTimebarPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.maxTimebar));
					}
				}
			}
			else if(this.hudSettings.useMenuBorder)
			{
				if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.menuBorder)
				{
					position = Vector2.Lerp(this.hudSettings.emptyTimebarPosition, this.hudSettings.menuBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar, 0, ORK.Battle.SystemSettings.activeTime.menuBorder));
				}
				else
				{
					position = Vector2.Lerp(this.hudSettings.menuBorderPosition, this.hudSettings.maxTimebarPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.menuBorder, ORK.Battle.SystemSettings.activeTime.maxTimebar));
				}
			}
			else if(this.hudSettings.useActionBorder)
			{
				if(combatant.Battle.ActionBar < ORK.Battle.SystemSettings.activeTime.actionBorder)
				{
					position = Vector2.Lerp(this.hudSettings.emptyTimebarPosition, this.hudSettings.actionBorderPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar, 0, ORK.Battle.SystemSettings.activeTime.actionBorder));
				}
				else
				{
					position = Vector2.Lerp(this.hudSettings.actionBorderPosition, this.hudSettings.maxTimebarPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar - ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.actionBorder, ORK.Battle.SystemSettings.activeTime.maxTimebar));
				}
			}
			else
			{
				// Without borders the whole bar from 0 to maxTimebar maps onto the positions from
				// empty to max.
				position = Vector2.Lerp(this.hudSettings.emptyTimebarPosition, this.hudSettings.maxTimebarPosition, ValueHelper.GetPercent(combatant.Battle.ActionBar, 0, ORK.Battle.SystemSettings.activeTime.maxTimebar));
			}
		}
		
		/// <summary>
		/// Called when a combatant has joined the battle.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual void AddCombatant(Combatant combatant)
		{
			if(ORK.Battle.IsActiveTime())
			{
				this.CreateCombatantBox(combatant);
			}
		}
		
		/// <summary>
		/// Called when a combatant has been removed from the battle.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public virtual void RemoveCombatant(Combatant combatant)
		{
			if(ORK.Battle.IsActiveTime())
			{
				for(int i=0; i<this.boxList.Count; ++i)
				{
					// Only the first box of the combatant is removed; the break also ends the loop
					// before RemoveAt could shift the indices it walks.
					if(((CombatantHUDContent)this.boxList[i].Content).Combatant==combatant)
					{
						// The box is brought out before it leaves the list, since nothing in this
						// class reaches it afterwards.
						this.boxList[i].InitOut();
						this.boxList.RemoveAt(i);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the hud.
		/// </summary>
		public override void OpenHUD()
		{
			// Boxes are reset and brought in here; their places on the bar follow with the next
			// timebar update.
			base.OpenHUD();
			for(int i=0; i<this.boxList.Count; ++i)
			{
				this.boxList[i].Reset();
				this.boxList[i].InitIn();
			}
		}
		
		/// <summary>
		/// Closes the hud.
		/// </summary>
		public override void CloseHUD()
		{
			base.CloseHUD();
			for(int i=0; i<this.boxList.Count; ++i)
			{
				// Boxes are only brought out and stay in boxList, so a later OpenHUD can show them
				// again.
				this.boxList[i].InitOut();
			}		}	}}
