/*
 * Wraps one HUDElement setting and builds, sizes and places its list of labels inside a content
 * area. Each Update variant clears the labels and resolves the element's bounds from the content
 * and previous bounds. It then asks the setting, or a matching subclass, to create labels in a
 * rect at the origin with the element's width and height, and calls UpdateSize. UpdateSize fits
 * the bounds to the labels and background, applies the anchor, and may shift labels to absolute
 * positions. RecalculateSize undoes that shift before recomputing. Show, CreateObjects and the
 * position checks read the resulting bounds and labels.
 */
using UnityEngine;
using System.Collections.Generic;

using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.UI
{
	/// <summary>
	/// Class for the multi label/parent HUD content.
	/// </summary>
	public class MultiHUDContent
	{
		public HUDElement setting;
		/// <summary>
		/// Null when no label was created, because UpdateSize turns an empty list into null so
		/// later null checks skip it.
		/// </summary>
		public List<BaseLabel> label;
		/// <summary>
		/// After UpdateSize this is the anchored rect, with a width and height fitted to labels and
		/// background where the setting asks for it.
		/// </summary>
		public Rect bounds;
		
		public MultiHUDContent(HUDElement setting)
		{
			this.setting = setting;
		}
		
		/// <summary>
		/// Labels are laid out from a local origin (0, 0), so their positions start relative to the
		/// element; UpdateSize adds the element position later when needed.
		/// </summary>
		public void Update(GUIBox box, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			// The width and height of this result also define the layout rect handed to label
			// creation below.
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				this.setting.CreateLabels(box, out this.label, new Rect(0, 0, this.bounds.width, this.bounds.height));
			}
			else
			{
				this.setting.CreateLabelsEditor(box, out this.label, new Rect(0, 0, this.bounds.width, this.bounds.height));
			}
			
			this.UpdateSize();
		}
		
		public void UpdateCombatant(GUIBox box, Combatant combatant, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				this.setting.CreateLabels(box, out this.label, new Rect(0, 0, this.bounds.width, this.bounds.height), combatant);
			}
			else
			{
				this.setting.CreateLabelsEditor(box, out this.label, new Rect(0, 0, this.bounds.width, this.bounds.height), combatant);
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// isBestiary reaches only HUDStatus settings; any other setting gets just the combatant.
		/// </summary>
		public void UpdateCombatant(GUIBox box, Combatant combatant, bool isBestiary, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				if (this.setting is HUDStatus)
				{
					((HUDStatus)this.setting).CreateLabels(box, out this.label,
											new Rect(0, 0, this.bounds.width, this.bounds.height), combatant, isBestiary);
				}
				else
				{
					this.setting.CreateLabels(box, out this.label,
											new Rect(0, 0, this.bounds.width, this.bounds.height), combatant);
				}
			}
			else
			{
				if (this.setting is HUDStatus)
				{
					((HUDStatus)this.setting).CreateLabelsEditor(box, out this.label,
															new Rect(0, 0, this.bounds.width, this.bounds.height),
															combatant, isBestiary);
				}
				else
				{
					this.setting.CreateLabelsEditor(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height),
													combatant);
				}
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// The interaction is passed only to HUDInteraction settings; other settings create labels
		/// without it.
		/// </summary>
		public void UpdateInteraction(GUIBox box, BaseInteraction interaction, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				if (this.setting is HUDInteraction)
				{
					((HUDInteraction)this.setting).CreateLabels(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height), interaction);
				}
				else
				{
					this.setting.CreateLabels(box, out this.label,
										new Rect(0, 0, this.bounds.width, this.bounds.height));
				}
			}
			else
			{
				if (this.setting is HUDInteraction)
				{
					((HUDInteraction)this.setting).CreateLabelsEditor(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height), interaction);
				}
				else
				{
					this.setting.CreateLabelsEditor(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height));
				}
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// Unlike the other variants there is no play-mode check, so the runtime creation calls run
		/// in the editor too. HUDStatus is always called with isBestiary false here.
		/// </summary>
		public void UpdateShortcut(GUIBox box, IShortcut shortcut, Combatant combatant, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (this.setting is HUDLevelPoints)
			{
				((HUDLevelPoints)this.setting).CreateLabel(box, out this.label, new Rect(0, 0, this.bounds.width,
																						this.bounds.height),
															shortcut, combatant);
			}
			else if (this.setting is HUDStatus)
			{
				((HUDStatus)this.setting).CreateLabels(box, out this.label, new Rect(0, 0, this.bounds.width,
															this.bounds.height), combatant, false);
			}
			else
			{
				this.setting.CreateLabels(box, out this.label, new Rect(0, 0, this.bounds.width,
																		this.bounds.height), combatant);
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// The research item reaches only HUDResearchItem settings; others build from the combatant
		/// alone.
		/// </summary>
		public void UpdateResearchItem(GUIBox box, ResearchItem item, Combatant combatant, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (this.setting is HUDResearchItem)
			{
				((HUDResearchItem)this.setting).CreateLabel(box, out this.label, new Rect(0, 0, this.bounds.width,
																						this.bounds.height),
															item, combatant);
			}
			else
			{
				this.setting.CreateLabels(box, out this.label, new Rect(0, 0, this.bounds.width,
																		this.bounds.height), combatant);
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// Outside play mode, every setting goes through CreateLabelsEditor with the combatant, and
		/// the content is not passed.
		/// </summary>
		public void UpdateTooltip(GUIBox box, IContentSimple content, Combatant combatant,
			Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				if (this.setting is HUDTooltip)
				{
					((HUDTooltip)this.setting).CreateLabels(box, out this.label,
															new Rect(0, 0, this.bounds.width, this.bounds.height),
																content, combatant);
				}
				else
				{
					this.setting.CreateLabels(box, out this.label,
												new Rect(0, 0, this.bounds.width, this.bounds.height), combatant);
				}
			}
			else
			{
				this.setting.CreateLabelsEditor(box, out this.label,
												new Rect(0, 0, this.bounds.width, this.bounds.height), combatant);
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// In the editor branch, both HUDObject and plain settings get the same call shape, without
		/// the game object or content.
		/// </summary>
		public void UpdateObject(GUIBox box, GameObject gameObject, IContent content, Rect contentBounds, Rect previousBounds)
		{
			this.label = null;		
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			if (Application.isPlaying == true)
			{
				if (this.setting is HUDObject)
				{
					((HUDObject)this.setting).CreateLabels(box, out this.label,
															new Rect(0, 0, this.bounds.width, this.bounds.height),
																gameObject, content);
				}
				else
				{
					this.setting.CreateLabels(box, out this.label,
												new Rect(0, 0, this.bounds.width, this.bounds.height));
				}
			}
			else
			{
				if (this.setting is HUDObject)
				{
					((HUDObject)this.setting).CreateLabelsEditor(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height));
				}
				else
				{
					this.setting.CreateLabelsEditor(box, out this.label,
													new Rect(0, 0, this.bounds.width, this.bounds.height));
				}
			}
			
			this.UpdateSize();
		}

		/// <summary>
		/// Width and height are reset to 0 before the loop when adjustment is on, so the size
		/// shrinks to the labels instead of only growing. Example: labels at x=10 width 50 and x=0
		/// width 80 give width max(60, 80) = 80.
		/// </summary>
		private void UpdateSize()
		{
			if (this.label != null && this.label.Count > 0)
			{
				if (this.setting.bounds.adjustWidth == true)
				{
					this.bounds.width = 0;
				}
				if (this.setting.bounds.adjustHeight == true)
				{
					this.bounds.height = 0;
				}
				
				for (int i = 0; i < this.label.Count; i++)
				{
					if (this.setting.bounds.adjustWidth == true &&
						this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
					{
						this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
					}
					if (this.setting.bounds.adjustHeight == true &&
						this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
					{
						this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
					}
				}
			}
			else
			{
				// An empty list is normalised to null here.
				this.label = null;
				if (this.setting.bounds.adjustWidth == true)
				{
					this.bounds.width = 0;
				}
				if (this.setting.bounds.adjustHeight == true)
				{
					this.bounds.height = 0;
				}
			}
			
			// The background can only enlarge the bounds. Example: bg at x=5 width 100 with a
			// fitted width of 80 raises the width to 105.
			if (this.setting.showBackground == true && this.setting.bg != null
				&& (this.setting.expandBoundsBG == true || ORK.GUI.IsNewUI == true))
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
			
			// Runs after the size is final, so the anchor adjustment uses the fitted width and
			// height.
			GUIHelper.GetRectAnchor(ref this.bounds, -this.bounds.width, -this.bounds.height, this.setting.bounds.anchor);	
			
			// ChangeX/ChangeY add to the labels' current positions, so running this twice without
			// undoing it would double the offset; RecalculateSize subtracts the old offset first
			// for that reason.
			if (this.label != null && (this.setting.outsideBounds == true || ORK.GUI.IsNewUI == true))
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeX(this.bounds.x);
					this.label[i].ChangeY(this.bounds.y);
				}
			}
		}
		
		/// <summary>
		/// The order matters: the old offset must be removed with the old bounds before they are
		/// replaced.
		/// </summary>
		public void RecalculateSize(Rect contentBounds, Rect previousBounds)
		{
			if (this.label != null && (this.setting.outsideBounds == true || ORK.GUI.IsNewUI == true))
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].ChangeX(-this.bounds.x);
					this.label[i].ChangeY(-this.bounds.y);
				}
			}
			this.bounds = this.setting.bounds.GetBounds(contentBounds, previousBounds);
			
			// With a percent height, each label takes the new full height before UpdateSize refits
			// the bounds.
			if (this.setting.bounds.isPercentHeight == true && this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].SetHeight(this.bounds.height);
				}
			}
			
			this.UpdateSize();
		}
		
		/// <summary>
		/// IMGUI drawing. The background is drawn at its own bounds plus the element position. With
		/// outsideBounds the labels already hold absolute positions; otherwise BeginGroup makes
		/// their relative positions count from the element's corner.
		/// </summary>
		public void Show()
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
					for (int i = 0; i < this.label.Count; i++)
					{
						this.label[i].Show();
					}
				}
				else
				{
					GUI.BeginGroup(this.bounds);
					{
						for (int i = 0; i < this.label.Count; i++)
						{
							this.label[i].Show();
						}
					}
					GUI.EndGroup();
				}
			}
		}
		
		/// <summary>
		/// Builds new-UI objects under parent. When the setting's box flag is on, box must be
		/// non-null because its skins and uiComponent are read. The background label is created
		/// without a no-flash component, while labels follow the setting's noFlash flag.
		/// </summary>
		public void CreateObjects(GUIBox box, GameObject parent)
		{
			if (this.setting.box == true)
			{
				GameObject boxPrefab = box.Skins.contentBoxPrefab;
				if (boxPrefab != null)
				{
					GameObject boxObject = UIHelper.InstantiateObject(boxPrefab, "HUD Element Box", this.bounds, parent);
					box.uiComponent.AddPrefab(boxPrefab, boxObject);
				}
			}
			if (this.setting.showBackground == true && this.setting.bg != null)
			{
				ImageLabel bg = this.setting.bg.Create(this.bounds.x, this.bounds.y);
				if (bg != null)
				{
					bg.CreateObject(box, parent, false, false);
				}
			}

			if (this.label != null)
			{
				for (int i = 0; i < this.label.Count; i++)
				{
					this.label[i].CreateObject(box, parent, this.setting.noFlash, false);
				}
			}
		}

		/// <summary>
		/// Labels are searched in list order, and the first non-null tooltip wins. The position is
		/// made local only when the labels were not shifted to absolute positions.
		/// </summary>
		public IContentSimple GetTooltip(Vector2 position)
		{
			if (this.label != null && this.bounds.Contains(position) == true)
			{
				if (this.setting.outsideBounds == false && ORK.GUI.IsNewUI == false)
				{
					position.x = position.x - this.bounds.x;
					position.y = position.y - this.bounds.y;
				}
				
				for (int i = 0; i < this.label.Count; i++)
				{
					IContentSimple tmp = this.label[i].GetTooltip(position);
					if (tmp != null)
					{
						return tmp;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Same hit rule as GetTooltip; the first label reporting a drag returns it.
		/// </summary>
		public DragInfo GetDragOnPosition(GUIBox box, Combatant combatant, Vector2 position)
		{
			if (this.label != null && this.bounds.Contains(position) == true)
			{
				if (this.setting.outsideBounds == false && ORK.GUI.IsNewUI == false)
				{
					position.x = position.x - this.bounds.x;
					position.y = position.y - this.bounds.y;
				}
				
				for (int i = 0; i < this.label.Count; i++)
				{
					DragInfo drag = this.label[i].GetDragOnPosition(box, position);
					if (drag != null)
					{
						return drag;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true as soon as any label accepts the drop; later labels are not asked.
		/// </summary>
		public bool CheckDrop(Combatant combatant, DragInfo drag, Vector2 position)
		{
			if (this.label != null && this.bounds.Contains(position) == true)
			{
				if (this.setting.outsideBounds == false && ORK.GUI.IsNewUI == false)
				{
					position.x = position.x - this.bounds.x;
					position.y = position.y - this.bounds.y;
				}
				for (int i = 0; i < this.label.Count; i++)
				{
					if (this.label[i].CheckDrop(combatant, drag, position) == true)
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
