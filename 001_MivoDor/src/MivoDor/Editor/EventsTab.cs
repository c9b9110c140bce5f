/*
 * Edits event assets in a node editor. LoadFile builds an empty event of the requested type, can
 * fill it from an asset, swaps null steps for comment steps, records the asset in the recently
 * opened lists and rebuilds the popup name lists. ShowSettings draws the node graph and the
 * selected node's fields, and graph edits reach the event's step array through the AddNode and
 * RemoveNode callbacks. SaveFile serializes the event to the path in fileName, picking the asset
 * class from the event's runtime type, while SaveNewFile asks for a path first. An empty fileName
 * marks an event without a file, which disables Delete and sends Save through the file dialog.
 */
using UnityEditor;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using MivoDor;
using MivoDor.Events;
using MivoDor.Events.Steps;

namespace MivoDor.Editor
{
	public sealed class EventsTab : ORKEditorTab
	{
		/// <summary>
		/// The event being edited. It stays null only when LoadFile gets a type outside the six it
		/// handles, and then ShowSettings draws nothing.
		/// </summary>
		private BaseEvent editorEvent;
		
		/// <summary>
		/// Receives AddNode and RemoveNode as callbacks, so node additions and removals in the
		/// graph change editorEvent.step.
		/// </summary>
		private ORKNodeEditor nodeEditor;
		
		
		/// <summary>
		/// Asset path of the open event; an empty string means the event has not been saved to a
		/// file yet.
		/// </summary>
		private string fileName = "";
		
		/// <summary>
		/// Path last chosen in the save dialog, passed back to the dialog as its starting path;
		/// while empty, the overload without a path is used.
		/// </summary>
		private string lastPath = "";
		
		
		/// <summary>
		/// Button contents are kept as fields so ShowEventSaveButtons can assign their icons once,
		/// on first draw.
		/// </summary>
		private GUIContent deleteContent = new GUIContent("Delete Event");
		
		private GUIContent saveContent = new GUIContent("Save Event");
		
		private GUIContent saveAsContent = new GUIContent("Save Event As ...");
		
		
		public EventsTab()
		{
			// The node editor has to exist before LoadFile runs, because LoadFile calls
			// SetNodeInfos on it.
			this.nodeEditor = new ORKNodeEditor(this.AddNode, this.RemoveNode);
			
			// init game events just to make sure the tab works
			this.LoadFile(null, typeof(GameEvent));
		}
		
		
		/// <summary>
		/// Moves the asset to the front of the general recent list and of the one type-specific
		/// list that matches its asset class, then saves the editor asset so the lists persist.
		/// Each list is read from its property, changed through ref and assigned back, so every
		/// change goes through the property setter.
		/// </summary>
		private void AddLastEventList(ORKEventAsset eventAsset)
		{
			var editor =  ORKAssetHelper.LoadEditorAsset(true);
			
			// generel event list
			var generellist = editor.LastEvents;
			this.AddLastEventToList<ORKEventAsset>(ref generellist, eventAsset);
			editor.LastEvents = generellist;
			
			// game event list
			if(eventAsset is ORKGameEvent)
			{
				var list = editor.LastGameEvents;
				this.AddLastEventToList<ORKGameEvent>(ref list, eventAsset as ORKGameEvent);
				editor.LastGameEvents = list;
			}
			
			// move event list
			else if(eventAsset is ORKMoveEvent)
			{
				var list = editor.LastMoveEvents;
				this.AddLastEventToList<ORKMoveEvent>(ref list, eventAsset as ORKMoveEvent);
				editor.LastMoveEvents = list;
			}
			
			// battle event list
			else if(eventAsset is ORKBattleEvent)
			{
				var list = editor.LastBattleEvents;
				this.AddLastEventToList<ORKBattleEvent>(ref list, eventAsset as ORKBattleEvent);
				editor.LastBattleEvents = list;
			}
			
			// battle start event list
			else if(eventAsset is ORKBattleStartEvent)
			{
				var list = editor.LastBattleStartEvents;
				this.AddLastEventToList<ORKBattleStartEvent>(ref list, eventAsset as ORKBattleStartEvent);
				editor.LastBattleStartEvents = list;
			}
			
			// battle end event list
			else if(eventAsset is ORKBattleEndEvent)
			{
				var list = editor.LastBattleEndEvents;
				this.AddLastEventToList<ORKBattleEndEvent>(ref list, eventAsset as ORKBattleEndEvent);
				editor.LastBattleEndEvents = list;
			}
			
			// phase change event list
			else if(eventAsset is ORKPhaseChangeEvent)
			{
				var list = editor.LastPhaseChangeEvents;
				this.AddLastEventToList<ORKPhaseChangeEvent>(ref list, eventAsset as ORKPhaseChangeEvent);
				editor.LastPhaseChangeEvents = list;
			}
			ORKAssetHelper.SaveEditorAsset(editor);
		}
		/// <summary>
		/// Moves an asset to the front of a recent list, drops null entries and trims the list to
		/// the lastOpenedEvents setting. With a limit of 3 and [A,B,C], opening D gives [D,A,B,C],
		/// and RemoveRange(3,1) leaves [D,A,B]. Opening B instead removes the old B and gives
		/// [B,A,C]. When the count equals the limit, RemoveRange removes zero items.
		/// </summary>
		private void AddLastEventToList<T>(ref List<T> list, T eventAsset) where T : ORKEventAsset
		{
			// remove old entry
			list.Remove(eventAsset);
			
			// add new
			list.Insert(0, eventAsset);
			
			for(int i = 0; i < list.Count; i++)
			{
				if(list[i] == null)
				{
					// The decrement makes the element that shifts into slot i get checked on the
					// next pass, so runs of adjacent nulls are all removed.
					list.RemoveAt(i--);
				}
			}
			// remove rest
			if(list.Count >= ORK.EditorSettings.lastOpenedEvents)
			{
				list.RemoveRange(ORK.EditorSettings.lastOpenedEvents,
					list.Count - ORK.EditorSettings.lastOpenedEvents);
			}
		}
		
