using UnityEngine;
using MivoDor.Menu;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A content with a text and choices: selecting and accepting a choice reaches the choice
	/// interface of the content.
	/// </summary>
	public class DialogueContent : GUIBoxContent
	{
		/// <summary>
		/// The text.
		/// </summary>
		protected string text = "";

		/// <summary>
		/// The choices.
		/// </summary>
		protected ChoiceContent[] choices;

		/// <summary>
		/// The portrait.
		/// </summary>
		protected IPortrait portrait;

		/// <summary>
		/// The position of the portrait, null uses the box or default position.
		/// </summary>
		protected PortraitPosition portraitPosition;

		/// <summary>
		/// The labels of the text.
		/// </summary>
		protected MultiContent textLabel;

		private HeaderContent header;

		private HUDWrapper data;

		private bool allowChoiceDragSort = false;

		private ChoiceContent okButton;

		private ChoiceContent cancelButton;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DialogueContent"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name shown in the name box.</param>
		/// <param name="choices">The choices, or null.</param>
		/// <param name="parent">The choice interface receiving the box events, or null.</param>
		public DialogueContent(string text, string name, ChoiceContent[] choices, IChoice parent) :
			this(text, name, choices, parent, 0, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DialogueContent"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name shown in the name box.</param>
		/// <param name="choices">The choices, or null.</param>
		/// <param name="parent">The choice interface receiving the box events, or null.</param>
		/// <param name="selection">The selected choice.</param>
		public DialogueContent(string text, string name, ChoiceContent[] choices, IChoice parent, int selection) :
			this(text, name, choices, parent, selection, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.DialogueContent"/> class.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name shown in the name box.</param>
		/// <param name="choices">The choices, or null.</param>
		/// <param name="parent">The choice interface receiving the box events, or null.</param>
		/// <param name="selection">The selected choice.</param>
		/// <param name="portrait">The portrait, or null.</param>
		public DialogueContent(string text, string name, ChoiceContent[] choices, IChoice parent,
			int selection, IPortrait portrait)
		{
			this.text = text != null ? text : "";
			this.SetName(name);
			this.choices = choices;
			this.ControlInterface = parent;
			this.portrait = portrait;
			this.selection = this.CheckSelection(selection);
		}

		/// <summary>
		/// Gets or sets the header shown above the choices.
		/// </summary>
		public HeaderContent Header
		{
			get
			{
				return this.header;
			}
			set
			{
				this.header = value;
				this.NewContent = true;
			}
		}

		/// <summary>
		/// Gets or sets the HUD wrapper of the content.
		/// </summary>
		public HUDWrapper Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
				this.NewContent = true;
			}
		}

		/// <summary>
		/// Gets or sets whether the choices can be sorted by dragging.
		/// </summary>
		public bool AllowChoiceDragSort
		{
			get
			{
				return this.allowChoiceDragSort;
			}
			set
			{
				this.allowChoiceDragSort = value;
			}
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		public string Text
		{
			get
			{
				return this.text;
			}
		}

		/// <summary>
		/// Gets the choices.
		/// </summary>
		public ChoiceContent[] Choices
		{
			get
			{
				return this.choices;
			}
		}

		/// <summary>
		/// Gets or sets the selected choice; a change is passed on to the choice interface.
		/// </summary>
		public override int Selection
		{
			get
			{
				return this.selection;
			}
			set
			{
				int index = this.CheckSelection(value);
				if(this.selection != index)
				{
					this.ButtonSelected(this.selection, false);
					this.selection = index;
					this.ButtonSelected(this.selection, true);
					if(this.ControlInterface != null && this.box != null)
					{
						this.ControlInterface.SelectionChanged(this.selection, this.box);
					}
				}
			}
		}

		/// <summary>
		/// Starts the select or deselect event of a choice's new UI button.
		/// </summary>
		private void ButtonSelected(int index, bool selected)
		{
			if(this.box != null && this.choices != null && index >= 0 && index < this.choices.Length &&
				this.choices[index] != null)
			{
				this.choices[index].ButtonSelected(this.box, selected);
			}
		}

		/// <summary>
		/// Sets the position of the portrait.
		/// </summary>
		/// <param name="portraitPosition">The portrait position.</param>
		public void SetPortraitPosition(PortraitPosition portraitPosition)
		{
			this.portraitPosition = portraitPosition;
		}

		/// <summary>
		/// Gets the combatant shown by a choice's HUD wrapper.
		/// </summary>
		/// <returns>The combatant, or null.</returns>
		/// <param name="index">The choice index.</param>
		public Combatant GetChoiceCombatant(int index)
		{
			if(this.choices != null && index >= 0 && index < this.choices.Length &&
				this.choices[index].Data != null)
			{
				return this.choices[index].Data.User;
			}
			return null;
		}

		/// <summary>
		/// Changes text, name and choices.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name.</param>
		/// <param name="choices">The choices, or null.</param>
		public void Update(string text, string name, ChoiceContent[] choices)
		{
			this.Update(text, name, choices, this.selection, this.portrait, false);
		}

		/// <summary>
		/// Changes text, name, choices and the selection.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name.</param>
		/// <param name="choices">The choices, or null.</param>
		/// <param name="selection">The selected choice.</param>
		public void Update(string text, string name, ChoiceContent[] choices, int selection)
		{
			this.Update(text, name, choices, selection, this.portrait, false);
		}

		/// <summary>
		/// Changes text, name, choices, selection and portrait.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="name">The name.</param>
		/// <param name="choices">The choices, or null.</param>
		/// <param name="selection">The selected choice.</param>
		/// <param name="portrait">The portrait, or null.</param>
		/// <param name="resetScroll">Scrolls back to the top.</param>
		public void Update(string text, string name, ChoiceContent[] choices, int selection,
			IPortrait portrait, bool resetScroll)
		{
			this.text = text != null ? text : "";
			this.SetName(name);
			this.choices = choices;
			this.portrait = portrait;
			this.selection = this.CheckSelection(selection);
			if(resetScroll)
			{
				this.scroll = Vector2.zero;
			}
			this.NewContent = true;
		}

		/// <summary>
		/// Limits a selection to the choices.
		/// </summary>
		/// <returns>The selection.</returns>
		/// <param name="index">The selection.</param>
		protected int CheckSelection(int index)
		{
			if(this.choices == null || this.choices.Length == 0)
			{
				return 0;
			}
			return Mathf.Clamp(index, 0, this.choices.Length - 1);
		}

		#region Init and tick

		/// <summary>
		/// Lays the text, header and choices out in the box.
		/// </summary>
		/// <param name="box">The box.</param>
		public override void Init(GUIBox box)
		{
			base.Init(box);
			GUIBoxSetting settings = this.box.Settings;
			float y = 0;
			if(this.header != null)
			{
				this.header.IconSize = this.box.IconSize;
				Rect headerBounds = new Rect(0, 0, this.contentBounds.width, this.contentBounds.height);
				this.header.InitTitle(headerBounds, settings.header, TextAlignment.Left, VerticalTextAlignment.Top);
				this.header.InitContent(headerBounds, settings.header, TextAlignment.Center, VerticalTextAlignment.Top);
				this.header.InitInfo(headerBounds, settings.header, TextAlignment.Right, VerticalTextAlignment.Top);
				y += this.header.Height;
			}
			if(this.data != null && HUDWrapperPlacement.BeforeContent == this.data.placement)
			{
				y = this.CreateHUDContent(y);
			}
			this.textLabel = this.text.Length > 0 ?
				new MultiContent(this.text, null, null, new Rect(0, y, this.contentBounds.width, this.contentBounds.height - y),
					settings.lineSpacing, settings.alignment, settings.vAlignment, settings.heightAdjustment,
					settings.oneline, settings.textFormat, this.box.IconSize, settings.textColumns, settings.textColumnSpacing) :
				null;
			if(this.textLabel != null)
			{
				y += this.textLabel.bounds.height + settings.choiceSpacing.y;
			}
			if(this.data != null && HUDWrapperPlacement.BeforeContent != this.data.placement)
			{
				y = Mathf.Max(y, this.CreateHUDContent(HUDWrapperPlacement.AfterContent == this.data.placement ? y : 0));
			}
			if(this.choices != null)
			{
				for(int i = 0; i < this.choices.Length; i++)
				{
					if(this.choices[i] != null)
					{
						if(this.choices[i].IconSize == null)
						{
							this.choices[i].IconSize = this.box.IconSize;
						}
						this.choices[i].InitContent(this.box, new Rect(0, y, this.contentBounds.width, 0),
							settings.buttonSettings, true);
						y += this.choices[i].buttonBounds.height + settings.choiceSpacing.y;
					}
				}
			}
			if(BoxHeightAdjustment.Auto == settings.heightAdjustment && !this.box.forceSize)
			{
				this.box.bounds.height = y + this.box.boxPadding.y + this.box.boxPadding.w;
				if(settings.useAutoMinHeight && this.box.bounds.height < settings.boxBounds.height)
				{
					this.box.bounds.height = settings.boxBounds.height;
				}
				this.contentBounds.height = this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w);
			}
			this.scrollRect = new Rect(0, 0, this.contentBounds.width, y);
			this.okButton = settings.okCancelButtons.useOk ? settings.okCancelButtons.ok.GetButton(this.box) : null;
			this.cancelButton = settings.okCancelButtons.useCancel ? settings.okCancelButtons.cancel.GetButton(this.box) : null;
			this.InitializePortrait(this.portrait);
			if(this.portraitPosition == null && this.portrait != null)
			{
				this.portraitPosition = this.portrait.OwnPortraitPosition ? this.portrait.PortraitPosition :
					(settings.ownPortraitPosition ? settings.portraitPosition : ORK.MenuSettings.portraitPosition);
			}
			this.box.ContentUpdated();
		}

		/// <summary>
		/// Lays the elements of the HUD wrapper out from a height in the content.
		/// </summary>
		/// <returns>The height below the elements.</returns>
		/// <param name="y">The height the elements start at.</param>
		private float CreateHUDContent(float y)
		{
			Rect bounds = new Rect(0, y, this.contentBounds.width, 0);
			this.data.CreateHUDContent(this.box, false, true, ref bounds);
			return Mathf.Max(y, bounds.height);
		}

		/// <summary>
		/// Ticks the content: the choice interface gets its tick, the focused box takes the
		/// input keys.
		/// </summary>
		public override void Tick()
		{
			base.Tick();
			if(this.box != null && !this.box.IsClosing && !this.box.IsClosed)
			{
				if(!this.IsInterfaceTick() && this.box.Focused && this.box.controlable &&
					(this.box.inPause || !ORK.Game.Paused))
				{
					MenuSettings controls = this.box.Controls;
					if(controls.AcceptKey.GetButton() && ORK.Control.CheckAcceptAllowed())
					{
						// the press is used up, so it does not also reach the box that opens next
						ORK.InputKeys.ResetInputAxes(true);
						this.Accept();
					}
					else if(controls.CancelKey.GetButton())
					{
						ORK.InputKeys.ResetInputAxes(true);
						this.Cancel();
					}
					else if(this.choices != null && this.choices.Length > 0 && controls.UpKey.GetButton())
					{
						this.ChangeSelection(-1);
					}
					else if(this.choices != null && this.choices.Length > 0 && controls.DownKey.GetButton())
					{
						this.ChangeSelection(1);
					}
					else if(this.tabs != null && controls.LeftKey.GetButton())
					{
						this.ChangeTab(this.tabIndex - 1);
					}
					else if(this.tabs != null && controls.RightKey.GetButton())
					{
						this.ChangeTab(this.tabIndex + 1);
					}
				}
			}
		}

		/// <summary>
		/// Moves the selection, wrapping around at the ends.
		/// </summary>
		/// <param name="change">The change, e.g. -1 for the previous choice.</param>
		public void ChangeSelection(int change)
		{
			if(this.choices != null && this.choices.Length > 0)
			{
				int index = this.selection + change;
				if(index < 0)
				{
					index = this.choices.Length - 1;
				}
				else if(index >= this.choices.Length)
				{
					index = 0;
				}
				if(index != this.selection)
				{
					this.box.Audio.PlayCursor();
					this.Selection = index;
				}
			}
		}

		/// <summary>
		/// Accepts the selected choice, or the box without choices.
		/// </summary>
		/// <returns><c>true</c> if accepted.</returns>
		public virtual bool Accept()
		{
			if(this.box == null || this.box.disableChoice)
			{
				return false;
			}
			if(this.choices != null && this.choices.Length > 0)
			{
				ChoiceContent choice = this.choices[this.selection];
				if(choice != null && choice.Active && choice.isButton)
				{
					this.box.Audio.PlayAccept();
					choice.ButtonAccepted(this.box);
					if(this.ControlInterface != null)
					{
						this.ControlInterface.ChoiceSelected(this.selection, this.box);
					}
					else
					{
						this.box.InitOut();
					}
					return true;
				}
				this.box.Audio.PlayFail();
				return false;
			}
			else if(this.box.CloseAfterAccept &&
				(this.ControlInterface == null || this.ControlInterface.IsOKButtonActive(this.box)))
			{
				this.box.Audio.PlayAccept();
				if(this.ControlInterface != null)
				{
					// without choices, the accept (OK button) counts as index 0
					this.ControlInterface.ChoiceSelected(0, this.box);
				}
				else
				{
					this.box.InitOut();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Cancels the box.
		/// </summary>
		public void Cancel()
		{
			if(this.ControlInterface != null)
			{
				if(this.ControlInterface.IsCancelButtonActive(this.box))
				{
					this.ControlInterface.Canceled(this.box);
				}
			}
			else if(this.box.CloseAfterAccept)
			{
				this.box.Audio.PlayCancel();
				this.box.InitOut();
			}
		}

		/// <summary>
		/// Accepts the content from outside.
		/// </summary>
		/// <returns><c>true</c> if accepted.</returns>
		public override bool ExternalOk()
		{
			return this.Accept();
		}

		#endregion

		#region Show

		/// <summary>
		/// Draws the portrait behind the box.
		/// </summary>
		public override void ShowBefore()
		{
			if(this.portrait != null && this.portraitPosition != null &&
				PortraitBoxPosition.Behind == this.portraitPosition.boxPosition)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
		}

		/// <summary>
		/// Draws text, header and choices; a clicked choice is selected and accepted.
		/// </summary>
		public override void ShowWindow()
		{
			GUIBoxSetting settings = this.box.Settings;
			this.scroll = GUI.BeginScrollView(this.contentBounds, this.scroll, this.scrollRect);
			if(this.header != null)
			{
				MultiContent[] headerLabels = new MultiContent[] { this.header.titleLabel, this.header.contentLabel, this.header.infoLabel };
				for(int i = 0; i < headerLabels.Length; i++)
				{
					if(headerLabels[i] != null)
					{
						for(int j = 0; j < headerLabels[i].label.Count; j++)
						{
							headerLabels[i].label[j].Show();
						}
					}
				}
			}
			if(this.textLabel != null)
			{
				for(int i = 0; i < this.textLabel.label.Count; i++)
				{
					this.textLabel.label[i].Show();
				}
			}
			if(this.data != null && this.data.hudContent != null)
			{
				for(int i = 0; i < this.data.hudContent.Count; i++)
				{
					this.data.hudContent[i].Show();
				}
			}
			if(this.choices != null)
			{
				for(int i = 0; i < this.choices.Length; i++)
				{
					if(this.choices[i] != null)
					{
						bool selected = i == this.selection && this.box.Focused;
						this.choices[i].SetInactiveAlpha(this.box, selected);
						if(selected)
						{
							this.choices[i].SetSelectedSkin(this.box, true);
						}
						else
						{
							this.choices[i].SetCustomSkin();
						}
						if(this.choices[i].isButton && !this.box.disableChoice &&
							this.box.Button(this.choices[i].buttonBounds, settings.buttonSettings.showButton, i, selected))
						{
							this.Selection = i;
							this.Accept();
						}
						GUI.BeginGroup(this.choices[i].buttonBounds);
						this.choices[i].ShowContent(this.box);
						GUI.EndGroup();
						this.box.SetGUIColor(false);
					}
				}
			}
			GUI.EndScrollView();
			if(this.ControlInterface != null)
			{
				if(this.OkCancelButton(this.okButton, this.ControlInterface.ShowOKButton(this.box),
					this.ControlInterface.IsOKButtonActive(this.box)))
				{
					this.Accept();
				}
				else if(this.OkCancelButton(this.cancelButton, this.ControlInterface.ShowCancelButton(this.box),
					this.ControlInterface.IsCancelButtonActive(this.box)))
				{
					this.Cancel();
				}
			}
			if(this.portrait != null && this.portraitPosition != null &&
				PortraitBoxPosition.Within == this.portraitPosition.boxPosition)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
		}

		/// <summary>
		/// Draws the box's 'Ok' or 'Cancel' button if the choice interface shows it.
		/// </summary>
		/// <returns><c>true</c> if the button was clicked.</returns>
		/// <param name="button">The button, null if the box doesn't use it.</param>
		/// <param name="show">The choice interface shows the button.</param>
		/// <param name="active">The button can be clicked.</param>
		private bool OkCancelButton(ChoiceContent button, bool show, bool active)
		{
			bool clicked = false;
			if(button != null && show)
			{
				GUI.enabled = active;
				clicked = GUI.Button(button.buttonBounds, button.Content.text);
				GUI.enabled = true;
			}
			return clicked;
		}

		/// <summary>
		/// Draws the portrait in front of the box.
		/// </summary>
		public override void ShowAfter()
		{
			if(this.portrait != null && this.portraitPosition != null &&
				PortraitBoxPosition.InFront == this.portraitPosition.boxPosition)
			{
				this.portraitPosition.Show(this.portrait, this.box.windowRect);
			}
		}

		/// <summary>
		/// Creates the new UI objects: text labels and choice buttons.
		/// </summary>
		public override void CreateNewUI()
		{
			if(this.box != null && this.box.gameObject != null)
			{
				GameObject content = this.UpdatePanel();
				if(this.textLabel != null)
				{
					for(int i = 0; i < this.textLabel.label.Count; i++)
					{
						this.textLabel.label[i].CreateObject(this.box, content, false, false);
					}
				}
				if(this.data != null && this.data.hudContent != null)
				{
					for(int i = 0; i < this.data.hudContent.Count; i++)
					{
						this.data.hudContent[i].CreateObjects(this.box, content);
					}
				}
				if(this.choices != null)
				{
					for(int i = 0; i < this.choices.Length; i++)
					{
						if(this.choices[i] != null)
						{
							// a custom skin's button template takes the place of the box's
							NewUIButtonSettings button = this.choices[i].CustomSkin != null &&
								this.choices[i].CustomSkin.button.prefab.StoredAsset != null ?
								this.choices[i].CustomSkin.button : this.box.Skins.button;
							this.choices[i].CreateObject("Choice " + i, this.box, i, i == this.selection,
								this.box.Settings.buttonSettings.showButton ? button.prefab : null,
								button, this.choices[i].CustomSkin != null ?
									this.choices[i].CustomSkin.buttonEvents : null, content, this.ChoiceClicked);
						}
					}
				}
				this.CreatePortraitObject(this.portrait, this.portraitPosition);
			}
		}

		/// <summary>
		/// Selects and accepts a clicked choice.
		/// </summary>
		/// <param name="index">The choice index.</param>
		private void ChoiceClicked(int index)
		{
			this.Selection = index;
			this.Accept();
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Selects the choice under a position.
		/// </summary>
		/// <returns><c>true</c> if a choice was selected.</returns>
		/// <param name="position">The position.</param>
		public override bool MouseOverSelection(Vector2 position)
		{
			int index = this.GetChoiceIndex(position);
			if(index >= 0)
			{
				this.Selection = index;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks a click in the box: a clicked choice is selected and accepted.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="position">The click position.</param>
		/// <param name="releasedAfter">The time the button was held.</param>
		/// <param name="clickConsumed">Set to true if the click must not be used by others.</param>
		/// <param name="toForeground">Set to true if the box comes to the foreground.</param>
		public override bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			toForeground = true;
			int index = this.GetChoiceIndex(position);
			if(index >= 0 && !this.box.disableChoice)
			{
				this.Selection = index;
				this.Accept();
				clickConsumed = true;
			}
			return true;
		}

		/// <summary>
		/// Gets the drag of the dragable or click dragable choice under a position.
		/// </summary>
		/// <returns>The drag, or null.</returns>
		/// <param name="position">The position.</param>
		public override DragInfo GetDragOnPosition(Vector2 position)
		{
			int index = this.GetChoiceIndex(position);
			if(index >= 0 && !this.box.disableChoice)
			{
				DragInfo drag = new DragInfo(this.choices[index], this.box, index);
				if((drag.IsDragable() || this.choices[index].clickCount > 0) &&
					(this.choices[index].Active || this.choices[index].dragInactive))
				{
					return drag;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks a drop on the box: a choice dragged within the box is sorted there, other drags
		/// reach the choice interface with the choice they were dropped on.
		/// </summary>
		/// <returns><c>true</c> if the drop was used.</returns>
		/// <param name="drag">The drag.</param>
		/// <param name="position">The drop position.</param>
		/// <param name="playDropAudio">The audio played for the drop.</param>
		public override bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			if(this.InBox(position))
			{
				int index = this.GetChoiceIndex(position);
				if(drag.BoxOrigin == this.box && this.allowChoiceDragSort && this.ControlInterface is IChoiceDragSort)
				{
					if(index >= 0 && index != drag.Index)
					{
						((IChoiceDragSort)this.ControlInterface).ChoiceDragSort(this.box, drag.Index, index);
					}
					return true;
				}
				else if(this.ControlInterface is IChoiceDrop)
				{
					((IChoiceDrop)this.ControlInterface).ChoiceDropped(index, this.box, drag, ref playDropAudio);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the tooltip of the choice under a position.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		/// <param name="position">The position.</param>
		public override IContentSimple GetTooltip(Vector2 position)
		{
			int index = this.GetChoiceIndex(position);
			if(index >= 0 && this.choices[index].isTooltip && this.choices[index].Data != null)
			{
				return this.choices[index].Data.GetTooltip(position);
			}
			return null;
		}

		/// <summary>
		/// Gets the tooltip of the selected choice.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		public override IContentSimple GetSelectedTooltip()
		{
			if(this.choices != null && this.selection < this.choices.Length &&
				this.choices[this.selection] != null && this.choices[this.selection].isTooltip &&
				this.choices[this.selection].Data != null)
			{
				return this.choices[this.selection].Data.GetTooltip(Vector2.zero);
			}
			return null;
		}

		/// <summary>
		/// Gets the index of the choice under a position.
		/// </summary>
		/// <returns>The index, or -1.</returns>
		/// <param name="position">The position outside the box.</param>
		public int GetChoiceIndex(Vector2 position)
		{
			if(this.choices != null && this.InContentBounds(position))
			{
				this.GetInBoxPosition(ref position);
				for(int i = 0; i < this.choices.Length; i++)
				{
					if(this.choices[i] != null && this.choices[i].buttonBounds.Contains(position))
					{
						return i;
					}
				}
			}
			return -1;
		}

		#endregion
	}
}
