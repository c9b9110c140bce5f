/*
 * Lays out a list of quest labels for one HUD element as a single row or column, sizes the element
 * around them, and draws, hit-tests and instantiates them. The constructor builds the labels
 * through the setting, reverses them for reversed fillings and calls UpdateSize. Labels are laid
 * out relative to the element's origin; when they are drawn outside the bounds group or the new UI
 * is active, UpdateSize shifts them by the bounds position. RecalculateSize and GetDragOnPosition
 * remove that shift before laying out again, so the offset never builds up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// Multi quest content.
	/// </summary>
	public class MultiQuestHUDContent
	{
		/// <summary>
		/// The setting.
		/// </summary>
		public HUDQuest setting;
		/// <summary>
		/// The label.
		/// </summary>
		public List<BaseLabel> label;
		/// <summary>
		/// The bounds.
		/// </summary>
		public Rect bounds;
		
		/// <summary>
		/// Bounds as returned by GetBounds, before UpdateSize changes their size and anchoring; a
		/// handled click restores them so the layout starts over from the same base.
		/// </summary>
		private Rect baseBounds;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MultiQuestHUDContent"/> class.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="setting">Setting.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="contentBounds">Content bounds.</param>
		/// <param name="previousBounds">Previous bounds.</param>
		public MultiQuestHUDContent(GUIBox box,
		                            HUDQuest setting,
		                            Combatant combatant,
		                            Rect contentBounds,
		                            Rect previousBounds)
		{
			this.setting = setting;
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			this.baseBounds = this.bounds;
			
			if(Application.isPlaying)
			{
				// Labels get a rect at the origin with the element's size; their absolute position
				// is applied later in UpdateSize.
				this.setting.CreateLabels(
					box,
					out this.label,
					new Rect(0, 0, this.bounds.width, this.bounds.height),
					combatant);
			}
			else
			{
				this.setting.CreateLabelsEditor(
					box,
					out this.label,
					new Rect(0, 0, this.bounds.width, this.bounds.height),
					combatant);
			}
			
			// Reversing lets the forward layout loop in UpdateSize stay the same: with
			// BottomToTop, the first created label ends up placed last, at the bottom.
			if(HUDBarFilling.BottomToTop == this.setting.questFilling ||
			   HUDBarFilling.RightToLeft == this.setting.questFilling)
			{
				this.label.Reverse();
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// Update the size.
		/// </summary>
		private void UpdateSize()
		{
			if(this.label != null && this.label.Count > 0)
			{
				Vector2 position = new Vector2(0, 0);
				if(this.setting.bounds.adjustWidth)
				{
					// Adjustable dimensions start at 0 and grow to the furthest label edge in the
					// loop below; labels at y 0 and 25, each 20 high, give a height of 45.
					this.bounds.width = 0;
				}
				if(this.setting.bounds.adjustHeight)
				{
					this.bounds.height = 0;
				}
				
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].SetPosition(position);
					if(HUDBarFilling.TopToBottom == this.setting.questFilling ||
					   HUDBarFilling.BottomToTop == this.setting.questFilling)
					{
						// A label 20 high with spacing 5 puts the next one 25 lower; any filling
						// other than the four handled here leaves every label at the origin.
						position.y += this.label[n].bounds.height+this.setting.questSpacing;
					}
					else if(HUDBarFilling.LeftToRight == this.setting.questFilling ||
					        HUDBarFilling.RightToLeft == this.setting.questFilling)
					{
						position.x += this.label[n].bounds.width+this.setting.questSpacing;
					}
					if(this.setting.bounds.adjustWidth &&
					   this.bounds.width < this.label[n].bounds.x+this.label[n].bounds.width)
					{
						this.bounds.width = this.label[n].bounds.x+this.label[n].bounds.width;
					}
					if(this.setting.bounds.adjustHeight &&
					   this.bounds.height < this.label[n].bounds.y+this.label[n].bounds.height)
					{
						this.bounds.height = this.label[n].bounds.y+this.label[n].bounds.height;
					}
				}
			}
			else
			{
				// An empty list becomes null, so the drawing, tooltip, drag and creation code all
				// skip labels.
				this.label = null;
				if(this.setting.bounds.adjustWidth)
				{
					this.bounds.width = 0;
				}
				if(this.setting.bounds.adjustHeight)
				{
					this.bounds.height = 0;
				}
			}
			// The background's far edges widen the bounds, so the background always fits inside
			// the element.
			if(this.setting.showBackground &&
			   this.setting.bg != null &&
			   (this.setting.expandBoundsBG || ORK.GUI.IsNewUI))
			{
				if(this.bounds.width < this.setting.bg.bounds.x+this.setting.bg.bounds.width)
				{
					this.bounds.width = this.setting.bg.bounds.x+this.setting.bg.bounds.width;
				}
				if(this.bounds.height < this.setting.bg.bounds.y+this.setting.bg.bounds.height)
				{
					this.bounds.height = this.setting.bg.bounds.y+this.setting.bg.bounds.height;
				}
			}
			
			// Runs after every size change, so the anchor is applied using the final width and
			// height.
			GUIHelper.GetRectAnchor(
				ref this.bounds,
				-this.bounds.width,
				-this.bounds.height,
				this.setting.bounds.anchor);
			
			// Outside a GUI group, labels need absolute coordinates; this shift must be undone
			// before the next UpdateSize.
			if(this.label != null && (this.setting.outsideBounds || ORK.GUI.IsNewUI))
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].ChangeX(this.bounds.x);
					this.label[n].ChangeY(this.bounds.y);
				}
			}
		}
		
		/// <summary>
		/// Recalculates the size.
		/// </summary>
		/// <param name="contentBounds">Content bounds.</param>
		/// <param name="previousBounds">Previous bounds.</param>
		public void RecalculateSize(Rect contentBounds,
		                            Rect previousBounds)
		{
			// Uses the old bounds to remove the previous shift before they are replaced; without
			// this, labels would drift by each old position.
			if(this.label != null && (this.setting.outsideBounds || ORK.GUI.IsNewUI))
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					this.label[n].ChangeX(-this.bounds.x);
					this.label[n].ChangeY(-this.bounds.y);
				}
			}
			
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			this.baseBounds = this.bounds;
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// Show this instance.
		/// </summary>
		public void Show()
		{
			if(this.setting.box)
			{
				GUI.Box(this.bounds, "");
			}
			if(this.setting.showBackground && this.setting.bg != null)
			{
				this.setting.bg.Show(this.bounds.x, this.bounds.y);
			}
			if(this.label != null)
			{
				if(this.setting.outsideBounds)
				{
					for(int n = 0; n < this.label.Count; n++)
					{
						this.label[n].Show();
					}
				}
				else
				{
					// Inside the group, positions count from the bounds' corner, which matches the
					// unshifted label coordinates.
					GUI.BeginGroup(this.bounds);
					for(int n = 0; n < this.label.Count; n++)
					{
						this.label[n].Show();
					}
					GUI.EndGroup();
				}
			}
		}
		
		/// <summary>
		/// Gets the drag info of the content.
		/// </summary>
		/// <returns>The drag on position.</returns>
		/// <param name="box">Box.</param>
		/// <param name="position">Position.</param>
		public DragInfo GetDragOnPosition(GUIBox box, Vector2 position)
		{
			if(this.label != null)
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					// The first label that returns drag info handles the click, and the remaining
					// labels are not asked.
					DragInfo dragInfo = this.label[n].GetDragOnPosition(box, position);
					if(dragInfo != null)
					{
						if(this.setting.outsideBounds || ORK.GUI.IsNewUI)
						{
							for(int i = 0; i < this.label.Count; i++)
							{
								this.label[i].ChangeX(-this.bounds.x);
								this.label[i].ChangeY(-this.bounds.y);
							}
						}
						// A handled click may have resized a label, for example by toggling quest
						// tasks, so the layout is rebuilt from the base bounds after the shift is
						// removed.
						this.bounds = this.baseBounds;
						this.UpdateSize();
						return dragInfo;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Gets the tooltip.
		/// </summary>
		/// <returns>The tooltip.</returns>
		/// <param name="position">Position.</param>
		public IContentSimple GetTooltip(Vector2 position)
		{
			if(this.label != null && this.bounds.Contains(position))
			{
				// Without the shift, labels hold coordinates relative to the element, so the point
				// is converted to match them.
				if(!this.setting.outsideBounds && !ORK.GUI.IsNewUI)
				{
					position.x -= this.bounds.x;
					position.y -= this.bounds.y;
				}
				for(int n = 0; n < this.label.Count; n++)
				{
					IContentSimple info = this.label[n].GetTooltip(position);
					if(info != null)
					{
						return info;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Creates the objects.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="parent">Parent.</param>
		public void CreateObjects(GUIBox box, GameObject parent)
		{
			if(this.setting.box)
			{
				GameObject prefab = box.Skins.contentBoxPrefab;
				if(prefab != null)
				{
					GameObject bGO = UIHelper.InstantiateObject(prefab, "HUD Element Box", this.bounds, parent);
					box.uiComponent.AddPrefab(prefab, bGO);
				}
			}
			if(this.setting.showBackground && this.setting.bg != null)
			{
				ImageLabel label = this.setting.bg.Create(
					this.bounds.x,
					this.bounds.y);
				if(label != null)
				{
					label.CreateObject(box, parent, false, false);
				}
			}
			if(this.label != null)
			{
				for(int n = 0; n < this.label.Count; n++)
				{
					// The HUD's noFlash setting is passed to each label, while pool unregistering
					// stays off.
					this.label[n].CreateObject(box, parent, this.setting.noFlash, false);
				}
			}
		}
	}
}
