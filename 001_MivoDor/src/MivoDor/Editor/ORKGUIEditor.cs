/*
 * Previews a GUI box or HUD layout at the game's default screen size in an editor panel, and lets
 * the user move, resize and snap its rectangles with the mouse. ORKGUIEditor picks a
 * SettingsGUIEditor subclass from the type of settings it is given. On each pass it draws the
 * toolbar, a settings column and a scrollable preview over an optional grid, then rebuilds the box
 * through CreateBox whenever GUI.changed is set. SettingsGUIEditor keeps the drag state that its
 * interaction helpers share: the name of the rect being dragged and the handle being held. Each
 * helper draws its rect when it is hovered, dragged or forced, reads the current mouse event and
 * edits the rect through ref. It calls back into the parent editor for drawing bounds, snapping to
 * the grid and reading the grid size.
 */
using System;
using System.Reflection;
using MivoDor;
using MivoDor.Behaviours;
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
	/// <summary>
	/// Shows a GUIBox editor.
	/// </summary>
	public class ORKGUIEditor
	{
		/// <summary>
		/// Colors handed to Grid when it is built in Show; because the grid is cached, a change
		/// here only shows once the grid is rebuilt, for example after the grid size changes.
		/// </summary>
		private static Color COLOR_GRID_LINE = new Color(0.6f, 0.6f, 0.6f, 1);
		private static Color COLOR_GRID_LINE_FULL = new Color(0.3f, 0.3f, 0.3f, 1);
		private static Color COLOR_GRID_BACKGROUND = new Color(0.53f, 0.615f, 0.71f, 1);
		
		/// <summary>
		/// Built lazily in Show and set back to null when the grid size slider changes, so the next
		/// pass rebuilds it with the new spacing.
		/// </summary>
		private Grid grid = null;
		/// <summary>
		/// Starts at the default screen size and is recomputed from viewBounds and the scroll
		/// offset on every pass that shows the grid; the interaction helpers use it as the area
		/// where the drag cursor applies.
		/// </summary>
		public Rect screenBounds;
		/// <summary>
		/// Rect of the preview scroll view, captured only on Repaint events, so layout passes use
		/// the value from the previous repaint.
		/// </summary>
		private Rect viewBounds;
		private GUIStyle selectionBoxStyle;

		/// <summary>
		/// Scroll offset of the preview; Show sets GUI.changed when it moves, so the box is rebuilt
		/// after scrolling.
		/// </summary>
		private Vector2 editorScroll = Vector2.zero;
		private Vector2 helpScroll = Vector2.zero;

		private Vector2 settingsScroll = Vector2.zero;
	
		private bool showGrid = true;
		public bool snapToGrid = true;
		/// <summary>
		/// Grid spacing in pixels, kept within 5 to 100 by the slider in Show; it is also the
		/// divisor in SnapToGrid and the size a rect gets when a drag shrinks it below 1 pixel.
		/// </summary>
		public int gridSize = 10;

		/// <summary>
		/// Passed to both CreateBox and ShowWYSIWYG, so toggling it changes how the box is built
		/// and how it is shown.
		/// </summary>
		private bool forceSize = true;
		private bool allWires = false;
		
		/// <summary>
		/// Set in the constructor from the settings type; box creation, the toolbar, the settings
		/// column and the preview overlay are all delegated to it.
		/// </summary>
		private SettingsGUIEditor settings;
		
		private BaseEditor baseEditor;
		/// <summary>
		/// Rebuilt from settings at construction and after any pass that sets GUI.changed; drawn in
		/// the preview only when not null.
		/// </summary>
		private GUIBox box;
		
		public GUIBox Box
		{
			get
			{
				return this.box;
			}
		}
		
		private GUIContent showGridContent = new GUIContent("Show Grid");
		private GUIContent snapToGridContent = new GUIContent("Snap to Grid");
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.ORKGUIEditor"/> class.
		/// </summary>
		/// <param name="baseSettings">Base settings.</param>
		/// <param name="baseEditor">Base editor.</param>
		public ORKGUIEditor(BaseData baseSettings, BaseEditor baseEditor)
		{
			// Only GUIBoxSetting and HUDSetting are matched here, and the CreateBox call below
			// relies on one of them having set settings.
			if(baseSettings is GUIBoxSetting)
			{
				this.settings = new GUIBoxGUIEditor(baseSettings as GUIBoxSetting, this);
			}
			else if(baseSettings is HUDSetting)
			{
				this.settings = new HUDGUIEditor(baseSettings as HUDSetting, this);
			}
			
			this.baseEditor = baseEditor;
			
			// The first box is built with forceSize at its starting value of true.
			this.box = settings.CreateBox(this.forceSize);
			
			// Holds the default screen rect until the first pass with the grid shown replaces it
			// with the scrolled view position.
			this.screenBounds = new Rect(0, 0, ORK.GameSettings.defaultScreen.x, ORK.GameSettings.defaultScreen.y);
      
			// The icons and the selection box texture are read from resources embedded in the
			// executing assembly and loaded at 24 by 24.
			Assembly assembly = Assembly.GetExecutingAssembly();
			
			this.showGridContent.image = EditorContent.LoadImage(assembly.GetManifestResourceStream("MivoDor.Editor.Images.Icons.Nodes.ShowGrid.png"), 24, 24);
			this.snapToGridContent.image = EditorContent.LoadImage(assembly.GetManifestResourceStream("MivoDor.Editor.Images.Icons.Nodes.SnapToGrid.png"), 24, 24);
			
			// Copies the skin's box style; the 7 pixel border keeps the texture's edges from
			// stretching when the box is scaled, and the 3 pixel overflow draws the frame slightly
			// outside the rect.
			this.selectionBoxStyle = new GUIStyle(GUI.skin.box);
			this.selectionBoxStyle.normal.background = EditorContent.LoadImage(assembly.GetManifestResourceStream("MivoDor.Editor.Images.GUI.GUIEditorBox.png"), 24, 24);
			this.selectionBoxStyle.border = new RectOffset(7, 7, 7, 7);
			this.selectionBoxStyle.overflow = new RectOffset(3, 3, 3, 3);
		}
		
		/// <summary>
		/// Makes the editor displayable.
		/// </summary>
		/// <returns><c>true</c> when close is clicked.</returns>
		public bool Show()
		{
			// Saved so that the UI matrix, applied only while the preview is drawn, can be
			// restored before the sizing label and the end of the scroll view.
			Matrix4x4 tmpMatrix = GUI.matrix;
			bool close = false;
			
			EditorGUILayout.BeginVertical();

			EditorGUILayout.BeginHorizontal(EditorContent.Instance.BoxSlimStyle);

			ORKEditor.ToggleButtonNoName(
				this.showGridContent, ref this.showGrid, "Display the background grid.", "");
			ORKEditor.ToggleButtonNoName(
				this.snapToGridContent, ref this.snapToGrid, "Place rects on the grid.", "");

			// The size slider appears only while the grid is shown; comparing against the old
			// value drops the cached grid so it is rebuilt at the new spacing.
			if(this.showGrid)
			{
				int tmp = this.gridSize;

				ORKEditor.BeginSetting("Grid Size");
				ORKEditor.Label("Grid Size");
				this.gridSize = EditorGUILayout.IntSlider(this.gridSize, 5, 100, 
					ORKEditor.W_MEDIUM_BUTTON);
				ORKEditor.EndSetting("Grid Size",
					"Change the size of the grid (5 to 100).", "");

				if(tmp != this.gridSize)
				{
					this.grid = null;
				}
			}

			EditorGUILayout.Separator();

			ORKEditor.ToggleButton("Force Size", ref this.forceSize,
				"Force the actual size of the bounds.\n"
				+ "'Auto' adjustments will be ignored.",
				"");

			ORKEditor.ToggleButton("All Wires", ref this.allWires,
				"Show all available wire boxes even when the mouse is not above them.", "");

			EditorGUILayout.Separator();

      this.settings.ShowToolbar(this.baseEditor);

			GUILayout.FlexibleSpace();

      EditorGUILayout.EndHorizontal();

			EditorGUILayout.BeginHorizontal();

			// The width of the settings column follows the draggable divider stored on the window.
			EditorGUILayout.BeginVertical(GUILayout.Width(ORKWindow.Instance().guiEditorDrag.value));

			this.baseEditor.ClearShow();

			if(ORKEditor.Button(new GUIContent("Close GUI Editor",
				EditorContent.Instance.CancelIcon),
				"Closes the GUI Editor.", ""))
			{
				close = true;
			}

			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

			this.settings.ShowSettings(this.baseEditor);

			EditorGUILayout.EndScrollView();

			ORKWindow.Instance().HelpDrag();

			// The help panel is drawn unless help is turned off, sized from both the column
			// divider and the help divider.
			if(ORK.EditorSettings.editorHelpType != EditorHelpTypes.None)
			{
				ORKEditor.ShowEditorHelp(ref this.helpScroll,
					ORKWindow.Instance().guiEditorDrag.value,
					ORKWindow.Instance().helpDrag.value);
			}

			EditorGUILayout.EndVertical();

			ORKWindow.Instance().GUIEditorDrag();

			EditorGUILayout.BeginVertical();

			// The grid is drawn before the scroll view begins, so it sits behind the preview.
			if(this.showGrid)
			{
				if(this.grid == null)
				{
					this.grid = new Grid(this.gridSize * 4, 4,
						COLOR_GRID_LINE, COLOR_GRID_LINE_FULL, COLOR_GRID_BACKGROUND);
				}
				
				// The grid origin moves against the scroll offset; for example, viewBounds.x 300
				// and a scroll of 50 give screenBounds.x 251, and the width grows by the same 50
				// so the grid still reaches the right edge of the view.
				this.screenBounds.x = 1 + this.viewBounds.x - this.editorScroll.x;
				this.screenBounds.y = 1 + this.viewBounds.y - this.editorScroll.y;
				this.screenBounds.width = this.editorScroll.x + this.viewBounds.width;
				this.screenBounds.height = this.editorScroll.y + this.viewBounds.height;
				
				grid.SetBounds(this.screenBounds, this.viewBounds);
				
				grid.ShowGrid();
			}

			// A change in scroll offset counts as a change, so the box is rebuilt at the end of
			// the pass.
			Vector2 tmpScroll = this.editorScroll;
			this.editorScroll = EditorGUILayout.BeginScrollView(this.editorScroll);

			if(tmpScroll != this.editorScroll)
			{
				GUI.changed = true;
			}
				
			// The UI matrix is applied only to the preview so it is scaled the same way as
			// in the game.
			GUI.matrix = ORK.Core.UIMatrix.Matrix;
			// A red frame marks the game's default screen and is labelled with its size; it is
			// drawn under the UI matrix like the box itself.
			this.ShowBounds(new Rect(0, 0, ORK.GameSettings.defaultScreen.x, ORK.GameSettings.defaultScreen.y),
				"Screen Width: "+ORK.GameSettings.defaultScreen.x+
				"\nScreen Height: "+ORK.GameSettings.defaultScreen.y, Color.red);

			// The box is drawn before ShowWYSIWYG, so the subclass's frames and handles appear on
			// top of it.
			if(this.box != null)
			{
				this.box.ShowGUI();
			}
			
			this.settings.ShowWYSIWYG(this.forceSize, this.allWires);
			// The matrix is restored before the sizing label so layout space is measured unscaled.
			GUI.matrix = tmpMatrix;
			
			// The empty label, sized to the default screen, gives the scroll view its content
			// size, so scrolling reaches every part of the screen area.
			GUILayout.Label("", GUILayout.Width(ORK.GameSettings.defaultScreen.x),
				GUILayout.Height(ORK.GameSettings.defaultScreen.y));
			
			EditorGUILayout.EndScrollView();
			
			// GetLastRect returns reliable values only on Repaint; at this point it gives the rect
			// of the scroll view that just ended.
			if(Event.current.type == EventType.Repaint)
			{
				this.viewBounds = GUILayoutUtility.GetLastRect();
			}

			EditorGUILayout.EndVertical();
			
			EditorGUILayout.EndHorizontal();
			EditorGUILayout.EndVertical();
			
			// Any change in this pass, whether from a slider, toggle, scroll or drag, rebuilds the
			// box from the settings so the preview matches the edited values on the next pass.
			if(GUI.changed)
			{
				this.box = this.settings.CreateBox(this.forceSize);
			}
			
			return close;
		}
		
		/// <summary>
		/// Shows the bounds.
		/// </summary>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="color">Color.</param>
		public void ShowBounds(Rect bounds, string name, Color color)
		{
			// The background tint is restored afterwards, but the style's text color keeps the
			// last color used; every call sets it again before drawing.
			Color c = GUI.backgroundColor;
			GUI.backgroundColor = color;
			
			this.selectionBoxStyle.normal.textColor = color;
			GUI.Box(bounds, name, this.selectionBoxStyle);
			
			GUI.backgroundColor = c;
		}
		
		/// <summary>
		/// Snaps a rect to the grid.
		/// </summary>
		/// <param name="bounds">Bounds.</param>
		public void SnapToGrid(ref Rect bounds)
		{
			// Each of x, y, width and height is rounded to the nearest multiple of gridSize.
			// Mathf.Round sends halves to the even number, so with a grid of 10, x 23 becomes 20,
			// x 25 becomes 20, x 35 becomes 40, and a width of 4 becomes 0.
			bounds.x = Mathf.Round(bounds.x / this.gridSize) * this.gridSize;
			bounds.y = Mathf.Round(bounds.y / this.gridSize) * this.gridSize;
			bounds.width = Mathf.Round(bounds.width / this.gridSize) * this.gridSize;
			bounds.height = Mathf.Round(bounds.height / this.gridSize) * this.gridSize;
		}
	}
	
	/// <summary>
	/// Settings GUI editor.
	/// </summary>
	public abstract class SettingsGUIEditor
  {
		/// <summary>
		/// The drag size.
		/// </summary>
    protected static int DRAG_SIZE = 5;


    /// <summary>
    /// Every interaction helper draws through this editor and reads its snapping flag, grid size
    /// and screen bounds, so it must be set before any of them runs.
    /// </summary>
    protected ORKGUIEditor parentEditor;

		/// <summary>
		/// Name of the rect being dragged, or "" when none is. Only one rect drags at a time, and
		/// rects drawn in the same editor need distinct names, because every helper called with the
		/// dragged name follows the mouse.
		/// </summary>
		protected string dragging = "";

		/// <summary>
		/// Handle chosen while hovering and kept for the whole drag; MiddleCenter means the whole
		/// rect moves.
		/// </summary>
		protected TextAnchor dragType = TextAnchor.MiddleCenter;
		
		/// <summary>
		/// Creates the box.
		/// </summary>
		/// <returns>The box.</returns>
		/// <param name="forceSize">Force size.</param>
		public abstract GUIBox CreateBox(bool forceSize);

		/// <summary>
		/// Shows the toolbar.
		/// </summary>
		public abstract void ShowToolbar(BaseEditor baseEditor);
		
		/// <summary>
		/// Shows the GUI editor.
		/// </summary>
		public abstract void ShowWYSIWYG(bool forceSize, bool allWires);
		
		/// <summary>
		/// Shows the settings.
		/// </summary>
		public abstract void ShowSettings(BaseEditor baseEditor);
		
		/// <summary>
		/// Gets the type of the cursor.
		/// </summary>
		/// <returns>The cursor type.</returns>
		protected MouseCursor GetCursorType()
		{
			// Corners on the same diagonal share a cursor, as do opposite edges; MiddleCenter
			// falls through to the move arrow, and Arrow is returned whenever nothing is being
			// dragged.
			if(dragging != "")
			{
				if(TextAnchor.UpperLeft == this.dragType || TextAnchor.LowerRight == this.dragType)
				{
					return MouseCursor.ResizeUpLeft;
				}
				else if(TextAnchor.UpperRight == this.dragType || TextAnchor.LowerLeft == this.dragType)
				{
					return MouseCursor.ResizeUpRight;
				}
				else if(TextAnchor.UpperCenter == this.dragType || TextAnchor.LowerCenter == this.dragType)
				{
					return MouseCursor.ResizeVertical;
				}
				else if(TextAnchor.MiddleLeft == this.dragType || TextAnchor.MiddleRight == this.dragType)
				{
					return MouseCursor.ResizeHorizontal;
				}
				else
				{
					return MouseCursor.MoveArrow;
				}
			}
			return MouseCursor.Arrow;
		}
		
		/// <summary>
		/// Relatives to rect interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="boxAnchor">Box anchor.</param>
		/// <param name="color">Color.</param>
		/// <param name="isRelative">If set to <c>true</c> is relative.</param>
		/// <param name="relativeTo">Relative to.</param>
		/// <param name="relativeToBounds">Relative to bounds.</param>
		/// <param name="relativeToBoundsAnchor">Relative to bounds anchor.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool RelativeRectInteraction(ref Rect bounds, string name,
			TextAnchor boxAnchor, Color color,
			bool isRelative, TextAnchor relativeTo, Rect relativeToBounds,
			TextAnchor relativeToBoundsAnchor, bool forceShow)
		{
			bool returnValue = false;
			
			// Stored bounds are relative to an anchor point of relativeToBounds. The reference
			// rect is first shifted by its own anchor; it is a copy, so the caller's rect is not
			// changed. The rect is then moved into preview coordinates for the interaction, and
			// afterwards the same anchor offset is subtracted so the stored value stays relative.
			if(isRelative)
			{
				GUIHelper.GetRectAnchor(ref relativeToBounds,
					-relativeToBounds.width, -relativeToBounds.height,
					relativeToBoundsAnchor);
				
				Vector2 anchor = GUIHelper.GetRectAnchor(relativeToBounds, relativeTo);
				
				bounds.x += anchor.x;
				bounds.y += anchor.y;
			}
			
			returnValue = AnchorRectInteraction(ref bounds, name, boxAnchor, color, forceShow);
			
			if(isRelative)
			{
				Vector2 anchor = GUIHelper.GetRectAnchor(relativeToBounds, relativeTo);
				
				bounds.x -= anchor.x;
				bounds.y -= anchor.y;
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Anchors the rect interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="boxAnchor">Box anchor.</param>
		/// <param name="color">Color.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool AnchorRectInteraction(ref Rect bounds, string name,
			TextAnchor boxAnchor,Color color, bool forceShow)
		{
			bool returnValue = false;
			
			// Shifts bounds by its own size according to boxAnchor so the interaction works on the
			// rect where it is drawn, then reverses the shift. The reverse uses the width and
			// height after the interaction, which may have changed during a resize.
			GUIHelper.GetRectAnchor(ref bounds, -bounds.width, -bounds.height, boxAnchor);
			
			returnValue = RectInteraction(ref bounds, name, color, forceShow);
			
			GUIHelper.GetRectAnchorReverse(ref bounds, -bounds.width, -bounds.height, boxAnchor);
			
			return returnValue;
		}
		
		/// <summary>
		/// Rect interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="color">Color.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool RectInteraction(ref Rect bounds, string name, Color color, bool forceShow)
		{
			// The result is true while the rect is hovered or dragged, not only when a value
			// changed; callers use it to know the rect is active.
			bool returnValue = false;
			
			// While dragging, the cursor covers the whole screen bounds so it stays in place even
			// when the mouse moves ahead of the rect.
			if(dragging == name)
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				EditorGUIUtility.AddCursorRect(parentEditor.screenBounds, GetCursorType());
				
				if(Event.current.type == EventType.MouseDrag)
				{
					// Left and top handles move the origin by the mouse delta and shrink the size
					// by the same amount, so the opposite edge stays put. For example, UpperLeft
					// with a delta of (5, -3) adds 5 to x, subtracts 3 from y, subtracts 5 from
					// width and adds 3 to height.
					if(TextAnchor.UpperLeft == this.dragType)
					{
						bounds.x += Event.current.delta.x;
						bounds.y += Event.current.delta.y;

						bounds.width -= Event.current.delta.x;
						bounds.height -= Event.current.delta.y;
					}
					else if(TextAnchor.UpperCenter == this.dragType)
					{
						bounds.y += Event.current.delta.y;
						
						bounds.height -= Event.current.delta.y;
					}
					else if(TextAnchor.UpperRight == this.dragType)
					{
						bounds.y += Event.current.delta.y;
						
						bounds.width += Event.current.delta.x;
						bounds.height -= Event.current.delta.y;
					}
					else if(TextAnchor.MiddleLeft == this.dragType)
					{
						bounds.x += Event.current.delta.x;
						
						bounds.width -= Event.current.delta.x;
					}
					else if(TextAnchor.MiddleCenter == this.dragType)
					{
						bounds.x += Event.current.delta.x;
						bounds.y += Event.current.delta.y;
					}
					else if(TextAnchor.MiddleRight == this.dragType)
					{
						bounds.width += Event.current.delta.x;
					}
					else if(TextAnchor.LowerLeft == this.dragType)
					{
						bounds.x += Event.current.delta.x;
						
						bounds.width -= Event.current.delta.x;
						bounds.height += Event.current.delta.y;
					}
					else if(TextAnchor.LowerCenter == this.dragType)
					{
						bounds.height += Event.current.delta.y;
					}
					else if(TextAnchor.LowerRight == this.dragType)
					{
						bounds.width += Event.current.delta.x;
						bounds.height += Event.current.delta.y;
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				else if(Event.current.type == EventType.MouseUp
					|| Event.current.type == EventType.Ignore)
				{
					dragging = "";
					
					if(parentEditor.snapToGrid)
					{
						parentEditor.SnapToGrid(ref bounds);
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				
				// This runs after snapping on every pass of a drag, so a side dragged past the
				// opposite edge, or a size snapped to 0, is reset to one grid step.
				if(bounds.width < 1)
				{
					bounds.width = parentEditor.gridSize;
				}
				if(bounds.height < 1)
				{
					bounds.height = parentEditor.gridSize;
				}
			}
			else if(dragging == "" && bounds.Contains(Event.current.mousePosition))
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				Rect topLeft = new Rect(bounds.x, bounds.y, DRAG_SIZE, DRAG_SIZE);
				
				Rect topCenter = new Rect(bounds.x + DRAG_SIZE, bounds.y,
					bounds.width - DRAG_SIZE * 2, DRAG_SIZE);
				
				Rect topRight = new Rect(bounds.x + bounds.width - DRAG_SIZE,
					bounds.y, DRAG_SIZE, DRAG_SIZE);
				
				Rect middleLeft = new Rect(bounds.x, bounds.y + DRAG_SIZE,
					DRAG_SIZE, bounds.height - DRAG_SIZE * 2);
				
				Rect middleRight = new Rect(bounds.x + bounds.width - DRAG_SIZE,
					bounds.y + DRAG_SIZE, DRAG_SIZE, bounds.height - DRAG_SIZE * 2);
				
				Rect bottomLeft = new Rect(bounds.x,
					bounds.y + bounds.height-DRAG_SIZE, DRAG_SIZE, DRAG_SIZE);
				
				Rect bottomCenter = new Rect(bounds.x + DRAG_SIZE, bounds.y + bounds.height - DRAG_SIZE,
					bounds.width - DRAG_SIZE * 2, DRAG_SIZE);
				
				Rect bottomRight = new Rect(bounds.x + bounds.width - DRAG_SIZE, bounds.y + bounds.height - DRAG_SIZE,
					DRAG_SIZE, DRAG_SIZE);
				
				// The handles are tested in a fixed order, corners before the edges that follow
				// them, and the first match sets both the handle and its cursor.
				if(topLeft.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.UpperLeft;
					
					EditorGUIUtility.AddCursorRect(topLeft, MouseCursor.ResizeUpLeft);
				}
				else if(topCenter.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.UpperCenter;
					
					EditorGUIUtility.AddCursorRect(topCenter, MouseCursor.ResizeVertical);
				}
				else if(topRight.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.UpperRight;
					
					EditorGUIUtility.AddCursorRect(topRight, MouseCursor.ResizeUpRight);
				}
				else if(middleLeft.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.MiddleLeft;
					
					EditorGUIUtility.AddCursorRect(middleLeft, MouseCursor.ResizeHorizontal);
				}
				else if(middleRight.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.MiddleRight;

					EditorGUIUtility.AddCursorRect(middleRight, MouseCursor.ResizeHorizontal);
				}
				else if(bottomLeft.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.LowerLeft;
					
					EditorGUIUtility.AddCursorRect(bottomLeft, MouseCursor.ResizeUpRight);
				}
				else if(bottomCenter.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.LowerCenter;
					
					EditorGUIUtility.AddCursorRect(bottomCenter, MouseCursor.ResizeVertical);
				}
				else if(bottomRight.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.LowerRight;
					
					EditorGUIUtility.AddCursorRect(bottomRight, MouseCursor.ResizeUpLeft);
				}
				else
				{
					this.dragType = TextAnchor.MiddleCenter;
					
					EditorGUIUtility.AddCursorRect(bounds, MouseCursor.MoveArrow);
				}
				
				// Only the left button starts a drag, and it uses the handle chosen above in this
				// same event; using the event keeps other controls from also reacting to the
				// click.
				if(Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					dragging = name;
					
					Event.current.Use();
				}
			}
			else if(forceShow)
			{
				parentEditor.ShowBounds(bounds, name, color);
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Moves the rect interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="color">Color.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool MoveRectInteraction(ref Rect bounds, string name, Color color, bool forceShow)
		{
			// Only moves the rect and never reads or sets dragType. The size changes only when
			// snapping on release, and a size snapped below 1 pixel is reset to one grid step.
			bool returnValue = false;
			
			if(dragging == name)
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				EditorGUIUtility.AddCursorRect(parentEditor.screenBounds, MouseCursor.MoveArrow);
				
				if(Event.current.type == EventType.MouseDrag)
				{
					bounds.x += Event.current.delta.x;
					bounds.y += Event.current.delta.y;
					
					GUI.changed = true;
					Event.current.Use();
				}
				else if(Event.current.type == EventType.MouseUp
					|| Event.current.type == EventType.Ignore)
				{
					dragging = "";
					
					if(parentEditor.snapToGrid)
					{
						parentEditor.SnapToGrid(ref bounds);
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				
				if(bounds.width < 1)
				{
					bounds.width = parentEditor.gridSize;
				}
				if(bounds.height < 1)
				{
					bounds.height = parentEditor.gridSize;
				}
			}
			else if(dragging == "" && bounds.Contains(Event.current.mousePosition))
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				EditorGUIUtility.AddCursorRect(parentEditor.screenBounds, MouseCursor.MoveArrow);
				
				if(Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					dragging = name;
					
					Event.current.Use();
				}
			}
			else if(forceShow)
			{
				parentEditor.ShowBounds(bounds, name, color);
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Sizes the rect interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="color">Color.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool SizeRectInteraction(ref Rect bounds, string name, Color color, bool forceShow)
		{
			// Only the right edge, the bottom edge and the bottom-right corner resize, so the
			// rect's origin never moves here.
			bool returnValue = false;
			
			if(dragging == name)
			{
				returnValue = true;
				parentEditor.ShowBounds(bounds, name, color);
				
				EditorGUIUtility.AddCursorRect(parentEditor.screenBounds, GetCursorType());
				
				if(Event.current.type == EventType.MouseDrag)
				{
					if(TextAnchor.MiddleRight == this.dragType)
					{
						bounds.width += Event.current.delta.x;
					}
					else if(TextAnchor.LowerCenter == this.dragType)
					{
						bounds.height += Event.current.delta.y;
					}
					else if(TextAnchor.LowerRight == this.dragType)
					{
						bounds.width += Event.current.delta.x;
						bounds.height += Event.current.delta.y;
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				else if(Event.current.type == EventType.MouseUp
					|| Event.current.type == EventType.Ignore)
				{
					dragging = "";
					
					if(parentEditor.snapToGrid)
					{
						parentEditor.SnapToGrid(ref bounds);
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				
				if(bounds.width < 1)
				{
					bounds.width = parentEditor.gridSize;
				}
				if(bounds.height < 1)
				{
					bounds.height = parentEditor.gridSize;
				}
			}
			else if(dragging == "" && bounds.Contains(Event.current.mousePosition))
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				// The right strip stops DRAG_SIZE short of the bottom and the bottom strip stops
				// DRAG_SIZE short of the right. Any other point inside the rect, including the
				// middle, selects LowerRight, so grabbing anywhere resizes both dimensions.
				Rect middleRight = new Rect(bounds.x + bounds.width - DRAG_SIZE,
					bounds.y, DRAG_SIZE, bounds.height - DRAG_SIZE);
				
				Rect bottomCenter = new Rect(bounds.x,
					bounds.y + bounds.height - DRAG_SIZE, bounds.width - DRAG_SIZE, DRAG_SIZE);
				
				if(middleRight.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.MiddleRight;
					
					EditorGUIUtility.AddCursorRect(middleRight, MouseCursor.ResizeHorizontal);
				}
				else if(bottomCenter.Contains(Event.current.mousePosition))
				{
					this.dragType = TextAnchor.LowerCenter;
					
					EditorGUIUtility.AddCursorRect(bottomCenter, MouseCursor.ResizeVertical);
				}
				else
				{
					this.dragType = TextAnchor.LowerRight;
					
					EditorGUIUtility.AddCursorRect(bounds, MouseCursor.ResizeUpLeft);
				}
				
				if(Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					dragging = name;
					
					Event.current.Use();
				}
			}
			else if(forceShow)
			{
				parentEditor.ShowBounds(bounds, name, color);
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Spacings the interaction.
		/// </summary>
		/// <returns><c>true</c> if changed, <c>false</c> otherwise.</returns>
		/// <param name="bounds">Bounds.</param>
		/// <param name="name">Name.</param>
		/// <param name="color">Color.</param>
		/// <param name="isHorizontal">If set to <c>true</c> is horizontal.</param>
		/// <param name="forceShow">Force show.</param>
		protected bool SpacingInteraction(ref Rect bounds, string name, Color color, bool isHorizontal, bool forceShow)
		{
			// Changes a single dimension, width when horizontal and height otherwise. Unlike the
			// other helpers, it applies no minimum size after dragging or snapping.
			bool returnValue = false;
			
			if(dragging == name)
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				EditorGUIUtility.AddCursorRect(parentEditor.screenBounds, isHorizontal ? MouseCursor.ResizeHorizontal : MouseCursor.ResizeVertical);
				
				if(Event.current.type == EventType.MouseDrag)
				{
					if(isHorizontal)
					{
						bounds.width += Event.current.delta.x;
					}
					else
					{
						bounds.height += Event.current.delta.y;
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
				else if(Event.current.type == EventType.MouseUp || Event.current.type == EventType.Ignore)
				{
					dragging = "";
					
					if(parentEditor.snapToGrid)
					{
						parentEditor.SnapToGrid(ref bounds);
					}
					
					GUI.changed = true;
					Event.current.Use();
				}
			}
			else if(dragging == "" && bounds.Contains(Event.current.mousePosition))
			{
				returnValue = true;
				
				parentEditor.ShowBounds(bounds, name, color);
				
				if(isHorizontal)
				{
					EditorGUIUtility.AddCursorRect(bounds, MouseCursor.ResizeHorizontal);
				}
				else
				{
					EditorGUIUtility.AddCursorRect(bounds, MouseCursor.ResizeVertical);
				}
				
				if(Event.current.type == EventType.MouseDown && Event.current.button == 0)
				{
					dragging = name;
					
					Event.current.Use();
				}
			}
			else if(forceShow)
			{
				parentEditor.ShowBounds(bounds, name, color);
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Builds the portrait rect from its stored position, using a 100 by 100 placeholder when
		/// setSize is off. It offsets the rect by the anchor of the box bounds when the portrait is
		/// placed within the box or marked relative, applies the portrait's own anchor, and for
		/// editable portraits reverses these steps to write the edited values back.
		/// </summary>
		protected bool ShowPortraitPosition(bool editable,
			PortraitPosition pp, Rect tmpBoxBounds)
		{
			Rect bounds = new Rect(pp.position.x, pp.position.y,
				pp.setSize ? pp.imageSize.x : 100, pp.setSize ? pp.imageSize.y : 100);
			
			// Within always offsets from the box, whether or not isRelative is set.
			if(PortraitBoxPosition.Within == pp.boxPosition)
			{
				Vector2 anchor = GUIHelper.GetRectAnchor(tmpBoxBounds, pp.relativeTo);
				
				bounds.x += anchor.x;
				bounds.y += anchor.y;
			}
			else if(pp.isRelative)
			{
				Vector2 anchor = GUIHelper.GetRectAnchor(tmpBoxBounds, pp.relativeTo);
				
				bounds.x += anchor.x;
				bounds.y += anchor.y;
			}
			
			GUIHelper.GetRectAnchor(ref bounds, -bounds.width, -bounds.height, pp.anchor);
			
			if(editable)
			{
				// Because && binds tighter than ||, exactly one helper runs: a full resize and
				// move when setSize is on, a move only when it is off. Both share the drag name,
				// so they share drag state.
				if(pp.setSize && this.RectInteraction(ref bounds,
					"Portrait Position", Color.red, true)
					|| !pp.setSize && this.MoveRectInteraction(ref bounds,
					"Portrait Position", Color.red, true))
				{
					// The offsets are undone in the same order they were applied, so a rect that
					// is only hovered writes back the values it was built from.
					if(PortraitBoxPosition.Within == pp.boxPosition)
					{
						Vector2 anchor = GUIHelper.GetRectAnchor(tmpBoxBounds, pp.relativeTo);
						
						bounds.x -= anchor.x;
						bounds.y -= anchor.y;
					}
					else if(pp.isRelative)
					{
						Vector2 anchor = GUIHelper.GetRectAnchor(tmpBoxBounds, pp.relativeTo);
						
						bounds.x -= anchor.x;
						bounds.y -= anchor.y;
					}
					
					GUIHelper.GetRectAnchorReverse(ref bounds,
						-bounds.width, -bounds.height, pp.anchor);
					
					// Width and height are written back only when setSize is on, because otherwise
					// the rect held the 100 by 100 placeholder.
					pp.position.x = bounds.x;
					pp.position.y = bounds.y;
					
					if(pp.setSize)
					{
						pp.imageSize.x = bounds.width;
						pp.imageSize.y = bounds.height;
					}

					// Shows the stored position next to the mouse while the portrait is hovered or
					// dragged.
					GUI.Label(new Rect(Event.current.mousePosition.x, Event.current.mousePosition.y, 500, 20),
						pp.position.ToString());

					return true;
				}
			}
			else
			{
				// Non-editable portraits are only outlined, and the method returns false for them.
				this.parentEditor.ShowBounds(bounds, "Portrait Position (Global)", Color.red);
			}
			
			return false;
		}
	}
}
