/*
 * Attaches a temporary grid cell event to each cell resolved from the configured object, then
 * continues at next. Each cell receives its own TemporaryGridCellEvent, built from the key, the
 * shared cellEvent settings, the removal mode and a removal amount. The key and the amount are
 * read from the running event at execution time. The removeAfter field is laid out under
 * removeType and is only used when removeType is not None.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Add Temporary Cell Event", "Adds a temporary grid cell event to a grid cell.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Cell Event")]
    public class AddTemporaryCellEventStep : BaseEventStep
    {
        /// <summary>
        /// This field has no initializer in its declaration. Execute reads it only when removeType
        /// is not None, so with None it is never touched.
        /// </summary>
        [ORKEditorLayout("removeType", EndAfter.None, autoInit=true,
                         elseCheckGroup=true, endCheckGroup=true)]
        public EventFloat removeAfter;

        [ORKEditorInfo(labelText="Cell Object")]
        public EventObjectSetting cellObject = new EventObjectSetting();

        /// <summary>
        /// The key is stored with the cell event. It is the value that the Has and Remove temporary
        /// cell event steps match against.
        /// </summary>
        [ORKEditorInfo(separator=true, labelText="Event Key",
                       label=new string[]{"Used to identify the grid cell event on the cell - can be used to check or replace it."})]
        public EventString eventKey = new EventString();
        
        [ORKEditorInfo(separator=true, labelText="Event Settings")]
        public GridCellEvent cellEvent = new GridCellEvent();
        
        [ORKEditorHelp("Auto Remove After", "The grid cell event will automatically be removed after:" +
                                            "- None: Doesn't remove the event automatically.\n" +
                                            "- Turn: Removes the event after a defined amount of turns (only in 'Turn Based' and 'Phase' battles).\n" +
                                            "-" +
                                            " Time: Removes the event after a defined amount of time in seconds.", "")]
        [ORKEditorInfo(separator=true, labelText="Remove After")]
        public EndAfter removeType = EndAfter.None;

        #region Constructors
        
        public AddTemporaryCellEventStep()
        {

        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            // GetCells turns the resolved object into a list of grid cells. Null entries are
            // skipped below.
            var cells = BattleGridHelper.GetCells(this.cellObject.GetObject(baseEvent));
            
            for(int i = 0; i < cells.Count; ++i)
            {
                if(cells[i] != null)
                {
                    // The key and the removal amount are evaluated inside the loop, so they are
                    // read again for every cell. With removeType None the amount passed is -1, for
                    // example.
                    cells[i].AddTemporaryCellEvent(new TemporaryGridCellEvent(this.eventKey.GetValue(baseEvent),
                                                                              this.cellEvent,
                                                                              this.removeType,
                                                                              this.removeType != EndAfter.None
                                                                                  ? this.removeAfter.GetValue(baseEvent)
                                                                                  : -1));
                }
            }

            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // The node label shows the cell object and the type of the configured cell event.
            return this.cellObject.GetInfoText() + ": " + this.cellEvent.type.ToString();
        }
        
        #endregion
    }
}
