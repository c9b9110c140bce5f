using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The main menu: new game, continue, load game and exit.
	/// </summary>
	public class MainMenuChoice : BaseData, IChoice
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the main menu.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Title", "The title of the main menu, shown in the name box.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] title = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorInfo("New Game Button", "The button starting a new game.", "", endFoldout = true)]
		public ContentButton newGameButton = new ContentButton("New Game");

		[ORKEditorHelp("Show Continue", "A button continues the latest save game.", "")]
		public bool showContinue = true;

		[ORKEditorInfo("Continue Button", "The button continuing the latest save game.", "", endFoldout = true)]
		[ORKEditorLayout("showContinue", true, endCheckGroup = true, autoInit = true)]
		public ContentButton continueButton = new ContentButton("Continue");

		[ORKEditorHelp("Show Load", "A button shows the load menu.", "")]
		public bool showLoad = true;

		[ORKEditorInfo("Load Button", "The button showing the load menu.", "", endFoldout = true)]
		[ORKEditorLayout("showLoad", true, endCheckGroup = true, autoInit = true)]
		public ContentButton loadButton = new ContentButton("Load Game");

		[ORKEditorHelp("Show Exit", "A button exits the game.", "")]
		public bool showExit = true;

		[ORKEditorInfo("Exit Button", "The button exiting the game.", "", endFoldout = true)]
		[ORKEditorLayout("showExit", true, endCheckGroup = true, autoInit = true)]
		public ContentButton exitButton = new ContentButton("Exit");

		private GUIBox box;

		private List<int> actions = new List<int>();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MainMenuChoice"/> class.
		/// </summary>
		public MainMenuChoice()
		{
		}

		/// <summary>
		/// Shows the main menu.
		/// </summary>
		public void Show()
		{
			List<ChoiceContent> choices = new List<ChoiceContent>();
			this.actions.Clear();
			choices.Add(this.newGameButton.GetChoiceContent());
			this.actions.Add(0);
			if(this.showContinue && ORK.SaveGame != null && ORK.SaveGame.HasContinue())
			{
				choices.Add(this.continueButton.GetChoiceContent());
				this.actions.Add(1);
			}
			if(this.showLoad)
			{
				ChoiceContent load = this.loadButton.GetChoiceContent();
				load.Active = ORK.SaveGame != null && ORK.SaveGame.FileExists();
				choices.Add(load);
				this.actions.Add(2);
			}
			if(this.showExit)
			{
				choices.Add(this.exitButton.GetChoiceContent());
				this.actions.Add(3);
			}
			if(!GUIBox.IsActive(this.box))
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = true;
				this.box.Content = new DialogueContent("", this.title[ORK.Game.Language], choices.ToArray(), this);
				this.box.InitIn();
			}
			else
			{
				((DialogueContent)this.box.Content).Update("", this.title[ORK.Game.Language], choices.ToArray(), 0);
			}
		}

		#region IChoice

		/// <summary>
		/// The main menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The main menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The main menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The main menu has no OK button.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The main menu has no cancel button.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The OK button is always active.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The main menu can't be canceled.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Starts a new game, continues, shows the load menu or exits the game.
		/// </summary>
		/// <param name="index">The choice index.</param>
		/// <param name="origin">The box.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(index >= 0 && index < this.actions.Count)
			{
				int action = this.actions[index];
				if(action == 0)
				{
					origin.InitOut();
					ORK.Game.NewGame(true);
				}
				else if(action == 1)
				{
					origin.InitOut();
					ORK.SaveGame.Continue();
				}
				else if(action == 2)
				{
					origin.InitOut();
					ORK.SaveGameMenu.loadMenu.Show(this.Show);
				}
				else if(action == 3)
				{
					Application.Quit();
				}
			}
		}

		/// <summary>
		/// Nothing happens when the selection changes.
		/// </summary>
		/// <param name="index">The choice index.</param>
		/// <param name="origin">The box.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// The main menu can't be canceled.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Canceled(GUIBox origin)
		{
		}

		/// <summary>
		/// Forgets the closed box.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				this.box = null;
			}
		}

		/// <summary>
		/// Nothing happens when the box gains focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Nothing happens when the box loses focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Nothing happens for a click outside the box.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		#endregion
	}
}
