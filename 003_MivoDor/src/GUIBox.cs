using UnityEngine;
using MivoDor.Behaviours;
using MivoDor.Menu;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A GUI box: shows a content, takes input, opens and closes.
	/// </summary>
	public class GUIBox : IGUILayoutContent
	{
		/// <summary>
		/// The box takes input when focused.
		/// </summary>
		public bool controlable = true;

		/// <summary>
		/// The box can be focused.
		/// </summary>
		public bool focusable = true;

		/// <summary>
		/// The box is focused when it opens.
		/// </summary>
		public bool openFocused = true;

		/// <summary>
		/// The box is shown while the game is paused.
		/// </summary>
		public bool inPause = false;

		/// <summary>
		/// The choices of the box can't be accepted.
		/// </summary>
		public bool disableChoice = false;

		/// <summary>
		/// A hidden box still closes after its close time.
		/// </summary>
		public bool hiddenCloseAfter = false;

		/// <summary>
		/// The box keeps the size of its settings.
		/// </summary>
		public bool forceSize = false;

		/// <summary>
		/// What closing the box does in a menu.
		/// </summary>
		public GUIBoxClosingBehaviour closingBehaviour = GUIBoxClosingBehaviour.Default;

		/// <summary>
		/// The color of the box.
		/// </summary>
		public Color color = Color.white;

		/// <summary>
		/// The color the box flashes in.
		/// </summary>
		public Color flashColor = Color.white;

		/// <summary>
		/// The box flashes.
		/// </summary>
		public bool doFlash = false;

		/// <summary>
		/// The bounds of the box.
		/// </summary>
		public Rect bounds;

		/// <summary>
		/// The bounds the box is drawn in, bounds moved by the offsets and the open/close move.
		/// </summary>
		public Rect windowRect;

		/// <summary>
		/// The padding of the content (left, top, right, bottom).
		/// </summary>
		public Vector4 boxPadding;

		/// <summary>
		/// The content object of the new UI.
		/// </summary>
		public GameObject gameObject;

		/// <summary>
		/// The new UI component of the box.
		/// </summary>
		public GUIBoxComponent uiComponent;

		/// <summary>
		/// The skin the box was drawn with last.
		/// </summary>
		public GUISkin lastSkin;

		private GUIBoxSetting settings;

		private GUIBoxContent content;

		private MenuStatus status = MenuStatus.Closed;

		private bool added = false;

		private bool hidden = false;

		private bool isTooltip = false;

		private bool unfocusedClick = false;

		private float time = 0;

		private float closeAfter = -1;

		private bool closeAfterAccept = false;

		private float delayInitIn = -1;

		private Vector2 basePosition;

		private Vector2 baseOffset = Vector2.zero;

		private GameObject atObject;

		private GUIBox relativeBox;

		private TextAnchor relativeTo = TextAnchor.UpperLeft;

		private GUIBaseLayout layout;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBox"/> class.
		/// </summary>
		/// <param name="settings">The GUI box settings.</param>
		public GUIBox(GUIBoxSetting settings)
		{
			this.settings = settings;
			this.Reset();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIBox"/> class, a tooltip box.
		/// </summary>
		/// <param name="settings">The GUI box settings.</param>
		/// <param name="isTooltip">The box is a tooltip.</param>
		public GUIBox(GUIBoxSetting settings, bool isTooltip) : this(settings)
		{
			this.isTooltip = isTooltip;
			if(isTooltip)
			{
				this.controlable = false;
				this.focusable = false;
			}
		}

		/// <summary>
		/// Whether the box is open and not closing.
		/// </summary>
		/// <returns><c>true</c> if the box is active.</returns>
		/// <param name="box">The box.</param>
		public static bool IsActive(GUIBox box)
		{
			return box != null && !box.IsClosing && !box.IsClosed;
		}

		/// <summary>
		/// Closes boxes that are open and not closing (e.g. the boxes of background images).
		/// </summary>
		/// <param name="boxes">The boxes, can be <c>null</c>.</param>
		public static void Close(GUIBox[] boxes)
		{
			if(boxes != null)
			{
				for(int i = 0; i < boxes.Length; i++)
				{
					if(GUIBox.IsActive(boxes[i]))
					{
						boxes[i].InitOut();
					}
				}
			}
		}

		/// <summary>
		/// Gets the settings of the box.
		/// </summary>
		public GUIBoxSetting Settings
		{
			get
			{
				return this.settings;
			}
		}

		/// <summary>
		/// Gets or sets the content of the box; a new content is initialized with the box.
		/// </summary>
		public GUIBoxContent Content
		{
			get
			{
				return this.content;
			}
			set
			{
				if(this.content != value)
				{
					if(this.content != null)
					{
						this.content.Clear();
					}
					this.content = value;
					if(this.content != null)
					{
						this.content.NewContent = true;
						this.content.Init(this);
						if(this.uiComponent != null)
						{
							this.content.CreateNewUI();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the audio clips of the box.
		/// </summary>
		public MenuAudioClips Audio
		{
			get
			{
				return this.settings.ownAudio ? this.settings.audio : ORK.MenuSettings.audio;
			}
		}

		/// <summary>
		/// Gets the skins of the box.
		/// </summary>
		public GUIBoxSkins Skins
		{
			get
			{
				return this.settings.Skins;
			}
		}

		/// <summary>
		/// Gets the icon size of the box.
		/// </summary>
		public IconSizeSetting IconSize
		{
			get
			{
				return this.settings.iconSize;
			}
		}

		/// <summary>
		/// Gets the control keys of the box.
		/// </summary>
		public MenuSettings Controls
		{
			get
			{
				return ORK.MenuSettings;
			}
		}

		/// <summary>
		/// Gets the GUI layer of the box.
		/// </summary>
		public ORKGUILayer GUILayer
		{
			get
			{
				return ORK.GUILayers.Get(this.settings.layerID);
			}
		}

		/// <summary>
		/// Gets the scroll speed of the box.
		/// </summary>
		public float ScrollSpeed
		{
			get
			{
				return this.settings.scrollSpeed;
			}
		}

		/// <summary>
		/// Gets or sets the layout that places the box.
		/// </summary>
		public GUIBaseLayout Layout
		{
			get
			{
				return this.layout;
			}
			set
			{
				if(this.layout != value)
				{
					if(this.layout != null)
					{
						this.layout.Remove(this);
					}
					this.layout = value;
					if(this.layout != null && this.added)
					{
						this.layout.Add(this);
					}
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box is a tooltip.
		/// </summary>
		public bool IsTooltip
		{
			get
			{
				return this.isTooltip;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the box is hidden.
		/// </summary>
		public bool Hidden
		{
			get
			{
				return this.hidden;
			}
			set
			{
				if(this.hidden != value)
				{
					this.hidden = value;
					if(this.uiComponent != null)
					{
						this.uiComponent.gameObject.SetActive(!this.hidden && this.added);
					}
					if(this.hidden && this.Focused)
					{
						ORK.GUI.Focus = null;
						ORK.GUI.FocusNewestBox();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the box was clicked while not focused.
		/// </summary>
		public bool UnfocusedClick
		{
			get
			{
				return this.unfocusedClick;
			}
			set
			{
				this.unfocusedClick = value;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box has the focus.
		/// </summary>
		public bool Focused
		{
			get
			{
				return ORK.GUI.Focus == this;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box is opened.
		/// </summary>
		public bool IsOpened
		{
			get
			{
				return MenuStatus.Opened == this.status;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box is opening.
		/// </summary>
		public bool IsOpening
		{
			get
			{
				return MenuStatus.Opening == this.status;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box is closing.
		/// </summary>
		public bool IsClosing
		{
			get
			{
				return MenuStatus.Closing == this.status;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the box is closed.
		/// </summary>
		public bool IsClosed
		{
			get
			{
				return MenuStatus.Closed == this.status && this.delayInitIn < 0;
			}
		}

		/// <summary>
		/// Gets or sets the offset added to the position of the box.
		/// </summary>
		public Vector2 BaseOffset
		{
			get
			{
				return this.baseOffset;
			}
			set
			{
				this.baseOffset = value;
				this.UpdatePosition();
			}
		}

		/// <summary>
		/// Gets or sets the game object the box is placed at.
		/// </summary>
		public GameObject AtObject
		{
			get
			{
				return this.atObject;
			}
			set
			{
				this.atObject = value;
				this.UpdateAtObjectPosition();
			}
		}

		/// <summary>
		/// Resets the size and position of the box to its settings.
		/// </summary>
		public void Reset()
		{
			this.bounds = this.settings.boxBounds;
			this.boxPadding = this.settings.boxPadding;
			GUIHelper.GetRectAnchor(ref this.bounds, -this.bounds.width, -this.bounds.height, this.settings.boxAnchor);
			this.basePosition = new Vector2(this.bounds.x, this.bounds.y);
			this.UpdatePosition();
		}

		/// <summary>
		/// Sets the base position of the box.
		/// </summary>
		/// <param name="x">The x position.</param>
		/// <param name="y">The y position.</param>
		public void SetBasePosition(float x, float y)
		{
			this.basePosition = new Vector2(x, y);
			this.UpdatePosition();
		}

		/// <summary>
		/// Places the box relative to another box.
		/// </summary>
		/// <param name="box">The other box.</param>
		/// <param name="relativeTo">The anchor of the other box the box is placed at.</param>
		public void SetRelativeTo(GUIBox box, TextAnchor relativeTo)
		{
			this.relativeBox = box;
			this.relativeTo = relativeTo;
			this.UpdatePosition();
		}

		/// <summary>
		/// Places the box at the screen position of its game object.
		/// </summary>
		public void UpdateAtObjectPosition()
		{
			if(this.atObject != null && ORK.Game.Camera != null)
			{
				Vector3 screen = this.GUILayer.WorldToScreenPosition(this.atObject.transform.position);
				this.basePosition = new Vector2(screen.x, screen.y) -
					GUIHelper.GetVector2Anchor(this.bounds.size, this.settings.boxAnchor);
			}
			this.UpdatePosition();
		}

		/// <summary>
		/// Updates the window bounds from the position, offsets and the open or close move.
		/// </summary>
		private void UpdatePosition()
		{
			Vector2 position = this.basePosition;
			if(this.relativeBox != null)
			{
				position = new Vector2(this.relativeBox.bounds.x, this.relativeBox.bounds.y) +
					GUIHelper.GetVector2Anchor(this.relativeBox.bounds.size, this.relativeTo);
			}
			this.bounds.x = position.x + this.baseOffset.x;
			this.bounds.y = position.y + this.baseOffset.y;
			this.windowRect = this.bounds;
			GUIBoxBehaviour behaviour = this.IsOpening ? this.settings.openBoxBehaviour :
				(this.IsClosing ? this.settings.closeBoxBehaviour : null);
			if(behaviour != null && behaviour.useMove && behaviour.time > 0)
			{
				float progress = Mathf.Clamp01(this.time / behaviour.time);
				if(this.IsOpening)
				{
					progress = 1 - progress;
				}
				this.windowRect.x = Mathf.Lerp(this.bounds.x, behaviour.movePosition.x, progress);
				this.windowRect.y = Mathf.Lerp(this.bounds.y, behaviour.movePosition.y, progress);
			}
		}

		#region IGUILayoutContent

		/// <summary>
		/// Gets the bounds of the box.
		/// </summary>
		public Rect Bounds
		{
			get
			{
				return this.bounds;
			}
		}

		/// <summary>
		/// Gets the anchor of the box in its layout cell.
		/// </summary>
		public TextAnchor LayoutAnchor
		{
			get
			{
				return this.settings.boxAnchor;
			}
		}

		/// <summary>
		/// Sets the position given by the layout.
		/// </summary>
		/// <param name="x">The x position.</param>
		/// <param name="y">The y position.</param>
		public void SetLayoutPosition(float x, float y)
		{
			this.SetBasePosition(x, y);
		}

		#endregion

		#region Open and close

		/// <summary>
		/// Opens the box.
		/// </summary>
		public void InitIn()
		{
			this.delayInitIn = -1;
			if(!this.added)
			{
				this.added = true;
				this.status = MenuStatus.Opening;
				this.time = 0;
				if(this.isTooltip)
				{
					ORK.GUI.AddTooltip(this);
				}
				else
				{
					ORK.GUI.AddBox(this);
				}
				if(this.layout != null)
				{
					this.layout.Add(this);
				}
				if(this.content != null)
				{
					if(this.uiComponent != null)
					{
						// the content is laid out for the opened box and creates its UI with its next tick
						this.content.NewContent = true;
					}
					if(this.content.ControlInterface is IChoiceOpen)
					{
						((IChoiceOpen)this.content.ControlInterface).Opening(this);
					}
				}
				if(this.uiComponent != null)
				{
					this.uiComponent.gameObject.SetActive(!this.hidden);
				}
				if(this.settings.openBoxBehaviour.time <= 0)
				{
					this.status = MenuStatus.Opened;
				}
				this.UpdatePosition();
			}
			else if(this.IsClosing)
			{
				this.status = MenuStatus.Opening;
				this.time = 0;
			}
		}

		/// <summary>
		/// Opens the box after a delay.
		/// </summary>
		/// <param name="delay">The delay in seconds.</param>
		public void InitIn(float delay)
		{
			if(delay > 0 && !this.added)
			{
				this.delayInitIn = delay;
			}
			else
			{
				this.InitIn();
			}
		}

		/// <summary>
		/// Cancels a delayed opening and opens the box now.
		/// </summary>
		/// <returns><c>true</c> if a delayed opening was canceled.</returns>
		public bool CancelDelayInitIn()
		{
			if(this.delayInitIn >= 0)
			{
				this.InitIn();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Closes the box after a time.
		/// </summary>
		/// <param name="time">The time in seconds.</param>
		/// <param name="canAccept">The box can still be closed by accepting.</param>
		public void CloseAfter(float time, bool canAccept)
		{
			this.closeAfter = time;
			this.closeAfterAccept = canAccept;
			if(!canAccept)
			{
				this.controlable = false;
			}
		}

		/// <summary>
		/// Starts closing the box.
		/// </summary>
		public void InitOut()
		{
			this.delayInitIn = -1;
			if(this.added && !this.IsClosing)
			{
				this.status = MenuStatus.Closing;
				this.time = 0;
				if(this.settings.closeBoxBehaviour.time <= 0)
				{
					this.SetOutDone();
				}
			}
		}

		/// <summary>
		/// Starts closing the box with a closing behaviour, which tells the menu what to do next.
		/// </summary>
		/// <param name="closingBehaviour">The closing behaviour.</param>
		public void InitOut(GUIBoxClosingBehaviour closingBehaviour)
		{
			this.closingBehaviour = closingBehaviour;
			this.InitOut();
		}

		/// <summary>
		/// Closes the box now.
		/// </summary>
		public void SetOutDone()
		{
			this.delayInitIn = -1;
			if(this.added)
			{
				this.added = false;
				this.status = MenuStatus.Closed;
				if(this.layout != null)
				{
					this.layout.Remove(this);
				}
				if(this.isTooltip)
				{
					ORK.GUI.RemoveTooltip(this);
				}
				else
				{
					ORK.GUI.RemoveBox(this);
				}
				if(this.uiComponent != null)
				{
					UnityWrapper.Destroy(this.uiComponent.gameObject);
					this.uiComponent = null;
				}
				if(this.content != null)
				{
					this.content.Closed();
				}
			}
		}

		/// <summary>
		/// Gives the box the focus.
		/// </summary>
		public void SetFocus()
		{
			ORK.GUI.Focus = this;
		}

		#endregion

		#region Tick and show

		/// <summary>
		/// Ticks the box: opening, closing, close time and the content.
		/// </summary>
		/// <param name="t">The time passed since the last tick.</param>
		public void Tick(float t)
		{
			if(this.delayInitIn >= 0)
			{
				this.delayInitIn -= t;
				if(this.delayInitIn < 0)
				{
					this.InitIn();
				}
				return;
			}
			if(this.IsOpening)
			{
				this.time += t;
				if(this.time >= this.settings.openBoxBehaviour.time)
				{
					this.status = MenuStatus.Opened;
				}
				this.UpdatePosition();
			}
			else if(this.IsClosing)
			{
				this.time += t;
				this.UpdatePosition();
				if(this.time >= this.settings.closeBoxBehaviour.time)
				{
					this.SetOutDone();
					return;
				}
			}
			if(this.atObject != null)
			{
				this.UpdateAtObjectPosition();
			}
			if(this.closeAfter >= 0 && (!this.hidden || this.hiddenCloseAfter))
			{
				this.closeAfter -= t;
				if(this.closeAfter < 0)
				{
					this.InitOut();
				}
			}
			if(this.content != null && this.added)
			{
				this.content.Tick();
				// a content its own tick marked as new (e.g. a HUD's marked update) is laid out in the same tick
				if(this.content != null)
				{
					this.content.InitNewContent();
				}
			}
		}

		/// <summary>
		/// Whether the box can be closed by accepting while a close time is running.
		/// </summary>
		public bool CloseAfterAccept
		{
			get
			{
				return this.closeAfter < 0 || this.closeAfterAccept;
			}
		}

		/// <summary>
		/// Draws the box.
		/// </summary>
		public void ShowGUI()
		{
			if(!this.hidden && this.content != null)
			{
				this.lastSkin = this.settings.Skins.skin;
				if(this.lastSkin != null)
				{
					UnityEngine.GUI.skin = this.lastSkin;
				}
				this.content.ShowBefore();
				this.SetGUIColor(false);
				if(this.settings.showBox)
				{
					UnityEngine.GUI.Box(this.windowRect, "");
				}
				UnityEngine.GUI.BeginGroup(this.windowRect);
				this.content.ShowWindow();
				UnityEngine.GUI.EndGroup();
				this.ShowName();
				this.content.ShowAfter();
				UnityEngine.GUI.color = Color.white;
			}
		}

		/// <summary>
		/// Draws the content's name in the name box.
		/// </summary>
		private void ShowName()
		{
			if(this.content.Name != "")
			{
				Rect nameRect = this.settings.nameBounds;
				if(this.settings.nameRelative)
				{
					Vector2 anchor = GUIHelper.GetRectAnchor(this.windowRect, this.settings.nameRelativeTo);
					nameRect.x += anchor.x;
					nameRect.y += anchor.y;
				}
				GUIHelper.GetRectAnchor(ref nameRect, -nameRect.width, -nameRect.height, this.settings.nameAnchor);
				if(this.settings.showBox)
				{
					UnityEngine.GUI.Box(nameRect, "");
				}
				ValueHelper.RectRemovePadding(ref nameRect, this.settings.namePadding);
				UnityEngine.GUI.Label(nameRect, this.content.Name);
			}
		}

		/// <summary>
		/// Sets the GUI color to the box color or flash color.
		/// </summary>
		/// <param name="noFlash">Use the box color even while flashing.</param>
		public void SetGUIColor(bool noFlash)
		{
			UnityEngine.GUI.color = this.doFlash && !noFlash ? this.flashColor : this.color;
		}

		/// <summary>
		/// Draws a button in the box.
		/// </summary>
		/// <returns><c>true</c> if the button was clicked.</returns>
		/// <param name="bounds">The button bounds.</param>
		/// <param name="showButton">Show the button background.</param>
		/// <param name="index">The choice index, -1 for none.</param>
		/// <param name="selected">The button is selected.</param>
		public bool Button(Rect bounds, bool showButton, int index, bool selected)
		{
			if(showButton)
			{
				return UnityEngine.GUI.Button(bounds, "");
			}
			return false;
		}

		/// <summary>
		/// Called by the content when its size or labels changed.
		/// </summary>
		public void ContentUpdated()
		{
			this.UpdatePosition();
			if(this.layout != null)
			{
				this.layout.MarkUpdate();
			}
		}

		#endregion
	}
}
