/*
 * Runs the grid cell events of the chosen start type on the cells resolved from one object, using
 * a combatant taken from a second object. It picks the follow-up step depending on whether any
 * events were found. A GridCellEventHandler collects the events; if it has none, the step
 * continues at next immediately. If it has events, control goes to nextEvent when useEventNextSlot
 * is set and to next otherwise, either at once or from the handler's finish callback when wait is
 * set. GetNextCount, GetNext and SetNext expose one or two outgoing slots to match.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Grid Cell Event", "Performs grid cell events on a grid cell.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Cell Event")]
    public class GridCellEventStep : BaseEventStep
    {
        [ORKEditorHelp("Start Type", "Select which cell events will be started.", "")]
        public GridCellEventStartType startType = GridCellEventStartType.None;

        [ORKEditorHelp("Wait", "Wait for the cell events to finish before executing the next step.", "")]
        public bool wait = false;

        [ORKEditorHelp("Use Event Next Slot", "Use a separate 'Next' slot when a grid cell event was used.", "")]
        public bool useEventNextSlot = false;

        [ORKEditorInfo(separator=true, labelText="Cell Object")]
        public EventObjectSetting cellObject = new EventObjectSetting();

        [ORKEditorInfo(separator=true, labelText="Combatant")]
        public EventObjectSetting combatantObject = new EventObjectSetting();

        /// <summary>
        /// Target of the second, "Event Used" slot. It is hidden from the editor field list and is
        /// reached only through the slot overrides. It defaults to -1.
        /// </summary>
        [ORKEditorInfo(hide=true)]
        public int nextEvent = -1;

        #region Constructors
        
        public GridCellEventStep()
        {

        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            // A new handler is built on every run from the cells found at that moment.
            var handler = new GridCellEventHandler(BattleGridHelper.GetCells(this.cellObject.GetObject(baseEvent)),
                                                       this.startType);
            
            if(handler.HasEvents)
            {
                if(this.wait)
                {
                    // With wait set, StepFinished is called only from this callback, so the event
                    // stays on this step until the handler invokes it.
                    handler.Start(this.combatantObject.GetCombatant(baseEvent),
                                  delegate ()
                                  {
                                      baseEvent.StepFinished(this.useEventNextSlot ? this.nextEvent : this.next);
                                  });
                }
                else
                {
                    // Without wait, no callback is given and the event moves on while the cell
                    // events may still be running.
                    handler.Start(this.combatantObject.GetCombatant(baseEvent), null);

                    baseEvent.StepFinished(this.useEventNextSlot ? this.nextEvent : this.next);
                }
            }
            else
            {
                // When no events were found, the event takes next, which is the "No Event" slot,
                // even if useEventNextSlot is set.
                baseEvent.StepFinished(this.next);
            }
        }

        public override string GetNodeDetails()
        {
            return this.cellObject.GetInfoText() + ": " + this.startType.ToString();
        }

        /// <summary>
        /// Index 0 maps to next and index 1 to nextEvent, the same mapping used by GetNext and
        /// SetNext. Any other index gets an empty name.
        /// </summary>
        public override string GetNextName(int index)
        {
            if(index == 0)
            {
                return "No Event";
            }
            else if(index == 1)
            {
                return "Event Used";
            }

            return "";
        }

        public override int GetNextCount()
        {
            // The second slot only exists while useEventNextSlot is on.
            return this.useEventNextSlot ? 2 : 1;
        }

        public override int GetNext(int index)
        {
            if(index == 0)
            {
                return this.next;
            }
            else if(index == 1)
            {
                return this.nextEvent;
            }

            // Out-of-range indexes return -1.
            return -1;
        }

        public override void SetNext(int index, int next)
        {
            if(index == 0)
            {
                this.next = next;
            }
            else if(index == 1)
            {
                // Indexes other than 0 and 1 are ignored.
                this.nextEvent = next;
            }
        }
        
        #endregion
    }
}
