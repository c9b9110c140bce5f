/*
 * Event step that loads an XML string through the file save settings and parses it. It rebuilds a
 * list of item shortcuts from the "items" array and replaces the contents of the item box with
 * that ID in the current scene. This is the same "items" layout that StoreItemBoxStep writes.
 * Empty data or a missing items array leaves the box untouched.
 */
using MivoDor;
using MivoDor.Events;
using MivoDor.XML;
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Load Item Box", "Loads the data of an item box from a file or PlayerPrefs variable (string).\n" +
	                                "The data is loaded from an XML-formatted string.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Item Box", "Value/PlayerPrefs")]
	public class LoadItemBoxStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Box ID")]
		public EventString boxID = new EventString();

		[ORKEditorInfo(separator = true, labelText = "File Name/PlayerPrefs Key")]
		public EventString fileName = new EventString();
		[ORKEditorInfo(separator = true)]
		public FileSaveSettings fileSettings = new FileSaveSettings();


		public LoadItemBoxStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// load from
			var data = this.fileSettings.Load(this.fileName.GetValue(baseEvent));

			if (data != "")
			{
				// get dataobject
				var parser = new XMLParser(data);
				var dataObject = parser.Parse();

				var itemArray = dataObject.GetFileArray("items");
				if (itemArray != null)
				{
					// load item box
					var shortcuts = new List<IShortcut>();
					for (var n = 0; n < itemArray.Length; n++)
					{
						// Entries that fail to load are dropped rather than kept as nulls, so the
						// box can end up with fewer items than the file lists.
						var shortcut = ShortcutHelper.Load(itemArray[n]);
						if (shortcut != null)
						{
							shortcuts.Add(shortcut);
						}
					}

					// The box is fetched through SetItemBox only after parsing succeeds. Its item
					// list is then replaced whole, not merged.
					var itemBox = ORK.Game.Scene.SetItemBox(this.boxID.GetValue(baseEvent));
					if (itemBox != null)
					{
						itemBox.Items = shortcuts;
					}
				}
			}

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
