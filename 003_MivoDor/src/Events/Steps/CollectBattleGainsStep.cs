using System;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Collect battle gains step node.
	/// </summary>
	[ORKEditorHelp("Collect Battle Gains", "Collect the battle gains (loot, experience) and optionally display the loot/gains and level up texts.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class CollectBattleGainsStep : BaseEventStep
	{
		/// <summary>
		/// The collect gains settings.
		/// </summary>
		public CollectBattleGainsSettings collectGains =
			new CollectBattleGainsSettings();

		[ORKEditorHelp("Wait", "Wait for the battle gains dialogue to be closed (if displayed).", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("collectGains.display", true, endCheckGroup = true)]
		public bool wait = true;

		/// <summary>
		/// Creates a new node.
		/// </summary>
		public CollectBattleGainsStep()
		{
		}

		/// <summary>
		/// Sets the data of this node.
		/// </summary>
		/// <param name="data">The data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The four collect settings are read only when a "display" value is stored; otherwise
			// collectGains keeps the values it already has.
			if(data.Contains<bool>("display") == true)
			{
				data.Get("display", ref this.collectGains.display);
				data.Get("autoClose", ref this.collectGains.autoClose);
				data.Get("closeTime", ref this.collectGains.closeTime);
				data.Get("blockAccept", ref this.collectGains.blockAccept);
			}
		}

		/// <summary>
		/// Executes the node.
		/// </summary>
		/// <param name="baseEvent">The event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// If there is no loot, nothing is collected and the step finishes at once.
			if(ORK.Battle.Loot.Has == true)
			{
				// collect gains
				this.collectGains.CollectGains(
					this.collectGains.display == true &&
					this.wait == true ? baseEvent : null,
					this.next, false);
				// This mirrors the check above. When the event was handed to CollectGains with
				// next, this step does not call StepFinished itself.
				if(this.collectGains.display == false ||
					this.wait == false)
				{
					baseEvent.StepFinished(this.next);
				}
			}
			else
			{
				// no gains
				baseEvent.StepFinished(this.next);
			}
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// "Wait" is shown only when the step will actually pass the event on and wait.
			return this.collectGains.display == true &&
				this.wait == true ? "Wait" : "";
		}
	}
}
