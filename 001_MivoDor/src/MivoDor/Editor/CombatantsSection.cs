/*
 * Collects the fifteen combatant-related tabs, from factions to research trees, into one editor
 * section that returns their names and tab objects through SUBSECTIONS and TABS.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	/// <summary>
	/// player/enemy editor.
	/// </summary>
	public sealed class CombatantsSection : ORKEditorSection
	{
		private string[] subsections = new string[]
		{
			"Factions",
			"Faction Benefits",
			"Faction Sympathy",
			"Classes",
			"Combatant Types",
			"Combatants",
			"Combatant Groups",
			"Move AIs",
			"Formations",
			"Loot",
			"AI Types",
			"AI Behaviours",
			"AI Rulesets",
			"Research Types",
			"Research Trees"
		};
		/// <summary>
		/// Each tab sits at the same index as its name in subsections, e.g. ClassesTab at 3 beside
		/// "Classes". The getters return these arrays themselves, not copies.
		/// </summary>
		private ORKEditorTab[] tabs = new ORKEditorTab[]
		{
			new FactionsTab(),
			new FactionBenefitsTab(),
			new FactionSympathyTab(),
			new ClassesTab(),
			new CombatantTypesTab(),
			new CombatantsTab(),
			new CombatantGroupsTab(),
			new MoveAIsTab(),
			new FormationsTab(),
			new LootTab(),
			new AITypesTab(),
			new AIBehavioursTab(),
			new AIRulesetsTab(),
			new ResearchTypesTab(),
			new ResearchTreesTab()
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
