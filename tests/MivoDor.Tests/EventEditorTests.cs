/*
 * Tests the event editor's node graph by placing steps at fixed positions and selecting them with
 * simulated mouse clicks. Click sends a mouse down, a mouse up and a repaint, each followed by its
 * own OnGUI pass, in the order a real left click produces them. Reflection reaches the tab's
 * private node editor and edited event, so the tests can read the current selection and the
 * event's step links.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MivoDor.Editor;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests
	{
		private static void Click(ORKEditorWindow window, Vector2 position)
		{
			Event.current = new Event(EventType.MouseDown) { mousePosition = position, button = 0, clickCount = 1 };
			window.OnGUI();
			Event.current = new Event(EventType.MouseUp) { mousePosition = position, button = 0 };
			window.OnGUI();
			Event.current = new Event(EventType.Repaint);
			window.OnGUI();
		}

		[Fact]
		public void EveryStepKindOfAGameEventCanBeSelectedAndItsSettingsDrawn()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.section = Array.IndexOf(ORKEditorWindow.SECTIONS, "Events");
			Host.PressButton("New Game Event");
			window.OnGUI();
			EventsTab tab = Assert.IsType<EventsTab>(window.CurrentTab);
			ORKNodeEditor nodes = (ORKNodeEditor)typeof(EventsTab).GetField("nodeEditor",
				BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);

			// The test takes every step kind registered for game events. Requiring more than 100
			// means an empty or partial list fails the test.
			List<Type> kinds = new List<Type>(EventStepHelper.GetSteps(typeof(GameEvent)).Keys);
			Assert.True(kinds.Count > 100);
			// ChangeItemBoxIDStep is moved to the end, so it is the node still selected after the
			// loop; the checks below use it.
			kinds.Remove(typeof(ChangeItemBoxIDStep));
			kinds.Add(typeof(ChangeItemBoxIDStep));
			for(int i = 0; i < kinds.Count; i++)
			{
				BaseEventStep step = (BaseEventStep)Activator.CreateInstance(kinds[i]);
				// Nodes are spaced 400 units apart, so a click at 400 * i + 5 hits only node i.
				step.nodePosition = new Vector2(300, 400 * i);
				tab.AddNode(step);
			}
			for(int i = 0; i < kinds.Count; i++)
			{
				EditorTests.Click(window, new Vector2(310, 400 * i + 5));
				Assert.IsType(kinds[i], nodes.Selected);
			}

			// a box ID read from an object's variables shows (and creates) the object's settings
			ChangeItemBoxIDStep box = (ChangeItemBoxIDStep)nodes.Selected;
			Assert.Null(box.boxID.fromObject);
			// Reading the box ID from an object's variables needs object settings, which the
			// click's redraw creates. Setting useObject to false and redrawing clears them.
			box.boxID.type = StringValueType.GameVariable;
			box.boxID.origin = VariableOrigin.Object;
			EditorTests.Click(window, box.nodePosition + new Vector2(10, 5));
			Assert.NotNull(box.boxID.fromObject);
			box.boxID.useObject = false;
			window.OnGUI();
			Assert.Null(box.boxID.fromObject);
		}

		[Fact]
		public void RemovingTheStepTheGraphIsViewedFromLinksTheEventStartToTheStepAfterIt()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.section = Array.IndexOf(ORKEditorWindow.SECTIONS, "Events");
			Host.PressButton("New Game Event");
			window.OnGUI();
			EventsTab tab = Assert.IsType<EventsTab>(window.CurrentTab);
			BaseEvent gameEvent = (BaseEvent)typeof(EventsTab).GetField("editorEvent",
				BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);

			// the event starts with step 1, which leads to step 0
			CommentStep last = new CommentStep { nodePosition = new Vector2(300, 0) };
			tab.AddNode(last);
			// This node becomes step 1 and links to step 0.
			tab.AddNode(new CommentStep { nodePosition = new Vector2(300, 400), next = 0 });
			gameEvent.next = 1;

			// step 1 is viewed from (double click), selected and removed
			Event.current = new Event(EventType.MouseDown) { mousePosition = new Vector2(310, 405), button = 0, clickCount = 2 };
			window.OnGUI();
			EditorTests.Click(window, new Vector2(310, 405));
			Host.PressButton("Remove Node");
			window.OnGUI();

			// After step 1 is removed, only step 0 is left, and the event's start points at it, at
			// index 0.
			Assert.Same(last, Assert.Single(gameEvent.step));
			Assert.Equal(0, gameEvent.next);
		}
	}
}
