/*
 * Draws a custom Unity inspector for BattleComponent that writes every edit straight into the
 * target's fields during the same GUI pass. Before drawing, it records an undo step, runs the
 * inherited BaseInit and assigns a scene ID if none is set. It then shows seven foldout sections:
 * start, combatants, battle spots, battle events and advantages, loot, variables and quests.
 * Several groups of arrays are edited side by side and must stay the same length: combatant with
 * combatantChance, and each spot array with its PA and EA partners. At the end, any GUI change
 * marks the target dirty so Unity keeps the edits.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

/// <summary>
/// The CustomEditor attribute makes Unity use this class instead of the default inspector for every
/// BattleComponent.
/// </summary>
[CustomEditor(typeof(BattleComponent))]
public class BattleComponentInspector : BaseInspector
{
    /// <summary>
    /// Unity calls this on every inspector repaint and input event, so everything below runs many
    /// times per second while the object is selected.
    /// </summary>
    public override void OnInspectorGUI()
    {
        this.ShowSettings(this.target as BattleComponent);
    }

    /// <summary>
    /// Draws the whole inspector for one component. Foldout open states live in the inherited fold1
    /// to fold7 fields, one per section, so each section's open state is kept between passes.
    /// </summary>
    private void ShowSettings(BattleComponent target)
    {
        // The undo step must be recorded before any field below is assigned, or the edits made in
        // this pass could not be undone. The undo label includes the object's name.
        Undo.RecordObject(target, "Change to 'Battle Component' on " + target.name);
        
        // BaseInit is called before any section is drawn. The later helper calls and the Automate
        // calls pass the inherited baseEditor.
        this.BaseInit();

        // A scene ID of -1 means unset, and it is filled in on every pass whether or not
        // useSceneID is on. SetNextSceneID is given the BaseBattleComponent type, not
        // BattleComponent.
        if (target.sceneID == -1)
        {
            SceneObjectHelper.SetNextSceneID<BaseBattleComponent>(target);
        }
        
        if (ORKEditor.BeginFoldoutInspector(ref this.fold1, "Start Settings"))
        {
            target.useSceneID = EditorGUILayout.Toggle("Use Scene ID", target.useSceneID);
            if (target.useSceneID)
            {
                EditorGUILayout.HelpBox("The scene ID is used to keep track of finished battles.\n" +
                    "If battles share the same ID (in a scene), their finished state will be shared.\n" +
                    "The scene ID is used scene-wide, i.e. not in different scenes.", MessageType.Info);
                // Because of the `||`, when the ID is still -1 the button is not drawn in this
                // pass and a new ID is assigned directly. Otherwise a new ID is assigned only when
                // the button is clicked.
                if (target.sceneID == -1 || ORKEditor.Button("Get New Scene ID", ORKEditor.WIDTH))
                {
                    SceneObjectHelper.SetNextSceneID<BaseBattleComponent>(target);
                }
                // This reset is not passed this target. It is called only with the
                // BaseBattleComponent type parameter.
                if (ORKEditor.Button("Reset All IDs", ORKEditor.WIDTH))
                {
                    SceneObjectHelper.ResetAllSceneIDs<BaseBattleComponent>();
                }
                target.sceneID = EditorGUILayout.IntField("Scene ID", target.sceneID);
                // Typed negative values are clamped. For example, entering -5 stores 0, so the -1
                // "unset" marker can never come from this field.
                if (target.sceneID < 0)
                {
                    target.sceneID = 0;
                }
            }
            EditorGUILayout.Separator();
            
            ORKEditor.BoldLabel("Battle Settings");

            target.battleType = (BattleSystemType)EditorGUILayout.EnumPopup("Battle Type", target.battleType);

            EditorGUILayout.Separator();

            target.canEscape = EditorGUILayout.Toggle("Can Escape", target.canEscape);
            target.setLooks = EditorGUILayout.Toggle("Look At Enemies", target.setLooks);
            target.keepAtCenter = EditorGUILayout.Toggle("Keep At Center", target.keepAtCenter);

            EditorGUILayout.Separator();
            
            target.gridUseType = (GridUseBattleType)EditorGUILayout.EnumPopup("Grid Use Type", target.gridUseType);
            // The grid object field is shown only for the Object grid use type. Any value already
            // stored stays in the field when another type is picked.
            if (GridUseBattleType.Object == target.gridUseType)
            {
                // Passing true lets objects from the scene be assigned, not only assets.
                target.gridObject = (BattleGridComponent)EditorGUILayout.ObjectField("Grid Object", target.gridObject, typeof(BattleGridComponent), true);
            }
            
            EditorGUILayout.Separator();
            
            ORKEditor.BoldLabel("Start Settings");

            this.EventStartSettings(target);
            
            // A timed start forces useAppearingChance off on every pass, so the chance settings
            // cannot be turned on for timed starts. The stored appearingChance value is left
            // unchanged.
            if (EventStartType.Timed == target.startType)
            {
                target.useAppearingChance = false;
            }
            else
            {
                ORKEditor.BoldLabel("Appearing Chance");
                target.useAppearingChance = EditorGUILayout.Toggle("Use Chance", target.useAppearingChance);
                if (target.useAppearingChance)
                {
                    // No range is enforced here. Any float, including negatives or values over
                    // 100, is stored as typed.
                    target.appearingChance = EditorGUILayout.FloatField("Appearing Chance", target.appearingChance);
                    target.appearingChanceFailSetID = EditorGUILayout.Toggle("Fail Sets Scene ID", target.appearingChanceFailSetID);
                }
            }
        
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold2, "Combatant Settings"))
        {
            target.noBattleSetID = EditorGUILayout.Toggle("No Battle Sets Scene ID", target.noBattleSetID);
            target.allGroups = EditorGUILayout.Toggle("All Groups/Combatants", target.allGroups);
            // The two modes exclude each other in the UI: faction groups are offered only with all
            // groups, and chance selection only without. Each flag keeps its value while hidden.
            if (target.allGroups)
            {
                EditorGUI.indentLevel++;
                target.useFactionGroups = EditorGUILayout.Toggle("Use Faction Groups", target.useFactionGroups);
                EditorGUI.indentLevel--;
            }
            else
            {
                target.useChanceSelection = EditorGUILayout.Toggle("Use Chance Selection", target.useChanceSelection);
            }
            
            // Brings combatantChance back to the length of combatant, for example after the
            // combatant array changed size elsewhere. A fresh array filled with 100 is built, and
            // old values are copied while the index fits. With three combatants and chances [50,
            // 20], the result is [50, 20, 100]. With one combatant, it is [50].
            if (target.combatantChance.Length != target.combatant.Length)
            {
                var tmp = target.combatantChance;
                target.combatantChance = ArrayHelper.CreateArray<float>(target.combatant.Length, 100f);
                for (int i = 0; i < tmp.Length; i++)
                {
                    if (i < target.combatantChance.Length)
                    {
                        target.combatantChance[i] = tmp[i];
                    }
                }
            }
            
            // The sum is only displayed beside the game's maxRandomRange for comparison. Nothing
            // here clamps or rescales the individual chances.
            if (!target.allGroups && target.useChanceSelection)
            {
                float tmpChance = 0f;
                for (int i = 0; i < target.combatantChance.Length; i++)
                {
                    tmpChance += target.combatantChance[i];
                }
                EditorGUILayout.LabelField("Total Chance", tmpChance + " of " + ORK.GameSettings.maxRandomRange);
            }

            EditorGUILayout.Separator();
            
            // Appending to both arrays together keeps index i of combatant and combatantChance
            // pointing at the same entry. Each new entry gets a 100 chance.
            if (ORKEditor.Button(new GUIContent("Add Group/Combatant", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
            {
                ArrayHelper.Add(ref target.combatant, new BattleCombatant());
                ArrayHelper.Add(ref target.combatantChance, 100f);
            }
            for (int i = 0; i < target.combatant.Length; i++)
            {
                EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
                EditorGUILayout.BeginHorizontal();
                // After removing at i, the open horizontal and vertical groups are closed before
                // breaking. This keeps Begin and End calls balanced and stops the loop from
                // indexing the now shorter arrays. The rest of the list is drawn on the next pass.
                if (ORKEditor.Button(EditorContent.Instance.RemoveContent, ORKEditor.W_SMALL_BUTTON))
                {
                    ArrayHelper.RemoveAt(ref target.combatant, i);
                    ArrayHelper.RemoveAt(ref target.combatantChance, i);
                    EditorGUILayout.EndHorizontal();
                    EditorGUILayout.EndVertical();
                    break;
                }
                // The copy is made by moving data through GetData and SetData into a new
                // BattleCombatant. Its chance is inserted at the same index, so both arrays stay
                // aligned. Because the loop goes on, the copy at i + 1 is drawn in this same pass.
                if (ORKEditor.Button(EditorContent.Instance.CopyContent, ORKEditor.W_SMALL_BUTTON))
                {
                    var tmp = new BattleCombatant();
                    tmp.SetData(target.combatant[i].GetData());
                    ArrayHelper.Insert(ref target.combatant, i + 1, tmp);
                    ArrayHelper.Insert(ref target.combatantChance, i + 1, target.combatantChance[i]);
                }
                EditorGUILayout.EndHorizontal();
                if (!target.allGroups && target.useChanceSelection)
                {
                    // Each combatant's chance field appears only in chance selection mode. The
                    // array is still kept in step when the field is hidden.
                    target.combatantChance[i] = EditorGUILayout.FloatField("Chance (%)", target.combatantChance[i]);
                }
                // Draws the settings of this combatant entry inside its box, below the remove,
                // copy and chance controls.
                this.BattleCombatant(target.combatant[i]);
                
                EditorGUILayout.Separator();
                EditorGUILayout.EndVertical();
            }
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold3, "Battle Spot Settings"))
        {
            target.useCombatantPositionSpots = EditorGUILayout.Toggle("Combatant Position Spots", target.useCombatantPositionSpots);

            target.ownSpots = EditorGUILayout.Toggle("Own Spots", target.ownSpots);
            // Each side (player, ally, enemy) uses three parallel arrays: a standard spot, a
            // player advantage spot and an enemy advantage spot. Only the standard array's length
            // drives each loop, so the add and remove buttons always change all three together.
            // When ownSpots is off, the arrays are kept but not shown.
            if (target.ownSpots)
            {
                if (ORKEditor.Button(new GUIContent("Add Player Spot", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
                {
                    // New slots start as null, so the three new fields appear empty until objects
                    // are assigned.
                    ArrayHelper.Add<GameObject>(ref target.playerSpot, null);
                    ArrayHelper.Add<GameObject>(ref target.playerSpotPA, null);
                    ArrayHelper.Add<GameObject>(ref target.playerSpotEA, null);
                }
                for (int i = 0; i < target.playerSpot.Length; i++)
                {
                    EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
                    // The vertical box is closed before breaking, for the same balance reason as
                    // with the combatant list. The removal takes the same index from all three
                    // arrays.
                    if (ORKEditor.Button(EditorContent.Instance.RemoveContent, ORKEditor.W_SMALL_BUTTON))
                    {
                        ArrayHelper.RemoveAt(ref target.playerSpot, i);
                        ArrayHelper.RemoveAt(ref target.playerSpotPA, i);
                        ArrayHelper.RemoveAt(ref target.playerSpotEA, i);
                        EditorGUILayout.EndVertical();
                        break;
                    }
                    // Labels use the zero-based array index, so the first spot shows as "Player
                    // 0".
                    ORKEditor.BoldLabel("Player " + i);
                    target.playerSpot[i] = (GameObject)EditorGUILayout.ObjectField("Standard Spot", target.playerSpot[i], typeof(GameObject),
                        true);
                    target.playerSpotPA[i] = (GameObject)EditorGUILayout.ObjectField("Player Advantage Spot", target.playerSpotPA[i], typeof(GameObject),
                        true);
                    target.playerSpotEA[i] = (GameObject)EditorGUILayout.ObjectField("Enemy Advantage Spot", target.playerSpotEA[i], typeof(GameObject),
                        true);

                    EditorGUILayout.Separator();
                    EditorGUILayout.EndVertical();
                }

                EditorGUILayout.Separator();
                // The ally spots follow the same three-array add, remove and draw pattern as the
                // player spots.
                if (ORKEditor.Button(new GUIContent("Add Ally Spot", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
                {
                    ArrayHelper.Add<GameObject>(ref target.allySpot, null);
                    ArrayHelper.Add<GameObject>(ref target.allySpotPA, null);
                    ArrayHelper.Add<GameObject>(ref target.allySpotEA, null);
                }
                for (int i = 0; i < target.allySpot.Length; i++)
                {
                    EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
                    if (ORKEditor.Button(EditorContent.Instance.RemoveContent, ORKEditor.W_SMALL_BUTTON))
                    {
                        ArrayHelper.RemoveAt(ref target.allySpot, i);
                        ArrayHelper.RemoveAt(ref target.allySpotPA, i);
                        ArrayHelper.RemoveAt(ref target.allySpotEA, i);
                        EditorGUILayout.EndVertical();
                        break;
                    }
                    ORKEditor.BoldLabel("Ally " + i);
                    target.allySpot[i] = (GameObject)EditorGUILayout.ObjectField("Standard Spot", target.allySpot[i], typeof(GameObject),
                        true);
                    target.allySpotPA[i] = (GameObject)EditorGUILayout.ObjectField("Player Advantage Spot", target.allySpotPA[i], typeof(GameObject),
                        true);
                    target.allySpotEA[i] = (GameObject)EditorGUILayout.ObjectField("Enemy Advantage Spot", target.allySpotEA[i], typeof(GameObject),
                        true);

                    EditorGUILayout.Separator();
                    EditorGUILayout.EndVertical();
                }

                EditorGUILayout.Separator();
                // The enemy spots follow the same three-array add, remove and draw pattern again.
                if (ORKEditor.Button(new GUIContent("Add Enemy Spot", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
                {
                    ArrayHelper.Add<GameObject>(ref target.enemySpot, null);
                    ArrayHelper.Add<GameObject>(ref target.enemySpotPA, null);
                    ArrayHelper.Add<GameObject>(ref target.enemySpotEA, null);
                }
                for (int i = 0; i < target.enemySpot.Length; i++)
                {
                    EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
                    if (ORKEditor.Button(EditorContent.Instance.RemoveContent, ORKEditor.W_SMALL_BUTTON))
                    {
                        ArrayHelper.RemoveAt(ref target.enemySpot, i);
                        ArrayHelper.RemoveAt(ref target.enemySpotPA, i);
                        ArrayHelper.RemoveAt(ref target.enemySpotEA, i);
                        EditorGUILayout.EndVertical();
                        break;
                    }
                    ORKEditor.BoldLabel("Enemy " + i);
                    target.enemySpot[i] = (GameObject)EditorGUILayout.ObjectField("Standard Spot", target.enemySpot[i], typeof(GameObject),
                        true);
                    target.enemySpotPA[i] = (GameObject)EditorGUILayout.ObjectField("Player Advantage Spot", target.enemySpotPA[i], typeof(GameObject),
                        true);
                    target.enemySpotEA[i] = (GameObject)EditorGUILayout.ObjectField("Enemy Advantage Spot", target.enemySpotEA[i], typeof(GameObject),
                        true);

                    EditorGUILayout.Separator();
                    EditorGUILayout.EndVertical();
                }
            }
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold4, "Battle Settings"))
        {
            ORKEditor.BoldLabel("Battle Start Event");

            target.useDefaultStart = EditorGUILayout.Toggle("Use Default", target.useDefaultStart);
            // A custom start event can be chosen only when the default is off. Passing false to
            // ObjectField allows project assets only, not scene objects.
            if (!target.useDefaultStart)
            {
                target.startEventAsset = (ORKBattleStartEvent)EditorGUILayout.ObjectField("Start Event",
                    target.startEventAsset, typeof(ORKBattleStartEvent), false);
            }
            
            EditorGUILayout.Separator();

            ORKEditor.BoldLabel("Battle End Events");

            target.useDefaultEnd = EditorGUILayout.Toggle("Use Default", target.useDefaultEnd);
            // The four end event assets are set as one group and are hidden together when the
            // default is on. Their stored references stay in place while hidden.
            if (!target.useDefaultEnd)
            {
                target.victoryEventAsset = (ORKBattleEndEvent)EditorGUILayout.ObjectField("Victory Event",
                    target.victoryEventAsset, typeof(ORKBattleEndEvent), false);
                target.escapeEventAsset = (ORKBattleEndEvent)EditorGUILayout.ObjectField("Escape Event",
                    target.escapeEventAsset, typeof(ORKBattleEndEvent), false);
                target.defeatEventAsset = (ORKBattleEndEvent)EditorGUILayout.ObjectField("Defeat Event",
                    target.defeatEventAsset, typeof(ORKBattleEndEvent), false);
                target.leaveArenaEventAsset = (ORKBattleEndEvent)EditorGUILayout.ObjectField("Leave Arena Event",
                    target.leaveArenaEventAsset, typeof(ORKBattleEndEvent), false);
            }
            
            EditorGUILayout.Separator();

            ORKEditor.BoldLabel("Player Advantage");
            target.enablePA = EditorGUILayout.Toggle("Enable", target.enablePA);
            // The override chance is nested under Enable, and the chance under the override.
            // Turning either toggle off hides the inner values without clearing them.
            if (target.enablePA)
            {
                target.overridePAChance = EditorGUILayout.Toggle("Override Chance", target.overridePAChance);
                if (target.overridePAChance)
                {
                    target.paChance = EditorGUILayout.FloatField("Chance (%)", target.paChance);
                }
            }

            EditorGUILayout.Separator();

            ORKEditor.BoldLabel("Enemy Advantage");
            target.enableEA = EditorGUILayout.Toggle("Enable", target.enableEA);
            // The enemy advantage settings mirror the player advantage block, with their own
            // enable, override and chance fields.
            if (target.enableEA)
            {
                target.overrideEAChance = EditorGUILayout.Toggle("Override Chance", target.overrideEAChance);
                if (target.overrideEAChance)
                {
                    target.eaChance = EditorGUILayout.FloatField("Chance (%)", target.eaChance);
                }
            }
            
            EditorGUILayout.Separator();

            ORKEditor.BoldLabel("Auto Join Settings");
            target.useDefaultAutoJoin = EditorGUILayout.Toggle("Use Default", target.useDefaultAutoJoin);
            // Custom auto join settings are created on first use and set back to null when the
            // default is chosen. Switching to default and back therefore starts over from a new
            // AutoJoinBattle, unless the change is undone through the recorded undo step.
            if (!target.useDefaultAutoJoin)
            {
                if (null == target.autoJoin)
                {
                    target.autoJoin = new AutoJoinBattle();
                }

                // The custom auto join object is passed to EditorAutomation.Automate together with
                // the inherited baseEditor.
                EditorAutomation.Automate(target.autoJoin, this.baseEditor);
            }
            else
            {
                target.autoJoin = null;
            }
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold5, "Additional Loot"))
        {
            if (ORKEditor.Button(new GUIContent("Add Loot", EditorContent.Instance.AddIcon), ORKEditor.WIDTH))
            {
                // Each click appends a new ItemGainSimple to the loot array.
                ArrayHelper.Add(ref target.itemGains, new ItemGainSimple());
            }
            for (int i = 0; i < target.itemGains.Length; i++)
            {
                EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
                // As in the other lists, the box is closed and the loop stops after a removal.
                // This keeps the GUI layout balanced and avoids reading past the shortened array.
                if (ORKEditor.Button(EditorContent.Instance.RemoveContent, ORKEditor.W_SMALL_BUTTON))
                {
                    ArrayHelper.RemoveAt(ref target.itemGains, i);
                    EditorGUILayout.EndVertical();
                    break;
                }
                EditorAutomation.Automate(target.itemGains[i], this.baseEditor);

                EditorGUILayout.Separator();
                EditorGUILayout.EndVertical();
            }
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        if (ORKEditor.BeginFoldoutInspector(ref this.fold6, "Variable Settings"))
        {
            // The variable conditions are drawn first. The variables to set after the battle are
            // drawn below them, under their own heading.
            this.VariableConditions(target);

            EditorGUILayout.Separator();
        
            ORKEditor.BoldLabel("Set After Battle");
            this.VariableSetter(target);
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();
        
        if (ORKEditor.BeginFoldoutInspector(ref this.fold7, "Quest Conditions"))
        {
            // The quest condition object is passed to EditorAutomation.Automate with baseEditor,
            // the same way as the auto join and loot entries.
            EditorAutomation.Automate(target.questCondition, this.baseEditor);
            
            EditorGUILayout.Separator();
        }
        ORKEditor.EndFoldout();

        // GUI.changed is set when any control drawn in this pass changed a value. Marking the
        // target dirty makes Unity treat the direct field writes above as changes to save.
        if (GUI.changed)
        {
	        EditorUtility.SetDirty(target);
        }
    }
}
