using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a control HUD: buttons, axes and joysticks used with mouse or touch.
	/// </summary>
	public class ControlHUDContent : GUIBoxContent
	{
		private ControlHUDSetting setting;

		private List<BaseLabel> labels;

		private bool[] pressed;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ControlHUDContent"/> class.
		/// </summary>
		/// <param name="hud">The HUD.</param>
		/// <param name="setting">The control HUD settings.</param>
		public ControlHUDContent(HUDSetting hud, ControlHUDSetting setting)
		{
			this.setting = setting;
			this.pressed = new bool[setting.element.Length];
		}

		/// <summary>
		/// Lays the control elements out in the box.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			this.SetName(this.setting.GetTitle(null));
			this.labels = new List<BaseLabel>();
			float height = 0;
			for(int i = 0; i < this.setting.element.Length; i++)
			{
				Rect bounds = this.GetBounds(i);
				List<BaseLabel> part;
				this.setting.element[i].CreateLabels(out part, bounds, this.pressed[i]);
				this.labels.AddRange(part);
				height = Mathf.Max(height, bounds.y + bounds.height);
			}
			this.FitHeight(height);
		}

		private Rect GetBounds(int index)
		{
			return this.setting.element[index].bounds;
		}

		/// <summary>
		/// Updates the pressed state of each element from the mouse; a pressed element gives its
		/// input key the axis value (a button the full value) until the HUDs are checked again.
		/// </summary>
		public void ControlTick()
		{
			if(this.box != null && !this.box.Hidden)
			{
				bool changed = false;
				bool down = Input.GetMouseButton(0);
				for(int i = 0; i < this.setting.element.Length; i++)
				{
					Vector2 point = (Vector2)this.box.GUILayer.GetPoint(ORK.Control.MousePosition);
					this.GetInBoxPosition(ref point);
					Rect bounds = this.GetBounds(i);
					bool inside = down && bounds.Contains(point);
					if(this.pressed[i] != inside)
					{
						this.pressed[i] = inside;
						changed = true;
					}
					if(inside)
					{
						ORK.InputKeys.Get(this.setting.element[i].inputKeyID).HUDAxis =
							HUDControlType.Button == this.setting.element[i].type ? 1 :
							this.setting.element[i].GetAxis(point - bounds.position).x;
					}
				}
				if(changed)
				{
					this.NewContent = true;
				}
			}
		}

		/// <summary>
		/// Draws the labels.
		/// </summary>
		public override void ShowWindow()
		{
			this.box.SetGUIColor(false);
			this.ShowLabels(this.labels);
		}

		/// <summary>
		/// Creates the new UI objects of the labels.
		/// </summary>
		public override void CreateNewUI()
		{
			this.CreateLabelObjects(this.labels);
		}
	}
}
