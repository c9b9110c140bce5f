using System;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// The main editor window (opened by <see cref="ORKWindow"/>): the sections with their tabs that
	/// edit the project data, the project save with backups, the GUI editor and the help texts.
	/// </summary>
	public class ORKEditorWindow : EditorWindow
	{
		/// <summary>
		/// The names of the sections, index-aligned with the sections.
		/// </summary>
		public static readonly string[] SECTIONS = new string[]
		{
			"Editor", "Base/Control", "Game", "World", "Status", "Inventory",
			"Combatants", "Battle System", "Menus", "Events"
		};

		/// <summary>
		/// The header of the help text.
		/// </summary>
		public string helpHeader = "";

		/// <summary>
		/// The help text.
		/// </summary>
		public string helpText = "";

		/// <summary>
		/// The additional help information.
		/// </summary>
		public string helpInfo = "";

		/// <summary>
		/// The language that is edited.
		/// </summary>
		public int editLanguage = 0;

		/// <summary>
		/// The width of the data lists of the tabs.
		/// </summary>
		public EditorDragData tabListDrag = new EditorDragData(200);

		/// <summary>
		/// The height of the event node editor.
		/// </summary>
		public EditorDragData eventDrag = new EditorDragData(300);

		/// <summary>
		/// The height of the formula node editor.
		/// </summary>
		public EditorDragData formulaDrag = new EditorDragData(300);

		/// <summary>
		/// The height of the help text.
		/// </summary>
		public EditorDragData helpDrag = new EditorDragData(100);

		/// <summary>
		/// The width of the settings of the GUI editor.
		/// </summary>
		public EditorDragData guiEditorDrag = new EditorDragData(300);

		/// <summary>
		/// Set after a project save: the backups are checked again.
		/// </summary>
		public bool checkBackups = true;

		/// <summary>
		/// The status value development that is edited (null if none).
		/// </summary>
		public EditorStatusDevelopment statDev = null;

		/// <summary>
		/// Ctrl+C was pressed (used by the text area that handles it).
		/// </summary>
		public bool CTRL_C = false;

		/// <summary>
		/// Ctrl+X was pressed (used by the text area that handles it).
		/// </summary>
		public bool CTRL_X = false;

		/// <summary>
		/// Ctrl+V was pressed (used by the text area that handles it).
		/// </summary>
		public bool CTRL_V = false;

		/// <summary>
		/// Ctrl+A was pressed (used by the text area that handles it).
		/// </summary>
		public bool CTRL_A = false;

		/// <summary>
		/// The index of the shown section.
		/// </summary>
		public int section = 0;

		private ORKEditorSection[] sections;

		private EventsSection eventsSection;

		private EditorSecurity security = new EditorSecurity();

		private ORKProjectAsset loadedProject;

		private ProjectSaveHandler saveHandler;

		private ORKGUIEditor guiEditor;

		private Texture2D logo;

		private Vector2 helpScroll = Vector2.zero;

		/// <summary>
		/// The edition limits.
		/// </summary>
		public EditorSecurity Security
		{
			get { return this.security; }
		}

		/// <summary>
		/// The sections, index-aligned with <see cref="SECTIONS"/>.
		/// </summary>
		public ORKEditorSection[] Sections
		{
			get
			{
				this.CreateSections();
				return this.sections;
			}
		}

		/// <summary>
		/// The tab that is shown in the current section.
		/// </summary>
		public ORKEditorTab CurrentTab
		{
			get
			{
				ORKEditorTab[] tabs = this.Sections[this.section].TABS;
				int index = this.sections[this.section].GetIndex();
				return index >= 0 && index < tabs.Length ? tabs[index] : null;
			}
		}

		private void OnEnable()
		{
			this.CreateSections();
		}

		private void CreateSections()
		{
			if(this.sections == null)
			{
				this.eventsSection = new EventsSection();
				this.sections = new ORKEditorSection[]
				{
					new EditorSection(), new BaseSection(), new GameSection(), new WorldSection(),
					new StatusSection(), new InventorySection(), new CombatantsSection(),
					new BattleSystemSection(), new MenusSection(), this.eventsSection
				};
				this.loadedProject = ORK.Instantiated ? ORK.Data.ProjectAsset : null;
			}
		}

		#region GUI
		/// <summary>
		/// Shows the window: the section toolbar, the subsections, the current tab and the help.
		/// </summary>
		public void OnGUI()
		{
			this.CreateSections();
			this.CheckProject();
			this.CheckKeys();

			if(this.saveHandler != null)
			{
				if(this.saveHandler.ShowGUI(this))
				{
					this.saveHandler = null;
				}
			}
			else if(this.statDev != null)
			{
				if(this.statDev.Show())
				{
					this.statDev = null;
				}
			}
			else if(this.guiEditor != null)
			{
				if(this.guiEditor.Show())
				{
					this.guiEditor = null;
				}
			}
			else
			{
				EditorGUILayout.BeginHorizontal();
				this.section = GUILayout.Toolbar(this.section, ORKEditorWindow.SECTIONS);
				if(ORKEditor.ShowButton(new GUIContent("Save Project", EditorContent.Instance.SaveIcon),
					"Saves the project (a backup of the last save is created).", "", GUILayout.ExpandWidth(false)))
				{
					this.SaveProject();
				}
				EditorGUILayout.EndHorizontal();

				EditorGUILayout.BeginHorizontal();
				EditorGUILayout.BeginVertical(GUILayout.Width(150));
				if(this.sections[this.section] == this.eventsSection)
				{
					this.eventsSection.ShowEventSaveButtons();
				}
				this.sections[this.section].ShowSubsection();
				EditorGUILayout.EndVertical();
				EditorGUILayout.BeginVertical();
				this.sections[this.section].ShowTab();
				EditorGUILayout.EndVertical();
				EditorGUILayout.EndHorizontal();

				if(ORK.EditorSettings.editorHelpType != EditorHelpTypes.None)
				{
					this.HelpDrag();
					ORKEditor.ShowEditorHelp(ref this.helpScroll, this.position.width, this.helpDrag.value);
				}
			}
		}

		/// <summary>
		/// Shows the logo.
		/// </summary>
		public void ShowLogo()
		{
			if(this.logo == null)
			{
				this.logo = EditorContent.LoadImage(typeof(ORKEditorWindow).Assembly.GetManifestResourceStream(
					"MivoDor.Editor.Images.Logo.png"), 300, 100);
			}
			GUILayout.Label(this.logo);
		}

		/// <summary>
		/// Opens the GUI editor (it replaces the sections until it is closed).
		/// </summary>
		public void OpenGUIEditor(ORKGUIEditor editor)
		{
			this.guiEditor = editor;
		}

		/// <summary>
		/// Shows the tab of the data type with the data of the index.
		/// </summary>
		public void EditSetting(ORKDataType type, int index)
		{
			for(int i = 0; i < this.Sections.Length; i++)
			{
				ORKEditorTab[] tabs = this.sections[i].TABS;
				for(int j = 0; j < tabs.Length; j++)
				{
					if(tabs[j].DataType == type)
					{
						this.section = i;
						this.sections[i].SetIndex(j);
						tabs[j].index = index;
						this.Repaint();
						return;
					}
				}
			}
		}
		#endregion

		#region Project and events
		/// <summary>
		/// Opens the save panel of the project (it lists the changes and saves on 'Ok').
		/// </summary>
		public void SaveProject()
		{
			this.saveHandler = new ProjectSaveHandler();
			this.saveHandler.Init();
		}

		/// <summary>
		/// Updates the data references of the open event for the data changes.
		/// </summary>
		public void UpdateEditorEvent()
		{
			this.CreateSections();
			this.eventsSection.ChangeEditorEvent();
		}

		/// <summary>
		/// Opens an event asset in the events section.
		/// </summary>
		public void LoadEventFile(ORKEventAsset eventAsset)
		{
			this.CreateSections();
			this.section = Array.IndexOf(this.sections, this.eventsSection);
			this.eventsSection.LoadFile(eventAsset);
		}

		/// <summary>
		/// Reloads the data when another project was loaded, keeping the shown tab.
		/// </summary>
		private void CheckProject()
		{
			if(ORK.Instantiated && ORK.Data.ProjectAsset != this.loadedProject)
			{
				ORKEditorSection current = this.sections[this.section];
				int sub = current.GetIndex();
				int tab = current.GetTabIndex();
				float scroll = current.GetTabYScroll();

				this.loadedProject = ORK.Data.ProjectAsset;
				ORK.Initialize(this.loadedProject);
				ORKEditorAsset asset = ORKAssetHelper.LoadEditorAsset(false);
				asset.LastProject = this.loadedProject;
				ORKAssetHelper.SaveEditorAsset(asset);
				for(int i = 0; i < this.sections.Length; i++)
				{
					this.sections[i].Reloaded();
				}
				current.SetIndex(sub, tab, scroll);
				this.checkBackups = true;
			}
		}

		/// <summary>
		/// Remembers the clipboard keys pressed with control (or command).
		/// </summary>
		private void CheckKeys()
		{
			Event e = Event.current;
			if(e != null && e.type == EventType.KeyDown && e.control)
			{
				if(KeyCode.C == e.keyCode)
				{
					this.CTRL_C = true;
				}
				else if(KeyCode.X == e.keyCode)
				{
					this.CTRL_X = true;
				}
				else if(KeyCode.V == e.keyCode)
				{
					this.CTRL_V = true;
				}
				else if(KeyCode.A == e.keyCode)
				{
					this.CTRL_A = true;
				}
			}
		}
		#endregion

		#region Drag bars
		/// <summary>
		/// Shows the drag bar of the width of the data lists.
		/// </summary>
		public void TabListDrag()
		{
			this.Drag(this.tabListDrag, true, false);
		}

		/// <summary>
		/// Shows the drag bar of the height of the event node editor.
		/// </summary>
		public void EventDrag()
		{
			this.Drag(this.eventDrag, false, false);
		}

		/// <summary>
		/// Shows the drag bar of the height of the formula node editor.
		/// </summary>
		public void FormulaDrag()
		{
			this.Drag(this.formulaDrag, false, false);
		}

		/// <summary>
		/// Shows the drag bar of the height of the help text (below the bar).
		/// </summary>
		public void HelpDrag()
		{
			this.Drag(this.helpDrag, false, true);
		}

		/// <summary>
		/// Shows the drag bar of the width of the GUI editor's settings.
		/// </summary>
		public void GUIEditorDrag()
		{
			this.Drag(this.guiEditorDrag, true, false);
		}

		/// <summary>
		/// Sets the drag bars to their default positions.
		/// </summary>
		public void ResetDrags()
		{
			this.tabListDrag.value = 200;
			this.eventDrag.value = 300;
			this.formulaDrag.value = 300;
			this.helpDrag.value = 100;
			this.guiEditorDrag.value = 300;
		}

		/// <summary>
		/// Shows a drag bar and changes its value by dragging it with the mouse.
		/// </summary>
		/// <param name="drag">The drag data.</param>
		/// <param name="horizontal">Dragged horizontally (a width), else vertically (a height).</param>
		/// <param name="invert">The value grows when dragging left/up (the area is behind the bar).</param>
		private void Drag(EditorDragData drag, bool horizontal, bool invert)
		{
			if(horizontal)
			{
				GUILayout.Box("", GUILayout.Width(4), GUILayout.ExpandHeight(true));
			}
			else
			{
				GUILayout.Box("", GUILayout.Height(4), GUILayout.ExpandWidth(true));
			}
			Event e = Event.current;
			if(e == null)
			{
				return;
			}
			if(EventType.Repaint == e.type)
			{
				drag.rect = GUILayoutUtility.GetLastRect();
			}
			EditorGUIUtility.AddCursorRect(drag.rect, horizontal ? MouseCursor.ResizeHorizontal : MouseCursor.ResizeVertical);
			float position = horizontal ? e.mousePosition.x : e.mousePosition.y;
			if(EventType.MouseDown == e.type && drag.rect.Contains(e.mousePosition))
			{
				drag.isDragging = true;
				drag.lastMove = position;
				e.Use();
			}
			else if(drag.isDragging && EventType.MouseDrag == e.type)
			{
				drag.value += invert ? drag.lastMove - position : position - drag.lastMove;
				if(drag.value < 50)
				{
					drag.value = 50;
				}
				drag.lastMove = position;
				this.Repaint();
				e.Use();
			}
			else if(drag.isDragging && EventType.MouseUp == e.type)
			{
				drag.isDragging = false;
			}
		}
		#endregion
	}
}
