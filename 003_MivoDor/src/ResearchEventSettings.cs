/*
 * Holds the optional game events for research items, one each for starting, canceling and
 * finishing research; it only stores the asset references and starts nothing itself.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	public class ResearchEventSettings : BaseData
	{
		[ORKEditorHelp ("Start Game Event", "Select a game event that will be started when starting research of a research item." +
			"\nThe user combatant will be used as 'Starting Object'.", "")]
		public AssetSource<ORKGameEvent> startGameEvent = new AssetSource<ORKGameEvent> ();
		[ORKEditorHelp ("Cancel Game Event", "Select a game event that will be started when canceling research of a research item." +
			"\nThe user combatant will be used as 'Starting Object'.", "")]
		public AssetSource<ORKGameEvent> cancelGameEvent = new AssetSource<ORKGameEvent> ();
		[ORKEditorHelp ("Finish Game Event", "Select a game event that will be started when finishing research of a research item." +
			"\nThe user combatant will be used as 'Starting Object'." +
			"\nThe created ability or item is available as (local) selected data with the key 'action'.", "")]
		public AssetSource<ORKGameEvent> finishGameEvent = new AssetSource<ORKGameEvent> ();
	}
}
