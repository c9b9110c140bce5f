using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a console HUD: the lines of the console, optionally one console type for
	/// each tab.
	/// </summary>
	public class ConsoleHUDContent : GUIBoxContent
	{
		private HUDSetting hud;

		private ConsoleHUDSetting setting;

		private List<int> consoleIDs;

		private List<BaseLabel> labels;

		private bool registered = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.UI.ConsoleHUDContent"/> class.
		/// </summary>
		/// <param name="hud">The HUD.</param>
		/// <param name="setting">The console HUD settings.</param>
		/// <param name="consoleIDs">The console types, -1 for all types.</param>
		public ConsoleHUDContent(HUDSetting hud, ConsoleHUDSetting setting, List<int> consoleIDs)
		{
			this.hud = hud;
			this.setting = setting;
			this.consoleIDs = consoleIDs;
		}

		/// <summary>
		/// Gets the text of the console lines of the selected tab.
		/// </summary>
		/// <returns>The text.</returns>
		private string GetText()
		{
			if(this.tabs != null && this.tabIndex >= 0 && this.tabIndex < this.consoleIDs.Count)
			{
				int id = this.consoleIDs[this.tabIndex];
				return id == -1 ? ORK.Game.Console.GetLines(this.setting.consoleInvert) :
					ORK.Game.Console.GetLines(id, this.setting.consoleInvert);
			}
			return this.setting.allConsoleTypes ? ORK.Game.Console.GetLines(this.setting.consoleInvert) :
				ORK.Game.Console.GetLines(this.consoleIDs, this.setting.consoleInvert);
		}

		/// <summary>
		/// Lays the console lines out in the box.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			this.RegisterChanges();
			this.SetName(this.setting.GetTitle(null));
			GUIBoxSetting settings = this.box.Settings;
			MultiContent text = new MultiContent(this.GetText(), null, null,
				new Rect(0, 0, this.contentBounds.width, this.contentBounds.height),
				settings.lineSpacing, settings.alignment, settings.vAlignment, BoxHeightAdjustment.Auto,
				false, settings.textFormat, this.box.IconSize);
			this.labels = text.label;
			this.FitHeight(text.bounds.height);
			if(this.setting.consoleAutoScrollDown)
			{
				this.scroll.y = Mathf.Max(0, text.bounds.height - this.contentBounds.height);
			}
		}

		/// <summary>
		/// Shows the lines of another console type.
		/// </summary>
		/// <param name="index">The tab.</param>
		public override void ChangeTab(int index)
		{
			base.ChangeTab(index);
			this.NewContent = true;
		}

		/// <summary>
		/// Follows the changes of the console.
		/// </summary>
		public override void RegisterChanges()
		{
			if(!this.registered)
			{
				this.registered = true;
				ORK.Game.Console.Changed += this.ConsoleChanged;
			}
		}

		/// <summary>
		/// Stops following the changes of the console.
		/// </summary>
		public override void UnregisterChanges()
		{
			if(this.registered)
			{
				this.registered = false;
				ORK.Game.Console.Changed -= this.ConsoleChanged;
			}
		}

		private void ConsoleChanged()
		{
			this.NewContent = true;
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
