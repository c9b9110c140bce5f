/*
 * Builds the quest labels of a HUDQuest setting for one combatant and stacks them in a row or
 * column by questFilling. It then works out the element's bounds from the labels, the configured
 * size and the background. Those bounds are used to draw with the immediate-mode GUI in Show, or
 * to create UI objects in CreateObjects. The constructor runs the layout, so Show and
 * CreateObjects can be called right after construction.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor.Display
{
	public class MultiQuestHUDContent
	{
		public HUDQuest setting;
		
		public List<BaseLabel> label;
		public Rect bounds;
		
		public MultiQuestHUDContent(HUDQuest setting, Combatant combatant)
		{
			this.setting = setting;
			
			if (Application.isPlaying == true)
			{
				this.setting.CreateLabels(out this.label, new Rect(0, 0, this.setting.bounds.width,
					this.setting.bounds.height), combatant);
			}
			else
			{
				this.setting.CreateLabelsEditor(out this.label, new Rect(0, 0, this.setting.bounds.width,
					this.setting.bounds.height), combatant);
			}
			
			// The stacking loop in UpdateSize always moves down or right. Reversing the list puts
			// the first label at the bottom or right end for these two fillings.
			if (HUDBarFilling.BottomToTop == this.setting.questFilling ||
				HUDBarFilling.RightToLeft == this.setting.questFilling)
			{
				this.label.Reverse();
			}
			
			this.UpdateSize();
		}
		
		private void UpdateSize()
		{
			// The size starts at zero and grows to the far edge of the furthest label, relative to
			// the setting's origin.
			this.bounds = new Rect(this.setting.bounds.x, this.setting.bounds.y, 0, 0);
			
			if (this.label != null && this.label.Count > 0)
			{
				Vector2 position = Vector2.zero;
				for (int n = 0; n < this.label.Count; n++)
				{
					this.label[n].SetPosition(position);
					
					// Example: heights 20 and 30 with spacing 5 put the labels at y 0 and 25, so
					// the height becomes 55, before any clamping.
					if (HUDBarFilling.TopToBottom == this.setting.questFilling ||
						HUDBarFilling.BottomToTop == this.setting.questFilling)
					{
						position.y += (this.label[n].bounds.height + this.setting.questSpacing);
					}
					else if (HUDBarFilling.LeftToRight == this.setting.questFilling ||
						HUDBarFilling.RightToLeft == this.setting.questFilling)
					{
						position.x += (this.label[n].bounds.width + this.setting.questSpacing);
					}
					
					if (this.bounds.width < this.label[n].bounds.x + this.label[n].bounds.width)
					{
						this.bounds.width = this.label[n].bounds.x + this.label[n].bounds.width;
					}
					if (this.bounds.height < this.label[n].bounds.y + this.label[n].bounds.height)
					{
						this.bounds.height = this.label[n].bounds.y + this.label[n].bounds.height;
					}
				}
				// With forceSize the configured size is always used; otherwise it only limits a
				// larger computed size.
				if (this.setting.forceSize == true || this.bounds.width > this.setting.bounds.width)
				{
					this.bounds.width = this.setting.bounds.width;
				}
				if (this.setting.forceSize == true || this.bounds.height > this.setting.bounds.height)
				{
					this.bounds.height = this.setting.bounds.height;
				}
				
				// Label positions become absolute here because Show skips the offsetting group for
				// outside bounds, and the new UI has no group at all.
				if (this.setting.outsideBounds == true || ORK.GUI.IsNewUI == true)
				{
					for (int n = 0; n < this.label.Count; n++)
					{
						this.label[n].ChangeX(this.setting.bounds.x);
						this.label[n].ChangeY(this.setting.bounds.y);
					}
				}
			}
			else
			{
				// Without labels the configured size is kept, and the list is set to null so Show,
				// drag and tooltip lookups skip it.
				this.bounds.width = this.setting.bounds.width;
				this.bounds.height = this.setting.bounds.height;
				this.label = null;
			}
			
			// Bounds grow to cover the background's extent, but never shrink for it.
			if (this.setting.showBackground == true && this.setting.bg != null &&
				(this.setting.expandBoundsBG == true || ORK.GUI.IsNewUI == true))
			{
				if (this.bounds.width < this.setting.bg.bounds.x + this.setting.bg.bounds.width)
				{
					this.bounds.width = this.setting.bg.bounds.x + this.setting.bg.bounds.width;
				}
				if (this.bounds.height < this.setting.bg.bounds.y + this.setting.bg.bounds.height)
				{
					this.bounds.height = this.setting.bg.bounds.y + this.setting.bg.bounds.height;
				}
			}
		}
		
		public void Show(GUIStyle textStyle)
		{
			if (this.setting.box == true)
			{
				GUI.Box(this.bounds, "");
			}
			
			if (this.setting.showBackground == true && this.setting.bg != null)
			{
				this.setting.bg.Show(this.bounds.x, this.bounds.y);
			}
			
			if (this.label != null)
			{
				if (this.setting.outsideBounds == true)
				{
					for (int n = 0; n < this.label.Count; n++)
					{
						this.label[n].Show(textStyle);
					}
				}
				else
				{
					// The group clips labels to the bounds and makes their positions relative to
					// the bounds origin; EndGroup must pair with it.
					GUI.BeginGroup(this.bounds);
					
					for (int n = 0; n < this.label.Count; n++)
					{
						this.label[n].Show(textStyle);
					}

					GUI.EndGroup();
				}
			}
		}
		
		/// <summary>
		/// The first label that returns a drag choice wins, and the layout and bounds are
		/// recomputed before it is returned.
		/// </summary>
		public ChoiceContent GetDragOnPosition(Vector2 position)
		{
			if (this.label != null)
			{
				for (int n = 0; n < this.label.Count; n++)
				{
					ChoiceContent c = this.label[n].GetDragOnPosition(position);
					
					if (c != null)
					{
						this.UpdateSize();
						return c;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// The first label in list order that has a tooltip at the position wins; null when none
		/// does.
		/// </summary>
		public IContent GetTooltip(Vector2 position)
		{
			if (this.label != null)
			{
				for (int n = 0; n < this.label.Count; n++)
				{
					IContent c = this.label[n].GetTooltip(position);
					if (c != null)
					{
						return c;
					}
				}
			}
			
			return null;
		}
		
		public void CreateObjects(GUIBox box, GameObject parent)
		{
			if (this.setting.box == true && box.Skins.contentBoxPrefab != null)
			{
				// The content box prefab only comes into play when the box option is on and the
				// skin provides a prefab.
				GameObject go = UIHelper.InstantiateObject(box.Skins.contentBoxPrefab, "HUD Element Box",
					this.bounds, parent);
				
				box.uiComponent.AddPrefab(box.Skins.contentBoxPrefab, go);
			}
			
			if (this.setting.showBackground == true && this.setting.bg != null)
			{
				ImageLabel l = this.setting.bg.Create(this.bounds.x, this.bounds.y);
				if (l != null)
				{
					l.CreateObject(box, parent, false, false);
				}
			}
			
			if (this.label != null)
			{
				for (int n = 0; n < this.label.Count; n++)
				{
					this.label[n].CreateObject(box, parent, this.setting.noFlash, false);
				}
			}
		}
	}
}
