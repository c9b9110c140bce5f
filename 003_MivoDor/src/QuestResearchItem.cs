/*
 * Implements a research item whose result is a quest. Finishing the research adds the quest for
 * the player and can start a game event. The item's texts, icons, type content and portraits all
 * come from the selected quest's settings. That setting is looked up by questID on every access,
 * so changing questID changes everything that is shown.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	[ORKEditorSettingInfo("Quest", "Adds a quest to the player's quest list.", "")]
	public class QuestResearchItem : BaseResearchItem
	{
		[ORKEditorHelp ("Quest", "Select the quest that will be added", "")]
		[ORKEditorInfo ("Quest Settings", "Define the quest that will be added.", "",
			ORKDataType.Quest)]
		public int questID = 0;
		[ORKEditorHelp ("Ignore Requirements", "The quest's requirements will be ignored.", "")]
		public bool ignoreRequirements = false;
		[ORKEditorHelp ("Show Notification", "Show the quest's add notification.", "")]
		public bool showNotification = true;
		[ORKEditorHelp ("Show Console", "Show the quest's add text in the console.", "")]
		[ORKEditorInfo (endFoldout=true)]
		public bool showConsole = true;
		
		public QuestResearchItem () : base ()
		{
			
		}
		
		/// <summary>
		/// Treats the research as already finished when the player already has the quest.
		/// </summary>
		public override bool InitialFinishedCheck (Combatant combatant)
		{
			// research finished check
			return ORK.Game.Quests.HasQuest (this.questID);
		}

		public override bool ResearchOnce
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// The quest is added before the event starts, so the event already finds it in place. The
		/// combatant is passed to the event, and no event runs when eventAsset is null.
		/// </summary>
		public override void ResearchFinished (Combatant combatant, ORKGameEvent eventAsset)
		{
			// add quest
			ORK.Game.Quests.AddQuest (this.questID, this.ignoreRequirements, this.showNotification, this.showConsole);

			if (eventAsset != null)
			{
				ORK.GameEventTicker.StartEvent (eventAsset, combatant, null, true, null);
			}
		}
		
		public QuestSetting Quest
		{
			get
			{
				// Looked up fresh on each call; TypeID and all the content getters below go
				// through this property.
				return ORK.Quests.Get (this.questID);
			}
		}
		
		
		public override int ID
		{
			get
			{
				return this.questID;
			}
		}
		
		public override int TypeID
		{
			get
			{
				// This is the quest's type, taken from questTypeID, and not the quest's own ID.
				return this.Quest.questTypeID;
			}
		}
		
		public override string GetName ()
		{
			return this.Quest.GetName ();
		}
		
		public override string GetShortName ()
		{
			return this.Quest.GetShortName ();
		}
		
		public override string GetDescription ()
		{
			return this.Quest.GetDescription ();
		}
		
		public override string GetIconTextCode ()
		{
			return this.Quest.GetIconTextCode ();
		}
		
		public override Texture GetIcon ()
		{
			return this.Quest.GetIcon ();
		}
		
		public override GUIContent GetContent ()
		{
			return this.Quest.GetContent ();
		}
		
		public override IContentSimple GetTypeContent ()
		{
			return this.Quest.GetTypeContent ();
		}
		
		public override string GetInfo (Combatant c)
		{
			return this.Quest.GetInfo (c);
		}
		
		public override IPortrait GetPortrait (int typeID)
		{
			return this.Quest.GetPortrait (typeID);
		}
	}
}
