/*
 * Holds a HUD box built from a general and a control-specific setting, and on each tick runs the
 * box content's control handling.
 */
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Control HUD instance.
	/// </summary>
	public class ControlHUDInstance : HUDInstance
	{
		protected ControlHUDSetting hudSettings;
		
		public ControlHUDInstance(HUDSetting settings,
			ControlHUDSetting hudSettings)
		{
			this.settings = settings;
			this.hudSettings = hudSettings;
			this.layout = this.hudSettings.GetLayout();
			this.box = this.CreateBox();
		}
		
		public override void UpdateFromTick()
		{
			// Nothing runs when no box exists or it is hidden; the cast expects ControlHUDContent.
			if(this.box != null && !this.box.Hidden)
			{
				((ControlHUDContent)this.box.Content).ControlTick();
			}
		}
	}
}
