using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MivoDor.Behaviours;

namespace MivoDor.Display
{
	/// <summary>
	/// Content for a multi hud.
	/// </summary>
	public class MultiHUDContent
	{
		/// <summary>
		/// The hud setting.
		/// </summary>
		public HUDElement setting;
		/// <summary>
		/// The label.
		/// </summary>
		public List<BaseLabel> label;
		/// <summary>
		/// The actual bounds.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Display.MultiHUDContent"/> class.
		/// </summary>
		/// <param name="setting">The setting element.</param>
		public MultiHUDContent (HUDElement setting)
		{
			// Only the setting is kept here; label and bounds stay unset until an UpdateContent
			// overload runs, so Show and CreateObjects rely on one of them having been called
			// first.
			this.setting = setting;
		}

		/// <summary>
		/// Updates the <see cref="MivoDor.Display.MultiHUDContent"/> to a new combatant.
		/// </summary>
		/// <param name="combatant">The new combatant.</param>
		public void UpdateContent (Combatant combatant)
		{
			// Cleared first so that a failing or empty label creation leaves no labels from the
			// previous combatant behind.
			this.label = null;

			// Outside play mode the editor variant builds the labels, so previews work without a
			// running game.
			if (Application.isPlaying) {
				// Labels are laid out in a rect at origin with the setting's size; UpdateSize
				// later measures them from that origin and may shift them to the setting's
				// position.
				this.setting.CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant);
			} else {
				this.setting.CreateLabelsEditor (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant);
			}
			this.UpdateSize ();
		}

