using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a control HUD: buttons, axes and joysticks used with mouse or touch.
	/// </summary>
	public class ControlHUDContent : GUIBoxContent
	{
		private HUDSetting hud;

		private ControlHUDSetting setting;

		private List<BaseLabel> labels;

		private bool[] pressed;

		private Vector2[] axis;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ControlHUDContent"/> class.
		/// </summary>
		/// <param name="hud">The HUD.</param>
		/// <param name="setting">The control HUD settings.</param>
		public ControlHUDContent(HUDSetting hud, ControlHUDSetting setting)
		{
			this.hud = hud;
			this.setting = setting;
			this.pressed = new bool[setting.element.Length];
			this.axis = new Vector2[setting.element.Length];
		}

		/// <summary>
		/// Gets whether a control element is pressed.
		/// </summary>
		/// <returns><c>true</c> if pressed.</returns>
		/// <param name="index">The element index.</param>
		public bool IsPressed(int index)
		{
			return index >= 0 && index < this.pressed.Length && this.pressed[index];
		}

		/// <summary>
		/// Gets the axis value of a control element.
		/// </summary>
		/// <returns>The axis value.</returns>
		/// <param name="index">The element index.</param>
		public Vector2 GetAxis(int index)
		{
			return index >= 0 && index < this.axis.Length ? this.axis[index] : Vector2.zero;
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
		/// Updates the pressed state and axis of each element from the mouse.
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
					this.axis[i] = inside ? this.setting.element[i].GetAxis(point - bounds.position) : Vector2.zero;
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
