/*
 * Tests dialogues, content questions and the console on a started test game. The shown dialogue is
 * read through the GUI focus, and Focused casts the focused content to DialogueContent.
 * StartWaitingEvent keeps an event running in a long wait step. A choice's next index can then
 * send it to the step that sets the "answer" variable, which the test reads back. Further tests
 * check that notifications with one key queue, that text codes are replaced only in their own
 * case, that questions report yes or no, and that the console keeps its line limit for each line
 * type.
 */
using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.UI;
using Xunit;

namespace MivoDor.Tests
{
	public class DialogueTests
	{
		private static DialogueContent Focused()
		{
			// Fails the test when no dialogue holds the focus; the cast fails if the focused
			// content is not a dialogue.
			Assert.NotNull(ORK.GUI.Focus);
			return (DialogueContent)ORK.GUI.Focus.Content;
		}

		private static ChangeGameVariableStep SetAnswer(string answer)
		{
			ChangeGameVariableStep step = new ChangeGameVariableStep();
			VariableChange change = new VariableChange();
			change.key = "answer";
			change.stringValue = answer;
			step.change.change = new VariableChange[] { change };
			return step;
		}

		/// <summary>
		/// A running game event waiting in its first step (a volume fade); steps 1 and 2 set the
		/// game variable "answer" to "yes" and "no".
		/// </summary>
		private static GameEvent StartWaitingEvent()
		{
			GameEvent gameEvent = new GameEvent();
			ChangeMusicVolumeStep wait = new ChangeMusicVolumeStep();
			wait.fade = true;
			wait.wait = true;
			// A fading wait with a time of 100, long next to the few frames the tests run, holds
			// the event in step 0 until a choice moves it on.
			wait.time = new EventFloat(100);
			gameEvent.step = new BaseEventStep[] { wait, DialogueTests.SetAnswer("yes"), DialogueTests.SetAnswer("no") };
			gameEvent.next = 0;
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.True(gameEvent.Executing);
			return gameEvent;
		}

		private static ChoiceOption Option(string text, int next)
		{
			ChoiceOption option = new ChoiceOption();
			option.button = new ContentButton(text);
			option.next = next;
			return option;
		}

		[Fact]
		public void ChoiceDialogueShowsItsTextAndChoicesAndContinuesTheEventWithTheChosenOne()
		{
			TestGame.Start();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int ethers = leader.Inventory.GetCount(new ItemShortcut(1, 1));
			ORK.Game.Variables.Set("name", "Hero");
			GameEvent gameEvent = DialogueTests.StartWaitingEvent();

			DialogueChoice dialogue = new DialogueChoice();
			dialogue.type = DialogueType.Choice;
			dialogue.message[0] = "Take the ether, #varstringname#?";
			ChoiceOption yes = DialogueTests.Option("Yes", 1);
			// Choosing Yes also adds an item with ID 1, and the test expects the leader's count of
			// it to rise by 1.
			yes.addItem = true;
			yes.item = new EventItemGain();
			yes.item.id = 1;
			ChoiceOption steal = DialogueTests.Option("Steal", 1);
			// Steal needs the bool variable "thief", which is never set. It is left out, so only
			// Yes and No remain and Yes is choice 0.
			VariableCheck thief = new VariableCheck();
			thief.key = "thief";
			thief.type = VariableType.Bool;
			steal.condition.condition = new VariableCheck[] { thief };
			dialogue.choiceOption = new ChoiceOption[] { steal, yes, DialogueTests.Option("No", 2) };
			dialogue.Show(gameEvent, -1);
			TestGame.Frames(1);

			// the unavailable choice is left out
			DialogueContent content = DialogueTests.Focused();
			Assert.Equal("Take the ether, Hero?", content.Text);
			Assert.Equal(2, content.Choices.Length);
			Assert.Equal("Yes", content.Choices[0].Content.text);

			// Selection 0 is Yes, which leads to step 1. The test expects "answer" to be "yes" and
			// the event to have ended without step 2 setting "no".
			content.Selection = 0;
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
			Assert.Equal("yes", ORK.Game.Variables.GetString("answer"));
			Assert.Equal(ethers + 1, leader.Inventory.GetCount(new ItemShortcut(1, 1)));
			Assert.False(gameEvent.Executing);
		}

		private static DialogueChoice Notification(string text)
		{
			DialogueChoice dialogue = new DialogueChoice();
			dialogue.type = DialogueType.Notification;
			// Both notifications share the key "loot", so the second waits until the first has
			// closed.
			dialogue.notificationKey = new EventString("loot");
			dialogue.time = new EventFloat(1);
			dialogue.outputToConsole = true;
			dialogue.message[0] = text;
			return dialogue;
		}

