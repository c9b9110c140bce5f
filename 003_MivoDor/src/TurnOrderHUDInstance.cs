/*
 * Shows the upcoming turn order of a turn based battle as a row of HUD boxes, one per combatant.
 * Each turn based HUD update, and each tooltip preview change when previews are allowed, calls
 * UpdateTurnOrder, which fetches and trims the order and hands it to SetCombatants. That method
 * reuses, creates, reorders and removes boxes until boxList matches the list. CloseAndUnregister
 * removes the same handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// The instance for the <see cref="UI.TurnOrderHUDSetting"/> HUD.
	/// </summary>
	public class TurnOrderHUDInstance : HUDInstance
	{
		/// <summary>
		/// The hud settings that is used.
		/// </summary>
		protected UI.TurnOrderHUDSetting hudSettings;
		
		/// <summary>
		/// The boxes for the combatants.
		/// </summary>
		protected List<GUIBox> boxList = new List<GUIBox>();
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TurnOrderHUDInstance"/> class.
		/// </summary>
		/// <param name="settings">Settings.</param>
		/// <param name="hudSettings">Hud settings.</param>
		public TurnOrderHUDInstance(HUDSetting settings, UI.TurnOrderHUDSetting hudSettings)
			: base()
		{
			this.settings = settings;
			
			this.hudSettings = hudSettings;
			this.layout = this.hudSettings.GetLayout();
			
			ORK.Battle.SystemSettings.turnBased.UpdateHUD += UpdateTurnOrder;
			// The preview handler is only added with allowPreview, and CloseAndUnregister checks
			// the same flag to remove it.
			if(this.hudSettings.allowPreview)
			{
				ORK.GUI.Tooltip.PreviewChanged += UpdateTurnOrder;
			}
		}
		
		/// <summary>
		/// Closes and unregister event handler.
		/// </summary>
		public override void CloseAndUnregister()
		{
			ORK.Battle.SystemSettings.turnBased.UpdateHUD -= UpdateTurnOrder;
			if(this.hudSettings.allowPreview)
			{
				ORK.GUI.Tooltip.PreviewChanged -= UpdateTurnOrder;
			}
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
		/// Updates the turn order.
		/// </summary>
		public virtual void UpdateTurnOrder()
		{
			// The limit passed includes the start offset entries dropped below: with startOffset 1
			// and turnOrderLimit 5 it asks for 6 and keeps at most 5, while -1 asks for no limit.
			List<Combatant> combatants = ORK.Battle.SystemSettings.turnBased.GetTurnOrder(this.hudSettings.addSelectingCombatant, this.hudSettings.limitTurnOrder ? this.hudSettings.startOffset+this.hudSettings.turnOrderLimit : -1, this.hudSettings.allowPreview);
			if(this.hudSettings.startOffset>0)
			{
				// An offset at or beyond the list length leaves an empty list, which removes every
				// box.
				if(this.hudSettings.startOffset<combatants.Count)
				{
					combatants.RemoveRange(0, this.hudSettings.startOffset);
				}
				else
				{
					combatants.Clear();
				}
			}
			if(this.hudSettings.invertGroup)
			{
				combatants.Reverse();
			}
			this.SetCombatants(combatants);
		}
		
		/// <summary>
		/// Sets the given combatants as the combatants of this hud.
		/// </summary>
		/// <param name="list">List.</param>
		public virtual void SetCombatants(List<Combatant> list)
		{
			if(list.Count==0)
			{
				for(int i=0; i<this.boxList.Count; ++i)
				{
					this.boxList[i].Layout = null;
					if(this.displaying)
					{
						this.boxList[i].InitOut();
					}
					// The i-- makes up for RemoveAt, so each pass removes the box now at index 0.
					this.boxList.RemoveAt(i--);
				}
			}
			else
			{
				// A first box whose combatant no longer leads the order is dropped before
				// matching. For example boxes A,B,C and list B,C,D: A is dropped, B and C are
				// found at their indices and kept, and a new box is created for D.
				if(list.Count>0 && this.boxList.Count>0 && ((CombatantHUDContent)this.boxList[0].Content).Combatant!=list[0])
				{
					this.boxList[0].Layout = null;
					if(this.displaying)
					{
						this.boxList[0].InitOut();
					}
					this.boxList.RemoveAt(0);
				}
				for(int i=0; i<list.Count; ++i)
				{
					GUIBox box = null;
					// The search starts at i, since the boxes before i already hold the combatants
					// placed earlier.
					for(int n=i; n<this.boxList.Count; ++n)
					{
						if(((CombatantHUDContent)this.boxList[n].Content).Combatant==list[i])
						{
							box = this.boxList[n];
							this.boxList.RemoveAt(n);
							break;
						}
					}
					if(box==null)
					{
						box = this.CreateBox();
					}
					this.boxList.Insert(i, box);
					
					if(this.layout!=null)
					{
						this.layout.Reorder(box, i);
					}
					
					// A newly created box holds another combatant, so its combatant and title are
					// set here; reused boxes keep theirs.
					if(((CombatantHUDContent)box.Content).Combatant!=list[i])
					{
						((CombatantHUDContent)box.Content).Combatant = list[i];
						box.Content.SetName(this.GetTitle(list[i]));
					}
					
					if(this.layout==null)
					{
						// Without a layout each box is offset from the box before it, which is why
						// boxes are placed in order of i.
						this.hudSettings.layout.SetBoxOffset(i, box, i>0 ? this.boxList[i-1] : null);
					}
				}
				if(list.Count<this.boxList.Count)
				{
					// Boxes left past the list's length are removed from the end, so the indices
					// still to visit stay valid.
					for(int i=this.boxList.Count-1; i>list.Count-1; --i)
					{
						this.boxList[i].Layout = null;
						if(this.displaying)
						{
							this.boxList[i].InitOut();
						}
						this.boxList.RemoveAt(i);
					}
				}
				if(this.layout!=null)
				{
					this.layout.ContentChanged();
				}
			}
		}
		
		/// <summary>
		/// Opens the hud.
		/// </summary>
		public override void OpenHUD()
		{
			base.OpenHUD();
			for(int i=0; i<this.boxList.Count; ++i)
			{
				this.boxList[i].Reset();
				// The box is placed at its display object before it is brought in.
				this.boxList[i].UpdateAtObjectPosition();
				this.boxList[i].InitIn();
			}
		}
		
		/// <summary>
		/// Updates the GUI objects.
		/// </summary>
		public override void UpdateHUDObjects()
		{
			base.UpdateHUDObjects();
			
			if(this.layout==null)
			{
				for(int i=0; i<this.boxList.Count; ++i)
				{
					// Without a layout the boxes follow the HUD display object; offset and object
					// are only set again when the object has changed.
					if(this.boxList[i].AtObject!=this.displayObject)
					{
						this.boxList[i].BaseOffset = (Vector2)this.displayOffset;
						this.boxList[i].AtObject = this.displayObject;
					}
				}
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
				// Boxes are only brought out and stay in boxList for the next OpenHUD.
				this.boxList[i].InitOut();
			}		}	}}
