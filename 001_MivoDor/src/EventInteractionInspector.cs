/*
 * Draws the Unity inspector for an EventInteraction component and writes the edited values back
 * onto it. The view has two modes. File mode lets the user pick or create the game event asset,
 * then confirm or cancel the choice. Otherwise it shows foldouts for the loaded event's start,
 * variable, quest, actor, waypoint, prefab and audio settings. Every pass records the component
 * for undo first, and it marks the component dirty at the end when any GUI value changed.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Editor;
using MivoDor.Behaviours;
using MivoDor.Events;

[CustomEditor(typeof(EventInteraction))]

///<summary>
///Custom inspector for <see cref="EventInteraction"/>.
///</summary>
public class EventInteractionInspector : BaseInspector
{
    /// <summary>
    /// Asset that was assigned when the user entered file mode through "Set Event File" or "Edit
    /// Event". Cancel restores it. If file mode was opened by the first load, this is still null,
    /// so Cancel clears the asset.
    /// </summary>
    private ORKGameEvent lastFile;

    /// <summary>
    /// Set only after the one edit-mode load. In play mode it stays false, so the load block is
    /// skipped on every pass and file mode is never forced.
    /// </summary>
    bool firstLoad = false;
    /// <summary>
    /// True while the asset picker with its Ok and Cancel buttons is shown instead of the event
    /// settings.
    /// </summary>
    bool fileMode = false;


    /// <summary>
    /// Unity calls this on every inspector GUI event. The shared target is cast here, and the cast
    /// is null if the object is not an EventInteraction.
    /// </summary>
    public override void OnInspectorGUI()
    {
        this.ShowSettings(this.target as EventInteraction);
    }

    ///<summary>
    ///Custom inspector intro.
    ///</summary>
    void ShowSettings(EventInteraction target)
    {
        //record object for undo
        Undo.RecordObject(target, "Change to 'Event Interaction' on " + target.name);

        //init editor
        this.BaseInit();

        // Loads the event once, when the editor first draws outside play mode. If no event is
        // found, the view opens in file mode so the user can assign one.
        if (!this.firstLoad)
        {
            //init
            if (!Application.isPlaying)
            {
                target.LoadEvent();

                this.firstLoad = true;
                if (!target.EventFound)
                {
                    this.fileMode = true;
                }
            }
        }

        //---
        //file mode
        //---
        if (this.fileMode)
        {
            //create event
            if (ORKEditor.Button("Create New Event"))
            {
                // Opens the editor window with no asset. ExitGUI then aborts the rest of this GUI
                // pass, so the half-built layout below is not finished against a changed GUI
                // state.
                ORKWindow.Init((ORKEventAsset)null);
                GUIUtility.ExitGUI();
            }

            //external file
            target.eventAsset = (ORKGameEvent)EditorGUILayout.ObjectField(
				"Event Asset",
				target.eventAsset,
				typeof(ORKGameEvent),
				false);

            // The Ok and Cancel buttons share one row. Each branch that opens a horizontal group
            // closes it again, so Unity's layout begin and end calls stay balanced.
            EditorGUILayout.BeginHorizontal();

            //ok
            if (ORKEditor.Button("Ok"))
            {
                //load
                target.LoadEvent();

                //close
                this.fileMode = false;
            }

            //cancel
            if (ORKEditor.Button("Cancel"))
            {
                // Cancel puts back the remembered asset and reloads it. This undoes a pick made in
                // the object field, which had already been written to the component.
                target.eventAsset = this.lastFile;

                //load
                target.LoadEvent();

                this.fileMode = false;
            }

            EditorGUILayout.EndHorizontal();
        }
        else
        {
            //---
            //event found
            //---
            EditorGUILayout.BeginHorizontal();

            // Both buttons remember the current asset before switching to file mode, so a later
            // Cancel can restore it.
            if (ORKEditor.Button("Set Event File"))
            {
                this.fileMode = true;
                this.lastFile = target.eventAsset;
            }
            if (target.EventFound)
            {
                // Edit Event also switches to file mode while it opens the window. It closes the
                // horizontal group before returning early, because the matching close further down
                // would be skipped.
                if (ORKEditor.Button("Edit Event"))
                {
                    this.fileMode = true;
                    this.lastFile = target.eventAsset;
                    ORKWindow.Init(target.eventAsset);
                    EditorGUILayout.EndHorizontal();
                    return;
                }

                EditorGUILayout.EndHorizontal();

                // Only reached when EventFound is true, so the name read here relies on eventAsset
                // being set whenever an event was found.
                GUILayout.Label("Event File: " + target.eventAsset.name);

                //---
                //event settings
                //---
                if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Event Settings"))
                {
                    //start settings
                    this.EventStartSettings(target);

                    // Repeat is offered only for Auto start. Deactivate is hidden only when an
                    // Auto event repeats. For example, Auto with repeat on shows just the repeat
                    // toggle, while Auto with repeat off shows both toggles.
                    if (EventStartType.Auto == target.startType)
                    {
                        target.repeatExecution = EditorGUILayout.Toggle(
							"Repeat Event",
							target.repeatExecution);
                    }
                    if (EventStartType.Auto != target.startType || !target.repeatExecution)
                    {
                        target.deactivateAfter = EditorGUILayout.Toggle(
							"Deactivate After Event",
							target.deactivateAfter);
                    }

                    target.stopOnDestroy = EditorGUILayout.Toggle(
                        "Stop On Destroy",
                        target.stopOnDestroy);

                    EditorGUILayout.Separator();

                    target.timeBefore = EditorGUILayout.FloatField(
						"Start After (s)",
						target.timeBefore);
                    target.timeAfter = EditorGUILayout.FloatField(
						"Reenable After (s)",
						target.timeAfter);

                    EditorGUILayout.Separator();

                    target.turnToEvent = EditorGUILayout.Toggle(
						"Turn Player to Event",
						target.turnToEvent);
                    target.turnToPlayer = EditorGUILayout.Toggle(
						"Turn Event to Player",
						target.turnToPlayer);

                    EditorGUILayout.Separator();

                    target.interactionType = (InteractionType)EditorGUILayout.EnumPopup(
						"Interaction Type",
						target.interactionType);
                    // A custom type string is kept only for the Custom interaction type. Any other
                    // choice empties it, so a stale value does not remain on the component.
                    if (InteractionType.Custom == target.interactionType)
                    {
                        target.customType = EditorGUILayout.TextField(
							"Custom Type",
							target.customType);
                    }
                    else
                    {
                        target.customType = "";
                    }

                    EditorGUILayout.Separator();
                }
                ORKEditor.EndFoldout();

                //---
                //variable settings
                //---
                if (ORKEditor.BeginFoldoutInspector(ref fold2, "Variable Settings"))
                {
                    this.VariableConditions(target);

                    EditorGUILayout.Separator();

                    //set after event
                    ORKEditor.BoldLabel("Set After Event");

                    // Draws the variable changes that the component applies after the event, under
                    // the bold heading.
                    this.VariableSetter(target);

                    EditorGUILayout.Separator();
                }
                ORKEditor.EndFoldout();

                //---
                //quest condition settings
                //---
                if (ORKEditor.BeginFoldoutInspector(ref fold7, "Quest Conditions"))
                {
                    // The quest condition UI is generated automatically from the condition object
                    // through the base editor.
                    EditorAutomation.Automate(target.questCondition, this.baseEditor);

                    EditorGUILayout.Separator();
                }
                ORKEditor.EndFoldout();

                //---
                //actor settings
                //---
                if (target.actor.Length != 0)
                {
                    if (ORKEditor.BeginFoldoutInspector(ref fold3, "Actor Settings"))
                    {
                        for (int i = 0; i < target.actor.Length; ++i)
                        {
                            // Only object actors that are neither the event object nor a found
                            // object get an assignable Transform field. Every other actor type is
                            // shown as a read-only label that describes where the actor comes
                            // from.
                            if (target.gameEvent.actor[i].type == ActorType.Object)
                            {
                                if (target.gameEvent.actor[i].isEventObject)
                                {
                                    GUILayout.Label("Actor " + i + ": Event Object");
                                }
                                else if (target.gameEvent.actor[i].isFindObject)
                                {
                                    if (target.gameEvent.actor[i].findObject != null)
                                    {
                                        GUILayout.Label("Actor " + i + ": Find " +
											target.gameEvent.actor[i].findObject.type + ": " +
											target.gameEvent.actor[i].findObject.name);
                                    }
                                    else
                                    {
                                        GUILayout.Label("Actor " + i + ": Find Object");
                                    }
                                }
                                else
                                {
                                    // Scene objects are allowed, because actors live in the scene.
                                    // When setName is on, the label adds the first entry of
                                    // actorName, for example "Actor 2: " followed by that name.
                                    target.actor[i] = (Transform)EditorGUILayout.ObjectField(
										"Actor " + i +
										(target.gameEvent.actor[i].setName ? ": " +
										target.gameEvent.actor[i].actorName[0] : ""),
										target.actor[i],
										typeof(Transform),
										true);
                                }
                            }
							else if(ActorType.Player == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Player");
							}
							else if(ActorType.Member == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Member " + target.gameEvent.actor[i].memberIndex);
							}
							else if(ActorType.Camera == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Camera");
							}
							else if(ActorType.StartingObject == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Starting Object");
							}
							else if(ActorType.FoundObjects == target.gameEvent.actor[i].type)
							{
								// If no object key is set, the label ends in empty parentheses.
								GUILayout.Label("Actor " + i + ": Found Objects (" + (target.gameEvent.actor[i].objectKey != null ? target.gameEvent.actor[i].objectKey.GetInfoText() : "") + ")");
							}
							else if(ActorType.GlobalObjects == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Global Objects (" + (target.gameEvent.actor[i].objectKey != null ? target.gameEvent.actor[i].objectKey.GetInfoText() : "") + ")");
							}
							else if(ActorType.SelectedData == target.gameEvent.actor[i].type)
							{
								GUILayout.Label("Actor " + i + ": Selected Data (" + (target.gameEvent.actor[i].objectKey != null ? target.gameEvent.actor[i].objectKey.GetInfoText() : "") + ")");
							}
						}

                        EditorGUILayout.Separator();
                    }
                    ORKEditor.EndFoldout();
                }

                //---
                //waypoint settings
                //---
                if (target.waypoint.Length != 0)
                {
                    if (ORKEditor.BeginFoldoutInspector(ref fold4, "Waypoint Settings"))
                    {
                        for (int i = 0; i < target.waypoint.Length; ++i)
                        {
                            // Waypoints that are found at runtime only show their search type and
                            // name. The other waypoints take a scene Transform, and the lengths
                            // are paired as for the actors.
                            if (target.gameEvent.waypoint[i].findObject)
                            {
                                GUILayout.Label("Waypoint " + i + ": Find " +
									target.gameEvent.waypoint[i].findObjectSetting.type + ": " +
									target.gameEvent.waypoint[i].findObjectSetting.name);
                            }
                            else
                            {
                                target.waypoint[i] = (Transform)EditorGUILayout.ObjectField(
									"Waypoint " + i,
									target.waypoint[i],
									typeof(Transform),
									true);
                            }
                        }

                        EditorGUILayout.Separator();
                    }
                    ORKEditor.EndFoldout();
                }

                //---
                //prefab settings
                //---
                if (target.prefab.Length != 0)
                {
                    if (ORKEditor.BeginFoldoutInspector(ref this.fold5, "Prefab Settings"))
                    {
                        for (int i = 0; i < target.prefab.Length; ++i)
                        {
                            // Prefab slots reject scene objects, so only assets can be assigned.
                            // Below each field, a read-only line shows the event's own setting for
                            // that slot.
                            target.prefab[i] = (GameObject)EditorGUILayout.ObjectField(
								"Prefab " + i,
								target.prefab[i],
								typeof(GameObject),
								false);
                            EditorGUILayout.LabelField(
								"In Setting",
								target.gameEvent.prefab[i].prefab.settings.GetInfoText());
                        }

                        EditorGUILayout.Separator();
                    }
                    ORKEditor.EndFoldout();
                }

                //---
                //audio settings
                //---
                if (target.audioClip.Length != 0)
                {
                    if (ORKEditor.BeginFoldoutInspector(ref this.fold6, "Audio Settings"))
                    {
                        for (int i = 0; i < target.audioClip.Length; ++i)
                        {
                            // Audio clip fields allow scene objects. Each field is followed by the
                            // info text of the matching setting in the event.
                            target.audioClip[i] = (AudioClip)EditorGUILayout.ObjectField(
								"Audio Clip " + i,
								target.audioClip[i],
								typeof(AudioClip),
								true);
                            EditorGUILayout.LabelField(
								"In Setting",
								target.gameEvent.audioClip[i].audioClip.settings.GetInfoText());
                        }

                        EditorGUILayout.Separator();
                    }
                    ORKEditor.EndFoldout();
                }
            }
            else
            {
                // This branch closes the row that was opened for the Set Event File button.
                EditorGUILayout.EndHorizontal();
                ORKEditor.BoldLabel("Event file not found!");
            }
        }

        // Marking the component dirty makes Unity save the field changes made in this pass.
        if (GUI.changed)
        {
            EditorUtility.SetDirty(target);
        }
    }
}
