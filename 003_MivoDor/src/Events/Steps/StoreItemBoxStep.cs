/*
 * Event step that serialises the items of an item box into a data object under "items" and wraps
 * it in a "box" data file. It saves the resulting XML through the file save settings, then
 * continues to the next step. A box ID with no matching box still writes a file, holding an empty
 * items array.
 */
using MivoDor;
using MivoDor.Events;
using MivoDor.XML;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Store Item Box", "Stores the data of an item box into a defined file or PlayerPrefs variable (string).\n" +
	                                 "The data is stored as an XML-formatted string.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Item Box", "Value/PlayerPrefs")]
	public class StoreItemBoxStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Box ID")]
		public EventString boxID = new EventString();

		[ORKEditorInfo(separator = true, labelText = "File Name/PlayerPrefs Key")]
		public EventString fileName = new EventString();
		[ORKEditorInfo(separator = true)]
		public FileSaveSettings fileSettings = new FileSaveSettings();


		public StoreItemBoxStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			var boxID = this.boxID.GetValue(baseEvent);
			var itemBox = ORK.Game.Scene.GetItemBox(boxID);
			// Without a box the list is empty, which gives zero saved entries.
			var items = itemBox != null ? itemBox.Items : new List<IShortcut>();
			// save itembox
			var dataObject = new DataObject();
			var sitems = new DataObject[items.Count];
			for (var n = 0; n < sitems.Length; n++)
			{
				// Each shortcut saves itself. The array keeps the box's item order, and that is
				// the order LoadItemBoxStep reads the items back in.
				sitems[n] = items[n].SaveGame();
			}
			dataObject.Set("items", sitems);
			// save
			fileSettings.Save(this.fileName.GetValue(baseEvent),
				                dataObject.GetDataFile("box", false).GetXML());
			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.fileName.GetInfoText() + " (" + fileSettings.GetInfoText() + "): " +
				this.boxID.GetInfoText();
		}
	}
}
