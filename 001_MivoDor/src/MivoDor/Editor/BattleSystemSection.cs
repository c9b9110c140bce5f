/*
 * Collects the nineteen battle system tabs into one editor section, returning their display names
 * and tab objects through SUBSECTIONS and TABS.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Battle system editor.
	/// </summary>
	public sealed class BattleSystemSection : ORKEditorSection
	{
		/// <summary>
		/// Labels pair with tabs by position even where the wording differs from the class name,
		/// e.g. "Battle AI" at index 13 is BattleAIsTab.
		/// </summary>
		private string[] subsections = new string[]
		{
			"Battle Settings",
			"Battle Camera",
			"Target Settings",
			"Field Mode",
			"Turn Based Battles",
			"Active Time Battles",
			"Real Time Battles",
			"Phase Battles",
			"Battle Spots",
			"Battle Range Templates",
			"Battle Texts",
			"Battle End",
			"Battle Menus",
			"Battle AI",
			"Action Combos",
			"Battle Grid Settings",
			"Battle Grid Highlights",
			"Grid Cell Types",
			"Grid Formations"
		};
		/// <summary>
		/// These are field initializers, so each tab is built once per section and keeps its own
		/// scroll position and selected index between views.
		/// </summary>
		private ORKEditorTab[] tabs = new ORKEditorTab[]
		{
			new BattleSettingsTab(),
			new BattleCameraTab(),
			new BattleTargetSettingsTab(),
			new FieldModeTab(),
			new TurnBasedBattlesTab(),
			new ActiveTimeBattlesTab(),
			new RealTimeBattlesTab(),
			new PhaseBattlesTab(),
			new BattleSpotsTab(),
			new BattleRangeTemplatesTab(),
			new BattleTextsTab(),
			new BattleEndTab(),
			new BattleMenusTab(),
			new BattleAIsTab(),
			new ActionCombosTab(),
			new BattleGridSettingsTab(),
			new BattleGridHighlightsTab(),
			new BattleGridCellTypesTab(),
			new BattleGridFormationsTab()
		};
		
		public override string[] SUBSECTIONS
		{
			get
			{
				return this.subsections;
			}
		}
		
		public override ORKEditorTab[] TABS
		{
			get
			{
				return this.tabs;
			}
		}
	}
}
