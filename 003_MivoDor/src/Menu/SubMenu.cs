using UnityEngine;
using MivoDor.Menu.Parts;

namespace MivoDor.Menu
{
	/// <summary>
	/// The sub menu of a shortcut in a menu part: assigns the shortcut to a shortcut slot or goes back.
	/// </summary>
	public class SubMenu : BaseData, IChoice, IChoiceSimple
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the sub menu.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorInfo(separator = true, labelText = "Content Layout")]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Text, ContentLayoutInfoType.None);

		[ORKEditorInfo(separator = true, labelText = "Assign Shortcut Button")]
		public ContentButton assignButton = new ContentButton("Assign Shortcut");

		[ORKEditorInfo("Assign Shortcut Menu", "The menu used to assign the shortcut to a shortcut slot.", "", endFoldout = true)]
		public AssignShortcutMenu shortcutMenu = new AssignShortcutMenu();

		private GUIBox box;

		private IShortcut shortcut;

		private BaseMenuPart parent;

		private bool useAction = false;

		private int current = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="SubMenu"/> class.
		/// </summary>
		public SubMenu()
		{
		}

		/// <summary>
		/// Shows the sub menu of a shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="parent">The menu part the shortcut was chosen in.</param>
		/// <param name="useAction">The shortcut is used as an action (passed to the assign shortcut menu).</param>
		public void Show(IShortcut shortcut, BaseMenuPart parent, bool useAction)
		{
			this.shortcut = shortcut;
			this.parent = parent;
			this.useAction = useAction;
			this.current = -1;

			ChoiceContent[] choice = new ChoiceContent[] {
				this.contentLayout.GetChoiceContent(this.assignButton),
				this.contentLayout.GetChoiceContent(ORK.MenuSettings.defaultButtons.backButton)
			};

			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.box.inPause = parent.Screen.pauseGame;
			this.box.Content = new DialogueContent("", shortcut.GetName(), choice, this);
			this.box.InitIn();
			ORK.GUI.FocusBlocked = true;
		}

		#region IChoice

		/// <summary>
		/// Ticks the box, nothing is handled by the sub menu.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the unfocused box, nothing is handled by the sub menu.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the not controlable box, nothing is handled by the sub menu.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The OK button is shown.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is shown.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The OK button is active.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is active.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Called when the box gained focus.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box lost focus.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when clicked outside of the box.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box closed: opens the assign shortcut menu or returns to the menu part.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			ORK.GUI.FocusBlocked = false;
			this.box = null;
			BaseMenuPart part = this.parent;
			IShortcut chosen = this.shortcut;
			this.parent = null;
			this.shortcut = null;
			if(this.current == 0 &&
				this.shortcutMenu.Show(chosen, part, this, this.useAction))
			{
				return;
			}
			if(part != null)
			{
				part.SubMenuClosed(this.current != 0);
			}
		}

		/// <summary>
		/// Called when a choice was accepted, closes the box.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			this.current = index;
			this.box.InitOut();
		}

		/// <summary>
		/// Called when the selection changed.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box was canceled, returns to the menu part.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.current = -1;
			this.box.InitOut();
		}

		#endregion
	}
}
