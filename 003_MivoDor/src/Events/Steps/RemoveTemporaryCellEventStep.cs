/*
 * Removes temporary grid cell events from the cells resolved from the configured object, either
 * clearing all of them or removing the one stored under a key, then continues at next. The key is
 * evaluated once before the loop and only when all is off, so every cell uses the same key value.
 * Null cells are skipped.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Remove Temp. Cell Event", "Removes a defined or all temporary grid cell events from a grid cell.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Cell Event")]
    public class RemoveTemporaryCellEventStep : BaseEventStep
    {
        /// <summary>
        /// When true, the key field is hidden in the editor layout and never read.
        /// </summary>
        [ORKEditorHelp("Remove All", "Removes all temporary grid cell events from the grid cell.", "")]
        public bool all = false;
        
        [ORKEditorInfo(separator=true, labelText="Event Key",
                       label=new string[]{"Used to identify the grid cell event on the cell."})]
        [ORKEditorLayout("all", false, endCheckGroup=true)]
        public EventString eventKey = new EventString();

        [ORKEditorInfo(separator=true, labelText="Cell Object")]
        public EventObjectSetting cellObject = new EventObjectSetting();
        
        #region Constructors
        
        public RemoveTemporaryCellEventStep()
        {

        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            var cells = BattleGridHelper.GetCells(this.cellObject.GetObject(baseEvent));
            // The empty string is only a placeholder here. It is never passed on, because the all
            // branch does not use the key.
            var key = this.all ? "" : this.eventKey.GetValue(baseEvent);
            
            for(int i = 0; i < cells.Count; ++i)
            {
                if(cells[i] != null)
                {
                    if(this.all)
                    {
                        // Clears every temporary event on this cell, without regard to any key.
                        cells[i].ClearTemporaryCellEvents();
                    }
                    else
                    {
                        // Removes the event that matches the key read before the loop.
                        cells[i].RemoveTemporaryCellEvent(key);
                    }
                }
            }
            
            baseEvent.StepFinished(this.next);
        }

        public override string GetNodeDetails()
        {
            // The node label shows the cell object followed by either "All" or the key's info
            // text.
            return this.cellObject.GetInfoText() + (this.all ? ": All" : ": " + this.eventKey.GetInfoText());
        }
        
        #endregion
    }
}
