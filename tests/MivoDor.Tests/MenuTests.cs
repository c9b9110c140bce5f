/*
 * Drives menu screens through the game loop and checks their state after each step. Each test
 * builds a screen from parts in code, then shows it or opens it by key, and moves it on by running
 * frames, accepting choices or pressing keys. Each test first calls TestGame.Start. Results are
 * read from the focused dialogue's choices, from the screen's Status, from the pause flag and from
 * the control's menu flag. Press holds a key for one frame and releases it, then waits two more
 * frames.
 */
using MivoDor.Menu;
using MivoDor.Menu.Parts;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Returns the content of the dialogue that holds focus. The assertion fails the test at
		/// this point when nothing is focused, before the cast runs, and the cast expects the
		/// focused content to be a dialogue with choices.
		/// </summary>
		private static DialogueContent Focused()
		{
			Assert.NotNull(ORK.GUI.Focus);
			return (DialogueContent)ORK.GUI.Focus.Content;
		}

		[Fact]
		public void MenuScreenShowsItsPartsChoicesAndAChosenChoiceRunsItsAction()
		{
			TestGame.Start();
			// Add returns the new screen's index, and Get resolves it to the screen. The sub
			// screen is later opened by its RealID from the menu list item.
			MenuScreen main = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuScreen sub = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuListMenuPart list = new MenuListMenuPart();
			list.isMenu = true;
			MenuListMenuItem item = new MenuListMenuItem();
			item.screenID = sub.RealID;
			item.button = new ContentButton("Status");
			list.item = new MenuListMenuItem[] { item };
			main.part = new BaseMenuPart[] { list };
			ManagerMenuPart manager = new ManagerMenuPart();
			ManagerMenuItem close = new ManagerMenuItem();
			close.type = ManagerMenuItemType.Close;
			close.button = new ContentButton("Close");
			manager.item = new ManagerMenuItem[] { close };
			sub.part = new BaseMenuPart[] { manager };

			main.Show();
			// Two frames let the screen finish opening before its status and the focused choices
			// are read.
			TestGame.Frames(2);
			Assert.True(ORK.Menu.AnyMenu);
			Assert.Equal(MenuStatus.Opened, main.Status);
			Assert.True(ORK.Game.Paused);
			Assert.True(ORK.Control.InMenu);
			DialogueContent content = MenuTests.Focused();
			Assert.Equal("Status", content.Choices[0].Content.text);

			// the menu list opens the other screen
			content.Selection = 0;
			// With selection 0 the accepted choice is the Status item, which opens the sub screen
			// by its ID.
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
			Assert.Equal(MenuStatus.Opened, sub.Status);
			content = MenuTests.Focused();
			Assert.Equal("Close", content.Choices[0].Content.text);

			// the manager's close button closes it
			content.Selection = 0;
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
			Assert.Equal(MenuStatus.Closed, sub.Status);
			// Closing the sub screen leaves the main screen open, so the game stays paused and in
			// menu mode.
			Assert.Equal(MenuStatus.Opened, main.Status);
			Assert.True(ORK.Game.Paused);
			Assert.True(ORK.Control.InMenu);

			// Only after every menu is closed are pause and menu mode lifted.
			ORK.Menu.CloseAllMenus(false);
			TestGame.Frames(2);
			Assert.False(ORK.Menu.AnyMenu);
			Assert.False(ORK.Game.Paused);
			Assert.False(ORK.Control.InMenu);
		}

		[Fact]
		public void AMenuListPreselectsItsOwnScreenBehindAHiddenItem()
		{
			TestGame.Start();
			MenuScreen main = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuListMenuPart list = new MenuListMenuPart();
			list.isMenu = true;
			MenuListMenuItem hidden = new MenuListMenuItem();
			hidden.button = new ContentButton("Hidden");
			hidden.reqHide = true;
			// The requirement is set so it never holds, and with reqHide set the item drops out of
			// the choices instead of being shown.
			StatusRequirement never = new StatusRequirement();
			never.check.value = new FloatValue(99999);
			hidden.requirement.req = new StatusRequirement[] { never };
			MenuListMenuItem own = new MenuListMenuItem();
			own.screenID = main.RealID;
			own.button = new ContentButton("Main");
			MenuListMenuItem other = new MenuListMenuItem();
			other.button = new ContentButton("Other");
			list.item = new MenuListMenuItem[] { hidden, own, other };
			main.part = new BaseMenuPart[] { list };

			main.Show();
			TestGame.Frames(2);
			DialogueContent content = MenuTests.Focused();
			// The item whose screenID is the open screen itself is preselected. Selection points
			// at Main even though a hidden item comes before it in the item array.
			Assert.Equal("Main", content.Choices[content.Selection].Content.text);
		}

		private static void Press(KeyCode key)
		{
			// The wait after release is two frames here, so the menu has reacted before the caller
			// checks it.
			Host.SetKey(key, true);
			TestGame.Frames(1);
			Host.SetKey(key, false);
			TestGame.Frames(2);
		}

		[Fact]
		public void OpenKeyTogglesTheScreenOnlyWhileMenusAreAllowed()
		{
			TestGame.Start();
			// key 0 is the menus' accept key, the screen opens with key 1
			ORK.InputKeys.Get(ORK.InputKeys.Add()).keyCode = KeyCode.Return;
			InputKey key = ORK.InputKeys.Get(ORK.InputKeys.Add());
			key.keyCode = KeyCode.M;
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			screen.useOpenKey = true;
			screen.openKeyID = key.RealID;
			ManagerMenuPart manager = new ManagerMenuPart();
			ManagerMenuItem close = new ManagerMenuItem();
			close.type = ManagerMenuItemType.Close;
			close.button = new ContentButton("Close");
			manager.item = new ManagerMenuItem[] { close };
			screen.part = new BaseMenuPart[] { manager };

			MenuTests.Press(KeyCode.M);
			Assert.Equal(MenuStatus.Opened, screen.Status);
			// A screen opened by its key is bound to the active group's leader.
			Assert.Same(ORK.Game.ActiveGroup.Leader, screen.Combatant);
			MenuTests.Press(KeyCode.M);
			Assert.Equal(MenuStatus.Closed, screen.Status);

			// blocked player control blocks the menus
			ORK.Control.SetBlockPlayer(1, true);
			MenuTests.Press(KeyCode.M);
			Assert.Equal(MenuStatus.Closed, screen.Status);
			// A change of -1 takes the block back off, after which the same key opens the screen
			// again.
			ORK.Control.SetBlockPlayer(-1, true);
			MenuTests.Press(KeyCode.M);
			Assert.Equal(MenuStatus.Opened, screen.Status);
		}

		[Fact]
		public void ThePreviousTypeKeyOnAnEmptyTeleportListKeepsTheMenuOpen()
		{
			TestGame.Start();
			ORK.InputKeys.Get(ORK.InputKeys.Add()).keyCode = KeyCode.Return;
			InputKey previous = ORK.InputKeys.Get(ORK.InputKeys.Add());
			previous.keyCode = KeyCode.Q;
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			TeleportMenuPart teleports = new TeleportMenuPart();
			// With no type display and type keys on, Q is the only way to change type. No
			// teleports were added, so there is no type to step to, and the screen must still be
			// open after the press.
			teleports.typeDisplay = MenuTypeDisplay.None;
			teleports.useTypeKeys = true;
			teleports.prevTypeKey = previous.RealID;
			screen.part = new BaseMenuPart[] { teleports };
			screen.Show();
			TestGame.Frames(2);

			MenuTests.Press(KeyCode.Q);
			Assert.Equal(MenuStatus.Opened, screen.Status);
		}
	}
}
