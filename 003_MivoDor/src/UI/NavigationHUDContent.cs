using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a navigation HUD: a bar showing the cardinal directions around the player's
	/// or camera's looking direction.
	/// </summary>
	public class NavigationHUDContent : GUIBoxContent
	{
		private HUDSetting hud;

		private NavigationHUDSetting setting;

		private List<KeyValuePair<Vector2, MultiNavigationHUDContent>> content =
			new List<KeyValuePair<Vector2, MultiNavigationHUDContent>>();

		private List<BaseLabel> labels;

		private float lastAngle = float.NaN;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.NavigationHUDContent"/> class.
		/// </summary>
		/// <param name="hud">The HUD.</param>
		/// <param name="setting">The navigation HUD settings.</param>
		public NavigationHUDContent(HUDSetting hud, NavigationHUDSetting setting)
		{
			this.hud = hud;
			this.setting = setting;
		}

		/// <summary>
		/// Gets the placed navigation elements; the key holds the angle offset and line position.
		/// </summary>
		public List<KeyValuePair<Vector2, MultiNavigationHUDContent>> Content
		{
			get
			{
				return this.content;
			}
		}

		/// <summary>
		/// Gets the width of one degree on the navigation bar.
		/// </summary>
		public float OneDegreeWidth
		{
			get
			{
				return this.setting.navDisplayRange > 0 ? this.contentBounds.width / this.setting.navDisplayRange : 0;
			}
		}

		/// <summary>
		/// Gets the looking angle of the player or camera (0 = north).
		/// </summary>
		/// <returns>The angle.</returns>
		private float GetAngle()
		{
			Transform origin = null;
			if(this.setting.navFromPlayer && ORK.Game.GetPlayer() != null)
			{
				origin = ORK.Game.GetPlayer().transform;
			}
			else if(ORK.Game.Camera != null)
			{
				origin = ORK.Game.Camera.transform;
			}
			return origin != null ? origin.eulerAngles.y + this.setting.navForwardOffset : this.setting.navForwardOffset;
		}

		/// <summary>
		/// Places the navigation elements on the bar.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			this.SetName(this.setting.GetTitle(null));
			this.content.Clear();
			this.labels = new List<BaseLabel>();
			this.lastAngle = this.GetAngle();
			float half = this.setting.navDisplayRange / 2;
			for(int i = 0; i < this.setting.element.Length; i++)
			{
				float offset = Mathf.DeltaAngle(this.lastAngle, this.setting.element[i].Angle + this.setting.navNorthOffset);
				if(offset >= -half && offset <= half)
				{
					float x = (offset + half) * this.OneDegreeWidth;
					Rect bounds = new Rect(x, this.setting.navLineY, this.setting.element[i].bounds.width,
						this.setting.element[i].bounds.height);
					List<BaseLabel> part;
					this.setting.element[i].CreateLabels(this.box, out part, new Rect(0, 0, bounds.width, bounds.height));
					MultiNavigationHUDContent element = new MultiNavigationHUDContent(this.box, this.setting.element[i], part, bounds);
					this.content.Add(new KeyValuePair<Vector2, MultiNavigationHUDContent>(
						new Vector2(offset + half, this.setting.navLineY), element));
					this.labels.AddRange(element.label);
				}
			}
			this.FitHeight(this.contentBounds.height);
		}

		/// <summary>
		/// Places the elements again when the looking direction changed.
		/// </summary>
		public override void Tick()
		{
			base.Tick();
			if(this.box != null && Mathf.Abs(Mathf.DeltaAngle(this.lastAngle, this.GetAngle())) > 0.5f)
			{
				this.NewContent = true;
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
