/*
 * Draws and edits a graph of BaseNode objects inside a Unity editor window, where each node has
 * numbered output slots that hold the array index of the next node, or -1 for no link. ShowNodes
 * is the entry point for each GUI event. It draws either a searchable list of node types or a
 * toolbar, an optional grid, the connection curves and the nodes. It then routes mouse and
 * keyboard input through NodeInteraction for each node and EditorInteraction for the empty area.
 * Selection, focus, slot index, drag and link-making state live in fields shared across events,
 * and handlers consume an event so later ones ignore it. Nodes are added and removed through the
 * AddNode and RemoveNode callbacks, which hand back the new array, and edits that change links
 * rebuild the reachable set with UpdateVisit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
public class ORKNodeEditor
{
	/// <summary>
	/// Snap step for node positions. SnapToGrid rounds to multiples of 19, so x 47 becomes 38 and x
	/// 48 becomes 57. Copied nodes are also offset by one step on each axis.
	/// </summary>
	private static int GRID_SIZE = 19;
	
	/// <summary>
	/// Gap the sort functions leave between nodes. It is also added to the scroll content size
	/// beyond the furthest node.
	/// </summary>
	private static Vector2 NODE_SPACING = new Vector2(37, 37);
	
	/// <summary>
	/// Width of a node and height of one row. Rows are stacked 19 pixels apart, so neighbouring
	/// rows overlap by one pixel. The slot circle takes the rightmost 20 pixels of a slot row.
	/// </summary>
	private static Vector2 NODE_SIZE = new Vector2(191, 20);

	private Vector2 nodeScroll = Vector2.zero, searchScroll = Vector2.zero;
	
	private static Color 
		COLOR_START = new Color(0.9f, 1, 0.9f, 1),
		COLOR_START_HEADER = new Color(0.7f, 0.8f, 0.7f, 1),
		COLOR_SELECTED = new Color(0.7f, 0.9f, 1, 1), 
		COLOR_NOT_SELECTED = new Color(1, 1, 1, 1), 
		COLOR_NOT_ENABLED = new Color(0.6f, 0.6f, 0.6f, 1),
		COLOR_UNREACHABLE = new Color(1, 0.8f, 0.8f, 1),
		COLOR_HEADER_SELECTED = new Color(0.5f, 0.7f, 0.8f, 1), 
		COLOR_HEADER_NOT_SELECTED = new Color(0.8f, 0.8f, 0.8f, 1), 
		COLOR_HEADER_NOT_ENABLED = new Color(0.4f, 0.4f, 0.4f, 1),
		COLOR_HEADER_UNREACHABLE = new Color(0.8f, 0.6f, 0.6f, 1),
		COLOR_NO_CONNECTION = new Color(0.9f, 0, 0, 1),
		COLOR_CONNECTION = new Color(0, 0.9f, 0, 1),
		COLOR_CONNECTION_PARENT = new Color(0, 0, 0.9f, 1),
		COLOR_GRID_LINE = new Color(0.6f, 0.6f, 0.6f, 1),
		COLOR_GRID_LINE_FULL = new Color(0.3f, 0.3f, 0.3f, 1),
		COLOR_GRID_BACKGROUND = new Color(.53f, .615f, .71f, 1);

	/// <summary>
	/// realStartNode is the start passed to ShowNodes and is protected from Delete. startNode is
	/// the root that reachability and colours use: newStartNode while viewing from a node,
	/// otherwise the real start.
	/// </summary>
	private BaseNode realStartNode, startNode, newStartNode;
	
	/// <summary>
	/// A slot refers to another node by its index in this array. Interaction with the start node
	/// passes -1 as its index, so a link dropped on the start stores -1.
	/// </summary>
	private BaseNode[] nodes;
	
	private bool searchMode = false;
	
	private string searchNodeText = "";

	/// <summary>
	/// Search results grouped by submenu name, or "Steps" for types without a submenu.
	/// UpdateSearchList rebuilds them when the search text changes.
	/// </summary>
	private Dictionary<string, List<KeyValuePair<Type, NodeInfo>>> searchList = new Dictionary<string, List<KeyValuePair<Type, NodeInfo>>>();
	
	/// <summary>
	/// Nodes reachable from startNode through valid slot links. Unreachable nodes are tinted, and
	/// they are hidden while viewing from a node.
	/// </summary>
	private List<BaseNode> visited = new List<BaseNode>();
	
	/// <summary>
	/// selectedIndex is -1 when the whole node is selected and otherwise the selected slot.
	/// connectionMode 0 means no link is being made. Mode 1 means a press on a slot circle waits
	/// for the release over a target. Mode 2 means a double click waits for the next press over a
	/// target.
	/// </summary>
	private int selectedIndex = -1, connectionMode = 0;
	
	/// <summary>
	/// Set between a left press on a node header and its release. While it is set, reachability is
	/// not recomputed each pass.
	/// </summary>
	private bool dragging = false;
	
	/// <summary>
	/// areaSize collects the largest node x and row y drawn this pass to size the scroll content.
	/// contextPosition is where a node added without a selection goes, stored relative to the
	/// scroll view without scrolling.
	/// </summary>
	private Vector2 areaSize = Vector2.zero, contextPosition = Vector2.zero;
	
	/// <summary>
	/// Callbacks that add or remove a node in the owning data and return the resulting array, which
	/// replaces nodes. ContextAdd links to index Length - 1, so it relies on the added node being
	/// last.
	/// </summary>
	private NodeChange AddNode, RemoveNode;
	
	/// <summary>
	/// Per node type: help[0] is the display name, help[0..2] are the searchable texts, and subMenu
	/// lists the menu groups the type appears under.
	/// </summary>
	private Dictionary<Type, NodeInfo> nodeInfos;
	
	private bool showGrid = true, snapToGrid = true;
	
	protected GUIContent
		showGridContent = new GUIContent("Show Grid", "Show Grid"), 
		snapToGridContent = new GUIContent("Snap to Grid", "Snap to Grid"), 
		placeOnGridContent = new GUIContent("Place on Grid", "Place on Grid"), 
		sortHorizontalContent = new GUIContent("Sort Horizontal", "Sort Horizontal"), 
		sortVerticalContent = new GUIContent("Sort Vertical", "Sort Vertical"),
		addNodeContent = new GUIContent("Add Node", "Add Node"),
		removeContent = new GUIContent("Remove Node", "Remove Node"),
		removeChainContent = new GUIContent("Remove Chain", "Remove Chain"),
		copyContent = new GUIContent("Copy", "Copy");
	
	/// <summary>
	/// focusedNode selects the focused styles and is the node the Delete key acts on. A press that
	/// no node consumes clears it, while selectedNode can remain.
	/// </summary>
	private BaseNode selectedNode, focusedNode;
	
	/// <summary>
	/// Nodes moved together during a shift-drag. It is null for a plain drag of a single node.
	/// </summary>
	private List<BaseNode> dragNodes;
	
	private Grid grid;
	
	/// <summary>
	/// areaBounds first holds the grid's drawing area and is then overwritten with the scroll
	/// content size. viewBounds is the scroll view rect captured on repaint.
	/// </summary>
	private Rect areaBounds, viewBounds;
	
	//styles
	private GUIStyle 
		headerStyle, 
		centerStyle,
		bottomStyle,
		headerFocusedStyle, 
		centerFocusedStyle,
		bottomFocusedStyle,
		connectedStyle,
		connectedBottomStyle,
		notConnectedStyle,
		notConnectedBottomStyle;

	
	/// <summary>
	/// Stores the add and remove callbacks and reads the grid preferences from the editor settings.
	/// It loads button icons and node background images from resources embedded in the executing
	/// assembly.
	/// </summary>
	public ORKNodeEditor(NodeChange add, NodeChange remove)
	{
		AddNode = add;
		RemoveNode = remove;
		showGrid = ORK.EditorSettings.showNodesGrid;
		snapToGrid = ORK.EditorSettings.nodesDragGrid;
		
		System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
		
		showGridContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.ShowGrid.png"), 
			24, 24);
		snapToGridContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.SnapToGrid.png"), 
			24, 24);
		sortHorizontalContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.SortHorizontal.png"), 
			24, 24);
		sortVerticalContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.SortVertical.png"), 
			24, 24);
		placeOnGridContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.PlaceOnGrid.png"), 
			24, 24);
		
		addNodeContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Buttons.Add.png"),
			24, 24);
		removeContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Buttons.Remove.png"),
			24, 24);
		removeChainContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Nodes.RemoveChain.png"),
			24, 24);

		copyContent.image = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Icons.Buttons.Copy.png"),
			24, 24);
		
		//styles
		
		headerStyle = new GUIStyle();
		
		// Header, center and bottom styles draw the first, middle and last rows of a node. Their
		// border values keep the image edges from stretching when a box is sized.
		headerStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_header.png"), 
			22, 22);
		
		headerStyle.wordWrap = false;
		headerStyle.clipping = TextClipping.Clip;
		headerStyle.padding = new RectOffset(3, 3, 3, 3);
		headerStyle.border = new RectOffset(10, 10, 10, 5);
		headerStyle.overflow = new RectOffset(4, 4, 4, 0);
		headerStyle.alignment = TextAnchor.UpperCenter;
		headerStyle.fontStyle = FontStyle.Bold;
		
		
		// Focused variants start as copies of the base style, so padding, border and alignment
		// match, and only the background image is swapped.
		headerFocusedStyle = new GUIStyle(headerStyle);
		
		headerFocusedStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_header_focused.png"), 
			22, 22);
		
		
		centerStyle = new GUIStyle();
				
		centerStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_center.png"), 
			22, 20);
		
		centerStyle.wordWrap = false;
		centerStyle.clipping = TextClipping.Clip;
		centerStyle.padding = new RectOffset(3, 3, 3, 3);
		centerStyle.border = new RectOffset(10, 10, 5, 5);
		centerStyle.overflow = new RectOffset(4, 4, 0, 0);
		centerStyle.alignment = TextAnchor.UpperLeft;
		centerStyle.fontStyle = FontStyle.Normal;
		
		
		centerFocusedStyle = new GUIStyle(centerStyle);
		
		centerFocusedStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_center_focused.png"), 
			22, 20);
		
		
		bottomStyle = new GUIStyle();
		
		bottomStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_bottom.png"), 
			22, 23);
		
		bottomStyle.wordWrap = false;
		bottomStyle.clipping = TextClipping.Clip;
		bottomStyle.padding = new RectOffset(3, 3, 3, 3);
		bottomStyle.border = new RectOffset(10, 10, 5, 10);
		bottomStyle.overflow = new RectOffset(4, 4, 0, 4);
		bottomStyle.alignment = TextAnchor.UpperLeft;
		bottomStyle.fontStyle = FontStyle.Normal;
		
		
		bottomFocusedStyle = new GUIStyle(bottomStyle);
		
		bottomFocusedStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_bottom_focused.png"), 
			22, 23);

			
		// These styles draw the round slot marker on each slot row. The bottom variants are used
		// on the last row, where the node's frame closes.
		connectedStyle = new GUIStyle();
		
		connectedStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_connected.png"), 
			21, 21);
			
		connectedStyle.wordWrap = false;
		connectedStyle.clipping = TextClipping.Clip;
		connectedStyle.padding = new RectOffset(3, 3, 3, 3);
		connectedStyle.border = new RectOffset(5, 5, 5, 5);
		
		connectedBottomStyle = new GUIStyle(connectedStyle);
		
		connectedBottomStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_connected_bottom.png"), 
			21, 21);
		
		
		notConnectedStyle = new GUIStyle(connectedStyle);
		
		notConnectedStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_not_connected.png"), 
			21, 21);
		
		// Built from connectedStyle like notConnectedStyle, so all four marker styles share
		// padding and border.
		notConnectedBottomStyle = new GUIStyle(connectedStyle);
		
		notConnectedBottomStyle.normal.background = EditorContent.LoadImage(
			assembly.GetManifestResourceStream(
				"MivoDor.Editor.Images.Nodes.node_not_connected_bottom.png"), 
			21, 21);
	}
	
	
	//
	// Properties
	//
	
	/// <summary>
	/// Gets or sets the selected Node.
	/// </summary>
	public BaseNode Selected
	{
		set
		{
			this.selectedNode = value;
		}
		get
		{
			return this.selectedNode;
		}
	}

	/// <summary>
	/// Root for viewing from a node. While it is set, ShowNodes draws and handles only nodes
	/// reachable from it. Setting it to null shows every node again.
	/// </summary>
	public BaseNode NewStartNode
	{
		set
		{
			this.newStartNode = value;
		}
		get
		{
			return this.newStartNode;
		}
	}


	//
	// Methods
	//
	
	public void SetNodeInfos(Dictionary<System.Type, NodeInfo> nodeInfos)
	{
		// Must be set before ShowNodes runs, because drawing, the add menu and the search all read
		// nodeInfos.
		this.nodeInfos = nodeInfos;
	}

	/// <summary>
	/// Lays out the nodes reachable from node depth-first as a tree growing to the right. Each
	/// linked child goes one column, 228 pixels, right of its parent, and each child after the
	/// first drops below the previous branch. tmp holds nodes already placed, so shared nodes and
	/// loops are placed once. position and highest are shared through the recursion, so later
	/// branches start below earlier ones.
	/// </summary>
	private void SortHorizontal(List<BaseNode> tmp, BaseNode node, ref Vector2 position, ref int highest)
	{
		if (node != null && !tmp.Contains(node))
		{
			tmp.Add(node);
			
			//set position
			node.nodePosition = position;
			
			//check highest
			if (highest < node.GetNextCount())
			{
				// highest is the largest slot count seen since the last drop. It decides how far
				// the next branch moves down.
				highest = node.GetNextCount();
			}
			
			int visitCount = 0;
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				if (node.GetNext(i) >= 0 && node.GetNext(i) < this.nodes.Length)
				{
					position.x = node.nodePosition.x + ORKNodeEditor.NODE_SIZE.x + ORKNodeEditor.NODE_SPACING.x;
					
					if (visitCount > 0)
					{
						// Drops below the previous branch by the height of a node with highest
						// slots plus spacing. With highest 2 that is 3 * 19 + 20 + 37 = 114
						// pixels, and highest then restarts for the new branch.
						position.y += (highest + 1) * (ORKNodeEditor.NODE_SIZE.y - 1) + ORKNodeEditor.NODE_SIZE.y + ORKNodeEditor.NODE_SPACING.y;
						
						highest = 0;
					}
					
					SortHorizontal(tmp, nodes[node.GetNext(i)], ref position, ref highest);
					
					visitCount++;
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same walk as SortHorizontal, but the tree grows downward. A child sits below its
	/// parent by the parent's full height plus spacing, and siblings after the first move one
	/// column right. position.x is never reset, so each later branch stays right of all earlier
	/// ones.
	/// </summary>
	private void SortVertical(List<BaseNode> tmp, BaseNode node, ref Vector2 position)
	{
		if (node != null && !tmp.Contains(node))
		{
			tmp.Add(node);
			
			//set position
			node.nodePosition = position;
			
			int visitCount = 0;
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				if (node.GetNext(i) >= 0 && node.GetNext(i) < this.nodes.Length)
				{
					// The parent's height counts its header, details row and slot rows. A parent
					// at y 0 with 2 slots puts its children at 3 * 19 + 20 + 37 = 114.
					position.y = 
						node.nodePosition.y + (node.GetNextCount() + 1) * (ORKNodeEditor.NODE_SIZE.y - 1f) 
							+ ORKNodeEditor.NODE_SIZE.y + ORKNodeEditor.NODE_SPACING.y;
					
					if (visitCount > 0)
					{
						position.x += ORKNodeEditor.NODE_SIZE.x + ORKNodeEditor.NODE_SPACING.x;
					}
					
					SortVertical(tmp, nodes[node.GetNext(i)], ref position);
					
					visitCount++;
				}
			}
		}
	}
	
	/// <summary>
	/// Snaps the given node and each node reachable from it, once each, using tmp against cycles.
	/// </summary>
	private void PlaceOnGrid(List<BaseNode> tmp, BaseNode node)
	{
		if (node != null && !tmp.Contains(node))
		{
			tmp.Add(node);
			
			this.SnapToGrid(ref node.nodePosition);
			
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				if (node.GetNext(i) >= 0 && node.GetNext(i) < this.nodes.Length)
				{
					PlaceOnGrid(tmp, nodes[node.GetNext(i)]);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Rebuilds visited from scratch starting at startNode. ShowNodes calls it when idle, and
	/// actions that change links call it as well.
	/// </summary>
	public void UpdateVisit()
	{
		this.visited = new List<BaseNode>();
		
		this.VisitNode(startNode);
	}
	
	/// <summary>
	/// Depth-first marking. The Contains check stops cycles, and slot values that are -1 or outside
	/// the array are skipped.
	/// </summary>
	private void VisitNode(BaseNode node)
	{
		if (node != null && !this.visited.Contains(node))
		{
			this.visited.Add(node);
			
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				if (node.GetNext(i) >= 0 && node.GetNext(i) < nodes.Length)
				{
					VisitNode(nodes[node.GetNext(i)]);
				}
			}
		}
	}
	
	/// <summary>
	/// Case-insensitive filter over nodeInfos, where an empty search text matches every type. A
	/// type with several submenus is listed once per submenu, and a match on that submenu name
	/// alone is enough for its group. help must hold at least three strings.
	/// </summary>
	private void UpdateSearchList()
	{
		string searchText = this.searchNodeText.ToLower();
		this.searchList = new Dictionary<string, List<KeyValuePair<Type, NodeInfo>>>();
		
		foreach (KeyValuePair<Type, NodeInfo> pair in this.nodeInfos)
		{
			if (pair.Value.subMenu.Length == 0)
			{
				if (searchText == "" 
				    || pair.Value.help[0].ToLower().Contains(searchText) 
				    || pair.Value.help[1].ToLower().Contains(searchText) 
				    || pair.Value.help[2].ToLower().Contains(searchText))
				{
					if (!this.searchList.ContainsKey("Steps"))
					{
						this.searchList.Add("Steps", new List<KeyValuePair<Type, NodeInfo>>());
					}
					this.searchList["Steps"].Add(new KeyValuePair<Type, NodeInfo>(pair.Key, pair.Value));
				}
			}
			else
			{
				for (int i = 0; i < pair.Value.subMenu.Length; i++)
				{
					if (searchText == "" 
					    || pair.Value.help[0].ToLower().Contains(searchText) 
					    || pair.Value.help[1].ToLower().Contains(searchText) 
					    || pair.Value.help[2].ToLower().Contains(searchText) 
					    || pair.Value.subMenu[i].ToLower().Contains(searchText))
					{
						if (!this.searchList.ContainsKey(pair.Value.subMenu[i]))
						{
							this.searchList.Add(pair.Value.subMenu[i], new List<KeyValuePair<Type, NodeInfo>>());
						}
						this.searchList[pair.Value.subMenu[i]].Add(new KeyValuePair<Type, NodeInfo>(pair.Key, pair.Value));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Draws the editor for one GUI event and handles its input. Returns false while search mode is
	/// shown, including the event that leaves it, and true after the node view was drawn.
	/// </summary>
	public bool ShowNodes(BaseNode start, BaseNode[] nodes)
	{
		if (this.searchMode)
		{
			//search mode
			EditorGUILayout.BeginHorizontal(EditorContent.Instance.BoxSlimStyle);
			if (ORKEditor.MicroButton2("Cancel", "Cancel the node search mode and return to the node display.", ""))
			{
				this.searchMode = false;
				
				// Dropping keyboard control takes focus away from the search field when the view
				// switches back.
				GUI.changed = true;
				GUIUtility.keyboardControl = 0;
				return false;
			}
			else
			{
				string oldSearchText = this.searchNodeText;
				
				ORKEditor.SearchField("Search", ref this.searchNodeText, "", "");
				if (oldSearchText != this.searchNodeText)
				{
					this.UpdateSearchList();
				}
			}
			EditorGUILayout.EndHorizontal();
			
			searchScroll = EditorGUILayout.BeginScrollView(searchScroll);
			
			//list all
			if (this.searchList != null && this.searchList.Count > 0)
			{
				foreach (KeyValuePair<string, List<KeyValuePair<Type, NodeInfo>>> group in 
				         this.searchList)
				{
					EditorGUILayout.Separator();
					
					ORKEditor.BoldLabel(group.Key);
					
					for (int i = 0; i < group.Value.Count; i++)
					{
						//add
						if (ORKEditor.Button(
							group.Value[i].Value.help[0],
							group.Value[i].Value.help[1],
							group.Value[i].Value.help[2]))
						{
							// A type picked from the search follows the same rules as the add
							// menu. It links after the selected node's slot when one is selected,
							// otherwise it goes to the stored context position.
							this.ContextAdd(group.Value[i].Key);
							
							this.searchMode = false;
							
							GUI.changed = true;
							GUIUtility.keyboardControl = 0;

							return false;
						}
					}
				}
			}

			EditorGUILayout.EndScrollView();
			
			return false;
		}
		else
		{
			EditorGUILayout.BeginHorizontal(EditorContent.Instance.BoxSlimStyle);
			
			ORKEditor.ToggleButtonNoName(showGridContent, ref showGrid, "Display the background grid.", "");
			ORKEditor.ToggleButtonNoName(snapToGridContent, ref snapToGrid, "Place the nodes on the grid.", "");
			
			EditorGUILayout.Separator();
			
			if (ORKEditor.ShowButtonNoNameNoWidth(
				sortHorizontalContent, 
				"Automatically alligns the nodes horizontally."
				+ "\nIf a node is selected, the node and all following nodes will be alligned.",
				""))
			{
				this.ContextSortHorizontal();
			}
			if (ORKEditor.ShowButtonNoNameNoWidth(
				sortVerticalContent, 
				"Automatically alligns the nodes vertically."
				+ "\nIf a node is selected, the node and all following nodes will be alligned.",
				""))
			{
				this.ContextSortVertical();
			}
			if (ORKEditor.ShowButtonNoNameNoWidth(
				placeOnGridContent, 
				"Automatically places the nodes on the grid."
				+ "\nIf a node is selected, the node and all following nodes will be placed.",
				""))
			{
				this.ContextPlaceOnGrid();
			}
			
			EditorGUILayout.Separator();
			
			if (ORKEditor.ShowButtonNoNameNoWidth(
				addNodeContent,
				"Adds a new node.\nIf a node is selected, the new node will be connected to the selected node's selected slot or first slot.",
				""))
			{
				// The toolbar gives no click position, so a node added here without a selection
				// lands at 128,128 plus the scroll offset.
				contextPosition.x = 128;
				contextPosition.y = 128;
				
				//show context menu
				GenericMenu contextMenu = new GenericMenu();
				
				this.AddNodesToContext(ref contextMenu, "");
				
				contextMenu.ShowAsContext();
			}
			
			// Copy and removal are disabled when nothing is selected or the start node passed in
			// is selected.
			EditorGUI.BeginDisabledGroup(this.selectedNode == null || this.selectedNode == start);
			if (ORKEditor.ShowButtonNoNameNoWidth(
				copyContent,
				"Copies the selected node.",
				""))
			{
				this.ContextCopyNode();
			}
			
			EditorGUILayout.Separator();
			
			if (ORKEditor.ShowButtonNoNameNoWidth(
				removeContent,
				"Removes the selected node.",
				""))
			{
				this.ContextRemoveNode();
			}
			if (ORKEditor.ShowButtonNoNameNoWidth(
				removeChainContent,
				"Removes the selected node and all following nodes.",
				""))
			{
				this.ContextRemoveChain();
			}
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			
			EditorGUILayout.EndHorizontal();
			
			
			if (showGrid)
			{
				//create grid
				if (grid == null)
				{
					// Created lazily the first time the grid is shown. It receives four times the
					// snap step and the three grid colours.
					grid = new Grid(
						ORKNodeEditor.GRID_SIZE * 4,
						4,
						ORKNodeEditor.COLOR_GRID_LINE,
						ORKNodeEditor.COLOR_GRID_LINE_FULL, 
						ORKNodeEditor.COLOR_GRID_BACKGROUND);
				}
				//update grid
				areaBounds.x = 1 + viewBounds.x - nodeScroll.x;
				// The grid area is shifted back by the scroll offset and grown by it, so the lines
				// move with the nodes. viewBounds comes from the last repaint.
				areaBounds.y = 1 + viewBounds.y - nodeScroll.y;
				areaBounds.width = nodeScroll.x + viewBounds.width;
				areaBounds.height = nodeScroll.y + viewBounds.height;
				
				grid.SetBounds(areaBounds, viewBounds);
				grid.ShowGrid();
			}
			
			Vector2 lastScroll = nodeScroll;
			
			nodeScroll = EditorGUILayout.BeginScrollView(nodeScroll);
			
			// Scrolling is reported through GUI.changed like the other edits in this class.
			if (lastScroll != nodeScroll)
			{
				GUI.changed = true;
			}
			
			this.realStartNode = start;
			
			// newStartNode, when set, takes over as the root for reachability, colours and
			// drawing.
			this.startNode = (this.newStartNode != null) ? this.newStartNode : start;
			this.nodes = nodes;
			
			areaSize = Vector2.zero;
			
			// While a link is being made or a node dragged, visited keeps its last result.
			// CheckConnection and the menu actions refresh it when links change.
			if (connectionMode == 0 && !dragging)
			{
				this.UpdateVisit();
			}
			
			//draw connections
			if (Event.current.type == EventType.Repaint)
			{
				// Curves are drawn only during repaint and before the nodes, so the node boxes
				// cover the line ends. The passed start node is skipped while a view root is set,
				// and array nodes are filtered inside DrawConnections.
				if (this.newStartNode == null)
				{
					this.DrawConnections(startNode, -1, true);
				}
				
				//check the rest
				for (int i = 0; i < this.nodes.Length; i++)
				{
					this.DrawConnections(this.nodes[i], i, this.visited.Contains(this.nodes[i]));
				}
			}
			
			//draw nodes
			int selectedNode = -1;
			// The selected node's array index is kept out of this loop so it is drawn last, above
			// overlapping nodes.
			for (int i = 0; i < this.nodes.Length; i++)
			{
				//selected - draw last
				if (this.nodes[i] == this.selectedNode)
				{
					selectedNode = i;
					continue;
				}
				
				this.DrawNode(this.nodes[i], false, this.visited.Contains(this.nodes[i]));
			}
			if (this.newStartNode == null)
			{
				this.DrawNode(startNode, this.selectedNode == startNode, true);
			}
			
			if (selectedNode >= 0)
			{
				this.DrawNode(this.nodes[selectedNode], true, this.visited.Contains(this.nodes[selectedNode]));
			}
			
			//selected end
			if (connectionMode > 0)
			{
				// The GUI stays marked changed each pass so the preview curve keeps following the
				// mouse.
				GUI.changed = true;
				
				// The preview starts at the same slot point DrawConnections uses, for the selected
				// slot, and ends at the mouse.
				Vector3 start2 = new Vector3(this.selectedNode.nodePosition.x + ORKNodeEditor.NODE_SIZE.x, this.selectedNode.nodePosition.y + ORKNodeEditor.NODE_SIZE.y * 2.5f + (ORKNodeEditor.NODE_SIZE.y - 1) * selectedIndex, 0);
				Vector3 end2 = new Vector3(Event.current.mousePosition.x, Event.current.mousePosition.y, 0);
				
				float tangentLength2 = Mathf.Min(50, Vector3.Distance(start2, end2) / 4);
				
				Handles.DrawBezier(
					start2, 
					end2, 
					start2 + Vector3.right * tangentLength2 + Vector3.up * (start2.y < end2.y && start2.x > end2.x ? tangentLength2 : 0), 
					end2 + Vector3.up * -tangentLength2, 
					Color.red, null, 5);
			}

			//interaction
			if (selectedNode >= 0)
			{
				// Input is checked in reverse drawing order: the selected node first, then the
				// start node, then the array from last to first, so the box on top gets the click.
				// UseInteraction consumes the event, so later checks no longer match it.
				this.NodeInteraction(this.nodes[selectedNode], selectedNode);
			}
			if (this.newStartNode == null)
			{
				this.NodeInteraction(startNode, -1);
			}
			
			for (int i = this.nodes.Length - 1; i >= 0; i--)
			{
				// While viewing from a node, hidden unreachable nodes receive no input.
				if (this.nodes[i] != this.selectedNode 
				    && (this.newStartNode == null || this.visited.Contains(this.nodes[i])))
				{
					this.NodeInteraction(this.nodes[i], i);
				}
			}
			
			// The content reaches one node width plus spacing past the furthest node x, and one
			// row plus spacing below the lowest row. The empty label reserves that space so the
			// scroll view can scroll to it.
			areaBounds = new Rect(0, 0, areaSize.x + ORKNodeEditor.NODE_SIZE.x + ORKNodeEditor.NODE_SPACING.x, areaSize.y + ORKNodeEditor.NODE_SIZE.y + ORKNodeEditor.NODE_SPACING.y);
			
			GUILayout.Label("", GUILayout.Width(areaBounds.width), GUILayout.Height(areaBounds.height));
			
			EditorGUILayout.EndScrollView();
			
			// After EndScrollView the last rect is the scroll view itself, so empty-area handling
			// works in window coordinates.
			Rect lastRect = GUILayoutUtility.GetLastRect();
			
			this.EditorInteraction(lastRect);
			
			return true;
		}
	}
	
	/// <summary>
	/// Draws one curve per linked slot of node, skipping -1, out-of-range and null targets. index
	/// is the node's array position, or -1 for the start node, and identifies a link to itself.
	/// </summary>
	public void DrawConnections(BaseNode node, int index, bool visited)
	{
		if (node != null && (visited || this.newStartNode == null))
		{
			int next;
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				next = node.GetNext(i);
				if (next >= 0 && next < this.nodes.Length && this.nodes[next] != null)
				{
					// The start point is on the node's right edge at slot i. A node at 0,0 starts
					// slot 0 at 191,50 and slot 1 at 191,69.
					Vector3 start = new Vector3(node.nodePosition.x + ORKNodeEditor.NODE_SIZE.x, node.nodePosition.y + ORKNodeEditor.NODE_SIZE.y * 2.5f + (ORKNodeEditor.NODE_SIZE.y - 1) * i, 0);
					Vector3 end = Vector3.zero;
					int line = -1;
					
					if (ORK.EditorSettings.nodesFlexibleLines)
					{
						// The target rect covers the whole drawn node: header, details row and one
						// row per slot, which is 20 + 19 * 3 high for two slots.
						Rect target = new Rect(nodes[next].nodePosition.x, nodes[next].nodePosition.y, ORKNodeEditor.NODE_SIZE.x, ORKNodeEditor.NODE_SIZE.y + (ORKNodeEditor.NODE_SIZE.y - 1) * (nodes[next].GetNextCount() + 1));

						//top or below - left or right - or from top
						if (start.y < target.y)
						{
							// The end point is the top centre if the slot lies above the target
							// and the bottom centre if below. Otherwise it is the left or right
							// side at the header's middle, depending on the side of the target's
							// centre the start is on. line sets the end tangent: -1 up, 1 down, 0
							// horizontal.
							end.x = target.x + target.width / 2;
							end.y = target.y;
						}
						else if (start.y > target.y + target.height)
						{
							line = 1;

							end.x = target.x + target.width / 2;
							end.y = target.y + target.height;
						}
						else if (start.x < target.x + target.width / 2)
						{
							line = 0;

							end.x = target.x;
							end.y = target.y + ORKNodeEditor.NODE_SIZE.y * 0.5f;
						}
						else
						{
							line = 0;

							end.x = target.x + target.width;
							end.y = target.y + ORKNodeEditor.NODE_SIZE.y * 0.5f;
						}
					}
					else
					{
						// Without flexible lines every link ends at the top centre of its target.
						end.x = nodes[next].nodePosition.x + ORKNodeEditor.NODE_SIZE.x / 2;
						end.y = nodes[next].nodePosition.y;
					}


					// A link to the node itself gets a long tangent so the loop stays visible.
					// Otherwise the tangent is a quarter of the distance, capped at 50, so points
					// 120 pixels apart give 30.
					float tangentLength = next == index ? 100 : Mathf.Min(50, Vector3.Distance(start, end) / 4);
				
					// The start tangent points right, and also down when the target lies lower and
					// to the left. Links leaving the selected node are green and thicker: all of
					// them, or just the selected slot. Links into the selected node are blue while
					// no slot is selected, and all others are white.
					Handles.DrawBezier(
						start, 
						end, 
						start + Vector3.right * tangentLength + Vector3.up * (start.y < end.y && start.x > end.x ? tangentLength : 0), 
						end + (line == 0 ? Vector3.right * tangentLength : Vector3.up * tangentLength * line), 
						(this.selectedNode == node && (this.selectedIndex == -1 || this.selectedIndex == i)) ? COLOR_CONNECTION : (this.selectedNode == this.nodes[next] && this.selectedIndex == -1) ? COLOR_CONNECTION_PARENT : Color.white, 
						null, (this.selectedNode == node && (this.selectedIndex == -1 || this.selectedIndex == i)) || (this.selectedNode == this.nodes[next] && this.selectedIndex == -1) ? 5 : 4);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Draws a node as stacked boxes: a header with the name, a details row, then one row per slot
	/// with its marker. It also grows areaSize. Colour precedence is selected, then disabled, then
	/// start, then reachable, else the unreachable tint. The caller's background colour is restored
	/// at the end.
	/// </summary>
	public void DrawNode(BaseNode node, bool isSelected, bool visited)
	{
		if (node != null && (visited || this.newStartNode == null))
		{
			Color tmpBackgroundColor = GUI.backgroundColor;
			
			if (areaSize.x < node.nodePosition.x)
			{
				areaSize.x = node.nodePosition.x;
			}

			//Header
			GUI.backgroundColor = isSelected ? COLOR_HEADER_SELECTED : node.IsEnabled ? this.startNode == node ? COLOR_START_HEADER : visited ? COLOR_HEADER_NOT_SELECTED : COLOR_HEADER_UNREACHABLE : COLOR_HEADER_NOT_ENABLED;
			
			Rect current = new Rect(node.nodePosition.x, node.nodePosition.y, ORKNodeEditor.NODE_SIZE.x, ORKNodeEditor.NODE_SIZE.y);
			
			if (node == this.focusedNode && node == this.selectedNode)
			{
				//focused
				if (node.IsEnabled)
				{
					// Name shown: the node's own nodeName when overridden, else the type's help[0]
					// followed by GetNodeName(), or GetNodeName() alone for types missing from
					// nodeInfos.
					GUI.Box(current, node.overrideNodeName ? node.nodeName : this.nodeInfos.ContainsKey(node.GetType()) ? 
					    this.nodeInfos[node.GetType()].help[0] + node.GetNodeName()
					    : node.GetNodeName(), headerFocusedStyle);
				}
				else
				{
					// Disabled nodes show help[0] without GetNodeName(), with " DISABLED"
					// appended.
					GUI.Box(current, (node.overrideNodeName ? node.nodeName : this.nodeInfos.ContainsKey(node.GetType()) ? 
					        this.nodeInfos[node.GetType()].help[0]
					        : node.GetNodeName()) + " DISABLED", headerFocusedStyle);
				}
			}
			else
			{
				//not focused
				if (node.IsEnabled)
				{
					GUI.Box(current, node.overrideNodeName ? node.nodeName : this.nodeInfos.ContainsKey(node.GetType()) ? 
					    this.nodeInfos[node.GetType()].help[0] + node.GetNodeName()
					    : node.GetNodeName(), headerStyle);
				}
				else
				{
					GUI.Box(current, (node.overrideNodeName ? node.nodeName : this.nodeInfos.ContainsKey(node.GetType()) ? 
					        this.nodeInfos[node.GetType()].help[0]
					        : node.GetNodeName()) + " DISABLED", headerStyle);
				}
			}
			
			
			
			//Details
			GUI.backgroundColor = isSelected ? COLOR_SELECTED : node.IsEnabled ? this.startNode == node ? COLOR_START : visited ? COLOR_NOT_SELECTED : COLOR_UNREACHABLE : COLOR_NOT_ENABLED;
			
			current.y += ORKNodeEditor.NODE_SIZE.y - 1;
			
			if (node == this.focusedNode && node == this.selectedNode)
			{
				// A node without slots ends at its details row, so that row uses the bottom style
				// to close the frame.
				GUI.Box(current, node.GetNodeDetails(), node.GetNextCount() > 0 ? centerFocusedStyle : bottomFocusedStyle);
			}
			else
			{
				GUI.Box(current, node.GetNodeDetails(), node.GetNextCount() > 0 ? centerStyle : bottomStyle);
			}
			
			if (areaSize.y < current.y)
			{
				areaSize.y = current.y;
			}
			
			//Nexts
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				current.y += ORKNodeEditor.NODE_SIZE.y - 1;
				
				// The selected slot row gets the header highlight colour. The colour is set back
				// to the row colour at the end of each iteration.
				if (isSelected && this.selectedIndex == i)
				{
					GUI.backgroundColor = COLOR_HEADER_SELECTED;
				}
				if (node == this.focusedNode && node == this.selectedNode)
				{
					GUI.Box(current, node.GetNextName(i), i < node.GetNextCount() - 1 ? centerFocusedStyle : bottomFocusedStyle);
				}
				else
				{
					GUI.Box(current, node.GetNextName(i), i < node.GetNextCount() - 1 ? centerStyle : bottomStyle);
				}
				
				if (areaSize.y < current.y)
				{
					areaSize.y = current.y ;
				}
				
				// The slot marker is drawn in the caller's colour, one pixel larger than a row. A
				// value of -1 shows the not-connected image and any other value shows the
				// connected one.
				GUI.backgroundColor = tmpBackgroundColor;
				
				GUI.Box(new Rect(current.x + ORKNodeEditor.NODE_SIZE.x - ORKNodeEditor.NODE_SIZE.y, current.y, ORKNodeEditor.NODE_SIZE.y + 1, ORKNodeEditor.NODE_SIZE.y + 1), "",
				        i < node.GetNextCount() - 1 ? 
				        node.GetNext(i) == -1 ? notConnectedStyle : connectedStyle
				        : node.GetNext(i) == -1 ? notConnectedBottomStyle : connectedBottomStyle
				       );
				
				GUI.backgroundColor = isSelected ? COLOR_SELECTED : node.IsEnabled ? this.startNode == node ? COLOR_START : visited ? COLOR_NOT_SELECTED : COLOR_UNREACHABLE : COLOR_NOT_ENABLED;
			}
			GUI.backgroundColor = tmpBackgroundColor;
		}
	}
	
	/// <summary>
	/// Collects node and all nodes reachable from it into list, by reference and once each.
	/// Shift-drag and chain removal use it.
	/// </summary>
	private void GetChildNodes(ref List<BaseNode> list, BaseNode node)
	{
		if (node != null && !list.Contains(node))
		{
			list.Add(node);
			
			int nodeNext;
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				nodeNext = node.GetNext(i);
				if (nodeNext >= 0 && nodeNext < this.nodes.Length)
				{
					this.GetChildNodes(ref list, this.nodes[nodeNext]);
				}
			}
		}
	}
	
	/// <summary>
	/// Handles input on the empty area after the nodes had their chance, so events a node consumed
	/// no longer match here. The branches are exclusive and checked in order: double click, single
	/// click, release ending a slot drag, context click, Delete key, then clearing focus.
	/// </summary>
	public void EditorInteraction(Rect rect)
	{
		// set bounds
		if (Event.current.type == EventType.Repaint)
		{
			// Layout rects hold real values only during repaint, so viewBounds is taken then and
			// the grid uses it on later passes.
			viewBounds = rect;
		}
		
		//mouse
		if (Event.current.type == EventType.MouseDown
		    && Event.current.button == 0 && Event.current.clickCount == 2
		    && rect.Contains(Event.current.mousePosition))
		{
			// A double click on empty space leaves the view-from-node mode.
			this.newStartNode = null;
			this.UseInteraction();
		}
		else if (Event.current.type == EventType.MouseDown
		    && Event.current.button == 0
		    && rect.Contains(Event.current.mousePosition))
		{
			// A single left press on empty space clears the selection and cancels click-to-link
			// mode.
			selectedIndex = -1;
			selectedNode = null;
			focusedNode = null;
			connectionMode = 0;
			GUI.changed = true;
			this.UseInteraction();
		}
		
		//mouse - context close
		else if (Event.current.type == EventType.MouseUp && connectionMode == 1)
		{
			// Releasing a slot drag over empty space ends link mode and changes no link.
			connectionMode = 0;
		}
		//mouse - context open
		else if (this.IsContextClick()
			 && rect.Contains(Event.current.mousePosition))
		{
			selectedNode = null;
			focusedNode = null;
			selectedIndex = -1;
			
			// Stored relative to the scroll view. ContextAdd adds the scroll offset to turn it
			// into content coordinates.
			contextPosition.x = Event.current.mousePosition.x - rect.x;
			contextPosition.y = Event.current.mousePosition.y - rect.y;
			
			// The empty-area menu offers add and sort, plus View All while a root is set.
			this.ShowContextMenu(true, false, false, false, true);
			
			this.UseInteraction();
		}
		
		//keyboard - remove
		else if (Event.current.type == EventType.KeyDown && this.selectedNode != null && this.selectedNode == this.focusedNode && this.selectedNode != this.realStartNode
		         && Event.current.keyCode == KeyCode.Delete)
		{
			//remove node
			if (Event.current.alt)
			{
				// Delete acts only when the selected node is also focused and is not the passed
				// start. Alt+Delete removes the whole chain, and both ask for confirmation before
				// the main window gets focus back.
				if (EditorUtility.DisplayDialog("Remove Node Chain", 
				                                "Really remove the selected node and all following nodes?", "Remove Chain", "Cancel"))
				{
					this.ContextRemoveChain();
				}
			}
			else
			{
				if (EditorUtility.DisplayDialog("Remove Node", 
				                                "Really remove the selected node?", "Remove", "Cancel"))
				{
					this.ContextRemoveNode();
				}
			}
			
			ORKWindow.Instance().Focus();
		}
		
		//focus - remove
		else if (Event.current.type == EventType.MouseDown && this.focusedNode != null)
		{
			// Any other press clears focus, so Delete stops acting on the node.
			this.focusedNode = null;
			GUI.changed = true;
		}
	}
	
	/// <summary>
	/// Handles input for a node's three regions in order: header, details row, slot rows. index is
	/// the node's array position, or -1 for the start, and it is what a link dropped here stores.
	/// Each region first checks for link completion, then the context menu, then its own clicks.
	/// </summary>
	public void NodeInteraction(BaseNode node, int index)
	{
		if (node != null)
		{
			Rect current;
			// Header rect, the only region that starts a drag.
			current = new Rect(node.nodePosition.x, node.nodePosition.y, ORKNodeEditor.NODE_SIZE.x, ORKNodeEditor.NODE_SIZE.y);
			// A link released or clicked onto the header connects the selected slot to this node.
			if (this.CheckConnection(current, index))
			{
				GUI.changed = true;
				this.UseInteraction();
			}
			//mouse - context open
			else if (this.IsContextClick() && current.Contains(Event.current.mousePosition))
			{
				this.selectedNode = node;
				this.focusedNode = node;
				this.selectedIndex = -1;
				
				this.ShowContextMenu(true, true, false, true, true);
				
				this.UseInteraction();
			}
			//mouse - double click - new start
			else if (Event.current.type == EventType.MouseDown
			    && Event.current.button == 0 && Event.current.clickCount == 2 && current.Contains(Event.current.mousePosition))
			{
				// A double click on the header makes this node the view root, or clears the root
				// when it already is.
				this.newStartNode = (this.startNode == node ? null : node);
				this.UseInteraction();
			}
			//mouse - over node start
			else if (Event.current.type == EventType.MouseDown
			    && Event.current.button == 0 && current.Contains(Event.current.mousePosition))
			{
				selectedNode = node;
				focusedNode = node;
				selectedIndex = -1;
				// A left press on the header starts a drag. With Shift held, every node reachable
				// from this one moves along.
				dragging = true;
				
				//shift
				if (Event.current.shift)
				{
					dragNodes = new List<BaseNode>();
					this.GetChildNodes(ref dragNodes, selectedNode);
				}
				else
				{
					dragNodes = null;
				}

				this.UseInteraction();
			}
			//mouse - dragging
			else if (dragging && this.selectedNode == node && Event.current.type == EventType.MouseDrag)
			{
				// Each drag event moves by the mouse delta, clamped so no coordinate goes below
				// zero.
				if (dragNodes != null)
				{
					int i;
					for (i = 0; i < dragNodes.Count; i++)
					{
						if (dragNodes[i] != null)
						{
							dragNodes[i].nodePosition += Event.current.delta;
							
							if (dragNodes[i].nodePosition.x < 0)
							{
								dragNodes[i].nodePosition.x = 0;
							}
							if (dragNodes[i].nodePosition.y < 0)
							{
								dragNodes[i].nodePosition.y = 0;
							}
						}
					}
				}
				else
				{
					node.nodePosition += Event.current.delta;
					
					if (node.nodePosition.x < 0)
					{
						node.nodePosition.x = 0;
					}
					if (node.nodePosition.y < 0)
					{
						node.nodePosition.y = 0;
					}
				}
				this.UseInteraction();
			}
			//mouse - dragging end
			else if (dragging && this.selectedNode == node
			    && (Event.current.type == EventType.MouseUp || Event.current.type == EventType.Ignore))
			{
				// The drag ends on release or on an Ignore event, and positions snap to the grid
				// if enabled.
				dragging = false;
				
				if (snapToGrid)
				{
					if (dragNodes != null)
					{
						int i;
						for (i = 0; i < dragNodes.Count; i++)
						{
							if (dragNodes[i] != null)
							{
								this.SnapToGrid(ref dragNodes[i].nodePosition);
							}
						}
					}
					else
					{
						this.SnapToGrid(ref node.nodePosition);
					}
				}
				
				this.UseInteraction();
			}
			//mouse - over node end
			else if (Event.current.type == EventType.MouseDown
			    && current.Contains(Event.current.mousePosition))
			{
				// A press with another button on the header only selects, without dragging.
				selectedNode = node;
				focusedNode = node;
				selectedIndex = -1;
				this.UseInteraction();
			}
			
			// The details row sits directly below the header, overlapping it by one pixel.
			current.y += ORKNodeEditor.NODE_SIZE.y - 1;
			
			if (this.CheckConnection(current, index))
			{
				GUI.changed = true;
				this.UseInteraction();
			}
			//mouse - context open
			else if (this.IsContextClick() && current.Contains(Event.current.mousePosition))
			{
				this.selectedNode = node;
				this.focusedNode = node;
				this.selectedIndex = -1;
				
				this.ShowContextMenu(true, true, false, true, true);
				
				this.UseInteraction();
			}
			//mouse - over node detail start
			else if (Event.current.type == EventType.MouseDown
			    && current.Contains(Event.current.mousePosition))
			{
				selectedNode = node;
				focusedNode = node;
				selectedIndex = -1;
				this.UseInteraction();
			}
			
			// Slot row i starts 19 * (i + 2) pixels below the node's top.
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				//connection mode
				current.y += ORKNodeEditor.NODE_SIZE.y - 1;
				
				// A slot row ignores the link started from itself, so the release ending a press
				// on its own marker does not link the node to itself.
				if ((this.selectedNode != node || this.selectedIndex != i) && this.CheckConnection(current, index))
				{
					GUI.changed = true;
					this.UseInteraction();
				}
				//mouse - context open
				else if (this.IsContextClick() && current.Contains(Event.current.mousePosition))
				{
					this.selectedNode = node;
					this.focusedNode = node;
					this.selectedIndex = i;
					
					this.ShowContextMenu(true, true, true, true, true);
					
					this.UseInteraction();
				}
				
				// The marker's hit area is the rightmost 20 by 20 pixels of the slot row.
				Rect round = new Rect(
					current.x + ORKNodeEditor.NODE_SIZE.x - ORKNodeEditor.NODE_SIZE.y, 
					current.y, 
					ORKNodeEditor.NODE_SIZE.y, 
					ORKNodeEditor.NODE_SIZE.y);
				
				//mouse - connection mode start
				if (Event.current.type == EventType.MouseDown
				    && Event.current.button == 0 && round.Contains(Event.current.mousePosition))
				{
					selectedNode = node;
					focusedNode = node;
					selectedIndex = i;
					// A single press starts drag-to-link, mode 1. The second press of a double
					// click switches to click-to-link, mode 2.
					connectionMode = Event.current.clickCount == 2 ? 2 : 1;
					this.UseInteraction();
				}
				//mouse - next selected
				else if (Event.current.type == EventType.MouseDown
				    && current.Contains(Event.current.mousePosition))
				{
					selectedNode = node;
					focusedNode = node;
					selectedIndex = i;
					this.UseInteraction();
				}
			}
		}
	}
	
	/// <summary>
	/// Removes keyboard focus and marks the current event used, so other handlers in this pass skip
	/// it.
	/// </summary>
	private void UseInteraction()
	{
		GUI.FocusControl("");
		Event.current.Use();
	}
	
	/// <summary>
	/// Completes a link when the ending event lands in rect: a release in mode 1, a press in mode
	/// 2. The selected slot of selectedNode gets index, then reachability is refreshed.
	/// </summary>
	private bool CheckConnection(Rect rect, int index)
	{
		//switch connection mode
		if((connectionMode == 1 && Event.current.type == EventType.MouseUp
		    || connectionMode == 2 && Event.current.type == EventType.MouseDown)
		    && rect.Contains(Event.current.mousePosition))
		{		
			selectedNode.SetNext(selectedIndex, index);
			connectionMode = 0;
			
			this.UpdateVisit();
			
			return true;
		}
		return false;
	}
	
	private bool IsContextClick()
	{
		// A menu opens on Unity's ContextClick event or on a right-button release.
		return Event.current.type == EventType.ContextClick
			|| (Event.current.type == EventType.MouseUp && Event.current.button == 1);
	}
	
	private void SnapToGrid(ref Vector2 position)
	{
		// Rounds to the nearest multiple of GRID_SIZE, then clamps at zero.
		position.x = Mathf.Round(position.x / ORKNodeEditor.GRID_SIZE) * ORKNodeEditor.GRID_SIZE;
		position.y = Mathf.Round(position.y / ORKNodeEditor.GRID_SIZE) * ORKNodeEditor.GRID_SIZE;
		
		if (position.x < 0)
		{
			position.x = 0;
		}
		if (position.y < 0)
		{
			position.y = 0;
		}
	}
	
	
	/// <summary>
	/// Builds a menu from the flags: add items, copy, remove connection for the selected slot,
	/// remove node or chain when IsRemovable allows, and sort. View From Here appears when the
	/// selection is not the root, and View All while a root is set. Separators go only between
	/// non-empty groups.
	/// </summary>
	private void ShowContextMenu(bool add, bool copy, bool removeCon, bool removeNode, bool sort)
	{
		GenericMenu contextMenu = new GenericMenu();
		
		if (add)
		{
			this.AddNodesToContext(ref contextMenu, "Add/");
		}
		
		//copy
		if (copy && this.selectedNode != this.startNode)
		{
			contextMenu.AddItem(new GUIContent("Copy"), false, ContextCopyNode);
		}
		//remove connection
		if (removeCon)
		{
			// removeCon reads the selected slot, so it is passed as true only from slot rows,
			// where selectedIndex is set.
			if (contextMenu.GetItemCount() > 0)
			{
				contextMenu.AddSeparator("");
			}
			
			if (this.selectedNode.GetNext(this.selectedIndex) == -1)
			{
				contextMenu.AddDisabledItem(new GUIContent("Remove Connection"));
			}
			else
			{
				contextMenu.AddItem(new GUIContent("Remove Connection"), false, ContextRemoveConnection);
			}
		}
		//remove node
		if (removeNode && this.selectedNode != null && this.selectedNode.IsRemovable())
		{
			// When removeCon added its group, the removal items follow it without another
			// separator.
			if (contextMenu.GetItemCount() > 0 && !removeCon)
			{
				contextMenu.AddSeparator("");
			}
			
			contextMenu.AddItem(new GUIContent("Remove Node"), false, ContextRemoveNode);
			
			contextMenu.AddItem(new GUIContent("Remove Node Chain"), false, ContextRemoveChain);
		}
		//sort
		if (sort)
		{
			if (contextMenu.GetItemCount() > 0)
			{
				contextMenu.AddSeparator("");
			}
			
			contextMenu.AddItem(new GUIContent("Sort Horizontal"), false, ContextSortHorizontal);
			contextMenu.AddItem(new GUIContent("Sort Vertical"), false, ContextSortVertical);
			contextMenu.AddItem(new GUIContent("Place on SnapToGrid"), false, ContextPlaceOnGrid);
		}
		if (this.selectedNode != null && this.startNode != this.selectedNode)
		{
			if (contextMenu.GetItemCount() > 0)
			{
				contextMenu.AddSeparator("");
			}
			
			contextMenu.AddItem(new GUIContent("View From Here"), false, ContextViewFromHere);
		}
		if (this.newStartNode != null)
		{
			// The separator is skipped when View From Here was just added, so View All directly
			// follows it.
			if (contextMenu.GetItemCount() > 0 && 
			    (this.selectedNode == null || this.startNode == this.selectedNode))
			{
				contextMenu.AddSeparator("");
			}
			
			contextMenu.AddItem(new GUIContent("View All"), false, ContextViewAll);
		}
		
		contextMenu.ShowAsContext();
	}
	
	private void AddNodesToContext(ref GenericMenu contextMenu, string prefix)
	{
		//search
		contextMenu.AddItem(new GUIContent(prefix + "Search ..."), false, ContextSearch);
		
		//add
		List<string> addNodes = new List<string>();
		// Each entry's menu path is prefix, then the submenu and "/" if any, then help[0]. Paths
		// must be unique because Dictionary.Add throws on a repeated key.
		Dictionary<string, Type> addTypes = new Dictionary<string, Type>();
		
		foreach (KeyValuePair<Type, NodeInfo> pair in nodeInfos)
		{
			if (pair.Value.subMenu.Length == 0)
			{
				addNodes.Add(prefix + pair.Value.help[0]);
				addTypes.Add(prefix + pair.Value.help[0], pair.Key);
			}
			else
			{
				for (int i = 0; i < pair.Value.subMenu.Length; i++)
				{
					addNodes.Add(prefix + pair.Value.subMenu[i] + "/" + pair.Value.help[0]);
					addTypes.Add(prefix + pair.Value.subMenu[i] + "/" + pair.Value.help[0], pair.Key);
				}
			}
		}
		
		//sort
		addNodes.Sort();
		
		// Items are added in alphabetical path order, and each passes its type to ContextAdd.
		for (int i = 0; i < addNodes.Count; i++)
		{
			contextMenu.AddItem(new GUIContent(addNodes[i]), false, this.ContextAdd, addTypes[addNodes[i]]);
		}
	}
	
	
	//
	// Context
	//

	private void ContextSearch()
	{
		// Results are built from the current search text before the list is shown.
		this.UpdateSearchList();
		
		this.searchScroll = Vector2.zero;
		this.searchMode = true;
		
		GUI.changed = true;
	}
	
	/// <summary>
	/// Creates a node of the chosen type through ReflectionTypeHandler and adds it. With a node
	/// selected, it goes after the selected slot, or after GetFirstFree() when the whole node is
	/// selected. The new node's slot 0 takes the slot's old target and the slot points to the new
	/// node. With A's slot 1 pointing to 5 and X added as index 9, X's slot 0 becomes 5 and A's
	/// slot 1 becomes 9.
	/// </summary>
	private void ContextAdd(object userData)
	{
		if (userData is Type)
		{
			BaseNode node = ReflectionTypeHandler.Instance.CreateInstance((Type)userData) as BaseNode;
			
			nodes = this.AddNode(node);
			
			if (this.selectedNode != null)
			{
				int selected = (this.selectedIndex == -1) ? selectedNode.GetFirstFree() : this.selectedIndex;
				
				node.nodePosition.x = this.selectedNode.nodePosition.x + ORKNodeEditor.NODE_SIZE.x + ORKNodeEditor.NODE_SPACING.x;
				// Placed one column right and down by slot number times row height, so slot 2 of a
				// node at 0,0 puts the new node at 228,40.
				node.nodePosition.y = this.selectedNode.nodePosition.y + selected * ORKNodeEditor.NODE_SIZE.y;
				
				node.SetNext(0, this.selectedNode.GetNext(selected));
				this.selectedNode.SetNext(selected, this.nodes.Length - 1);
			}
			else
			{
				// Without a selection, the stored context position plus the scroll offset gives
				// its place in the content.
				node.nodePosition = this.contextPosition + this.nodeScroll;
			}
			
			if (snapToGrid)
			{
				this.SnapToGrid(ref node.nodePosition);
			}
			
			this.UpdateVisit();
			
			// The new node becomes selected and focused, with no slot chosen.
			this.selectedNode = node;
			this.focusedNode = node;
			this.selectedIndex = -1;
		}
	}
	
	/// <summary>
	/// The copy has the same type, and its data is carried over through GetData and SetData. All
	/// its slots are cleared, so it starts unlinked, one grid step right of and below the original.
	/// </summary>
	private void ContextCopyNode()
	{
		if (selectedNode != null)
		{
			BaseNode node = ReflectionTypeHandler.Instance.CreateInstance(selectedNode.GetType()) as BaseNode;
			
			node.SetData(selectedNode.GetData());
			for (int i = 0; i < node.GetNextCount(); i++)
			{
				node.SetNext(i, -1);
			}
			
			nodes = this.AddNode(node);
			
			node.nodePosition.x = selectedNode.nodePosition.x + ORKNodeEditor.GRID_SIZE;
			node.nodePosition.y = selectedNode.nodePosition.y + ORKNodeEditor.GRID_SIZE;
			
			if (snapToGrid)
			{
				this.SnapToGrid(ref node.nodePosition);
			}
			
			this.UpdateVisit();
			
			this.selectedNode = node;
			this.focusedNode = node;
			this.selectedIndex = -1;
		}
	}
	
	private void ContextRemoveConnection()
	{
		// Unlinks the selected slot. The menu offers this only when the slot holds a link.
		this.selectedNode.SetNext(this.selectedIndex, -1);
		this.UpdateVisit();
	}
	
	private void ContextRemoveNode()
	{
		if (selectedNode != null)
		{
			this.DoRemoveNode(selectedNode, false);
			
			this.UpdateVisit();
			
			this.selectedNode = null;
			this.focusedNode = null;
			this.selectedIndex = -1;
		}
	}
	
	/// <summary>
	/// Finds node's index by reference and does nothing when it is absent. With reset false, links
	/// into the node are rerouted to its slot 0 target; with reset true, they become -1. Links to
	/// higher indices drop by one to match the array after RemoveNode. realStartNode lies outside
	/// the array and only its slot 0 is adjusted.
	/// </summary>
	private void DoRemoveNode(BaseNode node, bool reset)
	{
		//remove references / replace next
		int index = -1;
		
		for (int i = 0; i < nodes.Length; i++)
		{
			if (nodes[i] == node)
			{
				index = i;
				break;
			}
		}
		if (index >= 0 && index < nodes.Length)
		{
			//check the others connections
			this.CheckRemovedNode(index, node.GetNext(0), realStartNode, 0, reset);
			
			for (int i = 0; i < nodes.Length; i++)
			{
				for (int j = 0; j < nodes[i].GetNextCount(); j++)
				{
					// Each slot of each array node is adjusted, the removed node included, since
					// the array still holds it until RemoveNode runs.
					this.CheckRemovedNode(index, node.GetNext(0), nodes[i], j, reset);
				}
			}
			
			//remove
			nodes = RemoveNode(node);
		}
	}
	
	/// <summary>
	/// Remaps slot j of node after index is removed, where check is the removed node's slot 0
	/// target. Removing 3 with check 5: links to 3 become 4, a link to 7 becomes 6, a link to 2
	/// stays. With check 3 links to 3 become -1, with check 1 they become 1, and with check -1 they
	/// become -1.
	/// </summary>
	private void CheckRemovedNode(int index, int check, BaseNode node, int j, bool reset)
	{
		if (reset)
		{
			//reset
			if (node.GetNext(j) == index)
			{
				node.SetNext(j, -1);
			}
			else if (node.GetNext(j) > index)
			{
				node.SetNext(j, node.GetNext(j) - 1);
			}
		}
		else
		{
			//check
			if (node.GetNext(j) == index && check == index)
			{
				node.SetNext(j, -1);
			}
			else if (node.GetNext(j) == index && check > index)
			{
				node.SetNext(j, check - 1);
			}
			else if (node.GetNext(j) == index)
			{
				node.SetNext(j, check);
			}
			else if (node.GetNext(j) > index)
			{
				node.SetNext(j, node.GetNext(j) - 1);
			}
		}
	}
	
	/// <summary>
	/// Collects the chain first as references, then removes nodes one at a time. DoRemoveNode finds
	/// each by reference, so shifting indices between removals do not matter. Reset mode turns
	/// links into removed nodes into -1.
	/// </summary>
	private void ContextRemoveChain()
	{
		if (selectedNode != null)
		{
			List<BaseNode> list = new List<BaseNode>();
			this.GetChildNodes(ref list, selectedNode);
			
			//remove
			for (int i = 0; i < list.Count; i++)
			{
				this.DoRemoveNode(list[i], true);
			}
			
			this.UpdateVisit();
			
			this.selectedNode = null;
			this.focusedNode = null;
			this.selectedIndex = -1;
		}
	}
	
	private void ContextSortHorizontal()
	{
		// Without a selection the sort starts at the current root, offset by the spacing. A
		// selected node keeps its own position as the origin.
		Vector2 position = (selectedNode == null) ? NODE_SPACING : selectedNode.nodePosition;
		int highest = 0;
		
		List<BaseNode> tmp = new List<BaseNode>();
		this.SortHorizontal(tmp, (selectedNode == null) ? startNode : selectedNode, ref position, ref highest);
	}
	
	private void ContextSortVertical()
	{
		// Uses the same origin rules as the horizontal sort.
		Vector2 position = (selectedNode == null) ? NODE_SPACING : selectedNode.nodePosition;
		
		List<BaseNode> tmp = new List<BaseNode>();
		this.SortVertical(tmp, (selectedNode == null) ? startNode : selectedNode, ref position);
	}
	
	private void ContextPlaceOnGrid()
	{
		// Without a selection, the root and every array node are snapped, reachable or not. With a
		// selection, only nodes reachable from it are snapped.
		if (selectedNode == null)
		{
			this.SnapToGrid(ref startNode.nodePosition);
			for (int i = 0; i < this.nodes.Length; i++)
			{
				this.SnapToGrid(ref this.nodes[i].nodePosition);
			}
		}
		else
		{
			List<BaseNode> tmp = new List<BaseNode>();
			this.PlaceOnGrid(tmp, selectedNode);
		}
	}

	private void ContextViewFromHere()
	{
		// The new root takes effect when ShowNodes next runs.
		this.newStartNode = selectedNode;
	}
	
	private void ContextViewAll()
	{
		this.newStartNode = null;
	}
}
}
