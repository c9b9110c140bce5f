using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// GUI handler.
	/// </summary>
	public class GUIHandler
	{
		/// <summary>
		/// Only one handler is ever registered here. Instance() lazily builds it, and any later
		/// construction is refused by the constructor.
		/// </summary>
		private static GUIHandler instance;
		
		private MenuSettings settings;
		
		//gui
		private ScreenFader screenFader;
		
		private GUIBox focusedBox;
		
		//box lists
		private List<GUIBox>[] boxList;
		
		//tooltip handler
		private TooltipHandler tooltipHandler = new TooltipHandler();
		
		//drag handler
		private DragHandler dragHandler = new DragHandler();
		
		//cursor over
		private GUIBox cursorOverBox = null;
		
		//focuses
		private bool focusBlocked = false;
		
		//cursor over
		private bool isCursorOver = false;
		private bool forceCursorOver = false;//force isCursorOver = true
		
		private GUIBaseLayout[] layout;
		
		//screen fader layer
		private int screenFaderLayerID = -1;
		
		//images
		private Dictionary<int, ImageFader>[] imageList;//layerID, <image id, image>
		
		//notifications
		private Dictionary<string, List<GUIBox>> notifications;
		/// <summary>
		/// These four counters nest instead of acting as flags. Each set to true must be matched by
		/// a set to false. For example true, true, false leaves the count at 1, so the state is
		/// still on.
		/// </summary>
		private int pauseNotifications = 0;
		private int blockNotifications = 0;
		
		private int blockFlyingTexts = 0;

		/// <summary>
		/// The new UI objects the mouse is over (see UIMouseOverComponent).
		/// </summary>
		private List<GameObject> mouseOverObjects = new List<GameObject>();
		
		private int hideAutocloseDialogues = 0;
		
		//drag box
		private GUIBox dragBox;
		
		//huds
		private HUDInstance[] hud;
		
		#region New UI

		private bool isNewUI = false;
		private Transform cursorTransform;
		private IContentSimple cursorContent;
		
		private NewUIPool newUIPool;

		private List<GUIBox>[] tooltipList;
		
		//ui canvas
		private Canvas canvas;

		//event system
		private EventSystem eventSystem;
		
		//notifications layer
		private GameObject notificationObject;
		
		//layers
		private GameObject[] layerObject;
		
		//image layer
		private GameObject[] layerImageObject;
		
		#endregion
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GUIHandler"/> class.
		/// </summary>
		private GUIHandler()
		{
			// A second construction logs an error and leaves the first instance in place. The new
			// object is never stored, so callers must go through Instance().
			if (instance != null)
			{
				Debug.LogError("You can't create two instances of GUIHandler!");
			}
			else
			{
				instance = this;
			}
		}
		
		/// <summary>
		/// Get Singleton instance.
		/// </summary>
		public static GUIHandler Instance()
		{
			if (instance == null)
			{
				new GUIHandler();
			}
			return instance;
		}
		
		/// <summary>
		/// Gets the menu settings.
		/// </summary>
		/// <value>The menu settings.</value>
		public MenuSettings Settings
		{
			get
			{
				return this.settings;
			}
		}
		
		/// <summary>
		/// Gets the screen fader.
		/// </summary>
		/// <value>The screen fader.</value>
		public ScreenFader ScreenFader
		{
			get
			{
				return this.screenFader;
			}
		}
		
		public TooltipHandler Tooltip
		{
			get
			{
				return this.tooltipHandler;
			}
		}
		
		public DragHandler Drag
		{
			get
			{
				return this.dragHandler;
			}
		}
		
		/// <summary>
		/// Init values.
		/// </summary>
		public void Init()
		{
			this.settings = ORK.MenuSettings;
			this.screenFader = new ScreenFader();
			// the previews and tooltips of the boxes dropped below go with them
			this.tooltipHandler = new TooltipHandler();
			
			// All per-layer arrays are sized by the GUI layer count. Every layerID used below must
			// be within that range.
			this.boxList = new List<GUIBox>[ORK.GUILayers.Count];
			this.tooltipList = new List<GUIBox>[ORK.GUILayers.Count];
			this.imageList = new Dictionary<int, ImageFader>[ORK.GUILayers.Count];
			for (int i = 0; i < this.boxList.Length; i++)
			{
				this.boxList[i] = new List<GUIBox>();
				this.tooltipList[i] = new List<GUIBox>();
				this.imageList[i] = new Dictionary<int, ImageFader>();
				
				//screenfader
				if (ORK.GUILayers.Get(i).isScreenFader)
				{
					// If several layers are marked as screen fader, the last one wins. -1 means
					// none is marked.
					this.screenFaderLayerID = i;
				}
			}
			this.focusedBox = null;
			this.focusBlocked = false;
			
			this.notifications = new Dictionary<string,List<GUIBox>>();
			
			this.isNewUI = false;
			// Layouts, canvas and HUDs are only created in play mode. GetLayout needs Init to have
			// run while playing.
			if (Application.isPlaying)
			{
				this.layout = ORK.GUILayouts.CreateLayouts();
				this.CreateCanvas();
				
				ORK.StartCoroutine(this.CreateHUDs());
			}
		}
		
		public GUIBaseLayout GetLayout(int index)
		{
			if (index >= 0 && index < this.layout.Length)
			{
				return this.layout[index];
			}
			return null;
		}
		
		public bool IsControlShown()
		{
			for (int i = 0; i < this.boxList.Length; i++)
			{
				for (int j = 0; j < this.boxList[i].Count; j++)
				{
					// Only visible boxes that take input count, so tooltips, images and
					// non-controlable info boxes do not.
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].controlable)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the focus is blocked.
		/// </summary>
		/// <value><c>true</c> if focus blocked; otherwise, <c>false</c>.</value>
		public bool FocusBlocked
		{
			get
			{
				return this.focusBlocked;
			}
			set
			{
				this.focusBlocked = value;
				// Lifting the block with nothing focused refocuses right away. Without this, input
				// would have no target until the next box opens.
				if (!this.focusBlocked && this.focusedBox == null)
				{
					this.FocusNewestBox();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the focused box.
		/// </summary>
		/// <value>The focused box.</value>
		public GUIBox Focus
		{
			get
			{
				return this.focusedBox;
			}
			set
			{
				// While focus is blocked every assignment is ignored, including null. Assigning
				// the current box, or a box that is not both controlable and focusable, also
				// changes nothing.
				if (!this.focusBlocked)
				{
					if (value == null)
					{
						this.focusedBox = null;
					}
					else if (this.focusedBox != value && value.controlable && value.focusable)
					{
						//lost focus trigger
						if (this.focusedBox != null && this.focusedBox.Content != null)
						{
							// The old box's unfocused-click flag is cleared before FocusLost is
							// called. The focus triggers fire before focusedBox changes.
							this.focusedBox.UnfocusedClick = false;
							this.focusedBox.Content.FocusLost();
						}
						//gained focus trigger
						if (value.Content != null)
						{
							value.Content.FocusGained();
						}
						//new
						this.focusedBox = value;
						//to foreground
						if (this.focusedBox.uiComponent != null)
						{
							this.focusedBox.uiComponent.transform.SetAsLastSibling();
						}
						// The focused box is moved to the end of its layer list. The reverse scans
						// in FocusNewestBox, CheckClick, GetDrag and GetCursorOverBox treat the
						// last entry as topmost, so they reach it first.
						this.boxList[this.focusedBox.Settings.layerID].Remove(this.focusedBox);
						this.boxList[this.focusedBox.Settings.layerID].Add(this.focusedBox);
					}
				}
			}
		}
		
		/// <summary>
		/// Focuses the newest box.
		/// </summary>
		public void FocusNewestBox()
		{
			// Layers are scanned from the highest index down and each list from its end, so the
			// newest visible controlable box in the top layer wins.
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].controlable)
					{
						this.Focus = this.boxList[i][j];
						return;
					}
				}
			}
			//focus battle menu
			if (!this.FocusBlocked && this.Focus == null && ORK.Battle.IsBattleRunning() && ORK.Battle.SelectingCombatant != null && ORK.Battle.SelectingCombatant.Battle.BattleMenu != null && ORK.Battle.SelectingCombatant.Battle.BattleMenu.Box != null)
			{
				// The battle menu is only a fallback, used when no GUI box could take focus and
				// focus is not blocked.
				ORK.Battle.SelectingCombatant.Battle.BattleMenu.Box.SetFocus();
			}
		}
		
		/// <summary>
		/// Creates an info box.
		/// </summary>
		/// <returns>The info box.</returns>
		/// <param name="text">Text.</param>
		/// <param name="guiBoxID">GUIBox ID.</param>
		/// <param name="time">Time in seconds.</param>
		/// <param name="atObject">At target.</param>
		public GUIBox CreateInfoBox(string text, string name, int guiBoxID, float time, IPortrait portrait, GameObject atObject, Vector2 posOffset)
		{
			GUIBox box = ORK.GUIBoxes.Create(guiBoxID);
			// Info boxes never take input focus and close themselves after the given time.
			box.controlable = false;
			box.CloseAfter(time, false);
			box.Content = new DialogueContent(text, name, null, null, 0, portrait);
			if (atObject != null)
			{
				// The offset is only applied when the box is attached to an object.
				box.BaseOffset = posOffset;
				box.AtObject = atObject;
			}
			return box;
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether notifications are paused.
		/// </summary>
		/// <value><c>true</c> if pause notifications; otherwise, <c>false</c>.</value>
		public bool PauseNotifications
		{
			get
			{
				return this.pauseNotifications > 0;
			}
			set
			{
				if (value)
				{
					this.pauseNotifications++;
				}
				else
				{
					this.pauseNotifications--;
				}
				// The count is clamped at zero, so an extra false cannot push it negative and
				// swallow a later true.
				if (this.pauseNotifications < 0)
				{
					this.pauseNotifications = 0;
				}
				//check
				bool isPaused = this.pauseNotifications > 0;
				// Every set, even one that leaves the paused state unchanged, re-applies Hidden to
				// every queued notification in every queue.
				foreach (KeyValuePair<string, List<GUIBox>> kvp in this.notifications)
				{
					this.UpdateNotifications(kvp.Value, isPaused);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether notifications are blocked.
		/// </summary>
		/// <value><c>true</c> if block notifications; otherwise, <c>false</c>.</value>
		public bool BlockNotifications
		{
			get
			{
				return this.blockNotifications > 0;
			}
			set
			{
				if (value)
				{
					this.blockNotifications++;
				}
				else
				{
					this.blockNotifications--;
				}
				if (this.blockNotifications < 0)
				{
					this.blockNotifications = 0;
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether to block flying texts.
		/// </summary>
		/// <value><c>true</c> if block flying texts; otherwise, <c>false</c>.</value>
		public bool BlockFlyingTexts
		{
			get
			{
				return this.blockFlyingTexts > 0;
			}
			set
			{
				if (value)
				{
					this.blockFlyingTexts++;
				}
				else
				{
					this.blockFlyingTexts--;
				}
				if (this.blockFlyingTexts < 0)
				{
					this.blockFlyingTexts = 0;
				}
			}
		}
		
		/// <summary>
		/// Hides the Autoclose dialogues.
		/// </summary>
		public bool HideAutocloseDialogues
		{
			get
			{
				return this.hideAutocloseDialogues > 0;
			}
			set
			{
				if (value)
				{
					this.hideAutocloseDialogues++;
				}
				else
				{
					this.hideAutocloseDialogues--;
				}
				if (this.hideAutocloseDialogues < 0)
				{
					this.hideAutocloseDialogues = 0;
				}
			}
		}
		
		/// <summary>
		/// Update the visibility of the notifications.
		/// </summary>
		/// <param name="notifications">Notifications.</param>
		/// <param name="paused">If set to <c>true</c> paused.</param>
		private void UpdateNotifications(List<GUIBox> notifications, bool paused)
		{
			for (int i = 0; i < notifications.Count; i++)
			{
				notifications[i].Hidden = paused;
			}
		}
		
		/// <summary>
		/// Add notification box to queue
		/// </summary>
		/// <param name="box">Dialogue</param>
		public void AddNotification(List<GUIBox> notifications, GUIBox box, NotificationQueueType queueType)
		{
			//close
			if (box == null)
			{
				// A null box means "close the head of this queue". The next queued box then starts
				// its in animation. On an empty queue this does nothing.
				if (notifications.Count > 0)
				{
					notifications.RemoveAt(0);
					if (notifications.Count > 0)
					{
						notifications[0].InitIn();
					}
				}
			}
			else
			{
				// A new notification starts hidden while notifications are paused, whichever queue
				// type is used.
				box.Hidden = this.PauseNotifications;
				if (notifications.Count > 0)
				{
					// Queue type appends behind the current head without starting it. The box
					// starts later, when the head is closed by a null call.
					if (NotificationQueueType.Queue == queueType)
					{
						notifications.Add(box);
					}
					else
					{
						// Replace animates the current head out unless it is already closing or
						// closed. Any other type drops the head from the queue without starting
						// its out animation.
						if (NotificationQueueType.Replace == queueType && !notifications[0].IsClosing && !notifications[0].IsClosed)
						{
							notifications[0].InitOut();
						}
						// For non-Queue types the new box always becomes the new head, since the
						// old head is removed before the box is inserted at the front.
						notifications.RemoveAt(0);
						notifications.Insert(0, box);
						box.InitIn();
					}
				}
				else
				{
					notifications.Add(box);
					box.InitIn();
				}
			}
		}
		
		/// <summary>
		/// Close all Notifications
		/// </summary>
		public void ClearNotifications()
		{
			foreach (KeyValuePair<string, List<GUIBox>> kvp in this.notifications)
			{
				this.ClearNotifications(kvp.Value);
			}
			this.notifications.Clear();
		}
		
		/// <summary>
		/// Clear notified dialogues
		/// </summary>
		private void ClearNotifications(List<GUIBox> notifications)
		{
			for (int i = 0; i < notifications.Count; i++)
			{
				notifications[i].SetOutDone();
			}
			notifications.Clear();
		}
		
		/// <summary>
		/// Closes a notification
		/// </summary>
		/// <param name="key">key</param>
		public void CloseNotifications(string key)
		{
			List<GUIBox> notifications;
			if (this.notifications.TryGetValue(key, out notifications))
			{
				this.ClearNotifications(notifications);
			}
		}
		
		#region Drag and Drop

		/// <summary>
		/// Drag and drop box.
		/// </summary>
		/// <value>The drag box.</value>
		public GUIBox DragBox
		{
			get
			{
				return this.dragBox;
			}
			set
			{
				// Replacing the drag box animates the previous one out unless it is already
				// closing or closed. Setting null does the same.
				if (this.dragBox != null && !this.dragBox.IsClosing && !this.dragBox.IsClosed)
				{
					this.dragBox.InitOut();
				}
				this.dragBox = value;
			}
		}
		
		#endregion

		/// <summary>
		/// Add notification box to queue
		/// </summary>
		/// <param name="box">Dialogue</param>
		public void AddNotification(string key, GUIBox box, NotificationQueueType doQueue)
		{
			// Blocking only stops new boxes. A null close is still let through so existing queues
			// can drain.
			if (!this.BlockNotifications || box == null)
			{
			//add notification box and switch focus
				if (!this.notifications.ContainsKey(key))
				{
					this.notifications.Add(key, new List<GUIBox>());
				}
				List<GUIBox> queue = this.notifications[key];
				
				this.AddNotification(queue, box, doQueue);
				
				// Empty queues are removed, so the notifications dictionary normally holds only
				// lists with a visible head. CloseNotifications is the exception, since it empties
				// a list and leaves its key.
				if (queue.Count == 0)
				{
					this.notifications.Remove(key);
				}
			}
		}

		/// <summary>
		/// Add notification box to queue, queued or replacing the shown notification.
		/// </summary>
		/// <param name="key">The notification key.</param>
		/// <param name="box">The box, <c>null</c> closes the shown notification.</param>
		/// <param name="doQueue">Queue the notification, else it replaces the shown one.</param>
		public void AddNotification(string key, GUIBox box, bool doQueue)
		{
			this.AddNotification(key, box, doQueue ? NotificationQueueType.Queue : NotificationQueueType.Replace);
		}

		/// <summary>
		/// Add notification box to a queue, queued or replacing the shown notification.
		/// </summary>
		/// <param name="notifications">The notification queue.</param>
		/// <param name="box">The box, <c>null</c> closes the shown notification.</param>
		/// <param name="doQueue">Queue the notification, else it replaces the shown one.</param>
		public void AddNotification(List<GUIBox> notifications, GUIBox box, bool doQueue)
		{
			this.AddNotification(notifications, box, doQueue ? NotificationQueueType.Queue : NotificationQueueType.Replace);
		}

		/// <summary>
		/// Determines whether the notification contains the specified box.
		/// </summary>
		/// <returns><c>true</c> if this instance contains the notification ; otherwise, <c>false</c>.</returns>
		/// <param name="box">Box.</param>
		private bool NotificationContains(GUIBox box)
		{
			foreach (KeyValuePair<string, List<GUIBox>> kvp in this.notifications)
			{
				if (kvp.Value.Contains(box))
				{
					return true;
				}
			}
			return false;
		}
		
		//TICK
		
		/// <summary>
		/// Ticks this instance.
		/// </summary>
		public void Tick()
		{
			if (this.IsNewUI)
			{
				// With the canvas UI, unfocused clicks are detected here from mouse buttons. With
				// the immediate mode GUI, ShowGUI does this from Event.current instead.
				if ((this.settings.focusLeftClick && Input.GetMouseButtonDown(0)) || (this.settings.focusRightClick && Input.GetMouseButtonDown(1)) || (this.settings.focusMiddleClick && Input.GetMouseButtonDown(2)))
				{
					this.CheckUnfocusedClick();
				}
			}
			this.tooltipHandler.Tick();
			//cursor raycast
			if (ORK.Game.Camera != null)
			{
				Ray ray = ORK.Game.Camera.ScreenPointToRay(Input.mousePosition);
				RaycastOutput result;
				// Only objects within hudDistance on hudMask count. A hit with no transform clears
				// the cursor content just like a miss.
				if (RaycastHelper.Raycast(ray.origin, ray.direction, out result, this.settings.hudDistance, this.settings.hudMask))
				{
					this.cursorTransform = result.transform;
					if (this.cursorTransform != null)
					{
						this.cursorContent = ComponentHelper.GetContent(this.cursorTransform.gameObject, false);
					}
					else
					{
						this.cursorContent = null;
					}
				}
				else
				{
					this.cursorTransform = null;
					this.cursorContent = null;
				}
			}
			//huds
			ORK.HUDs.CheckToggleKeys();
			//reset axis
			ORK.InputKeys.ResetAxisHUD();
			//ticks
			if (this.hud != null)
			{
				for (int i = 0; i < this.hud.Length; i++)
				{
					this.hud[i].Tick();
				}
			}
			this.Tick(ORK.Core.GUITimeDelta);
		}
		
		/// <summary>
		/// Ticks this instance.
		/// </summary>
		private void Tick(float t)
		{
			// Images tick first, then boxes. Tooltip boxes tick last, so they see the
			// TooltipContent chosen in this same tick.
			for (int i = 0; i < this.imageList.Length; i++)
			{
				foreach (KeyValuePair<int, ImageFader> kvp in this.imageList[i])
				{
					kvp.Value.Tick(t);
				}
			}
			for (int i = 0; i < this.boxList.Length; i++)
			{
				// a box opened by another box's tick waits for the next frame
				GUIBox[] boxes = this.boxList[i].ToArray();
				for (int j = 0; j < boxes.Length; j++)
				{
					boxes[j].Tick(t);
				}
			}
			//tooltips
			if (!this.FindTooltip())
			{
				// When no GUI box supplies a tooltip, the world object under the mouse, found by
				// the raycast in Tick(), provides it.
				this.tooltipHandler.TooltipContent = this.cursorContent;
			}
			for (int i = 0; i < this.tooltipList.Length; i++)
			{
				for (int j = 0; j < this.tooltipList[i].Count; j++)
				{
					this.tooltipList[i][j].Tick(t);
				}
			}
		}
		
		/// <summary>
		/// Try to set the tooltip, return false to set it to the hud content.
		/// </summary>
		/// <returns><c>true</c>, if tooltip was set, <c>false</c> otherwise.</returns>
		private bool FindTooltip()
		{
			//settings
			this.tooltipHandler.HighlightedSlot.Clear();
			// The selection tooltip of the focused box is the fallback for every branch below. It
			// stays null when selectionTooltip is off or nothing is focused.
			IContentSimple selectTooltip = null;
			//focused
			if (GUIBox.IsActive(this.focusedBox) && this.focusedBox.Content != null)
			{
				if (this.settings.tooltip.selectionTooltip)
				{
					selectTooltip = this.focusedBox.Content.GetSelectedTooltip();
				}
				// With focus blocked and blockedFocusLock set, only the focused box is considered.
				// This branch always returns true, so neither other boxes nor the world cursor
				// content can supply a tooltip.
				if (this.focusBlocked && this.settings.tooltip.blockedFocusLock)
				{
					//mouse over content with focus
					Vector2 point = (Vector2)this.focusedBox.GUILayer.GetPoint(ORK.Control.MousePosition);
					if (!this.focusedBox.Hidden && this.focusedBox.Content != null && this.focusedBox.Content.InBox(point))
					{
						//autocursor
						if (this.focusedBox.Settings.cursorOver)
						{
							if (this.focusedBox.Content.InContentBounds(point))
							{
								IContentSimple focusTooltip = this.focusedBox.Content.GetTooltip(point);
								this.tooltipHandler.TooltipContent = focusTooltip == null ? selectTooltip : focusTooltip;
							}
							else
							{
								this.tooltipHandler.TooltipContent = selectTooltip;
							}
							return true;
						}
						else if (this.focusedBox.Content.InContentBounds(point))
						{
							//has tooltip
							IContentSimple focusTooltip = this.focusedBox.Content.GetTooltip(point);
							if (focusTooltip != null)
							{
								this.tooltipHandler.TooltipContent = focusTooltip;
								return true;
							}
						}
					}
					//else set null
					this.tooltipHandler.TooltipContent = selectTooltip;
					return true;
				}
			}
			//others
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				// Each layer has its own point transform, so the mouse position is converted per
				// layer before hit tests.
				Vector2 point = (Vector2)ORK.GUILayers.Get(i).GetPoint(ORK.Control.MousePosition);
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null && this.boxList[i][j].Content.InBox(point))
					{
						//autocursor
						if (this.boxList[i][j].Settings.cursorOver)
						{
							// A cursorOver box under the mouse claims the tooltip even when it has
							// none, which hides boxes below it and world content. Other boxes only
							// claim it when they actually return a tooltip.
							if (this.boxList[i][j].Content.InContentBounds(point))
							{
								IContentSimple focusTooltip = this.boxList[i][j].Content.GetTooltip(point);
								this.tooltipHandler.TooltipContent = focusTooltip == null ? selectTooltip : focusTooltip;
							}
							else
							{
								this.tooltipHandler.TooltipContent = selectTooltip;
							}
							return true;
						}
						else if (this.boxList[i][j].Content.InContentBounds(point))
						{
							//has tooltip
							IContentSimple focusTooltip = this.boxList[i][j].Content.GetTooltip(point);
							if (focusTooltip != null)
							{
								this.tooltipHandler.TooltipContent = focusTooltip;
								return true;
							}
						}
					}
				}
			}
			if (selectTooltip != null)
			{
				this.tooltipHandler.TooltipContent = selectTooltip;
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Mouse over selection found
		/// </summary>
		public void MouseOverSelection()
		{
			//others
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				Vector2 point = (Vector2)ORK.GUILayers.Get(i).GetPoint(ORK.Control.MousePosition);
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null && this.boxList[i][j].Content.MouseOverSelection(point))
					{
						return;
					}
				}
			}
		}
		
		//GUI RENDERING
		
		/// <summary>
		/// Shows the GUI.
		/// </summary>
		public void ShowGUI()
		{
			//pass GUI check
			if ((Event.current.type == EventType.MouseDown && ((this.settings.focusLeftClick && Event.current.button == 0) || (this.settings.focusRightClick && Event.current.button == 1) || (this.settings.focusMiddleClick && Event.current.button == 2))))
			{
				this.CheckUnfocusedClick();
			}
			
			//layers
			Matrix4x4 savedMatrix = UnityEngine.GUI.matrix;
			// Each layer sets its own GUI.matrix in ShowLayer. The matrix saved above is restored
			// afterwards so later OnGUI code is unaffected.
			for (int i = 0; i < this.boxList.Length; i++)
			{
				this.ShowLayer(i);
				
				//screenfader
				if (this.screenFaderLayerID == i)
				{
					// The screen fader is drawn right after its layer, so higher layers draw over
					// it.
					this.screenFader.ShowGUI();
				}
			}
			//screenfader
			if (this.screenFaderLayerID == -1)
			{
				// Without a fader layer, the fader is drawn after all layers, on top of
				// everything.
				this.screenFader.ShowGUI();
			}
			UnityEngine.GUI.matrix = savedMatrix;
		}
		
		/// <summary>
		/// Check unfocused click.
		/// </summary>
		private void CheckUnfocusedClick()
		{
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				Vector2 point = (Vector2)ORK.GUILayers.Get(i).GetPoint(ORK.Control.MousePosition);
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null && this.boxList[i][j].Content.InBox(point))
					{
						this.boxList[i][j].Content.CheckUnfocusedClick();
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Shows the layer of gui boxes
		/// </summary>
		/// <param name="layer">layer index</param>
		private void ShowLayer(int layer)
		{
			UnityEngine.GUI.matrix = ORK.GUILayers.Get(layer).Matrix4x4;
			
			//images
			foreach (KeyValuePair<int, ImageFader> kvp in this.imageList[layer])
			{
				kvp.Value.ShowGUI();
			}
			
			//boxes
			for (int i = 0; i < this.boxList[layer].Count; i++)
			{
				// Drawing order within a layer is images, plain boxes, the focused box, the drag
				// box, notification heads, then tooltips. Notifications and the focused box are
				// skipped here so they are not drawn twice and end up above the rest. Only the
				// head of each notification queue is ever drawn.
				if (this.boxList[layer][i] != this.focusedBox && !this.NotificationContains(this.boxList[layer][i]))
				{
					this.boxList[layer][i].ShowGUI();
				}
			}
			//focus box on top
			if (this.focusedBox != null && this.focusedBox.Settings.layerID == layer)
			{
				this.focusedBox.ShowGUI();
			}
			//drag box on top
			if (this.dragBox != null && this.dragBox.Settings.layerID == layer)
			{
				this.dragBox.ShowGUI();
			}
			//notifications either way
			if (this.notifications.Count > 0)
			{
				foreach (KeyValuePair<string, List<GUIBox>> kvp in this.notifications)
				{
					if (kvp.Value.Count > 0)
					{
						if (kvp.Value[0].Settings.layerID == layer)
						{
							kvp.Value[0].ShowGUI();
						}
					}
				}
			}
			//tooltips
			for (int i = 0; i < this.tooltipList[layer].Count; i++)
			{
				if (this.tooltipList[layer][i] != this.dragBox)
				{
					this.tooltipList[layer][i].ShowGUI();
				}
			}
		}
		
		/// <summary>
		/// Adds a box to the list and set focus if necessary.
		/// </summary>
		/// <param name="box">Box.</param>
		public void AddBox(GUIBox box)
		{
			// A box that opens focused is appended and focused. The Focus setter then moves it to
			// the end again, which is harmless.
			if (box.controlable && box.openFocused && !this.focusBlocked)
			{
				this.boxList[box.Settings.layerID].Add(box);
				this.Focus = box;
			}
			else if (this.focusedBox != null && this.boxList[box.Settings.layerID].Contains(this.focusedBox))
			{
				// Otherwise the box is inserted just below the focused box in the same layer, so
				// the focused box stays last. For example, [A, F] plus B gives [A, B, F].
				this.boxList[box.Settings.layerID].Insert(this.boxList[box.Settings.layerID].IndexOf(this.focusedBox), box);
			}
			else
			{
				this.boxList[box.Settings.layerID].Add(box);
			}
			// The canvas object is created only after the box is in its list.
			this.CreateBoxObject(box);
		}
		
		/// <summary>
		/// Removes box from the list and refocus.
		/// </summary>
		/// <param name="box">Box.</param>
		public void RemoveBox(GUIBox box)
		{
			if (box != null)
			{
				this.boxList[box.Settings.layerID].Remove(box);
				
				if (this.Focus == box)
				{
					// The Focus setter ignores everything while blocked, so the block has to be
					// lifted before refocusing can work.
					if (this.focusBlocked)
					{
						this.focusBlocked = false;
					}
					// Refocus newest box
					this.focusedBox = null;
					this.FocusNewestBox();
				}
				
				//remove notification
				if (this.notifications.Count > 0)
				{
					foreach (KeyValuePair<string, List<GUIBox>> kvp in this.notifications)
					{
						if (kvp.Value.Contains(box))
						{
							// The close goes through the keyed overload, which may remove this key
							// from the dictionary. The break below is needed, because continuing
							// the enumeration after that removal would throw
							// InvalidOperationException. Note that this call closes the head of
							// the queue.
							this.AddNotification(kvp.Key, null, NotificationQueueType.Queue);
							break;
						}
					}
				}
				this.tooltipHandler.RemoveBoxPreview(box);
			}
		}
		
		/// <summary>
		/// Adds a tooltip to the list.
		/// </summary>
		/// <param name="box">Box.</param>
		public void AddTooltip(GUIBox box)
		{
			this.tooltipList[box.Settings.layerID].Add(box);
			this.CreateBoxObject(box);
		}
		
		/// <summary>
		/// Removes tooltip box from the list.
		/// </summary>
		/// <param name="box">Box.</param>
		public void RemoveTooltip(GUIBox box)
		{
			// This uses the box's current layerID. If it changed after AddTooltip, the box stays
			// in the old list.
			this.tooltipList[box.Settings.layerID].Remove(box);
			if (this.dragBox == box)
			{
				this.dragBox = null;
			}
		}
		
		/// <summary>
		/// sort given box to the foreground (last in list)
		/// </summary>
		public void ToForeground(GUIBox box)
		{
			if (box != null)
			{
				if (box.uiComponent != null)
				{
					box.uiComponent.transform.SetAsLastSibling();
				}
				// After the box is moved last, a focused box in the same layer is moved after it
				// so focus stays on top. For example, [F, A, B] with A brought forward ends as [B,
				// A, F].
				this.boxList[box.Settings.layerID].Remove(box);
				this.boxList[box.Settings.layerID].Add(box);
				
				if (this.focusedBox != null && this.focusedBox.Settings.layerID == box.Settings.layerID)
				{
					if (this.focusedBox.uiComponent != null)
					{
						this.focusedBox.uiComponent.transform.SetAsLastSibling();
					}
					this.boxList[this.focusedBox.Settings.layerID].Remove(this.focusedBox);
					this.boxList[this.focusedBox.Settings.layerID].Add(this.focusedBox);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the mouse is over gui.
		/// </summary>
		/// <value><c>true</c> if is cursor over; otherwise, <c>false</c>.</value>
		public bool IsCursorOver
		{
			get
			{
				return this.isCursorOver;
			}
			set
			{
				if (this.isCursorOver != value)
				{
					this.isCursorOver = value;
					this.tooltipHandler.CursorOverChanged();
				}
			}
		}
		
		/// <summary>
		/// returns the GUIBox which is located under the cursor
		/// </summary>
		public GUIBox CursorOverBox
		{
			get
			{
				return this.cursorOverBox;
			}
		}
		
		public bool ForceCursorOver
		{
			get
			{
				return this.forceCursorOver;
			}
			set
			{
				// Turning the force off does not clear IsCursorOver. The next UpdateCursorOver
				// recomputes it.
				if (this.forceCursorOver != value)
				{
					this.forceCursorOver = value;
					if (this.forceCursorOver)
					{
						this.IsCursorOver = true;
					}
				}
			}	
		}
		
		/// <summary>
		/// Adds a new UI object the mouse is over, the cursor counts as over the GUI.
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		public void AddMouseOverObject(GameObject gameObject)
		{
			if (!this.mouseOverObjects.Contains(gameObject))
			{
				this.mouseOverObjects.Add(gameObject);
			}
		}

		/// <summary>
		/// Removes a new UI object the mouse left (or that was disabled).
		/// </summary>
		/// <param name="gameObject">The game object.</param>
		public void RemoveMouseOverObject(GameObject gameObject)
		{
			this.mouseOverObjects.Remove(gameObject);
		}

		/// <summary>
		/// Updates whether the cursor is over GUI.
		/// </summary>
		public void UpdateCursorOver()
		{
			//check cursore over
			this.cursorOverBox = this.GetCursorOverBox(ORK.Control.MousePosition);
			
			//cursor over
			if (this.cursorOverBox != null && this.settings.focusCursorOver && !this.FocusBlocked && !this.cursorOverBox.Focused && this.cursorOverBox.focusable)
			{
				this.cursorOverBox.SetFocus();
			}
			// With the canvas UI, pointerOver can also come from the EventSystem, which reports
			// any UI object and not just GUI boxes.
			if (this.forceCursorOver || this.mouseOverObjects.Count > 0 || (this.IsNewUI && this.settings.newUI.usePointerOverGameObject && this.EventSystem != null && this.EventSystem.IsPointerOverGameObject()))
			{
				this.IsCursorOver = true;
			}
			else
			{
				this.IsCursorOver = this.cursorOverBox != null;
			}
		}
		
		/// <summary>
		/// Return the GUIBox which is located under the given point.
		/// </summary>
		/// <param name="point">point</param>
		public GUIBox GetCursorOverBox(Vector2 point)
		{
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				Vector2 layerPoint = (Vector2)ORK.GUILayers.Get(i).GetPoint(point);
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					// Boxes without cursorOver are transparent to the cursor, so a box beneath
					// them can be returned.
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].Settings.cursorOver && this.boxList[i][j].Content != null && this.boxList[i][j].Content.InBox(layerPoint))
					{
						return this.boxList[i][j];
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Checks the click in GUI.
		/// </summary>
		/// <returns>The click.</returns>
		/// <param name="point">Point.</param>
		public bool CheckClick(Vector2 point, float releasedAfter, ref bool clickConsumed)
		{
			bool toForeground = false;
			GUIBox box = null;
			// With focus blocked, only the focused box receives clicks and out-of-box clicks.
			// Every other box gets neither.
			if (this.FocusBlocked)
			{
				if (this.Focus != null && !this.Focus.Hidden && this.Focus.Content != null)
				{
					point = (Vector2)this.Focus.GUILayer.GetPoint(point);
					if (this.Focus.Content.InBox(point))
					{
						//cursor over
						if (box == null && this.Focus.Content.CheckClick(point, releasedAfter, ref clickConsumed, ref toForeground))
						{
							box = this.Focus;
						}
					}
					else
					{
						this.Focus.Content.OutOfBoxClick(point);
					}
				}
			}
			else
			{
				for (int i = this.boxList.Length-1; i >= 0 ; i--)
				{
					Vector2 layerPoint = (Vector2)ORK.GUILayers.Get(i).GetPoint(point);
					for (int j = this.boxList[i].Count-1; j >= 0; j--)
					{
						if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null)
						{
							//cursor over
							if (this.boxList[i][j].Content.InBox(layerPoint))
							{
								// Only the topmost box that accepts the click is kept. Boxes under
								// the point below it get no CheckClick. Boxes not under the point
								// still all get OutOfBoxClick.
								if (box == null && this.boxList[i][j].Content.CheckClick(layerPoint, releasedAfter, ref clickConsumed, ref toForeground))
								{
									box = this.boxList[i][j];
								}
							}
							else
							{
								this.boxList[i][j].Content.OutOfBoxClick(layerPoint);
							}
						}
					}
				}
			}
			// If content asked for foreground but no box accepted the click, box is null and
			// ToForeground does nothing.
			if (toForeground)
			{
				this.ToForeground(box);
			}
			// An accepting box only consumes the click for the caller if it has cursorOver set.
			return box != null && box.Settings.cursorOver;
		}
		
		/// <summary>
		/// Checks the drag.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="point">Point.</param>
		public DragInfo GetDrag(Vector2 point)
		{
			DragInfo drag = null;
			if (this.FocusBlocked)
			{
				if (this.Focus != null && !this.Focus.Hidden && this.Focus.Content != null)
				{
					point = (Vector2)this.Focus.GUILayer.GetPoint(point);
					// In the blocked case the drag window is also checked outside the content
					// bounds of the focused box.
					if (this.Focus.Content.InContentBounds(point))
					{
						//drag
						drag = this.Focus.Content.GetDragOnPosition(point);
						if (drag != null)
						{
							return drag;
						}
						//drag window
						if (this.Focus.Content.CheckDragWindow(point))
						{
							ORK.GUI.Drag.DragWindow = this.Focus;
						}
					}
					//drag window
					else if (this.Focus.Content.CheckDragWindow(point))
					{
						ORK.GUI.Drag.DragWindow = this.Focus;
					}
				}
			}
			else
			{
				for (int i = this.boxList.Length-1; i >= 0 ; i--)
				{
					Vector2 layerPoint = (Vector2)ORK.GUILayers.Get(i).GetPoint(point);
					for (int j = this.boxList[i].Count-1; j >= 0; j--)
					{
						if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null)
						{
							//drag
							if (this.boxList[i][j].Content.InContentBounds(layerPoint))
							{
								drag = this.boxList[i][j].Content.GetDragOnPosition(layerPoint);
								if (drag != null)
								{
									return drag;
								}
								//drag window
								if (this.boxList[i][j].Content.CheckDragWindow(layerPoint))
								{
									ORK.GUI.Drag.DragWindow = this.boxList[i][j];
								}
								// The topmost box whose content bounds hold the point decides
								// alone, and boxes under it are never checked. Setting DragWindow
								// is a side effect, and null is still returned.
								return null;
							}
							//drag window
							else if (this.boxList[i][j].Content.CheckDragWindow(layerPoint))
							{
								ORK.GUI.Drag.DragWindow = this.boxList[i][j];
								return null;
							}	
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Check if a drag gets handled by any GUI
		/// </summary>
		/// <param name="drag">DragInfo</param>
		/// <param name="box">found box</param>
		/// <param name="playDropAudio">drop audio type</param>
		public bool CheckDrop(DragInfo drag, out GUIBox box, ref GUIBoxAudioType playDropAudio)
		{
			for (int i = this.boxList.Length-1; i >= 0 ; i--)
			{
				// Drop uses the current mouse position, not the position where the drag started.
				// On false, box is set to null.
				Vector2 point = (Vector2)ORK.GUILayers.Get(i).GetPoint(ORK.Control.MousePosition);
				for (int j = this.boxList[i].Count-1; j >= 0; j--)
				{
					if (!this.boxList[i][j].Hidden && this.boxList[i][j].Content != null && this.boxList[i][j].Content.CheckDrop(drag, point, ref playDropAudio))
					{
						box = this.boxList[i][j];
						return true;
					}
				}
			}
			box = null;
			return false;
		}
		
		/// <summary>
		/// Clears the cursor content.
		/// </summary>
		public void ClearCursor()
		{
			this.cursorTransform = null;
			this.cursorContent = null;
		}
		
		/// <summary>
		/// Gets the cursor transform.
		/// </summary>
		/// <value>The cursor content.</value>
		public Transform CursorTransform
		{
			get
			{
				return this.cursorTransform;
			}
		}
		
		/// <summary>
		/// Gets the cursor content.
		/// </summary>
		/// <value>The cursor content.</value>
		public IContentSimple CursorContent
		{
			get
			{
				return this.cursorContent;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether any HUD is displaying.
		/// </summary>
		/// <value><c>true</c> if any HUD; otherwise, <c>false</c>.</value>
		public bool AnyHUD
		{
			get
			{
				if (this.hud != null)
				{
					for (int i = 0; i < this.hud.Length; i++)
					{
						if (this.hud[i].Displaying)
						{
							return true;
						}
					}
				}
				return false;
			}
		}
		
		/// <summary>
		/// Recreates all HUDs.
		/// </summary>
		public void RecreateHUDs()
		{
			if (Application.isPlaying)
			{
				ORK.StartCoroutine(this.CreateHUDs());
			}
		}
		
		/// <summary>
		/// Creates the huds.
		/// </summary>
		/// <returns>The hu ds.</returns>
		IEnumerator CreateHUDs()
		{
			//close current huds
			if (this.hud != null)
			{
				for (int i = 0; i < this.hud.Length; i++)
				{
					this.hud[i].CloseAndUnregister();
				}
				this.hud = null;
			}
			// For one frame hud is null, so Tick and AnyHUD skip HUDs while the old ones close and
			// the new ones are not yet built.
			yield return null;
			
			//create
			this.hud = ORK.HUDs.CreateHUDs().ToArray();
		}

		#region image control

		/// <summary>
		/// Registers an image.
		/// </summary>
		/// <param name="layer">Layer.</param>
		/// <param name="id">Identifier.</param>
		/// <param name="fader">Fader.</param>
		public void AddImage(int layer, int id, ImageFader fader)
		{
			// Reusing an id clears the old fader's object before it is replaced. A layer index
			// outside the GUI layer count throws.
			if (this.imageList[layer].ContainsKey(id))
			{
				this.imageList[layer][id].ClearObject();
				this.imageList[layer][id] = fader;
			}
			else
			{
				this.imageList[layer].Add(id, fader);
			}
		}

		/// <summary>
		/// Gets an image fader from the layer.
		/// </summary>
		/// <returns>The image.</returns>
		/// <param name="layer">Layer.</param>
		/// <param name="id">Identifier.</param>
		public ImageFader GetImage(int layer, int id)
		{
			if (this.imageList[layer].ContainsKey(id))
			{
				return this.imageList[layer][id];
			}
			return null;
		}
		
		/// <summary>
		/// Remove an image from the layer.
		/// </summary>
		/// <param name="layer">Layer.</param>
		/// <param name="id">Identifier.</param>
		public void RemoveImage(int layer, int id)
		{
			if (this.imageList[layer].ContainsKey(id))
			{
				this.imageList[layer][id].ClearObject();
				this.imageList[layer].Remove(id);
			}
		}

		#endregion

		#region New UI methods
		
		/// <summary>
		/// Gets a value indicating whether the new UI is used.
		/// </summary>
		/// <value><c>true</c> if is new UI; otherwise, <c>false</c>.</value>
		public bool IsNewUI
		{
			get
			{
				return this.isNewUI;
			}
		}
		
		/// <summary>
		/// Returns a new UI layer.
		/// </summary>
		/// <returns>The layer object.</returns>
		/// <param name="index">Index.</param>
		public GameObject GetLayerObject(int index)
		{
			if (index >= 0 && index < this.layerObject.Length)
			{
				return this.layerObject[index];
			}
			return null;
		}
		
		/// <summary>
		/// Gets a new UI layer image container.
		/// </summary>
		/// <returns>The layer image object.</returns>
		/// <param name="index">Index.</param>
		public GameObject GetLayerImageObject(int index)
		{
			if (index >= 0 && index < this.layerImageObject.Length)
			{
				return this.layerImageObject[index];
			}
			return null;
		}

		/// <summary>
		/// Gets the canvas.
		/// </summary>
		/// <value>The canvas.</value>
		public Canvas Canvas
		{
			get
			{
				return this.canvas;
			}
		}
		
		/// <summary>
		/// Gets the event system.
		/// </summary>
		/// <value>The event system.</value>
		public EventSystem EventSystem
		{
			get
			{
				// Reading this property creates an EventSystem if needed, even when the canvas UI
				// is not used.
				this.CheckEventSystem();
				return this.eventSystem;
			}
		}
		
		/// <summary>
		/// Gets the notification layer.
		/// </summary>
		/// <value>The notification layer.</value>
		public GameObject NotificationLayer
		{
			get
			{
				return this.notificationObject;
			}
		}
		
		/// <summary>
		/// Gets the new UI pool.
		/// </summary>
		/// <value>The new UI pool.</value>
		public NewUIPool NewUIPool
		{
			get
			{
				return this.newUIPool;
			}
		}
		
		/// <summary>
		/// Updates the UI camera.
		/// </summary>
		public void UpdateUICamera()
		{
			// This only applies with the canvas UI in screen space camera mode. A null camera is
			// still assigned to worldCamera.
			if (ORK.GUI.IsNewUI && this.settings.newUI.useScreenSpaceCamera && this.canvas != null)
			{
				Camera cam = null;
				if (this.settings.newUI.useMainCamera)
				{
					cam = ORK.Game.Camera;
				}
				else
				{
					List<GameObject> find = this.settings.newUI.findCamera.Find(null);
					cam = ComponentHelper.GetInChildren<Camera>(find);
					if (cam == null && this.settings.newUI.mainCameraFallback)
					{
						cam = ORK.Game.Camera;
					}
				}
				this.canvas.worldCamera = cam;
				if (this.settings.newUI.nearPlaneOffset && cam != null)
				{
					// For example, a near clip of 0.3 plus planeDistance 1 places the canvas at
					// 1.3.
					this.canvas.planeDistance = cam.nearClipPlane + this.settings.newUI.planeDistance;
				}
				else
				{
					this.canvas.planeDistance = this.settings.newUI.planeDistance;
				}
			}
		}
		
		/// <summary>
		/// create UI canvas if new UI is set
		/// </summary>
		private void CreateCanvas()
		{
			// The canvas and layer objects are built once, only when the canvas UI is selected.
			// layerObject and layerImageObject stay null otherwise, so the layer getters and
			// CreateBoxObject need the canvas UI.
			if (GUISystemType.NewUI == this.settings.guiSystemType && this.canvas == null)
			{
				this.isNewUI = true;
				this.canvas = UIHelper.CreateCanvas();
				this.CheckEventSystem();
				this.newUIPool =  new NewUIPool(this.canvas.gameObject);
				this.notificationObject = UIHelper.CreateLayer("Notifications", this.canvas.gameObject);
				
				this.layerObject = new GameObject[ORK.GUILayers.Count];
				this.layerImageObject = new GameObject[ORK.GUILayers.Count];
				// Layer objects run parallel to the GUI layer indices. The fader object is created
				// on the canvas root right after its layer's object, and after all layers when no
				// fader layer exists.
				for (int i = 0; i < this.layerObject.Length; i++)
				{
					this.layerObject[i] = UIHelper.CreateLayer("Layer " + i + ": " + ORK.GUILayers.GetName(i), this.canvas.gameObject);
					this.layerImageObject[i] = UIHelper.CreateImageLayer("Images", this.layerObject[i]);
					//create screenfader
					if (this.screenFaderLayerID == i)
					{
						//create screenfader
						this.screenFader.CreateObject(this.canvas.gameObject);
					}
				}
				//create screenfader
				if (this.screenFaderLayerID == -1)
				{
					//create screenfader
					this.screenFader.CreateObject(this.canvas.gameObject);
				}
			}
		}
		
		/// <summary>
		/// Checks the event system.
		/// </summary>
		private void CheckEventSystem()
		{
			if (this.eventSystem == null)
			{
				// An EventSystem already in the scene is reused. One is created only if none
				// exists, so scenes do not end up with two.
				this.eventSystem = GameObject.FindObjectOfType<EventSystem>();
				if (this.eventSystem == null)
				{
					this.eventSystem = UIHelper.CreateEventSystem();
				}
			}
		}
		
		/// <summary>
		/// Creates a box gui object.
		/// </summary>
		/// <param name="box">Box.</param>
		private void CreateBoxObject(GUIBox box)
		{
			if (ORK.GUI.IsNewUI)
			{
				UIHelper.CreateGUIBox(box, this.layerObject[box.Settings.layerID]);
			}
		}
		
		#endregion
	}
}
