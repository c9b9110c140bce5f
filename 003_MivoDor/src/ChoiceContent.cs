using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A choice of a GUI box: a button with a content, info and title.
	/// </summary>
	public class ChoiceContent
	{
		/// <summary>
		/// The choice is a button that can be accepted.
		/// </summary>
		public bool isButton = true;

		/// <summary>
		/// The GUI box's choice icon is shown on the choice.
		/// </summary>
		public bool showChoiceIcon = false;

		/// <summary>
		/// The choice shows a tooltip.
		/// </summary>
		public bool isTooltip = false;

		/// <summary>
		/// The choice can be dragged.
		/// </summary>
		public bool isDragable = false;

		/// <summary>
		/// The choice can be dragged while inactive.
		/// </summary>
		public bool dragInactive = false;

		/// <summary>
		/// The choice can't be sorted by dragging.
		/// </summary>
		public bool noDragSort = false;

		/// <summary>
		/// The number of clicks that use the choice's drag, 0 for none.
		/// </summary>
		public int clickCount = 0;

		/// <summary>
		/// The description of the choice.
		/// </summary>
		public string description = "";

		/// <summary>
		/// The bounds of the button.
		/// </summary>
		public Rect buttonBounds;

		/// <summary>
		/// The bounds of the title.
		/// </summary>
		public Rect titleBounds;

		/// <summary>
		/// The portrait shown when the choice is selected.
		/// </summary>
		public IPortrait portrait;

		/// <summary>
		/// The HUD wrapper of the choice, e.g. the shortcut it shows.
		/// </summary>
		public HUDWrapper Data;

		/// <summary>
		/// Called when the content of the choice must be updated.
		/// </summary>
		public Notify recalculate;

		/// <summary>
		/// Registers the recalculation for changes.
		/// </summary>
		public RegisterNotify registerNotify;

		/// <summary>
		/// Unregisters the recalculation from changes.
		/// </summary>
		public RegisterNotify unregisterNotify;

		/// <summary>
		/// The new UI object of the choice.
		/// </summary>
		public GameObject gameObject;

		private GUIContent content;

		private bool active = true;

		private string info = "";

		private GUIContent title;

		private IconSizeSetting iconSize;

		private ChoiceSkin customSkin;

		private ChoicePositionSetting customPosition;

		private NewUIChoiceButtonEvents buttonEvents;

		private MultiContent contentLabel;

		private MultiContent infoLabel;

		private MultiContent titleLabel;

		private float alpha = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ChoiceContent"/> class with an empty content.
		/// </summary>
		public ChoiceContent() : this(new GUIContent(""))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ChoiceContent"/> class.
		/// </summary>
		/// <param name="content">The content.</param>
		public ChoiceContent(GUIContent content)
		{
			this.content = content;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ChoiceContent"/> class.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="active">The choice is active.</param>
		public ChoiceContent(GUIContent content, bool active)
		{
			this.content = content;
			this.active = active;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ChoiceContent"/> class.
		/// </summary>
		/// <param name="content">The content.</param>
		/// <param name="active">The choice is active.</param>
		/// <param name="info">The info.</param>
		/// <param name="title">The title.</param>
		public ChoiceContent(GUIContent content, bool active, string info, GUIContent title)
		{
			this.content = content;
			this.active = active;
			this.info = info;
			this.title = title;
		}

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		public GUIContent Content
		{
			get
			{
				return this.content;
			}
			set
			{
				this.content = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the choice is active, only active choices can be accepted.
		/// </summary>
		public bool Active
		{
			get
			{
				return this.active;
			}
			set
			{
				this.active = value;
			}
		}

		/// <summary>
		/// Gets or sets the info.
		/// </summary>
		public string Info
		{
			get
			{
				return this.info;
			}
			set
			{
				this.info = value != null ? value : "";
			}
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		public GUIContent Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		/// <summary>
		/// Gets or sets the icon size, null uses the box's icon size.
		/// </summary>
		public IconSizeSetting IconSize
		{
			get
			{
				return this.iconSize;
			}
			set
			{
				this.iconSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the custom skin of the choice.
		/// </summary>
		public ChoiceSkin CustomSkin
		{
			get
			{
				return this.customSkin;
			}
			set
			{
				this.customSkin = value;
			}
		}

		/// <summary>
		/// Gets or sets the custom position of the choice.
		/// </summary>
		public ChoicePositionSetting CustomPosition
		{
			get
			{
				return this.customPosition;
			}
			set
			{
				this.customPosition = value;
			}
		}

		/// <summary>
		/// Takes content, info and title of another choice, e.g. after a recalculation.
		/// </summary>
		/// <param name="other">The other choice.</param>
		public void UpdateContent(ChoiceContent other)
		{
			this.content = other.content;
			this.info = other.info;
			this.title = other.title;
			this.description = other.description;
		}

		/// <summary>
		/// Replaces the variable text codes of the content, info and description.
		/// </summary>
		/// <param name="handler">The variables.</param>
		public void ReplaceVariables(VariableHandler handler)
		{
			string text = this.content.text;
			TextHelper.ReplaceVariables(ref text, handler);
			this.content.text = text;
			TextHelper.ReplaceVariables(ref this.info, handler);
			TextHelper.ReplaceVariables(ref this.description, handler);
		}

		#region Bounds

		/// <summary>
		/// Creates the labels of the choice in its button bounds.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="bounds">The button bounds.</param>
		/// <param name="settings">The button settings.</param>
		/// <param name="autoHeight">The height follows the content.</param>
		public void InitContent(GUIBox box, Rect bounds, ButtonSettings settings, bool autoHeight)
		{
			this.buttonBounds = bounds;
			if(this.iconSize == null)
			{
				this.iconSize = box.IconSize;
			}
			Rect textBounds = new Rect(settings.padding.x, settings.padding.y,
				bounds.width - (settings.padding.x + settings.padding.z),
				bounds.height - (settings.padding.y + settings.padding.w));
			TextFormat format = settings.textFormat;
			if(this.title != null)
			{
				this.titleLabel = new MultiContent(this.title.text, this.title.image, null, textBounds,
					settings.lineSpacing, settings.alignment, settings.vAlignment, BoxHeightAdjustment.Auto,
					true, format, this.iconSize);
				this.titleBounds = this.titleLabel.bounds;
				textBounds.y += this.titleBounds.height;
			}
			else
			{
				this.titleLabel = null;
			}
			this.contentLabel = new MultiContent(this.content.text, this.content.image, null, textBounds,
				settings.lineSpacing, settings.alignment, settings.vAlignment,
				autoHeight ? BoxHeightAdjustment.Auto : BoxHeightAdjustment.Fix, false, format, this.iconSize);
			this.infoLabel = this.info.Length > 0 ?
				new MultiContent(this.info, null, null, textBounds, settings.lineSpacing, TextAlignment.Right,
					settings.vAlignment, BoxHeightAdjustment.Auto, true, format, this.iconSize) : null;
			float bottom = textBounds.y + this.contentLabel.bounds.height;
			if(this.Data != null)
			{
				// the HUD elements lie above, below or over the content, as the wrapper's placement sets
				Rect hudBounds = new Rect(textBounds.x, HUDWrapperPlacement.AfterContent == this.Data.placement ?
					bottom : textBounds.y, textBounds.width, 0);
				this.Data.CreateHUDContent(box, false, true, ref hudBounds);
				if(HUDWrapperPlacement.BeforeContent == this.Data.placement && hudBounds.height > textBounds.y)
				{
					this.contentLabel.ChangePosition(0, hudBounds.height - textBounds.y);
					bottom += hudBounds.height - textBounds.y;
				}
				bottom = Mathf.Max(bottom, hudBounds.height);
			}
			if(autoHeight)
			{
				this.buttonBounds.height = bottom + settings.padding.w;
			}
		}

		/// <summary>
		/// Sets the button bounds.
		/// </summary>
		/// <param name="bounds">The bounds.</param>
		public void SetBounds(Rect bounds)
		{
			this.buttonBounds = bounds;
		}

		/// <summary>
		/// Sets the position of the button.
		/// </summary>
		/// <param name="position">The position.</param>
		public void SetPosition(Vector2 position)
		{
			this.MoveX(position.x - this.buttonBounds.x);
			this.buttonBounds.y = position.y;
		}

		/// <summary>
		/// Moves the button horizontally.
		/// </summary>
		/// <param name="add">The value added.</param>
		public void MoveX(float add)
		{
			this.buttonBounds.x += add;
		}

		/// <summary>
		/// Sets the button size to the size of its content and a padding.
		/// </summary>
		/// <param name="padding">The padding (left, top, right, bottom).</param>
		public void SetToContentSize(Vector4 padding)
		{
			Vector2 size = this.GetContentSize();
			this.buttonBounds.width = size.x + padding.x + padding.z;
			this.buttonBounds.height = size.y + padding.y + padding.w;
		}

		/// <summary>
		/// Grows a size to the button size, if the button is bigger.
		/// </summary>
		/// <param name="size">The size.</param>
		public void CheckBiggestContent(ref Vector2 size)
		{
			if(size.x < this.buttonBounds.width)
			{
				size.x = this.buttonBounds.width;
			}
			if(size.y < this.buttonBounds.height)
			{
				size.y = this.buttonBounds.height;
			}
		}

		/// <summary>
		/// Gets the size of the content labels.
		/// </summary>
		/// <returns>The size.</returns>
		private Vector2 GetContentSize()
		{
			Vector2 size = Vector2.zero;
			MultiContent[] labels = new MultiContent[] { this.contentLabel, this.infoLabel, this.titleLabel };
			for(int i = 0; i < labels.Length; i++)
			{
				if(labels[i] != null)
				{
					for(int j = 0; j < labels[i].label.Count; j++)
					{
						size.x = Mathf.Max(size.x, labels[i].label[j].bounds.x + labels[i].label[j].bounds.width - labels[i].bounds.x);
					}
					size.y += labels[i] == this.infoLabel ? 0 : labels[i].bounds.height;
				}
			}
			return size;
		}

		/// <summary>
		/// Places the content vertically in the button.
		/// </summary>
		/// <param name="vAlignment">The vertical alignment of the content.</param>
		/// <param name="hasInfo">The info is aligned, too.</param>
		/// <param name="infoVAlignment">The vertical alignment of the info.</param>
		/// <param name="settings">The button settings.</param>
		public void AdjustVerticalContentPosition(VerticalTextAlignment vAlignment, bool hasInfo,
			VerticalTextAlignment infoVAlignment, ButtonSettings settings)
		{
			float free = this.buttonBounds.height - (settings.padding.y + settings.padding.w);
			if(this.contentLabel != null)
			{
				this.contentLabel.ChangePosition(0, GUIHelper.GetAlignment(free - this.contentLabel.bounds.height, vAlignment));
			}
			if(hasInfo && this.infoLabel != null)
			{
				this.infoLabel.ChangePosition(0, GUIHelper.GetAlignment(free - this.infoLabel.bounds.height, infoVAlignment));
			}
		}

		#endregion

		#region Show

		/// <summary>
		/// Sets the GUI color alpha for an inactive choice.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="selected">The choice is selected.</param>
		public void SetInactiveAlpha(GUIBox box, bool selected)
		{
			this.alpha = this.active ? 1 :
				(this.customSkin != null && this.customSkin.ownInactiveAlpha ? this.customSkin.inactiveAlpha : box.Settings.inactiveAlpha);
			Color color = GUI.color;
			color.a = this.alpha;
			GUI.color = color;
		}

		/// <summary>
		/// Sets the GUI skin of a selected choice.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="selected">The choice is selected.</param>
		public void SetSelectedSkin(GUIBox box, bool selected)
		{
			GUISkin skin = this.customSkin != null ? (GUISkin)this.customSkin.selectSkin : box.Skins.selectSkin;
			if(skin != null)
			{
				GUI.skin = skin;
			}
		}

		/// <summary>
		/// Sets the custom GUI skin of the choice.
		/// </summary>
		public void SetCustomSkin()
		{
			if(this.customSkin != null)
			{
				GUISkin skin = this.customSkin.skin;
				if(skin != null)
				{
					GUI.skin = skin;
				}
			}
		}

		/// <summary>
		/// Shows the content, info and title of the choice in its button.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		public void ShowContent(GUIBox box)
		{
			MultiContent[] labels = new MultiContent[] { this.titleLabel, this.contentLabel, this.infoLabel };
			for(int i = 0; i < labels.Length; i++)
			{
				if(labels[i] != null)
				{
					for(int j = 0; j < labels[i].label.Count; j++)
					{
						labels[i].label[j].Show();
					}
				}
			}
			if(this.Data != null && this.Data.hudContent != null)
			{
				for(int i = 0; i < this.Data.hudContent.Count; i++)
				{
					this.Data.hudContent[i].Show();
				}
			}
		}

		/// <summary>
		/// Creates the new UI object of the choice.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="name">The object name.</param>
		/// <param name="box">The GUI box.</param>
		/// <param name="index">The choice index passed to the callback.</param>
		/// <param name="selected">The choice is selected.</param>
		/// <param name="prefab">The button prefab, or null.</param>
		/// <param name="buttonSettings">The button settings.</param>
		/// <param name="events">The button events, or null.</param>
		/// <param name="parent">The parent object.</param>
		/// <param name="callback">Called with the index when the button is clicked.</param>
		public GameObject CreateObject(string name, GUIBox box, int index, bool selected, GameObject prefab,
			NewUIButtonSettings buttonSettings, NewUIChoiceButtonEvents events, GameObject parent, ButtonClick callback)
		{
			this.gameObject = prefab != null ?
				UIHelper.InstantiateObject(prefab, name, this.buttonBounds, parent) :
				UIHelper.CreateBaseObject(name, this.buttonBounds, parent);
			this.buttonEvents = events;
			if(callback != null)
			{
				UnityEngine.UI.Button button = this.gameObject.GetComponent<UnityEngine.UI.Button>();
				if(button == null)
				{
					button = this.gameObject.AddComponent<UnityEngine.UI.Button>();
				}
				button.onClick.AddListener(delegate() { callback(index); });
			}
			MultiContent[] labels = new MultiContent[] { this.titleLabel, this.contentLabel, this.infoLabel };
			for(int i = 0; i < labels.Length; i++)
			{
				if(labels[i] != null)
				{
					for(int j = 0; j < labels[i].label.Count; j++)
					{
						labels[i].label[j].CreateObject(box, this.gameObject, false, false);
					}
				}
			}
			if(this.Data != null && this.Data.hudContent != null)
			{
				for(int i = 0; i < this.Data.hudContent.Count; i++)
				{
					this.Data.hudContent[i].CreateObjects(box, this.gameObject);
				}
			}
			return this.gameObject;
		}

		/// <summary>
		/// Starts the select or deselect event of the choice's new UI button.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		/// <param name="selected">The choice starts (<c>true</c>) or stops being highlighted.</param>
		public void ButtonSelected(GUIBox box, bool selected)
		{
			if(this.buttonEvents != null)
			{
				this.StartButtonEvent(box, selected ? this.buttonEvents.selectEvent : this.buttonEvents.deselectEvent);
			}
		}

		/// <summary>
		/// Starts the accept event of the choice's new UI button.
		/// </summary>
		/// <param name="box">The GUI box.</param>
		public void ButtonAccepted(GUIBox box)
		{
			if(this.buttonEvents != null)
			{
				this.StartButtonEvent(box, this.buttonEvents.acceptEvent);
			}
		}

		/// <summary>
		/// Starts a game event with the button as starting object and the GUI box as event object.
		/// </summary>
		private void StartButtonEvent(GUIBox box, ORKGameEvent gameEvent)
		{
			if(gameEvent != null && this.gameObject != null)
			{
				ORK.GameEventTicker.StartEvent(gameEvent, box.gameObject, this.gameObject);
			}
		}

		#endregion
	}
}
