using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Notification choice.
	/// </summary>
	public class NotificationChoice : IChoice, IChoiceSimple, IChoiceOpen
	{
		/// <summary>
		/// The displayed box.
		/// </summary>
		private GUIBox box;
		/// <summary>
		/// The notification settings
		/// </summary>
		private BaseNotification settings;

		/// <summary>
		/// Tick the specified origin.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Unfocuseds the tick.
		/// </summary>
		/// <returns><c>true</c>, if tick was unfocuseded, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}
		/// <summary>
		/// Nots the controlable tick.
		/// </summary>
		/// <returns><c>true</c>, if controlable tick was noted, <c>false</c> otherwise.</returns>
		/// <param name="origin">Origin.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The OK button exists and is active only for acceptable notifications.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return this.settings.canAccept;
		}
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		public bool IsOKButtonActive(GUIBox origin)
		{
			return this.settings.canAccept;
		}
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Create the notification box with the specified settings, text, name and portrait.
		/// </summary>
		/// <param name="settings">Settings.</param>
		/// <param name="text">Text.</param>
		/// <param name="name">Name.</param>
		/// <param name="portrait">Portrait.</param>
		public GUIBox Create(BaseNotification settings, string text, string name, IPortrait portrait)
		{
			this.settings = settings;
			this.box = ORK.GUIBoxes.Create(this.settings.guiBoxID);
			// The box takes input only when it can be accepted, so non-acceptable notifications
			// never grab control.
			this.box.controlable = this.settings.canAccept;
			this.box.Content = new DialogueContent(text, name, null, this, 0, portrait);
			this.box.Layout = this.settings.GetLayout();
			return this.box;
		}

		#region IChoice implementation

		/// <summary>
		/// Shows this instance.
		/// </summary>
		public void Show()
		{
		}
		/// <summary>
		/// The focus has been gained.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void FocusGained(GUIBox origin)
		{
		}
		/// <summary>
		/// The focus has been lost.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void FocusLost(GUIBox origin)
		{
		}
		/// <summary>
		/// Called, when a click outside of the box was made.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
		/// <summary>
		/// Called, after the gui box has closed.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Closed(GUIBox origin)
		{
			// Only releases blocks for its own box; must undo the +1 from Opening exactly once so
			// control block counts stay balanced.
			if (this.box == origin)
			{
				this.box = null;
				this.UseBlocks(-1);
			}
		}
		/// <summary>
		/// Called, when the box is about to open.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Opening(GUIBox origin)
		{
			if (this.box == origin)
			{
				this.UseBlocks(1);
			}
		}

		/// <summary>
		/// Change is +1 on opening and -1 on closing; each block is a counter in the control
		/// handler, so only the flags set in settings are touched.
		/// </summary>
		private void UseBlocks(int change)
		{
			if (this.settings.blockPlayerControl)
			{
				ORK.Control.SetBlockPlayer(change, true);
			}
			if (this.settings.blockCameraControl)
			{
				ORK.Control.SetBlockCamera(change, true);
			}
			if (this.settings.blockControlMaps)
			{
				ORK.Control.SetBlockControlMaps(change);
			}
			if (this.settings.blockMoveAI)
			{
				ORK.Control.SetBlockMoveAI(change);
			}
		}

		#endregion

		#region IChoiceSimple implementation

		/// <summary>
		/// Choices the selected.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.box == origin)
			{
				if (this.settings.canAccept)
				{
					// Accepting starts the closing animation; Closed then releases the blocks.
					this.box.InitOut();
				}
			}
		}
		/// <summary>
		/// Selections the changed.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		#endregion

		#region IChoiceOpen implementation

		/// <summary>
		/// The dialogue ended without selecting any option.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Canceled(GUIBox origin)
		{
			
		}

		#endregion
	}
}
