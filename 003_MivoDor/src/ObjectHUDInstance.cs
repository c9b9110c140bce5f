/*
 * Shows a HUD box for a scene game object and adds a cursor-over condition to its visibility.
 * SetObject stores the object in the box content and anchors the box to a named child plus offset,
 * or detaches it on null. IsVisible combines the base check with CheckCursorOver.
 */
using System;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Object HUD instance.
	/// </summary>
	public class ObjectHUDInstance : HUDInstance
	{
		protected ObjectHUDSetting hudSettings;
		
		public ObjectHUDInstance(HUDSetting settings,
			ObjectHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;
			this.box = this.CreateBox();
		}
		
		public ObjectHUDSetting HUDSettings
		{
			get
			{
				return this.hudSettings;
			}
		}
		
		public void SetObject(GameObject gameObject)
		{
			((ObjectHUDContent)this.box.Content).GameObject = gameObject;
			if(gameObject != null)
			{
				this.SetTargetObject(TransformHelper.GetChildObject(this.hudSettings.childName, gameObject), this.hudSettings.offset);
			}
			else
			{
				this.SetTargetObject(null, Vector3.zero);
			}
		}

		/// <summary>
		/// Returns whether the GUI Box is visible or not.
		/// </summary>
		public override bool IsVisible()
		{
			return base.IsVisible() && this.CheckCursorOver();
		}
		
		public virtual bool CheckCursorOver()
		{
			// check the cursor over
			if(this.hudSettings.curOver)
			{
				// In reverse mode the box is visible unless the cursor is on the display object's
				// root. A missing cursor counts as visible, and so does UI under the cursor when
				// cursorOverUIBlocks is set.
				if(this.hudSettings.cursorOverReverse)
				{
					return (this.displayObject != null
						&& (ORK.GUI.CursorTransform == null || (this.hudSettings.cursorOverUIBlocks && ORK.GUI.IsCursorOver)
						|| this.displayObject.transform.root != ORK.GUI.CursorTransform.root));
				}
				else
				{
					// In normal mode the cursor must be on the display object's root, unless
					// cursorOverHUD is set and the cursor is over this box.
					bool cursorOverHUD = this.hudSettings.cursorOverHUD && this.CursorOverHUD();
					return (this.displayObject != null
						&& ORK.GUI.CursorTransform != null
						&& ((!this.hudSettings.cursorOverUIBlocks || !ORK.GUI.IsCursorOver) || cursorOverHUD)
						&& (cursorOverHUD || this.displayObject.transform.root == ORK.GUI.CursorTransform.root));
				}
			}
			return true;
		}
		
		protected virtual bool CursorOverHUD()
		{
			return ORK.GUI.CursorOverBox != null
				&& ORK.GUI.CursorOverBox == this.box;
		}
	}
}