		[Fact]
		public void NotificationsOfOneKeyAreShownOneAfterTheOtherAndPrintedToTheConsole()
		{
			TestGame.Start();
			GameEvent gameEvent = new GameEvent();
			DialogueTests.Notification("Found a potion").Show(gameEvent, -1);
			DialogueTests.Notification("Found an ether").Show(gameEvent, -1);
			TestGame.Frames(1);
			Assert.Equal("Found a potion", DialogueTests.Focused().Text);
			// Both lines are printed to the console right away, even though the second is not
			// shown yet.
			Assert.Contains("Found a potion", ORK.Game.Console.GetLines(false));
			Assert.Contains("Found an ether", ORK.Game.Console.GetLines(false));

			// Three frames of 0.5 give 1.5, past the display time of 1. The first notification
			// closes and the second takes the focus; three more frames close it too.
			TestGame.Frames(3, 0.5f);
			Assert.Equal("Found an ether", DialogueTests.Focused().Text);
			TestGame.Frames(3, 0.5f);
			Assert.Null(ORK.GUI.Focus);
		}

		[Fact]
		public void AConsoleLineKeepsACodeWrittenInAnotherCaseAndReplacesTheCodeItself()
		{
			TestGame.Start();
			// shown off the test thread, so a replace loop that never ends fails instead of hanging
			System.Threading.Thread show = new System.Threading.Thread(delegate()
			{
				DialogueTests.Notification("Found #item.name1# and #Item.Name1#").Show(new GameEvent(), -1);
			});
			show.IsBackground = true;
			show.Start();
			Assert.True(show.Join(5000));
			// The lower-case code becomes item 1's name, and the code written in another case
			// stays as literal text.
			Assert.Contains("Found " + ORK.Items.GetName(1) + " and #Item.Name1#", ORK.Game.Console.GetLines(false));
		}

		[Fact]
		public void QuestionAboutAContentAnswersYesOnlyWhenAccepted()
		{
			TestGame.Start();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			ContentQuestionChoice question = new ContentQuestionChoice();
			question.message[0] = "%un, drop %n?";
			int answers = 0;
			bool answer = false;
			QuestionClosed closed = delegate(bool yes) { answers++; answer = yes; };

			// the box's OK accepts
			question.Show(new ItemShortcut(0, 1), closed, leader);
			TestGame.Frames(1);
			DialogueContent content = DialogueTests.Focused();
			// %un becomes the user's name and %n the content's name, which the test expects to be
			// "Potion" for item 0.
			Assert.Equal(leader.GetName() + ", drop Potion?", content.Text);
			// An open question blocks the GUI focus; the block is released once it has been
			// answered.
			Assert.True(ORK.GUI.FocusBlocked);
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
			Assert.Equal(1, answers);
			Assert.True(answer);
			Assert.False(ORK.GUI.FocusBlocked);

			// cancel declines
			question.Show(new ItemShortcut(0, 1), closed, leader);
			TestGame.Frames(1);
			// Cancel counts as an answer and reports no.
			DialogueTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.Equal(2, answers);
			Assert.False(answer);

			// with yes/no choices, 'no' declines
			question.choiceSettings.useChoice = true;
			question.choiceSettings.yesButton = new ContentButton("Yes");
			question.choiceSettings.noButton = new ContentButton("No");
			question.Show(new ItemShortcut(0, 1), closed, leader);
			TestGame.Frames(1);
			content = DialogueTests.Focused();
			// With yes and no buttons, choice 1 is No, and accepting it reports no.
			Assert.Equal("No", content.Choices[1].Content.text);
			content.Selection = 1;
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
			Assert.Equal(3, answers);
			Assert.False(answer);
		}

		[Fact]
		public void ConsolePrintsStatusTextsAndKeepsTheNewestLinesOfEachType()
		{
			TestGame.Start();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			leader.Status[0].SetValue(15, false, true, false, true, null);
			// Every console line ends with the reset format code and a newline.
			string end = TextCode.ResetFormat + "\n";
			Assert.Equal(leader.GetName() + ": " + ORK.StatusValues.GetName(0) + " set to 15." + end,
				ORK.Game.Console.GetLines(false));

			// the limit counts the lines of each type
			ORK.ConsoleSettings.maxLines = 2;
			ORK.Game.Console.Clear();
			ORK.Game.Console.AddLine("a", 0);
			ORK.Game.Console.AddLine("b", 1);
			ORK.Game.Console.AddLine("c", 0);
			ORK.Game.Console.AddLine("d", 0);
			Assert.Equal("c" + end + "d" + end, ORK.Game.Console.GetLines(0, false));
			Assert.Equal("b" + end, ORK.Game.Console.GetLines(1, false));
			// Passing true lists the lines newest first.
			Assert.Equal("d" + end + "c" + end, ORK.Game.Console.GetLines(0, true));
		}
	}
}