		/// <summary>
		/// Updates the <see cref="MivoDor.Display.MultiHUDContent"/> to a new combatant.
		/// </summary>
		/// <param name="combatant">The new combatant.</param>
		/// <param name="isBestiary">True, if the bestiary configuration should be used.</param>
		public void UpdateContent (Combatant combatant, bool isBestiary)
		{
			this.label = null;
			
			if (Application.isPlaying) {
				// Only a status element knows the bestiary option; any other element type ignores
				// isBestiary and builds its normal labels.
				if (this.setting is HUDStatus) {
					((HUDStatus)this.setting).CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant, isBestiary);
				} else {
					this.setting.CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant);
				}
			} else {
				if (this.setting is HUDStatus) {
					((HUDStatus)this.setting).CreateLabelsEditor (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant, isBestiary);
				} else {
					this.setting.CreateLabelsEditor (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), combatant);
				}
			}
			this.UpdateSize ();
		}

		/// <summary>
		/// Updates the <see cref="MivoDor.Display.MultiHUDContent"/> to a new interaction check.
		/// </summary>
		/// <param name="interaction">The interaction.</param>
		public void UpdateContent (InteractionCheck interaction)
		{
			this.label = null;

			if (Application.isPlaying) {
				// An element that is not an interaction element gets no interaction and builds its
				// labels with a null combatant.
				if (this.setting is HUDInteraction) {
					((HUDInteraction)this.setting).CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), interaction);
				} else {
					this.setting.CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), null);
				}
			} else {
				if (this.setting is HUDInteraction) {
					((HUDInteraction)this.setting).CreateLabelsEditor (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), interaction);
				} else {
					this.setting.CreateLabelsEditor (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), null);
				}
			}
			this.UpdateSize ();
		}

		/// <summary>
		/// Updates the <see cref="MivoDor.Display.MultiHUDContent"/> to a new shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="combatant">The combatant.</param>
		public void UpdateContent (IShortcut shortcut, Combatant combatant)
		{
			this.label = null;
			
			// This overload has no editor branch, so the runtime label creation is used even
			// outside play mode.
			if (this.setting is HUDLevelPoints) {
				((HUDLevelPoints)this.setting).CreateLabel (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), shortcut, combatant);
			} else {
				this.setting.CreateLabels (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), null);
			}
			this.UpdateSize ();
		}

		/// <summary>
		/// Updates the <see cref="MivoDor.Display.MultiHUDContent"/> to a new research item.
		/// </summary>
		/// <param name="item">The research item.</param>
		/// <param name="combatant">The combatant.</param>
		public void UpdateContent (ResearchItem item, Combatant combatant)
		{
			this.label = null;

			// Any other element type builds its labels with a null combatant and ignores the item.
			if (this.setting is HUDResearchItem) {
				((HUDResearchItem)this.setting).CreateLabel (out this.label, new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), item, combatant);
			} else {
				this.setting.CreateLabels (out this.label,  new Rect (0, 0, this.setting.bounds.width, this.setting.bounds.height), null);
			}
			this.UpdateSize ();
		}

		/// <summary>
		/// Updates the size.
		/// </summary>
		private void UpdateSize ()
		{
			// Size starts at zero at the setting's position and grows to the furthest right and
			// bottom label edge, e.g. labels ending at x 120 and x 80 give a width of 120.
			this.bounds = new Rect (this.setting.bounds.x, this.setting.bounds.y, 0, 0);
			if (this.label != null && this.label.Count > 0) {
				for (int i = 0; i < this.label.Count; i++) {
					if (this.bounds.width < this.label [i].bounds.x + this.label [i].bounds.width) {
						this.bounds.width = this.label [i].bounds.x + this.label [i].bounds.width;
					}
					if (this.bounds.height < this.label [i].bounds.y + this.label [i].bounds.height) {
						this.bounds.height = this.label [i].bounds.y + this.label [i].bounds.height;
					}
				}
				// The measured size is capped at the configured size, and forceSize uses the
				// configured size even when the labels need less.
				if (this.setting.forceSize || this.bounds.width > this.setting.bounds.width) {
					this.bounds.width = this.setting.bounds.width;
				}
				if (this.setting.forceSize || this.bounds.height > this.setting.bounds.height) {
					this.bounds.height = this.setting.bounds.height;
				}
				// Labels were built at origin; they are moved to absolute positions when drawn
				// outside a clip group or when the object UI places them under a shared parent.
				if (this.setting.outsideBounds || ORK.GUI.IsNewUI) {
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].ChangeX (this.setting.bounds.x);
						this.label [i].ChangeY (this.setting.bounds.y);
					}
				}
			} else {
				// With no labels the element keeps its configured size, and an empty list is
				// stored as null so Show and CreateObjects skip it.
				this.bounds.width = this.setting.bounds.width;
				this.bounds.height = this.setting.bounds.height;
				this.label = null;
			}
			// The background may only enlarge the bounds, never shrink them; the object UI always
			// takes it into account.
			if (this.setting.showBackground && this.setting.bg != null && (this.setting.expandBoundsBG || ORK.GUI.IsNewUI)) {
				if (this.bounds.width < this.setting.bg.bounds.x + this.setting.bg.bounds.width) {
					this.bounds.width = this.setting.bg.bounds.x + this.setting.bg.bounds.width;
				}
				if (this.bounds.height < this.setting.bg.bounds.y + this.setting.bg.bounds.height) {
					this.bounds.height = this.setting.bg.bounds.y + this.setting.bg.bounds.height;
				}
			}
		}
		
		/// <summary>
		/// Shows the content.
		/// </summary>
		/// <param name="textStyle">The text style.</param>
		public void Show (GUIStyle textStyle)
		{
			// background box
			if (this.setting.box) {
				GUI.Box (this.bounds, "");
			}
			// display the background image
			if (this.setting.showBackground && this.setting.bg != null) {
				this.setting.bg.Show (this.bounds.x, this.bounds.y);
			}
			// show the content label
			if (this.label != null) {
				// Outside-bounds labels already hold absolute positions; otherwise they stay
				// relative and are clipped to the bounds by the group.
				if (this.setting.outsideBounds) {
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].Show (textStyle);
					}
				} else {
					GUI.BeginGroup (this.bounds);
					for (int i = 0; i < this.label.Count; i++) {
						this.label [i].Show (textStyle);
					}
					GUI.EndGroup ();
				}
			}
		}
		
		/// <summary>
		/// Creates the objects.
		/// </summary>
		/// <param name="box">The gui box</param>
		/// <param name="parent">The parent object.</param>
		public void CreateObjects (GUIBox box, GameObject parent)
		{
			// background box
			if (this.setting.box && box.Skins.contentBoxPrefab != null) {
				// The box needs a content box prefab in the skin; without one no box object is
				// created even if box is set.
				GameObject boxObject = UIHelper.InstantiateObject (box.Skins.contentBoxPrefab, "HUD Element Box", this.bounds, parent);
				box.uiComponent.AddPrefab (box.Skins.contentBoxPrefab, boxObject);
			}
			// display the background image
			if (this.setting.showBackground && this.setting.bg != null) {
				// The background is placed relative to the element's bounds position.
				var bgObject = this.setting.bg.Create (this.bounds.x, this.bounds.y);
				if (bgObject != null) {
					bgObject.CreateObject (box, parent, false, false);
				}
			}
			// show the content label
			if (this.label != null) {
				for (int i = 0; i < this.label.Count; i++) {
					// noFlash is passed through so each label object adds or removes its
					// NoFlashComponent to match the setting.
					this.label [i].CreateObject (box, parent, this.setting.noFlash, false);
				}
			}
		}
	}
}
