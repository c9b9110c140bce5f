/*
 * Draws an editor section for creating and opening event assets of six kinds, and passes each
 * chosen asset to one shared EventsTab, which edits it. ShowSubsection picks one of eight screens
 * from the integer mode field. Screen 0 is the main menu, with a New and an Open button for each
 * kind. Screen 1 opens an asset of any kind, and screens 2 to 7 each open one kind. Every way of
 * opening goes through LoadFile, which matches the asset's class to the event type the tab needs.
 * ShowTab, ChangeEditorEvent and ShowEventSaveButtons simply forward to the same tab.
 */
using MivoDor;
using MivoDor.Events;
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor section with no subsections and exactly one tab; it keeps the menu state here and
	/// leaves loading, editing and saving to the tab.
	/// </summary>
	public sealed class EventsSection : ORKEditorSection
	{
		/// <summary>
		/// Asset currently chosen in a picker screen's object field. It lasts across GUI passes,
		/// and it is set to null each time a picker screen is entered so a previous choice does not
		/// carry over.
		/// </summary>
		private ORKEventAsset eventAsset = null;

		/// <summary>
		/// The only tab this section exposes, created once and reused, so it keeps the loaded event
		/// between GUI passes.
		/// </summary>
		private EventsTab tab = new EventsTab();

		/// <summary>
		/// Screen selector: 0 is the menu, 1 opens any kind, and 2 to 7 open game, move, battle,
		/// battle start, battle end and phase change events, in that order. Any other value draws
		/// only the empty scroll view.
		/// </summary>
		private int mode = 0;

		/// <summary>
		/// Nothing to set up here, because all fields are initialised where they are declared.
		/// </summary>
		public EventsSection()
		{
			return;
		}

		/// <summary>
		/// An empty array, because this section's screens are switched by mode rather than by named
		/// subsections.
		/// </summary>
		public override string[] SUBSECTIONS
		{
			get
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Builds a new one-element array on each call, but it always holds the same tab instance.
		/// </summary>
		public override ORKEditorTab[] TABS
		{
			get
			{
				return new ORKEditorTab[]{ this.tab };
			}
		}

		/// <summary>
		/// Converts an asset into the event data type the tab loads by testing the asset's class,
		/// and the first check that matches wins. An asset that is not null and matches none of the
		/// six classes leads to no call, so the tab keeps whatever it already had loaded.
		/// </summary>
		public void LoadFile(ORKEventAsset file)
		{
			// A null asset loads a blank game event, which is what the "New Game Event" button
			// does.
			if(file == null)
			{
				this.tab.LoadFile(null, typeof(GameEvent));
			}
			else if(file is ORKGameEvent)
			{
				this.tab.LoadFile(file, typeof(GameEvent));
			}
			else if(file is ORKMoveEvent)
			{
				this.tab.LoadFile(file, typeof(MoveEvent));
			}
			else if(file is ORKBattleEvent)
			{
				this.tab.LoadFile(file, typeof(BattleEvent));
			}
			else if(file is ORKBattleStartEvent)
			{
				this.tab.LoadFile(file, typeof(BattleStartEvent));
			}
			else if(file is ORKBattleEndEvent)
			{
				this.tab.LoadFile(file, typeof(BattleEndEvent));
			}
			else if(file is ORKPhaseChangeEvent)
			{
				this.tab.LoadFile(file, typeof(PhaseChangeEvent));
			}
		}
		
		/// <summary>
		/// Runs on every immediate-mode GUI pass. A button returns true only on the pass where it
		/// is clicked, so a change to mode shows up on the next pass. The scroll position is kept
		/// in the subScroll field between passes.
		/// </summary>
		public override void ShowSubsection()
		{
			this.subScroll = EditorGUILayout.BeginScrollView(this.subScroll);
			
			if(this.mode == 0)
			{
				if(ORKEditor.ShowButton("Open Event Asset",
				           "Open an ORK event asset.\n"
				           + "You can select all types of event assets.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					// Enters the any-kind picker with an empty selection.
					this.mode = 1;
					this.eventAsset = null;
				}

				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Game Events");

				if(ORKEditor.ShowButton("New Game Event",
				           "Creates a new game event.\n"
				           + "Game events are used in scenes and global events to create dialogues, "
				           + "cinematics, gameplay and other things.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					// Passes null with GameEvent so the tab starts a new, unsaved event of that
					// type; mode stays 0, so the menu remains shown.
					this.tab.LoadFile(null, typeof(GameEvent));
				}
				
				if(ORKEditor.ShowButton("Open Game Event",
				           "Open an ORK game event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 2;
					this.eventAsset = null;
				}
				
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Move Events");
				
				if(ORKEditor.ShowButton("New Move Event",
				           "Creates a new move event.\n"
				           + "Move events are limited events used to move objects "
				           + "(e.g. damage/refresh texts) or used by other events.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.tab.LoadFile(null, typeof(MoveEvent));
				}
				
				if(ORKEditor.ShowButton("Open Move Event",
				           "Open an ORK move event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 3;
					this.eventAsset = null;
				}
				
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Battle Events");
				
				if(ORKEditor.ShowButton("New Battle Event",
				           "Creates a new battle event.\n"
				           + "Battle events are used by abilities, items, combatants, status effects "
				           + "and weapons to animate battle actions.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.tab.LoadFile(null, typeof(BattleEvent));
				}
				
				if(ORKEditor.ShowButton("Open Battle Event",
				           "Open an ORK battle event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 4;
					this.eventAsset = null;
				}
				
				EditorGUILayout.Separator();

				ORKEditor.BoldLabel("Battle Start Events");
				
				if(ORKEditor.ShowButton("New Battle Start Event",
				           "Creates a new battle start event.\n"
				           + "Battle start events are used at the start of arena battles to fade "
				           + "the screen, change the music, spawn/place the combatants, etc.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.tab.LoadFile(null, typeof(BattleStartEvent));
				}
				
				if(ORKEditor.ShowButton("Open Battle Start Event",
				           "Open an ORK battle start event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 5;
					this.eventAsset = null;
				}
				
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Battle End Events");
				
				if(ORKEditor.ShowButton("New Battle End Event",
				           "Creates a new battle end event.\n"
				           + "Battle end events are used at the end of arena battles to fade "
				           + "the screen, change the music, display the battle gains, etc.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.tab.LoadFile(null, typeof(BattleEndEvent));
				}
				
				if(ORKEditor.ShowButton("Open Battle End Event",
				           "Open an ORK battle end event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 6;
					this.eventAsset = null;
				}
				
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Phase Change Events");
				
				if(ORKEditor.ShowButton("New Phase Change Event",
				           "Creates a new phase change event.\n"
				           + "Phase change events are used in 'Phase' battles to animate the change "
				           + "from the current phase to the next phase.\n"
				           + "Events aren't saved with the rest of the ORK data - you have to save "
				           + "each event individually using the 'Save Event' button!",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.tab.LoadFile(null, typeof(PhaseChangeEvent));
				}
				
				if(ORKEditor.ShowButton("Open Phase Change Event",
				           "Open an ORK phase change event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 7;
					this.eventAsset = null;
				}
			}
			else if(this.mode == 1)
			{
				// Any-kind picker: an object field, an Open button, and a list of recent events,
				// any of which can load an asset.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					// Goes back to the menu without clearing eventAsset; the next picker that
					// opens clears it.
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Event");
				
				// Writes the user's choice back into eventAsset through the ref parameter. The
				// filter type is the base asset class, so assets of all six kinds can be chosen.
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKEventAsset),
				                                     "Select the ORK event asset that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				// Disables Open while nothing is chosen, so LoadFile is never called with null
				// from here. EndDisabledGroup must follow, or later controls would stay disabled.
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK event asset will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					// LoadFile finds the event type from the chosen asset's actual class, and the
					// screen then returns to the menu.
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				// Draws the tab's list of recent events filtered by the given type and returns the
				// asset clicked on this pass, or null. This local variable hides the eventAsset
				// field of the same name.
				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(BaseEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					// Marks the GUI pass as changed, the same way an edited control would, so code
					// that checks GUI.changed after this section sees that a load happened.
					GUI.changed = true;
				}
			}
			else if(this.mode == 2)
			{
				// Game event picker: the same steps as the any-kind screen, but both the object
				// field and the recent list are limited to game events.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK game event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Game Event");
				
				// The ref variable is still the base asset type, but the ORKGameEvent filter
				// limits what can be chosen, so LoadFile takes its game event branch.
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKGameEvent),
				                                     "Select the ORK game event asset that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK game event asset will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				// Only game events appear in this list; a click loads the event and returns to the
				// menu.
				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(GameEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			else if(this.mode == 3)
			{
				// Move event picker, the same as the game event screen but limited to ORKMoveEvent
				// assets and MoveEvent entries.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK move event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Move Event");
				
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKMoveEvent),
				                                     "Select the ORK move event asset that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK move event asset will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(MoveEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			else if(this.mode == 4)
			{
				// Battle event picker, limited to ORKBattleEvent assets and BattleEvent entries in
				// the recent list.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK battle event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Battle Event");
				
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKBattleEvent),
				                                     "Select the ORK battle event asset that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK battle event asset will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(BattleEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			else if(this.mode == 5)
			{
				// Battle start event picker, limited to ORKBattleStartEvent assets and
				// BattleStartEvent entries in the recent list.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK battle start event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Battle Start Event");
				
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKBattleStartEvent),
				                                     "Select the ORK battle start event asset "
				                                     + "that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK battle start event asset "
				                        + "will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(BattleStartEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			else if(this.mode == 6)
			{
				// Battle end event picker, limited to ORKBattleEndEvent assets and BattleEndEvent
				// entries in the recent list.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK battle end event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Battle End Event");
				
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKBattleEndEvent),
				                                     "Select the ORK battle end event asset "
				                                     + "that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK battle end event asset "
				                        + "will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(BattleEndEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			else if(this.mode == 7)
			{
				// Phase change event picker, limited to ORKPhaseChangeEvent assets and
				// PhaseChangeEvent entries in the recent list.
				if(ORKEditor.ShowButton("Cancel",
				           "Cancels opening an ORK phase change event asset.",
				           "",
				           GUILayout.ExpandWidth(true)
				           ))
				{
					this.mode = 0;
				}
				EditorGUILayout.Separator();
				
				ORKEditor.BoldLabel("Open Phase Change Event");
				
				ORKEditor.ObjectField<ORKEventAsset>("",
				                                     ref this.eventAsset,
				                                     typeof(ORKPhaseChangeEvent),
				                                     "Select the ORK phase change event asset "
				                                     + "that will be opened.",
				                                     "",
				                                     GUILayout.ExpandWidth(true)
				                                     );
				
				EditorGUI.BeginDisabledGroup(this.eventAsset == null);
				if(ORKEditor.ShowButton("Open",
				                        "The selected ORK phase change event asset "
				                        + "will be opened.",
				                        "",
				                        GUILayout.ExpandWidth(true)
				                        ))
				{
					this.LoadFile(this.eventAsset);
					this.mode = 0;
				}
				EditorGUI.EndDisabledGroup();

				ORKEventAsset eventAsset = this.tab.ShowLastEventList(typeof(PhaseChangeEvent));
				
				if(eventAsset != null)
				{
					this.LoadFile(eventAsset);
					this.mode = 0;
					GUI.changed = true;
				}
			}
			
			// Takes up the spare height so the controls stay at the top of the scroll area.
			GUILayout.FlexibleSpace();
			
			// Closes the scroll view opened at the start of the method. Every mode branch reaches
			// this line, so Begin and End always match.
			EditorGUILayout.EndScrollView();
		}
		
		/// <summary>
		/// The tab does all the drawing of the loaded event itself.
		/// </summary>
		public override void ShowTab()
		{
			this.tab.ShowTab();
		}
		
		/// <summary>
		/// Ignores the indices and the scroll value, because this section has no subsections to
		/// select.
		/// </summary>
		public override void SetIndex(int i, int j, float yScroll)
		{
			return;
		}
		
		/// <summary>
		/// Passes the request straight to the tab, which holds the event being edited.
		/// </summary>
		public void ChangeEditorEvent()
		{
			this.tab.ChangeEditorEvent();
		}
		
		/// <summary>
		/// The tab draws the save buttons, because event assets are saved one at a time rather than
		/// with the rest of the editor data.
		/// </summary>
		public void ShowEventSaveButtons()
		{
			this.tab.ShowEventSaveButtons();
		}
	}
}
