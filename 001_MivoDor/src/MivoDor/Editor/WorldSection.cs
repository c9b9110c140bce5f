/*
 * Groups fourteen world-related editor tabs into one section, giving their display names through
 * SUBSECTIONS and the tab instances through TABS. The two arrays are parallel: the name at each
 * position labels the tab at the same position, so adding, removing or reordering a tab needs the
 * same change in both arrays.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.AI;

namespace MivoDor.Editor
{
	public sealed class WorldSection : ORKEditorSection
	{
		// subsections
		private string[] subsections = new string[]
		{
			"Scene Connections",
			"Camera Positions",
			"Music",
			"Global Events",
			"Area Types",
			"Areas",
			"Teleports",
			"Shop Layouts",
			"Shops",
			"Log Types",
			"Logs",
			"Log Texts",
			"Scene Object Types",
			"Scene Objects"
		};
		// the tabs
		private ORKEditorTab[] tabs = new ORKEditorTab[]
		{
			new SceneConnectionsTab(),
			new CameraPositionsTab(),
			new MusicClipsTab(),
			new GlobalEventsTab(),
			new AreaTypesTab(),
			new AreasTab(),
			new TeleportsTab(),
			new ShopLayoutsTab(),
			new ShopsTab(),
			new LogTypesTab(),
			new LogsTab(),
			new LogTextsTab(),
			new SceneObjectTypesTab(),
			new SceneObjectsTab()
		};
		
		
		/// <summary>
		/// Gets the name of the subsections.
		/// </summary>
		public override string[] SUBSECTIONS
		{
			// Returns the array itself rather than a copy, so any change made by a caller affects
			// the section.
			get
			{
				return this.subsections;
			}
		}
		/// <summary>
		/// Gets the subsections' tabs.
		/// </summary>
		public override ORKEditorTab[] TABS
		{
			// Returns the stored tab instances, created once with the section.
			get
			{
				return this.tabs;
			}
		}
	}
}
