/*
 * Holds one outcome range of a chance event: two bounds evaluated against the running event, plus
 * the index of the node to continue to when a rolled value falls in range.
 */
using UnityEngine;

namespace MivoDor.Events
{
    /// <summary>
    /// Chance event next node.
    /// </summary>
	public class ChanceEventNextNode : BaseData
	{
		[ORKEditorInfo(labelText="Minimum Range")]
		public EventFloat minimum = new EventFloat();
		[ORKEditorInfo(separator=true, labelText="Maximum Range")]
        public EventFloat maximum = new EventFloat();

		[ORKEditorInfo(hide=true)]
		public int next = -1;
		
		public ChanceEventNextNode() : base()
		{
		}
		
		public bool Contains(float chance, BaseEvent baseEvent)
		{
			// Inclusive at both ends: with bounds 10 and 20, a chance of 20 matches but 20.5 does
			// not.
			return this.minimum.GetValue(baseEvent) <= chance && chance <= this.maximum.GetValue(baseEvent);
		}
		
		public string GetInfoText()
		{
			return this.minimum.GetInfoText() + " - " + this.maximum.GetInfoText();
		}
	}
}
