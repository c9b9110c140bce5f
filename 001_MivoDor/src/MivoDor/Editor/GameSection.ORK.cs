/*
 * Supplies the game section of the editor as two arrays: subsection titles and the tab objects
 * that draw them. Both hold thirteen entries in matching order, so "Difficulties" sits at index 3
 * in one and DifficultiesTab at index 3 in the other, and any change must edit both arrays alike.
 */
using System;

using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class GameSection : ORKEditorSection
	{
		private string[] subsections =
		{
			"Game Settings",
			"Languages",
			"Colors",
			"Difficulties",
			"Formula Types",
			"Formulas",
			"Requirements",
			"Console Types",
			"Console Settings",
			"Quest Settings",
			"Quest Types",
			"Quests",
			"Quest Tasks"
		};
		
		/// <summary>
		/// These initializers run when a GameSection is constructed, so each section owns its own
		/// tab instances, and their state lasts as long as the section does.
		/// </summary>
		private ORKEditorTab[] tabs =
		{
			new GameSettingsTab(),
			new LanguagesTab(),
			new ColorsTab(),
			new DifficultiesTab(),
			new FormulaTypesTab(),
			new FormulasTab(),
			new RequirementsTab(),
			new ConsoleTypesTab(),
			new ConsoleSettingsTab(),
			new QuestSettingsTab(),
			new QuestTypesTab(),
			new QuestsTab(),
			new QuestTasksTab()
		};

		public GameSection()
		{
		}
		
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
