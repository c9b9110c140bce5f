/*
 * Groups the base data tabs into one editor section, returning a fixed array of display names and
 * a matching array of tab objects through SUBSECTIONS and TABS.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Base data editor.
	/// </summary>
	public sealed class BaseSection : ORKEditorSection
	{
		private string[] subsections = new string[]
		{
			"Game Controls",
			"Input Keys",
			"Control Maps",
			"Animation Types",
			"Animations",
			"Damage Types",
			"Sound Types",
			"Portrait Types",
			"Variable Condition Templates",
			"Status Requirement Templates"
		};
		/// <summary>
		/// Tabs pair with names by position, e.g. "Animations" and AnimationsTab both sit at index
		/// 4, so inserting or moving a tab means doing the same in subsections.
		/// </summary>
		private ORKEditorTab[] tabs = new ORKEditorTab[]
		{
			new GameControlsTab(),
			new InputKeysTab(),
			new ControlMapsTab(),
			new AnimationTypesTab(),
			new AnimationsTab(),
			new DamageTypesTab(),
			new SoundTypesTab(),
			new PortraitTypesTab(),
			new VariableConditionTemplatesTab(),
			new StatusRequirementTemplatesTab(),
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
