using System;
using System.Collections.Generic;
using MivoDor.Events;

namespace MivoDor.UI
{
	/// <summary>
	/// The dialogue of the simple loot dialogue: shows the gain texts one after another.
	/// </summary>
	public class SimpleLootDialogueChoice : IChoice
	{
		private SimpleLootDialogueSettings settings;

		private List<Tuple<BattleGainsTextType, Combatant, string>> texts;

		private int index = -1;

		private float autoClose = 0;

		private float autoCloseTime = 0;

		private bool autoCloseControlable = true;

		private BaseEvent baseEvent;

		private int next = -1;

		private GUIBox box;

		/// <summary>
		/// Creates the dialogue of loot dialogue settings.
		/// </summary>
		/// <param name="settings">The settings.</param>
		public SimpleLootDialogueChoice(SimpleLootDialogueSettings settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// Shows the texts one after another.
		/// </summary>
		/// <param name="texts">The texts.</param>
		/// <param name="autoClose">Each text closes after this time (0 doesn't close it).</param>
		/// <param name="autoCloseControlable">The texts can be accepted before they close by time.</param>
		/// <param name="baseEvent">The event waiting for the dialogue, or <c>null</c>.</param>
		/// <param name="next">The next step of the event.</param>
		public void Show(List<Tuple<BattleGainsTextType, Combatant, string>> texts, float autoClose,
			bool autoCloseControlable, BaseEvent baseEvent, int next)
		{
			this.texts = texts;
			this.autoClose = autoClose;
			this.autoCloseControlable = autoCloseControlable;
			this.baseEvent = baseEvent;
			this.next = next;
			this.index = -1;
			if(this.settings.blockFocus)
			{
				ORK.GUI.FocusBlocked = true;
			}
			this.ShowNext();
		}

		private void ShowNext()
		{
			this.index++;
			if(this.texts != null && this.index < this.texts.Count)
			{
				this.autoCloseTime = this.autoClose;
				this.box = ORK.GUIBoxes.Create(this.settings.battleGains.guiBoxID);
				this.box.inPause = true;
				this.box.Content = new DialogueContent(this.texts[this.index].Item3, "", null, this);
				this.box.InitIn();
			}
			else
			{
				this.Finish();
			}
		}

		private void Finish()
		{
			this.box = null;
			if(this.settings.blockFocus)
			{
				ORK.GUI.FocusBlocked = false;
			}
			this.settings.Closed(this);
			if(this.baseEvent != null)
			{
				BaseEvent tmp = this.baseEvent;
				this.baseEvent = null;
				tmp.StepFinished(this.next);
			}
		}

		/// <summary>
		/// Closes the dialogue.
		/// </summary>
		public void Close()
		{
			this.texts = null;
			if(this.box != null)
			{
				GUIBox tmp = this.box;
				this.box = null;
				tmp.InitOut();
			}
			this.Finish();
		}

		private bool BoxTick(GUIBox origin)
		{
			if(origin == this.box && this.autoClose > 0)
			{
				this.autoCloseTime -= ORK.Core.GUITimeDelta;
				if(this.autoCloseTime <= 0)
				{
					this.box = null;
					origin.InitOut();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts down the auto close.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return this.BoxTick(origin);
		}

		/// <summary>
		/// Counts down the auto close.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return this.BoxTick(origin);
		}

		/// <summary>
		/// Counts down the auto close.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.BoxTick(origin);
		}

		/// <summary>
		/// The ok button is shown.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return this.autoClose <= 0 || this.autoCloseControlable;
		}

		/// <summary>
		/// No cancel button.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The ok button is active.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button isn't used.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Accepting closes the shown text.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(origin == this.box)
			{
				this.box = null;
				origin.InitOut();
			}
		}

		/// <summary>
		/// No selection.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		/// <summary>
		/// Canceling closes the shown text.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			this.ChoiceSelected(-1, origin);
		}

		/// <summary>
		/// The next text is shown when a text closed.
		/// </summary>
		public void Closed(GUIBox origin)
		{
			if(origin == this.box)
			{
				this.box = null;
			}
			if(this.texts != null && this.box == null)
			{
				this.ShowNext();
			}
		}

		/// <summary>
		/// Focus isn't used.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
		}

		/// <summary>
		/// Focus isn't used.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
		}

		/// <summary>
		/// Clicks outside aren't used.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
	}
}
