/*
 * Tells every enabled Equipment Viewer on the chosen game objects, or on their children, to look
 * for its combatant, and then continues with the next step.
 */
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
    /// <summary>
    /// Equipment viewer check for combatant.
    /// </summary>
    [ORKEditorHelp("Equipment Viewer Combatant", 
                   "All 'Equipment Viewer' components attached on a game object will check for the combatant.\n" +
                   "The combatant is found through a 'Combatant Component' component attached to the game object.\n" +
                   "This only happens on equipment viewers that haven't yet found the combatant.", "")]
    [ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Equipment")]
    public class EquipmentViewerCombatantStep : BaseEventStep
    {
        [ORKEditorInfo(labelText = "Game Object")]
        public EventObjectSetting usedObject = new EventObjectSetting();
        
        public override void Execute(BaseEvent baseEvent)
        {
            System.Collections.Generic.List<UnityEngine.GameObject> objs = this.usedObject.GetObject(baseEvent);
            for (int i = 0; i < objs.Count; i++)
            {
                if (objs[i] != null)
                {
                    // GetComponentsInChildren also returns components on the object itself. By
                    // Unity's default, it leaves out components under inactive children.
                    EquipmentViewer[] views = objs[i].GetComponentsInChildren<EquipmentViewer>();
                    for (int a = 0; a < views.Length; a++)
                    {
                        // Viewers that are found but disabled are skipped.
                        if (views[a] != null && views[a].enabled)
                        {
                            views[a].FindCombatant();
                        }
                    }
                }
            }
            
            // The event continues whether or not any viewer was found.
            baseEvent.StepFinished(next);
        }
        
        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText();
        }
    }
}
