/*
 * Defines an editor section that exposes twelve subsection names and twelve tab instances through
 * the SUBSECTIONS and TABS overrides, with names and tabs listed in matching order.
 */
namespace MivoDor.Editor
{
	using System;
    using UnityEngine;
    using UnityEditor;
	using MivoDor;

	[Serializable]
	public sealed class StatusSection : ORKEditorSection
	{
		/// <summary>
		/// Listed in the same order as tabs, so each name sits at the same index as its tab.
		/// </summary>
		private string[] subsections = new string[] {"Status Types",
			"Status Values",
			"Status Developments",
			"Attack Attributes",
			"Defence Attributes",
			"Status Effect Types",
			"Status Effects",
			"Status Bonuses",
			"Ability Types",
			"Abilities",
			"Ability Developments",
			"Ability Trees"
		};

		/// <summary>
		/// The tabs are created once per section instance. TABS returns this same array on every
		/// call, and SUBSECTIONS likewise returns its array directly.
		/// </summary>
		private ORKEditorTab[] tabs = new ORKEditorTab[] {new StatusTypesTab(), 
			new StatusValuesTab(),
			new StatusDevelopmentsTab(),
			new AttackAttributesTab(),
			new DefenceAttributesTab(),
			new StatusEffectTypesTab(),
			new StatusEffectsTab(),
			new StatusBonusesTab(),
			new AbilityTypesTab(),
			new AbilitiesTab(),
			new AbilityDevelopmentsTab(),
			new AbilityTreesTab()
		};

		public StatusSection() : base()
		{
		}

		public override string[] SUBSECTIONS
		{
			get
			{
				return subsections;
			}
		}

		public override ORKEditorTab[] TABS
		{
			get
			{
				return tabs;
			}
		}
	}
}
