using System.Collections.Generic;
using UnityEngine;
using MivoDor.Menu;
using MivoDor.Menu.Parts;

namespace MivoDor
{
	/// <summary>
	/// A combatant selection: shows the members of a group as choices, e.g. to select the target of
	/// an item or the user of a menu screen.
	/// </summary>
	public class CombatantSelectionSetting : BaseLanguageData, IChoice, IChoiceSimple
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the combatant selection.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator = true)]
		public int guiBoxID = 0;

		[ORKEditorHelp("Combatant Scope", "Select which members of the group can be selected.", "")]
		public MenuCombatantScope scope = MenuCombatantScope.Group;

		[ORKEditorHelp("Show Unusable", "Members that can't be targeted by the used shortcut are displayed inactive.\n" +
			"If disabled, they aren't displayed.", "")]
		public bool showUnusable = true;

		[ORKEditorInfo("Combatant Choice", "The layout of the combatant choices.", "", endFoldout = true)]
		public CombatantChoiceLayout combatantChoice = new CombatantChoiceLayout();

		// runtime
		private GUIBox box;

		private Combatant user;

		private List<Combatant> combatants;

		private IShortcut shortcut;

		private BaseMenuPart parent;

		private bool useAction = false;

		private bool keepOpen = false;

		private NotifyCombatant notify;

		private bool canCancel = true;

		private bool canceled = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantSelectionSetting"/> class.
		/// </summary>
		public CombatantSelectionSetting() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantSelectionSetting"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public CombatantSelectionSetting(string name) : base(name)
		{
		}

		#region Show

		/// <summary>
		/// Shows the selection of the target of a shortcut used by the menu screen's combatant.
		/// </summary>
		/// <param name="shortcut">The used shortcut (e.g. an item).</param>
		/// <param name="parent">The menu part the shortcut was chosen in.</param>
		/// <param name="useAction">The shortcut is used as an action.</param>
		/// <param name="keepOpen">The selection stays open after using the shortcut while it can be used.</param>
		public void ShowUse(IShortcut shortcut, BaseMenuPart parent, bool useAction, bool keepOpen)
		{
			this.Clear();
			this.user = parent.Screen.Combatant;
			this.shortcut = shortcut;
			this.parent = parent;
			this.useAction = useAction;
			this.keepOpen = keepOpen;
			this.canCancel = true;
			this.Show(parent.Screen.pauseGame);
		}

		/// <summary>
		/// Shows the selection of a member of a combatant's group.
		/// </summary>
		/// <param name="user">The combatant whose group members are selected.</param>
		/// <param name="notify">Called with the selected combatant, or <c>null</c> if the selection was canceled.</param>
		/// <param name="canCancel">The selection can be canceled.</param>
		public void ShowSelect(Combatant user, NotifyCombatant notify, bool canCancel)
		{
			this.Clear();
			this.user = user;
			this.notify = notify;
			this.canCancel = canCancel;
			this.Show(false);
		}

		private void Clear()
		{
			if(this.box != null)
			{
				this.box.SetOutDone();
				this.box = null;
			}
			this.user = null;
			this.shortcut = null;
			this.parent = null;
			this.notify = null;
			this.useAction = false;
			this.keepOpen = false;
			this.canceled = true;
		}

		private void Show(bool inPause)
		{
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.box.inPause = inPause;
			this.box.Content = new DialogueContent("", this.GetName(), this.CreateChoices(), this);
			this.box.InitIn();
			ORK.GUI.FocusBlocked = true;
		}

		private ChoiceContent[] CreateChoices()
		{
			List<Combatant> members = new List<Combatant>();
			if(this.user != null && this.user.Group != null)
			{
				if(MenuCombatantScope.Current == this.scope)
				{
					members.Add(this.user);
				}
				else
				{
					this.user.Group.GetMembers(this.scope, ref members);
				}
			}
			List<Combatant> targets = this.shortcut != null ?
				this.shortcut.GetPossibleTargets(this.user, members) : members;

			this.combatants = new List<Combatant>();
			List<ChoiceContent> choices = new List<ChoiceContent>();
			for(int i = 0; i < members.Count; i++)
			{
				bool active = targets.Contains(members[i]);
				if(active || this.showUnusable)
				{
					ChoiceContent choice = this.combatantChoice.GetChoiceContent(members[i]);
					choice.Active = active;
					choices.Add(choice);
					this.combatants.Add(members[i]);
				}
			}
			return choices.ToArray();
		}

		#endregion

		#region IChoice

		/// <summary>
		/// Ticks the box, nothing is handled by the selection.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the unfocused box, nothing is handled by the selection.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Ticks the not controlable box, nothing is handled by the selection.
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
		/// The cancel button is shown if the selection can be canceled.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return this.canCancel;
		}

		/// <summary>
		/// The OK button is active.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is active if the selection can be canceled.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return this.canCancel;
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
		/// Called when the box closed, informs the menu part or the callback.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				ORK.GUI.FocusBlocked = false;
				this.box = null;
				BaseMenuPart part = this.parent;
				NotifyCombatant callback = this.notify;
				bool wasCanceled = this.canceled;
				this.parent = null;
				this.notify = null;
				this.shortcut = null;
				if(part != null)
				{
					part.CombatantChoiceClosed(wasCanceled);
				}
				if(callback != null && wasCanceled)
				{
					callback(null);
				}
			}
		}

		/// <summary>
		/// Called when a combatant was accepted: the shortcut is used on it, or it's passed to the callback.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(this.box == origin && index >= 0 && index < this.combatants.Count)
			{
				Combatant target = this.combatants[index];
				if(this.shortcut != null)
				{
					this.shortcut.Use(this.user, new List<Combatant>() { target }, this.useAction);
					if(this.parent != null)
					{
						this.parent.MarkRefresh();
					}
					if(this.keepOpen && !this.useAction &&
						this.shortcut.CanUse(this.user, true, true))
					{
						((DialogueContent)this.box.Content).Update("", this.GetName(), this.CreateChoices(), index);
						return;
					}
					this.canceled = false;
					this.box.InitOut();
				}
				else
				{
					NotifyCombatant callback = this.notify;
					this.notify = null;
					this.canceled = false;
					this.box.InitOut();
					if(callback != null)
					{
						callback(target);
					}
				}
			}
		}

		/// <summary>
		/// Called when the selection changed.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Called when the box was canceled, closes the selection if it can be canceled.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			if(this.canCancel && this.box == origin)
			{
				origin.Audio.PlayCancel();
				this.canceled = true;
				this.box.InitOut();
			}
		}

		#endregion
	}
}
