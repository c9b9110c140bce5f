using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// The content of a GUI box: lays itself out in the box, draws itself and reacts to input,
	/// passing the box events on to its control interface.
	/// </summary>
	public abstract class GUIBoxContent
	{
		/// <summary>
		/// The box showing the content.
		/// </summary>
		protected GUIBox box;

		/// <summary>
		/// The bounds of the content in the box.
		/// </summary>
		protected Rect contentBounds;

		/// <summary>
		/// The bounds of the scrolled area.
		/// </summary>
		protected Rect scrollRect;

		/// <summary>
		/// The scroll position.
		/// </summary>
		protected Vector2 scroll = Vector2.zero;

		/// <summary>
		/// The name shown in the name box.
		/// </summary>
		protected string name = "";

		/// <summary>
		/// The selected choice.
		/// </summary>
		protected int selection = 0;

		/// <summary>
		/// The tabs of the content.
		/// </summary>
		protected ChoiceContent[] tabs;

		/// <summary>
		/// The selected tab.
		/// </summary>
		protected int tabIndex = 0;

		/// <summary>
		/// The content panel of the new UI.
		/// </summary>
		protected GameObject panel;

		/// <summary>
		/// The portrait object of the new UI.
		/// </summary>
		protected GameObject portraitObject;

		private bool newContent = true;

		private IPortrait initializedPortrait;

		private IChoice controlInterface;

		/// <summary>
		/// Gets or sets whether the content must be laid out again; the next tick does it.
		/// </summary>
		public bool NewContent
		{
			get
			{
				return this.newContent;
			}
			set
			{
				this.newContent = value;
			}
		}

		/// <summary>
		/// Gets or sets the choice interface receiving the box events.
		/// </summary>
		public IChoice ControlInterface
		{
			get
			{
				return this.controlInterface;
			}
			set
			{
				this.controlInterface = value;
			}
		}

		/// <summary>
		/// Gets the scroll position.
		/// </summary>
		public Vector2 Scroll
		{
			get
			{
				return this.scroll;
			}
		}

		/// <summary>
		/// Gets the name shown in the name box.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the content is a tooltip.
		/// </summary>
		public virtual bool IsTooltip
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets or sets the selected choice.
		/// </summary>
		public virtual int Selection
		{
			get
			{
				return this.selection;
			}
			set
			{
				this.selection = value;
			}
		}

		/// <summary>
		/// Sets the name shown in the name box.
		/// </summary>
		/// <param name="name">The name.</param>
		public void SetName(string name)
		{
			this.name = name != null ? name : "";
		}

		/// <summary>
		/// Sets the tabs of the content.
		/// </summary>
		/// <param name="tabs">The tabs.</param>
		/// <param name="index">The selected tab.</param>
		public virtual void SetTabs(ChoiceContent[] tabs, int index)
		{
			this.tabs = tabs;
			this.tabIndex = index;
			this.NewContent = true;
		}

		/// <summary>
		/// Selects a tab and tells the control interface, if it handles tabs.
		/// </summary>
		/// <param name="index">The tab.</param>
		public virtual void ChangeTab(int index)
		{
			if(this.tabs != null && index >= 0 && index < this.tabs.Length &&
				index != this.tabIndex && this.tabs[index].Active)
			{
				this.tabIndex = index;
				this.box.Audio.PlayCursor();
				if(this.controlInterface is ITabChoice)
				{
					((ITabChoice)this.controlInterface).TabChanged(index, this.box);
				}
			}
		}

		#region Init, tick and close

		/// <summary>
		/// Lays the content out in a box.
		/// </summary>
		/// <param name="box">The box.</param>
		public virtual void Init(GUIBox box)
		{
			this.box = box;
			this.newContent = false;
			this.box.boxPadding = this.box.Settings.boxPadding;
			this.contentBounds = new Rect(this.box.boxPadding.x, this.box.boxPadding.y,
				this.box.bounds.width - (this.box.boxPadding.x + this.box.boxPadding.z),
				this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w));
		}

		/// <summary>
		/// Ticks the content: lays it out again when marked as new content.
		/// </summary>
		public virtual void Tick()
		{
			this.InitNewContent();
		}

		/// <summary>
		/// Lays the content out again when marked as new content.
		/// </summary>
		public void InitNewContent()
		{
			if(this.newContent && this.box != null)
			{
				this.Init(this.box);
				if(this.box.uiComponent != null)
				{
					this.CreateNewUI();
				}
			}
		}

		/// <summary>
		/// Calls the tick of the control interface that fits the box state.
		/// </summary>
		/// <returns><c>true</c> if the control interface used the input.</returns>
		public bool IsInterfaceTick()
		{
			if(this.controlInterface != null && this.box != null)
			{
				if(!this.box.controlable)
				{
					return this.controlInterface.NotControlableTick(this.box);
				}
				else if(this.box.Focused)
				{
					return this.controlInterface.Tick(this.box);
				}
				return this.controlInterface.UnfocusedTick(this.box);
			}
			return false;
		}

		/// <summary>
		/// Accepts the content from outside, e.g. by a key of another box.
		/// </summary>
		/// <returns><c>true</c> if the content was accepted.</returns>
		public virtual bool ExternalOk()
		{
			return false;
		}

		/// <summary>
		/// Called when the box is closed: tells the control interface and stops listening to
		/// changes.
		/// </summary>
		public virtual void Closed()
		{
			this.ClearPortrait();
			this.UnregisterChanges();
			if(this.controlInterface != null)
			{
				this.controlInterface.Closed(this.box);
			}
		}

		/// <summary>
		/// Clears the new UI objects of the content.
		/// </summary>
		public virtual void Clear()
		{
			this.panel = null;
			this.portraitObject = null;
		}

		/// <summary>
		/// Registers the content for the changes it displays.
		/// </summary>
		public virtual void RegisterChanges()
		{
		}

		/// <summary>
		/// Unregisters the content from the changes it displays.
		/// </summary>
		public virtual void UnregisterChanges()
		{
		}

		/// <summary>
		/// Called when the box gains the focus.
		/// </summary>
		public virtual void FocusGained()
		{
			if(this.controlInterface != null)
			{
				this.controlInterface.FocusGained(this.box);
			}
		}

		/// <summary>
		/// Called when the box loses the focus.
		/// </summary>
		public virtual void FocusLost()
		{
			if(this.controlInterface != null)
			{
				this.controlInterface.FocusLost(this.box);
			}
		}

		#endregion

		#region Show

		/// <summary>
		/// Draws behind the box.
		/// </summary>
		public virtual void ShowBefore()
		{
		}

		/// <summary>
		/// Draws the content in the box.
		/// </summary>
		public virtual void ShowWindow()
		{
		}

		/// <summary>
		/// Draws in front of the box.
		/// </summary>
		public virtual void ShowAfter()
		{
		}

		/// <summary>
		/// Creates the new UI objects of the content.
		/// </summary>
		public virtual void CreateNewUI()
		{
		}

		/// <summary>
		/// Creates the content panel of the new UI, replacing an old one.
		/// </summary>
		/// <returns>The panel.</returns>
		protected GameObject UpdatePanel()
		{
			if(this.panel != null)
			{
				UnityWrapper.Destroy(this.panel);
			}
			this.panel = UIHelper.CreateBaseObject("Content", this.contentBounds, this.box.gameObject);
			return this.panel;
		}

		/// <summary>
		/// Moves the content in its free height, as the box's vertical alignment sets.
		/// </summary>
		/// <param name="freeHeight">The free height, negative when the content is too big.</param>
		protected void AdjustVerticalContentPosition(float freeHeight)
		{
			if(freeHeight > 0)
			{
				float yAdd = GUIHelper.GetAlignment(freeHeight, this.box.Settings.vAlignment);
				this.contentBounds.y += yAdd;
				this.contentBounds.height -= yAdd;
			}
		}

		/// <summary>
		/// Initializes a portrait before it is shown.
		/// </summary>
		/// <param name="portrait">The portrait.</param>
		protected void InitializePortrait(IPortrait portrait)
		{
			// each portrait is initialized once while shown and cleared when it's replaced or the box closes
			if(this.initializedPortrait != portrait)
			{
				this.ClearPortrait();
				if(portrait != null)
				{
					portrait.Init();
				}
				this.initializedPortrait = portrait;
			}
		}

		/// <summary>
		/// Clears the portrait initialized for the box.
		/// </summary>
		private void ClearPortrait()
		{
			if(this.initializedPortrait != null)
			{
				this.initializedPortrait.Clear();
				this.initializedPortrait = null;
			}
		}

		/// <summary>
		/// Creates the new UI object of a portrait.
		/// </summary>
		/// <param name="portrait">The portrait.</param>
		/// <param name="position">The portrait position.</param>
		protected void CreatePortraitObject(IPortrait portrait, PortraitPosition position)
		{
			if(this.portraitObject != null)
			{
				UnityWrapper.Destroy(this.portraitObject);
				this.portraitObject = null;
			}
			if(portrait != null && position != null && portrait.Image != null && this.box.gameObject != null)
			{
				RawImage image = UIHelper.CreateImage(portrait.Image, portrait.UseAlphaMask ? portrait.GetMaterial() : null,
					position.GetBounds(portrait, this.box.windowRect), this.box.gameObject.transform.parent.gameObject);
				if(image != null)
				{
					this.portraitObject = image.gameObject;
				}
			}
		}


		/// <summary>
		/// Sets the box height to a content height when the box adjusts its height automatically.
		/// </summary>
		/// <param name="height">The content height.</param>
		protected void FitHeight(float height)
		{
			if(BoxHeightAdjustment.Auto == this.box.Settings.heightAdjustment && !this.box.forceSize)
			{
				this.box.bounds.height = height + this.box.boxPadding.y + this.box.boxPadding.w;
				if(this.box.Settings.useAutoMinHeight && this.box.bounds.height < this.box.Settings.boxBounds.height)
				{
					this.box.bounds.height = this.box.Settings.boxBounds.height;
				}
				this.contentBounds.height = this.box.bounds.height - (this.box.boxPadding.y + this.box.boxPadding.w);
			}
			this.scrollRect = new Rect(0, 0, this.contentBounds.width, height);
			this.box.ContentUpdated();
		}

		/// <summary>
		/// Draws labels in the content bounds.
		/// </summary>
		/// <param name="labels">The labels.</param>
		protected void ShowLabels(System.Collections.Generic.List<UI.BaseLabel> labels)
		{
			GUI.BeginGroup(this.contentBounds);
			if(labels != null)
			{
				for(int i = 0; i < labels.Count; i++)
				{
					labels[i].Show();
				}
			}
			GUI.EndGroup();
		}

		/// <summary>
		/// Creates the new UI objects of labels in a new content panel.
		/// </summary>
		/// <param name="labels">The labels.</param>
		protected void CreateLabelObjects(System.Collections.Generic.List<UI.BaseLabel> labels)
		{
			if(this.box != null && this.box.gameObject != null && labels != null)
			{
				GameObject parent = this.UpdatePanel();
				for(int i = 0; i < labels.Count; i++)
				{
					labels[i].CreateObject(this.box, parent, false, false);
				}
			}
		}

		#endregion

		#region Positions

		/// <summary>
		/// Whether a point is in the box.
		/// </summary>
		/// <returns><c>true</c> if the point is in the box.</returns>
		/// <param name="point">The point.</param>
		public bool InBox(Vector2 point)
		{
			return this.box != null && this.box.windowRect.Contains(point);
		}

		/// <summary>
		/// Whether a point is in the content bounds of the box.
		/// </summary>
		/// <returns><c>true</c> if the point is in the content.</returns>
		/// <param name="point">The point.</param>
		public bool InContentBounds(Vector2 point)
		{
			return this.box != null && new Rect(this.box.windowRect.x + this.contentBounds.x,
				this.box.windowRect.y + this.contentBounds.y,
				this.contentBounds.width, this.contentBounds.height).Contains(point);
		}

		/// <summary>
		/// Turns a point into a point in the (scrolled) content.
		/// </summary>
		/// <param name="position">The point.</param>
		public void GetInBoxPosition(ref Vector2 position)
		{
			position.x -= this.box.windowRect.x + this.contentBounds.x - this.scroll.x;
			position.y -= this.box.windowRect.y + this.contentBounds.y - this.scroll.y;
		}

		/// <summary>
		/// Turns a point in the content into a point outside the box.
		/// </summary>
		/// <param name="position">The point.</param>
		public void GetOutOfBoxPosition(ref Vector2 position)
		{
			position.x += this.box.windowRect.x + this.contentBounds.x - this.scroll.x;
			position.y += this.box.windowRect.y + this.contentBounds.y - this.scroll.y;
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Checks a click in the box.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="position">The click position.</param>
		/// <param name="releasedAfter">The time the button was held.</param>
		/// <param name="clickConsumed">Set to true if the click must not be used by others.</param>
		/// <param name="toForeground">Set to true if the box comes to the foreground.</param>
		public virtual bool CheckClick(Vector2 position, float releasedAfter, ref bool clickConsumed, ref bool toForeground)
		{
			return false;
		}

		/// <summary>
		/// Called for a click outside the box.
		/// </summary>
		/// <param name="position">The click position.</param>
		public virtual void OutOfBoxClick(Vector2 position)
		{
			if(this.controlInterface != null && this.box != null)
			{
				this.controlInterface.OutOfBoxClick(this.box);
			}
		}

		/// <summary>
		/// Called for a click on the box while it isn't focused: focuses it.
		/// </summary>
		public virtual void CheckUnfocusedClick()
		{
			if(this.box != null && !this.box.Focused && this.box.focusable)
			{
				this.box.UnfocusedClick = true;
				this.box.SetFocus();
			}
		}

		/// <summary>
		/// Whether the box can be dragged at a point.
		/// </summary>
		/// <returns><c>true</c> if the box can be dragged.</returns>
		/// <param name="position">The point.</param>
		public virtual bool CheckDragWindow(Vector2 position)
		{
			return this.box != null && this.box.Settings.dragWindow && this.InBox(position);
		}

		/// <summary>
		/// Checks a drop on the content.
		/// </summary>
		/// <returns><c>true</c> if the drop was used.</returns>
		/// <param name="drag">The drag.</param>
		/// <param name="position">The drop position.</param>
		/// <param name="playDropAudio">The audio played for the drop.</param>
		public virtual bool CheckDrop(DragInfo drag, Vector2 position, ref GUIBoxAudioType playDropAudio)
		{
			return false;
		}

		/// <summary>
		/// Gets the drag started at a position.
		/// </summary>
		/// <returns>The drag, or null.</returns>
		/// <param name="position">The position.</param>
		public virtual DragInfo GetDragOnPosition(Vector2 position)
		{
			return null;
		}

		/// <summary>
		/// Gets the tooltip at a position.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		/// <param name="position">The position.</param>
		public virtual IContentSimple GetTooltip(Vector2 position)
		{
			return null;
		}

		/// <summary>
		/// Gets the tooltip of the selected choice.
		/// </summary>
		/// <returns>The tooltip, or null.</returns>
		public virtual IContentSimple GetSelectedTooltip()
		{
			return null;
		}

		/// <summary>
		/// Selects the choice under a position.
		/// </summary>
		/// <returns><c>true</c> if a choice was selected.</returns>
		/// <param name="position">The position.</param>
		public virtual bool MouseOverSelection(Vector2 position)
		{
			return false;
		}

		#endregion
	}
}