		/// <summary>
		/// Selects the recent list by event class and draws a button for each entry. It returns the
		/// clicked asset, or null when nothing was clicked or the type is not one of those checked.
		/// BaseEvent selects the general list, which mixes all event kinds.
		/// </summary>
		public ORKEventAsset ShowLastEventList(System.Type type)
		{
			var editor =  ORKAssetHelper.LoadEditorAsset(true);
			if(type.Equals(typeof(GameEvent)))
			{
				return this.ShowLastEventButtons<ORKGameEvent>(editor.LastGameEvents);
			}
			else if(type.Equals(typeof(MoveEvent)))
			{
				return this.ShowLastEventButtons<ORKMoveEvent>(editor.LastMoveEvents);
			}
			else if(type.Equals(typeof(BattleEvent)))
			{
				return this.ShowLastEventButtons<ORKBattleEvent>(editor.LastBattleEvents);
			}
			else if(type.Equals(typeof(BattleStartEvent)))
			{
				return this.ShowLastEventButtons<ORKBattleStartEvent>(editor.LastBattleStartEvents);
			}
			else if(type.Equals(typeof(BattleEndEvent)))
			{
				return this.ShowLastEventButtons<ORKBattleEndEvent>(editor.LastBattleEndEvents);
			}
			else if(type.Equals(typeof(PhaseChangeEvent)))
			{
				return this.ShowLastEventButtons<ORKPhaseChangeEvent>(editor.LastPhaseChangeEvents);
			}
			else if(type.Equals(typeof(BaseEvent)))
			{
				return this.ShowLastEventButtons<ORKEventAsset>(editor.LastEvents);
			}
			return null;
		}
		/// <summary>
		/// Draws nothing for an empty list and skips null entries. It returns on the first clicked
		/// button, so in that pass the buttons after it are not drawn; otherwise it returns null.
		/// </summary>
		private T ShowLastEventButtons<T>(List<T> list) where T : ORKEventAsset
		{
			if(list.Count > 0)
			{
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Last Opened Events");
				
				for(int i = 0; i < list.Count; i++)
				{
					if(list[i] != null)
					{
						if(ORKEditor.ShowButton(list[i].name,
							"Opens this event asset:\n"
							+ AssetDatabase.GetAssetPath(list[i]), "",
							GUILayout.ExpandWidth(true)))
						{
							return list[i];
						}
					}
				}
			}
			return default(T);
		}
		
		
		/// <summary>
		/// Resets fileName and editorEvent first, so a type outside the handled six leaves no event
		/// loaded. The node palette for the type is set before the event is created. With a null
		/// asset the result is an empty, unsaved event. With an asset, fileName takes the asset's
		/// path and the asset's data is copied into the new event via SetData.
		/// </summary>
		public void LoadFile(ORKEventAsset eventAsset, System.Type type)
		{
			// clear
			this.fileName = "";
			this.editorEvent = null;
			
			// set node infos
			this.nodeEditor.SetNodeInfos(EventStepHelper.GetSteps(type));
			
			if(type.Equals(typeof(GameEvent)))
			{
				this.editorEvent = new GameEvent();
			}
			else if(type.Equals(typeof(MoveEvent)))
			{
				this.editorEvent = new MoveEvent();
			}
			else if(type.Equals(typeof(BattleEvent)))
			{
				this.editorEvent = new BattleEvent();
			}
			else if(type.Equals(typeof(BattleStartEvent)))
			{
				this.editorEvent = new BattleStartEvent();
			}
			else if(type.Equals(typeof(BattleEndEvent)))
			{
				this.editorEvent = new BattleEndEvent();
			}
			else if(type.Equals(typeof(PhaseChangeEvent)))
			{
				this.editorEvent = new PhaseChangeEvent();
			}
			
			if(eventAsset != null && this.editorEvent != null)
			{
				// set new
				this.fileName = AssetDatabase.GetAssetPath(eventAsset);
			
				// set data
				this.editorEvent.SetData(eventAsset.GetData().ToDataObject());
				
				// Null steps are replaced in place, so the array length and the index of every
				// other step stay unchanged.
				for(int i = 0; i < this.editorEvent.step.Length; i++)
				{
					if(this.editorEvent.step[i] == null)
					{
						// replace missing with comment
						var missingNode = new CommentStep();
						missingNode.comment = "null node loaded";
						
						// change node
						this.editorEvent.step[i] = missingNode;
						
						Debug.LogWarning("Replacing null node at index " + i
							+ " with comment node.\nThis can be the result of a custom node script that has been removed from the project.\nSaving the event will also save the comment the node.");
					}
				}
				// add to list
				this.AddLastEventList(eventAsset);
			}
			
			// The checks also run for a new empty event, so the popup lists never keep names from
			// the previously open event.
			this.DoChecks();
			
			// default selection (set to event)
			if(this.editorEvent != null)
			{
				// Selecting the event itself makes ShowSettings draw the event's own settings
				// rather than a step's.
				this.nodeEditor.Selected = this.editorEvent;
			}
		}
		/// <summary>
		/// Hands each record in ORK.Data's add, remove and move lists to DataHelper together with
		/// the open event, in that order. A list that is null is skipped.
		/// </summary>
		public void ChangeEditorEvent()
		{
			// added
			if(ORK.Data.addList != null)
			{
				foreach (var pair in ORK.Data.addList)
				{
					DataHelper.DataAdded(this.editorEvent, pair.Key, pair.Value);
				}
			}
			// removed
			if(ORK.Data.removeList != null)
			{
				foreach (var pair in ORK.Data.removeList)
				{
					DataHelper.DataRemoved(this.editorEvent, pair.Key, pair.Value.Key, pair.Value.Value);
				}
			}
			// moved
			if(ORK.Data.moveList != null)
			{
				foreach (var pair in ORK.Data.moveList)
				{
					DataHelper.DataMoved(this.editorEvent, pair.Key, pair.Value.down,
						pair.Value.index, pair.Value.index2);
				}
			}
		}
		/// <summary>
		/// Does nothing without both a path and an event. The event data is written as a data file
		/// under a per-type key, and the matching asset class is saved at fileName; for example, a
		/// MoveEvent uses the key "moveEvent" and ORKMoveEvent. Encryption follows
		/// GameSettings.encryptData only when ORK is initialized and is off otherwise.
		/// </summary>
		public void SaveFile()
		{
			if(this.fileName != "" && this.editorEvent != null)
			{
				ORKEventAsset eventAsset = null;
				
				if(this.editorEvent is GameEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKGameEvent>(this.editorEvent.GetData().GetDataFile("gameEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				else if(this.editorEvent is MoveEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKMoveEvent>(this.editorEvent.GetData().GetDataFile("moveEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				else if(this.editorEvent is BattleEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKBattleEvent>(this.editorEvent.GetData().GetDataFile("battleEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				else if(this.editorEvent is BattleStartEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKBattleStartEvent>(this.editorEvent.GetData().GetDataFile("battleStartEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				else if(this.editorEvent is BattleEndEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKBattleEndEvent>(this.editorEvent.GetData().GetDataFile("battleEndEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				else if(this.editorEvent is PhaseChangeEvent)
				{
					eventAsset = ORKAssetHelper.SaveEvent<ORKPhaseChangeEvent>(this.editorEvent.GetData().GetDataFile("phaseChangeEvent", ORK.Initialized ? ORK.GameSettings.encryptData : false), this.fileName);
				}
				
				// eventAsset stays null when no branch matched, and then the recent lists are left
				// as they are.
				if(eventAsset != null)
				{
					this.AddLastEventList(eventAsset);
				}
				
				// update editor events
				EditorVariables.Instance.UpdateEvent(this.editorEvent);
			}
		}
		/// <summary>
		/// Asks for an in-project asset path, starting from lastPath once one exists. The chosen
		/// path becomes both fileName and lastPath before SaveFile writes to it, so Save As
		/// switches the tab over to the new file.
		/// </summary>
		private void SaveNewFile()
		{
			// define file to save
			var tmp = this.lastPath == "" ? EditorUtility.SaveFilePanelInProject(
				"Save Event File", "", "asset",
				"Please enter the name of the asset file that will be created.\nExisting files will be replaced!")
				: EditorUtility.SaveFilePanelInProject(
				"Save Event File", "", "asset",
				"Please enter the name of the asset file that will be created.\nExisting files will be replaced!", lastPath);
			
			// A cancelled dialog returns an empty string, which leaves fileName unchanged and
			// saves nothing.
			if(tmp.Length != 0)
			{
				this.fileName = tmp;
				
				this.lastPath = tmp;
				
				// save file
				this.SaveFile();
			}
		}
		
		
		/// <summary>
		/// Appends a step to the event and returns the current step array for the node editor to
		/// use. The array is passed by ref and the field is read afterwards, so the caller gets the
		/// array as it stands after the change. It returns null when there is no event or the node
		/// is not an event step.
		/// </summary>
		public BaseNode[] AddNode(BaseNode node)
		{
			if(this.editorEvent != null && node is BaseEventStep)
			{
				ArrayHelper.Add(ref this.editorEvent.step, node as BaseEventStep);
				
				return this.editorEvent.step;
			}
			
			return null;
		}
		/// <summary>
		/// Same contract as AddNode, but removes the step from the array.
		/// </summary>
		public BaseNode[] RemoveNode(BaseNode node)
		{
			if(this.editorEvent != null && node is BaseEventStep)
			{
				ArrayHelper.Remove(ref this.editorEvent.step, node as BaseEventStep);
				
				return this.editorEvent.step;
			}
			
			return null;
		}
		
		
		/// <summary>
		/// Requests a window repaint whenever a control changed during this GUI pass, so edits show
		/// at once.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			
			// settings
			this.ShowSettings();
			
			// repaint
			if(GUI.changed)
			{
				ORKWindow.Instance().Repaint();
			}
		}
		
		/// <summary>
		/// Assigns the button icons on first draw. Delete is greyed out while the event has no
		/// file, while both save buttons stay usable for new events.
		/// </summary>
		public void ShowEventSaveButtons()
		{
			// content
			if(this.saveContent.image == null)
			{
				this.saveContent.image = EditorContent.Instance.SaveIcon;
			}
			if(this.saveAsContent.image == null)
			{
				this.saveAsContent.image = EditorContent.Instance.SaveIcon;
			}
			if(this.deleteContent.image == null)
			{
				this.deleteContent.image = EditorContent.Instance.DeleteIcon;
			}
			// save events
			EditorGUI.BeginDisabledGroup(this.fileName == "");
			if(ORKEditor.ShowButton(this.deleteContent, "Deletes this event file.", "",
				GUILayout.ExpandWidth(true)))
			{
				// After confirmation the asset file is deleted and a fresh empty event of the same
				// type is loaded, which also clears fileName.
				if(EditorUtility.DisplayDialog("Delete Event",
					"Do you really want to delete this event?\n" + this.fileName, "Yes", "No"))
				{
					AssetDatabase.DeleteAsset(this.fileName);
					
					// Falls back to a game event when no event is loaded.
					if(this.editorEvent == null)
					{
						this.LoadFile(null, typeof(GameEvent));
					}
					else
					{
						this.LoadFile(null, this.editorEvent.GetType());
					}
				}
				// Focus returns to the window whether the dialog was confirmed or not.
				ORKWindow.Instance().Focus();
			}
			EditorGUI.EndDisabledGroup();
			if(ORKEditor.ShowButton(this.saveContent,
				"Saves the event file.\nIf this is a new event (no file yet), a file dialog is used to define the file to save to.\nIf this file already exists, the file is saved using the existing file.", "",
				GUILayout.ExpandWidth(true)))
			{
				// A new event has no file yet, so Save goes through the file dialog; once a file
				// exists, it overwrites that file.
				if(this.fileName == "")
				{
					SaveNewFile();
				}
				else
				{
					SaveFile();
				}
			}
			if(ORKEditor.ShowButton(this.saveAsContent,
				"Saves the event file as a new file.\nA file dialog is used to define the file to save to.", "",
				GUILayout.ExpandWidth(true)))
			{
				SaveNewFile();
			}
		}
		/// <summary>
		/// Draws only when an event is loaded, and ShowNodes' result decides whether the lower
		/// panel (drag handle, header, search and settings) appears. The scroll area's height
		/// follows the window's eventDrag value. For a selected step it draws a foldout, and for
		/// the event itself it draws the event fields.
		/// </summary>
		public override void ShowSettings()
		{
			if(this.editorEvent != null)
			{
				EditorGUILayout.BeginVertical();
				
				if(this.nodeEditor.ShowNodes(this.editorEvent, this.editorEvent.step))
				{
					ORKWindow.Instance().EventDrag();
					
					EditorGUILayout.BeginHorizontal();
					
					if(ORKEditor.MicroButton("Close", "Closes this event file and creates a new, empty event of the same type.\nAll unsaved event data will be lost!", ""))
					{
						// On confirmation an empty event of the same type is loaded, dropping the
						// current data without saving it.
						if(EditorUtility.DisplayDialog("Close Event",
							"Do you really want to close the event?\nAll unsaved event data will be lost!", "Close", "Cancel"))
						{
							if(this.editorEvent == null)
							{
								this.LoadFile(null, typeof(GameEvent));
							}
							else
							{
								this.LoadFile(null, this.editorEvent.GetType());
							}
						}
						ORKWindow.Instance().Focus();
					}
					
					if(this.editorEvent is GameEvent)
					{
						ORKEditor.BoldLabel("Game Event File: " + this.fileName);
					}
					else if(this.editorEvent is MoveEvent)
					{
						ORKEditor.BoldLabel("Move Event File: " + this.fileName);
					}
					else if(this.editorEvent is BattleEvent)
					{
						ORKEditor.BoldLabel("Battle Event File: " + this.fileName);
					}
					else if(this.editorEvent is BattleStartEvent)
					{
						ORKEditor.BoldLabel("Battle Start Event File: " + this.fileName);
					}
					else if(this.editorEvent is BattleEndEvent)
					{
						ORKEditor.BoldLabel("Battle End Event File: " + this.fileName);
					}
					else if(this.editorEvent is PhaseChangeEvent)
					{
						ORKEditor.BoldLabel("Phase Change Event File: " + this.fileName);
					}
					GUILayout.FlexibleSpace();
					
					EditorGUILayout.EndHorizontal();
					
					// search
					this.ShowSearchSettings();
					
					this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll,
						GUILayout.Height(ORKWindow.Instance().eventDrag.value));
					
					if(this.nodeEditor.Selected != null)
					{
						// A non-null NewStartNode means the graph shows a limited view; this
						// button clears it.
						if(this.nodeEditor.NewStartNode != null)
						{
							// reset start node
							if(ORKEditor.Button("View All Nodes",
								"Exits the current limited node view and displays all nodes.", ""))
							{
								this.nodeEditor.NewStartNode = null;
							}
						}
						// all nodes
						if(this.nodeEditor.Selected != this.editorEvent)
						{
							var typeText = EditorAttributes.GetTypeHelpText(
								this.nodeEditor.Selected.GetType());
							
							// The three help-text entries for the step's type are passed on to
							// BeginFoldout.
							if(this.BeginFoldout(typeText[0], typeText[1], typeText[2]))
							{
								EditorAutomation.Automate("active", this.nodeEditor.Selected, this);
								EditorAutomation.Automate("overrideNodeName", this.nodeEditor.Selected, this);
								EditorAutomation.Automate("nodeName", this.nodeEditor.Selected, this);
								
								// A disabled step shows only its active and name fields; the rest
								// of its settings stay hidden until it is enabled.
								if(this.nodeEditor.Selected.IsEnabled)
								{
									EditorGUILayout.Separator();
									
									EditorAutomation.Automate(this.nodeEditor.Selected, this);
								}
								EditorGUILayout.Separator();
							}
							this.EndFoldout();
						}
						// event
						else
						{
							EditorAutomation.Automate(this.nodeEditor.Selected, this);
							
							// Runs after the event fields are drawn, so the popup lists take up
							// any array size change made in the same pass.
							this.DoChecks();
						}
					}
					
					EditorGUILayout.EndScrollView();
				}
				EditorGUILayout.EndVertical();
			}
		}
		
		/// <summary>
		/// Prints a fixed help label for each of the three info keys it knows and passes any other
		/// key to the base class.
		/// </summary>
		public override void AutomationCallback(string info)
		{
			if(info == "info:spawnplayer")
			{
				ORKEditor.Label("When using all spawned instances of a prefab (ID: -1), the center position and average rotation of all spawned prefabs will be used to spawn the player.");
			}
			else if(info == "info:spawnprefab")
			{
				ORKEditor.Label("When using all spawned instances of a prefab (ID: -1), a prefab will be spawned at every instance of the selected prefab.");
			}
			else if(info == "label:textinfo")
			{
				ORKEditor.Label("% = number");
			}
			else
			{
				base.AutomationCallback(info);
			}
		}
		/// <summary>
		/// For random steps, Add appends -1 to the random array, and Remove drops the last entry
		/// and only shows while more than one entry exists. For example, [3] becomes [3,-1] after
		/// Add and returns to [3] after Remove, at which point Remove is hidden. The box ID button
		/// sets a new GUID string. Other keys go to the base class.
		/// </summary>
		public override void InstanceCallback(string info, object instance)
		{
			// random step
			if(info == "buttons:randomstep")
			{
				if(instance is RandomStep)
				{
					if(ORKEditor.Button("Add Step", "Adds a random step to the list.",
						""))
					{
						// add new (-1), random
						ArrayHelper.Add(
							ref ((RandomStep)instance).random, -1);
					}
					
					if(((RandomStep)instance).random.Length > 1)
					{
						if(ORKEditor.Button("Remove Step", "Removes the last random step from the list.",
							""))
						{
							// remove last
							ArrayHelper.RemoveAt(
								ref ((RandomStep)instance).random,
								((RandomStep)instance).random.Length - 1);
						}
					}
				}
			}
			// new item box id
			else if(info == "button:newboxid")
			{
				if(instance is ChangeItemBoxIDStep)
				{
					if(ORKEditor.Button("Get New Box ID", "Creates a new random box ID.",
						""))
					{
						((ChangeItemBoxIDStep)instance).boxID = new EventString(System.Guid.NewGuid().ToString());
					}
				}
			}
			else
			{
				base.InstanceCallback(info, instance);
			}
		}
		
		// DO EVENT CHECKS
		private void DoChecks()
		{
			// Rebuilds the popup name lists from the event's runtime type; it does nothing when no
			// event is loaded or the type is not one of the six.
			if(this.editorEvent != null)
			{
				if(this.editorEvent is GameEvent)
				{
					this.GameEventChecks(this.editorEvent as GameEvent);
				}
				else if(this.editorEvent is MoveEvent)
				{
					this.MoveEventChecks(this.editorEvent as MoveEvent);
				}
				else if(this.editorEvent is BattleEvent)
				{
					this.BattleEventChecks(this.editorEvent as BattleEvent);
				}
				else if(this.editorEvent is BattleStartEvent)
				{
					this.BattleStartEventChecks(this.editorEvent as BattleStartEvent);
				}
				else if(this.editorEvent is BattleEndEvent)
				{
					this.BattleEndEventChecks(this.editorEvent as BattleEndEvent);
				}
				else if(this.editorEvent is PhaseChangeEvent)
				{
					this.PhaseChangeEventChecks(this.editorEvent as PhaseChangeEvent);
				}
			}
		}
		
		// GET ACTOR NAME FROM ACTOR
		private string GetActorName(int i, EventActor actor)
		{
			// Builds an "index: label" string. For example, actor 2 of Member type with
			// memberIndex 1 and setName off gives "2: Member 1". When setName is on, the first
			// entry of actorName is used whatever the type, and a type not listed here gives just
			// "2: ".
			var actorText = new StringBuilder(i.ToString()).Append(": ");
			
			if(actor.setName)
			{
				actorText.Append(actor.actorName[0]);
			}
			else if(ActorType.Player == actor.type)
			{
				actorText.Append("Player");
			}
			else if(ActorType.Member == actor.type)
			{
				actorText.Append("Member ").Append(actor.memberIndex);
			}
			else if(actor.type == ActorType.Object)
			{
				if(actor.isEventObject)
				{
					actorText.Append("Event Object");
				}
				else if(actor.isFindObject)
				{
					if(actor.findObject != null)
					{
						actorText.Append(actor.findObject.name);
					}
					else
					{
						actorText.Append("Find Object");
					}
				}
				else
				{
					actorText.Append("Scene Object");
				}
			}
			else if(ActorType.Camera == actor.type)
			{
				actorText.Append("Camera");
			}
			else if(ActorType.FoundObjects == actor.type)
			{
				actorText.Append("Found Objects (");
				
				// A missing object key still yields the brackets, as in "Found Objects ()".
				if(actor.objectKey != null)
				{
					actorText.Append(actor.objectKey.GetInfoText());
				}
				actorText.Append(")");
			}
			else if(ActorType.GlobalObjects == actor.type)
			{
				actorText.Append("Global Objects (");
				
				if(actor.objectKey != null)
				{
					actorText.Append(actor.objectKey.GetInfoText());
				}
				actorText.Append(")");
			}
			else if(ActorType.SelectedData == actor.type)
			{
				actorText.Append("Selected Data (");
				
				if(actor.objectKey != null)
				{
					actorText.Append(actor.objectKey.GetInfoText());
				}
				actorText.Append(")");
			}
			return actorText.ToString();
		}
		/// <summary>
		/// Fills the four shared popup lists with one label per element of the event's actor,
		/// waypoint, prefab and audio clip arrays, so popup position i names array element i. For
		/// example, two waypoints give "Waypoint 0" and "Waypoint 1".
		/// </summary>
		private void GameEventChecks(GameEvent ge)
		{
			// actors
			this.popupList0 = new string[ge.actor.Length];
			for (int i = 0; i < this.popupList0.Length; i++)
			{
				this.popupList0[i] = this.GetActorName(i, ge.actor[i]);
			}
			
			// waypoints
			this.popupList1 = new string[ge.waypoint.Length];
			for (int i = 0; i < this.popupList1.Length; i++)
			{
				this.popupList1[i] = new StringBuilder("Waypoint ").Append(i).ToString();
			}
			
			// prefabs
			this.popupList2 = new string[ge.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioClips
			this.popupList3 = new string[ge.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
		/// <summary>
		/// A move event has the single label "Moving Object" in both the actor and waypoint lists;
		/// only the prefab and audio clip lists follow the event's arrays.
		/// </summary>
		private void MoveEventChecks(MoveEvent be)
		{
			// actors
			this.popupList0 = new string[]{"Moving Object"};
			
			// waypoints
			this.popupList1 = new string[]{"Moving Object"};
			
			// prefabs
			this.popupList2 = new string[be.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioclips
			this.popupList3 = new string[be.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
		/// <summary>
		/// Actor and waypoint labels are fixed lists of 8 and 5 entries. The popups report
		/// positions in these arrays, so the order of entries decides which index each label stands
		/// for.
		/// </summary>
		private void BattleEventChecks(BattleEvent be)
		{
			// actors
			this.popupList0 = new string[]{"User",
				"Target", "Camera",
				"User Group", "Target Groups",
				"All Allies", "All Enemies",
				"All Combatants"
			};
			
			// waypoints
			this.popupList1 = new string[]{"User Base",
				"Target Center", "Battle Center",
				"Target Base", "Target Base Center"
			};
			
			// prefabs
			this.popupList2 = new string[be.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioclips
			this.popupList3 = new string[be.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
		/// <summary>
		/// Uses four fixed actor and waypoint labels, the same ones used for battle end events.
		/// </summary>
		private void BattleStartEventChecks(BattleStartEvent be)
		{
			// actors
			this.popupList0 = new string[]{"Player Group",
				"Ally Group", "Enemy Group",
				"Camera"
			};
			
			// waypoints
			this.popupList1 = new string[]{"Player Spots",
				"Ally Spots", "Enemy Spots",
				"Arena"
			};
			
			// prefabs
			this.popupList2 = new string[be.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioclips
			this.popupList3 = new string[be.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
		/// <summary>
		/// Fixed lists identical to those of battle start events; keep the two in the same order if
		/// either changes.
		/// </summary>
		private void BattleEndEventChecks(BattleEndEvent be)
		{
			// actors
			this.popupList0 = new string[]{"Player Group",
				"Ally Group", "Enemy Group",
				"Camera"
			};
			
			// waypoints
			this.popupList1 = new string[]{"Player Spots",
				"Ally Spots", "Enemy Spots",
				"Arena"
			};
			
			// prefabs
			this.popupList2 = new string[be.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioclips
			this.popupList3 = new string[be.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
		/// <summary>
		/// Only two fixed entries each for actors and waypoints, plus per-element prefab and audio
		/// clip labels.
		/// </summary>
		private void PhaseChangeEventChecks(PhaseChangeEvent be)
		{
			// actors
			this.popupList0 = new string[]{"Faction Members",
				"Camera"
			};
			
			// waypoints
			this.popupList1 = new string[]{"Faction Member Spots",
				"Arena"
			};
			
			// prefabs
			this.popupList2 = new string[be.prefab.Length];
			for(int i = 0; i < this.popupList2.Length; i++)
			{
				this.popupList2[i] = new StringBuilder("Prefab ").Append(i).ToString();
			}
			
			// audioclips
			this.popupList3 = new string[be.audioClip.Length];
			for (int i = 0; i < this.popupList3.Length; i++)
			{
				this.popupList3[i] = new StringBuilder("Audio Clip ").Append(i).ToString();
			}
		}
	}
}
