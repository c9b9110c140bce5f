/*
 * Checks whether any resolved grid cell carries temporary cell events, either any at all or one
 * stored under a given key. It continues at next when one does and at nextFail otherwise. A single
 * matching cell is enough. An empty cell list, or one holding only nulls, leads to nextFail.
 */
namespace MivoDor.Events.Steps
{
    #pragma warning disable 219
    #pragma warning disable 649
    [ORKEditorHelp("Has Temp. Cell Event", "Checks if a defined or any temporary grid cell event is on a grid cell.", "")]
    [ORKEventStep(typeof(BaseEvent))]
    [ORKNodeInfo("Battle/Grid Cell Event", "Check/Battle")]
    public class HasTemporaryCellEventStep : BaseEventCheckStep
    {
        [ORKEditorHelp("Any", "Checks if any temporary grid cell event is on the grid cell.", "")]
        public bool any = false;
        
        [ORKEditorInfo(separator=true, labelText="Event Key",
                       label=new string[]{"Used to identify the grid cell event on the cell."})]
        [ORKEditorLayout("any", false, endCheckGroup=true)]
        public EventString eventKey = new EventString();

        [ORKEditorInfo(separator=true, labelText="Cell Object")]
        public EventObjectSetting cellObject = new EventObjectSetting();
        
        #region Constructors
        
        public HasTemporaryCellEventStep()
        {


        }
        
        #endregion

        #region Functions

        public override void Execute(BaseEvent baseEvent)
        {
            if(this.Check(baseEvent))
            {
                baseEvent.StepFinished(this.next);
            }
            else
            {
                baseEvent.StepFinished(this.nextFail);
            }
        }

        private bool Check(BaseEvent baseEvent)
        {
            var cells = BattleGridHelper.GetCells(this.cellObject.GetObject(baseEvent));
            // The key is evaluated once before the loop and only when any is off, so all cells are
            // tested against the same key. In any mode the key is never read.
            var key = this.any ? "" : this.eventKey.GetValue(baseEvent);
            
            // The loop returns at the first matching cell, so later cells are not examined.
            for(int i = 0; i < cells.Count; ++i)
            {
                if(cells[i] != null)
                {
                    if(this.any)
                    {
                        if(cells[i].HasAnyTemporaryCellEvents())
                        {
                            return true;
                        }
                    }
                    else if(cells[i].HasTemporaryCellEvent(key))
                    {
                        return true;
                    }
                }
            }
            
            // This line is reached when no non-null cell matched, which includes an empty cell
            // list.
            return false;
        }

        public override string GetNodeDetails()
        {
            // The node label shows the cell object followed by either "Any" or the key's info
            // text.
            return this.cellObject.GetInfoText() + (this.any ? ": Any" : ": " + this.eventKey.GetInfoText());
        }
        
        #endregion
    }
}
