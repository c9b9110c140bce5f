using UnityEngine;
using MivoDor;
using MivoDor.UI;

namespace MivoDor
{
	// <summary>
	// HUD instance, holds one hud setting.
	// </summary>
	public class HUDInstance
	{
		protected HUDSetting settings;
		protected GUIBox box;
		
		protected GUIBaseLayout layout;
		protected GameObject displayObject;
		protected Vector3 displayOffset;
		protected bool displaying = false;
		
		public bool visible = true;
		
		public HUDInstance()
		{
			
		}
		
		// <summary>
		// Creates a new instance.
		// </summary>
		public HUDInstance(HUDSetting settings)
		{
			this.settings = settings;
			// The layout has to exist before the box is made, because CreateBox assigns it.
			this.layout = this.settings.settings.GetLayout();
			
			// create box
			this.box = this.CreateBox();
		}

		public virtual void CloseAndUnregister()
		{
			if(this.box != null && this.box.Content != null)
			{
				this.box.Content.UnregisterChanges();
			}
			this.CloseHUD();
		}
		
		public virtual HUDSetting Settings
		{
			get
			{
				return this.settings;
			}
		}
		
		public virtual bool Displaying
		{
			get
			{
				return this.displaying;
			}
		}
		
		public virtual bool IsControlable
		{
			get
			{
				return false;
			}
		}
		
		// <summary>
		// Creates the content box.
		// </summary>
		protected virtual GUIBox CreateBox()
		{
			GUIBox tempBox = ORK.GUIBoxes.Create(this.settings.guiBoxID);
			// The box keeps working during pause, never takes focus, and only accepts control when
			// a subclass says so.
			tempBox.inPause = true;
			tempBox.controlable = this.IsControlable;
			tempBox.focusable = false;
			
			tempBox.Hidden = this.settings.settings.HideEmptyHUD();
			
			tempBox.Content = this.settings.settings.CreateContent(this.settings);
			tempBox.Content.SetName(this.GetTitle(null));
			
			tempBox.Layout = this.layout;
			
			// False in the base constructor; a subclass that rebuilds the box while showing it
			// brings it in at once.
			if(this.displaying)
			{
				tempBox.Reset();
				tempBox.UpdateAtObjectPosition();
				tempBox.InitIn();
			}
			
			return tempBox;
		}
		
		// <summary>
		// Gets the given title.
		// </summary>
		// <param name='content'>
		// Content (example for text).
		// </param>
		public virtual string GetTitle(IContentSimple content)
		{
			return this.settings.settings.GetTitle(content);
		}
		
		// update optional, called each hud update
		public virtual void UpdateFromTick()
		{
		}
		
		// object position functions
		public virtual void SetTargetObject(GameObject obj, Vector3 offset)
		{
			// A layout governs placement, so a follow object is only stored when there is none.
			if(this.layout == null)
			{
				this.displayObject = obj;
				this.displayOffset = offset;
				
				if(this.displayObject != null)
				{
					if(this.box != null)
					{
						this.box.UpdateAtObjectPosition();
					}
				}
			}
		}
		
		// checks if the hud is visible
		public virtual bool IsVisible()
		{
			return this.settings.settings.IsVisible(this);
		}
		
		// <summary>
		// Updates this instance.
		// </summary>
		public virtual void Tick()
		{
			// A HUD shows only when its own flag, the setting's toggle, not being blocked and the
			// setting's visibility check all pass; failing any one closes it.
			if(this.visible && this.settings.Toggle && !this.settings.Blocked 
			   && this.IsVisible())
			{
				if(this.displayObject != null)
				{
					this.UpdateHUDObjects();
				}
				
				this.UpdateFromTick();
				
				// Opening happens once, on the first visible tick, so the box is not reset every
				// frame.
				if(!this.displaying)
				{
					this.OpenHUD();
				}
			}
			else if(this.displaying)
			{
				this.CloseHUD();
			}
		}

		// opens the hud
		public virtual void OpenHUD()
		{
			this.displaying = true;
			if(this.box != null)
			{
				this.box.Reset();
				this.box.UpdateAtObjectPosition();
				this.box.InitIn();
			}
		}
		
		// updates only the positioning of the object
		public virtual void UpdateHUDObjects()
		{
			// Offset and object are set only when the followed object changes, so unchanged frames
			// do nothing.
			if(this.box != null && this.layout == null && this.box.AtObject != this.displayObject)
			{
				this.box.BaseOffset = this.displayOffset;
				this.box.AtObject = this.displayObject;
			}
		}

		// closes the hud
		public virtual void CloseHUD()
		{
			// Cleared before the box leaves, so the next visible tick opens it again.
			this.displaying = false;
			if(this.box != null)
			{
				this.box.InitOut();
			}
		}
	}
}
