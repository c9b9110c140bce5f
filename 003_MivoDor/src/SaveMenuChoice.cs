using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The save or load menu: lists the save game slots; accepting a slot saves or loads it.
	/// </summary>
	public class SaveMenuChoice : BaseData, IChoice
	{
		[ORKEditorHelp("Is Load Menu", "The menu loads a save game, otherwise it saves the game.", "")]
		public bool isLoad = false;

		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the menu.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Title", "The title of the menu, shown in the name box.", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] title = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");

		[ORKEditorHelp("All Auto Save Slots", "All auto save slots are listed, also empty ones.", "")]
		[ORKEditorLayout("isLoad", true, endCheckGroup = true)]
		public bool allAutoSlots = false;

		[ORKEditorHelp("Close After Saving", "The menu closes after saving.", "")]
		public bool closeAfterSave = true;

		[ORKEditorInfo("Cancel Button", "The cancel button of the menu.", "", endFoldout = true)]
		public AddCancelButton cancelButton = new AddCancelButton();

		[ORKEditorInfo("File Skin", "The skin of slots holding a save game.", "", endFoldout = true)]
		public CustomChoiceSkin fileSkin = new CustomChoiceSkin();

		[ORKEditorInfo("Empty Skin", "The skin of empty slots.", "", endFoldout = true)]
		public CustomChoiceSkin emptySkin = new CustomChoiceSkin();

		private GUIBox box;

		private List<int> actions = new List<int>();

		private Notify closed;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SaveMenuChoice"/> class.
		/// </summary>
		public SaveMenuChoice()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SaveMenuChoice"/> class.
		/// </summary>
		/// <param name="isLoad">The menu loads a save game.</param>
		public SaveMenuChoice(bool isLoad)
		{
			this.isLoad = isLoad;
			this.cancelButton.type = AddButtonType.Last;
		}

		/// <summary>
		/// Shows the menu.
		/// </summary>
		/// <param name="closed">Called when the menu closes without saving or loading, or null.</param>
		public void Show(Notify closed)
		{
			this.closed = closed;
			List<ChoiceContent> choices = new List<ChoiceContent>();
			this.actions.Clear();
			ORK.SaveGame.GetFileList(this.isLoad, this.allAutoSlots, ref choices, ref this.actions,
				this.cancelButton, this.fileSkin, this.emptySkin);
			if(!GUIBox.IsActive(this.box))
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = true;
				this.box.Content = new DialogueContent("", this.title[ORK.Game.Language], choices.ToArray(), this);
				this.box.InitIn();
			}
			else
			{
				((DialogueContent)this.box.Content).Update("", this.title[ORK.Game.Language],
					choices.ToArray(), this.box.Content.Selection);
			}
		}

		/// <summary>
		/// Called after the game was saved: updates the slots or closes the menu.
		/// </summary>
		public void SavedGame()
		{
			if(GUIBox.IsActive(this.box))
			{
				if(this.closeAfterSave)
				{
					this.closed = null;
					this.box.InitOut();
				}
				else
				{
					this.Show(this.closed);
				}
			}
		}

		/// <summary>
		/// Called when a save game is loaded: closes the menu.
		/// </summary>
		/// <param name="sceneChanger">The scene changer loading the save game.</param>
		public void LoadSaveGame(SceneChanger sceneChanger)
		{
			if(GUIBox.IsActive(this.box))
			{
				this.closed = null;
				this.box.InitOut();
			}
		}

		#region IChoice

		/// <summary>
		/// The menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu uses no keys of its own.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu has no OK button.
		/// </summary>
		/// <returns><c>false</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu has a cancel button.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return true;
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
		/// The cancel button is always active.
		/// </summary>
		/// <returns><c>true</c>.</returns>
		/// <param name="origin">The box.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Saves or loads the selected slot; the cancel button closes the menu.
		/// </summary>
		/// <param name="index">The choice index.</param>
		/// <param name="origin">The box.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(index >= 0 && index < this.actions.Count)
			{
				int slot = this.actions[index];
				if(slot == -1)
				{
					this.Canceled(origin);
				}
				else if(this.isLoad)
				{
					ORK.SaveGame.Load(slot);
				}
				else
				{
					ORK.SaveGame.Save(slot);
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
		/// Closes the menu.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			origin.InitOut();
		}

		/// <summary>
		/// Forgets the closed box and tells the caller.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				this.box = null;
				if(this.closed != null)
				{
					Notify notify = this.closed;
					this.closed = null;
					notify();
				}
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
