using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Same as HUD setting but as data.
	/// </summary>
	public class HUDToggle : BaseData
	{
		/// <summary>
		/// The hud.
		/// </summary>
		private HUDSetting hud;
		/// <summary>
		/// The HUD ID.
		/// </summary>
		[ORKEditorHelp("HUD", "Select the HUD that will be toggled.", "")]
		[ORKEditorInfo(dataType=ORKDataType.HUDs)]
		public int hudID = 0;
		/// <summary>
		/// The toggle type.
		/// </summary>
		[ORKEditorHelp("Toggle", "Select how the HUD will be toggled:\n" +
				"- Toggle: The current toggle state will be reversed (i.e. on to off, off to on).\n" +
				"- On: The HUD will be toggled on.\n" +
				"- Off: The HUD will be toggled off.", "")]
		public ToggleType type = ToggleType.Toggle;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDToggle"/> class.
		/// </summary>
		public HUDToggle() : base()
		{
		}
		
		/// <summary>
		/// Use this instance.
		/// </summary>
		public void Use()
		{
			// The HUD is looked up once and cached, so later changes to hudID have no effect after
			// the first Use.
			if(this.hud == null)
			{
				this.hud = ORK.HUDs.Get(this.hudID);
			}
			if(this.type == ToggleType.Toggle)
			{
				// Toggle flips the current state, so two uses restore the original state.
				this.hud.Toggle = !this.hud.Toggle;
			}
			else if(ToggleType.On == this.type)
			{
				this.hud.Toggle = true;
			}
			else if(ToggleType.Off == this.type)
			{
				this.hud.Toggle = false;
			}
		}
	}
}
