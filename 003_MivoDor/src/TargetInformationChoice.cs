/*
 * Shows non-interactive GUI boxes that preview what an ability or item will change on its user and
 * its targets. Show builds the texts through a TargetInformationDisplay and places them in boxes.
 * The user gets its own box, or index 0 of the target box list when both share a box ID, followed
 * by one box per target or a single combined box. Boxes are reused by index across calls to Show,
 * surplus boxes are closed by DropBoxFrom, and with cursor-over display CombatantCursorOver hides
 * boxes whose combatant is not hovered. Close, ChoiceSelected and Canceled close all boxes and
 * forget the user and targets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using MivoDor.UI;

namespace MivoDor
{
	[ORKEditorInfo(collapseChildren = false)]
	public class TargetInformationChoice : BaseData,
		IChoice, IChoiceSimple
	{
		[ORKEditorInfo(labelText = "Display In")]
		public BattleSystemCheck battleSystemCheck = new BattleSystemCheck();
		[ORKEditorInfo("User Changes", "Optionally display changes that will happen to the user of abilities/items.", "")]
		[ORKEditorHelp("Show User Changes", "Display changes that will happen to the user of an ability/item.", "")]
		public bool showUserChanges = false;
		[ORKEditorHelp("GUI Box", "Select the GUI box that will be used to display the user changes.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("showUserChanges", true)]
		public int userBoxID = 0;
		[ORKEditorHelp("Cursor Over", "The user changes are only displayed when hovering the cursor over the user's game object.", "")]
		public bool userCursorOver = false;
		[ORKEditorHelp("Cursor Move Only", "Only check for displaying the user changes when the cursor has actually been moved.", "")]
		[ORKEditorLayout("userCursorOver", true, endCheckGroup = true)]
		public bool userCursorMoveOnly = false;
		[ORKEditorHelp("At User Position", "Display the user information at the position of the user's game object.", "")]
		public bool atUserObject = false;
		[ORKEditorHelp("Path to Child", "The user information is positioned at a child object of the user.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("atUserObject", true)]
		public string userChildName = "";
		[ORKEditorHelp("Offset", "Offset added to the object's position.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 userPositionOffset = Vector2.zero;
		[ORKEditorHelp("Use HUD", "Use the status elements defined in a HUD.\n"+
			"Only the status elements of the HUD will be used, the rest of the HUD's settings are ignored.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useUserHUD = false;
		[ORKEditorHelp("HUD", "Select the HUD that will be used.\n"+
			"Only 'Combatant' type HUDs are allowed.", "")]
		[ORKEditorInfo(ORKDataType.HUDs, "type", HUDType.Combatant, true)]
		[ORKEditorLayout("useUserHUD", true)]
		public int userHUDID = 0;
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to the dialogue's content:\n"+
			"- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n"+
			"- Above Content: The HUD elements are placed above the content.\n"+
			"- Below Content: The HUD elements are placed below the content.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public HUDWrapperPlacement userHUDPlacement = HUDWrapperPlacement.IgnoreContent;
		[ORKEditorHelp("Own User Information", "Override the default target information display ('Menus > Text Display Settings') and use a custom information text for the user of the ability/item.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownUserInfo = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownUserInfo", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public UI.TargetInformationDisplay userInfo;
		[ORKEditorInfo("Target Changes", "Optionally display changes that will happen to the targets of abilities/items.", "")]
		[ORKEditorHelp("Show Target Changes", "Display changes that will happen to the targets of an ability/item.", "")]
		public bool showTargetChanges = false;
		[ORKEditorHelp("GUI Box", "Select the GUI box that will be used to display the target changes.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("showTargetChanges", true)]
		public int targetBoxID = 0;
		[ORKEditorHelp("Use Bestiary Information", "Display the target's status information based on the bestiary.\n"+
			"If disabled, the full status information of the combatant will be displayed, regardless of what the player learned in the bestiary.", "")]
		public bool targetBestiaryInformation = false;
		[ORKEditorHelp("Use One Box", "All targets will be displayed in one GUI box, using a separation text between each target.\n"+
			"If disabled, all targets will be displayed in their own GUI box.", "")]
		public bool targetUseOneBox = false;
		[ORKEditorHelp("Cursor Over", "The target changes are only displayed when hovering the cursor over the target's game object.", "")]
		[ORKEditorLayout("targetUseOneBox", false, setDefault = true, defaultValue = false)]
		public bool targetCursorOver = false;
		[ORKEditorHelp("Cursor Move Only", "Only check for displaying the target changes when the cursor has actually been moved.", "")]
		[ORKEditorLayout("targetCursorOver", true, endCheckGroup = true)]
		public bool targetCursorMoveOnly = false;
		[ORKEditorHelp("At Target Position", "Display the target information at the position of the target's game object.", "")]
		public bool atTargetObject = false;
		[ORKEditorHelp("Path to Child", "The target information is positioned at a child object of the target.\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("atTargetObject", true)]
		public string targetChildName = "";
		[ORKEditorHelp("Relative Offset", "The offset will be added relative to the previous target's box position.\n"+
			"If disabled, the offset is added multiplicated by the index of the target.", "")]
		[ORKEditorLayout(elseCheckGroup = true)]
		public bool isRelative = false;
		[ORKEditorHelp("Relative To", "Select the corner of the GUI box an additional target box position will be relative to.", "")]
		[ORKEditorLayout("isRelative", true, endCheckGroup = true, endGroups = 2)]
		public TextAnchor relativeTo = TextAnchor.UpperLeft;
		[ORKEditorHelp("Offset", "The offset added to the box position per target.\n"+
			"When using relative offset, the offset is to the anchored position.\n"+
			"When displaying at the target position, the offset is so the target's game object.", "")]
		public Vector2 targetPositionOffset = Vector2.zero;
		[ORKEditorHelp("Use HUD", "Use the status elements defined in a HUD.\n"+
			"Only the status elements of the HUD will be used, the rest of the HUD's settings are ignored.", "")]
		[ORKEditorInfo(separator = true)]
		public bool useTargetHUD = false;
		[ORKEditorHelp("HUD", "Select the HUD that will be used.\n"+
			"Only 'Combatant' type HUDs are allowed.", "")]
		[ORKEditorInfo(ORKDataType.HUDs, "type", HUDType.Combatant, true)]
		[ORKEditorLayout("useTargetHUD", true)]
		public int targetHUDID = 0;
		[ORKEditorHelp("HUD Placement", "Select how the HUD elements are placed in relation to the dialogue's content:\n"+
			"- Ignore Content: The HUD elements ignore the content and are placed as defined by their bounds.\n"+
			"- Above Content: The HUD elements are placed above the content.\n"+
			"- Below Content: The HUD elements are placed below the content.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public HUDWrapperPlacement targetHUDPlacement = HUDWrapperPlacement.IgnoreContent;
		[ORKEditorInfo("Separation Text", "The text displayed between 2 targets.", "", endFoldout = true, isTextArea = true)]
		[ORKEditorHelp("Separation Text", "The text displayed between 2 targets.", "")]
		[ORKEditorArray(ORKDataType.TextField)]
		[ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public string[] targetSeparation = ArrayHelper.CreateArray(ORK.Languages.Count, "");
		[ORKEditorHelp("Own Target Information", "Override the default target information display ('Menus > Text Display Settings') and use a custom information text for the targets of the ability/item.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownTargetInfo = false;
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownTargetInfo", true, endCheckGroup = true, endGroups = 2, autoInit = true)]
		public UI.TargetInformationDisplay targetInfo;
		
		/// <summary>
		/// Holds the index from ChoiceSelected, or -1 after a cancel.
		/// </summary>
		private int current = -1;
		
		/// <summary>
		/// Set by Show and cleared by Close; CombatantCursorOver compares these with the hovered
		/// combatant.
		/// </summary>
		private Combatant user;
		private List<Combatant> targets;
		/// <summary>
		/// Only used when the user box does not share the target box list.
		/// </summary>
		private GUIBox userBox;
		/// <summary>
		/// Boxes in display order, reused by index across Show calls; index 0 holds the user's box
		/// when UserBoxInTargetList is true.
		/// </summary>
		private List<GUIBox> targetBox;
		
		public TargetInformationChoice() : base()
		{
		}
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// HUD IDs stored under 'userHudID' and 'targetHudID' are also accepted and are read
			// after the base load, so they take precedence.
			if (data.Contains<int>("userHudID"))
			{
				data.Get("userHudID", ref this.userHUDID);
			}
			if (data.Contains<int>("targetHudID"))
			{
				data.Get("targetHudID", ref this.targetHUDID);
			}
		}
		
		public bool Tick(GUIBox origin)
		{
			// Every tick reports false; the boxes created here are set non-controllable.
			return false;
		}
		
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}
		
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		public void CombatantCursorOver(Combatant combatant, bool changed)
		{
			// Visibility is recalculated only when the hovered combatant changed or, with
			// move-only checks, when the mouse moved. The user box is shown only while the user is
			// hovered, so a null combatant hides it.
			if (this.userCursorOver &&
				(changed || (this.userCursorMoveOnly && ORK.Control.MouseMoved)))
			{
				GUIBox uBox = this.UserBox;
				if (uBox != null)
				{
					uBox.Hidden = (this.user != combatant);
				}
			}
			if (this.targetCursorOver &&
				!this.targetUseOneBox &&
				this.targetBox != null &&
				(changed || (this.targetCursorMoveOnly && ORK.Control.MouseMoved)))
			{
				// Skips the user box at index 0 when it shares the list and pairs box i with
				// targets[i - t]. For example, boxes [user, A, B] give t = 1, box 1 to targets[0]
				// and box 2 to targets[1].
				int t = (this.UserBoxInTargetList ? 1 : 0);
				for (int i = t; i < this.targetBox.Count; i++)
				{
					this.targetBox[i].Hidden = (this.targets[i-t] != combatant);
				}
			}
		}
		
		private GUIBox UserBox
		{
			get
			{
				// The shared list's first box is the user box only when UserBoxInTargetList holds
				// and a box exists; otherwise this returns the separate userBox, which may be
				// null.
				if (this.UserBoxInTargetList &&
					this.targetBox != null &&
					this.targetBox.Count > 0)
				{
					return this.targetBox[0];
				}
				return this.userBox;
			}
		}
		
		public bool ShowOKButton(GUIBox origin)
		{
			// No OK or cancel button is shown or active.
			return false;
		}
		
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		
		public bool IsOKButtonActive(GUIBox origin)
		{
			return false;
		}
		
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}
		
		private bool UserBoxInTargetList
		{
			get
			{
				// The user box joins the target list only when user and target changes are both
				// shown with the same GUI box ID, neither is placed at a game object, and targets
				// get separate boxes. It then takes index 0 and is stacked with the target boxes.
				return (this.showUserChanges &&
					this.userBoxID == this.targetBoxID &&
					!this.atUserObject &&
					!this.atTargetObject &&
					this.showTargetChanges &&
					!this.targetUseOneBox);
			}
		}
		
		public void Show(Combatant user, List<Combatant> targets, IShortcut shortcut)
		{
			// When the battle system check fails, nothing is updated, so boxes from an earlier
			// call stay as they are.
			if (this.battleSystemCheck.Check())
			{
				this.user = user;
				this.targets = targets;
				
				// Counts the boxes placed in targetBox during this call; every box from this index
				// on is dropped at the end.
				int bIndex = 0;
				string title = null;
				string text = null;
				
				if (this.showUserChanges)
				{
					// Falls back to the shared display from ORK.TextDisplaySettings unless an own
					// user display is set.
					UI.TargetInformationDisplay userInfo = (this.ownUserInfo ? this.userInfo :
						ORK.TextDisplaySettings.targetInfoDisplay);
					StatusChangeInformation statusChange = new StatusChangeInformation(shortcut, user);
					title = userInfo.GetTitle(user, statusChange, shortcut);
					text = userInfo.GetText(user, statusChange, shortcut, false);
					
					if (this.UserBoxInTargetList)
					{
						GUIBox box = this.AddBox(bIndex++, title, text,
							this.GetHUD(this.userHUDPlacement, user, this.useUserHUD, this.userHUDID, false), user);
						
						if (this.userCursorOver)
						{
							// Starts hidden; the CombatantCursorOver call at the end of Show
							// reveals it when the user is hovered.
							box.Hidden = true;
						}
					}
					else
					{
						// A user box kept from a previous call only gets new text and a new HUD;
						// its position and hidden state are left unchanged.
						if (this.userBox != null)
						{
							((DialogueContent)this.userBox.Content).Update(text, title, null);
							((DialogueContent)this.userBox.Content).Data = this.GetHUD(this.userHUDPlacement, user, this.useUserHUD, this.userHUDID, false);
						}
						else
						{
							this.userBox = ORK.GUIBoxes.Create(this.userBoxID);
							this.userBox.Content = new DialogueContent(text, title, null, this);
							((DialogueContent)this.userBox.Content).Data = this.GetHUD(this.userHUDPlacement, user, this.useUserHUD, this.userHUDID, false);
							this.userBox.controlable = false;
							if (this.userCursorOver)
							{
								this.userBox.Hidden = true;
							}
							// Anchors the box to the object TransformHelper.GetChildObject returns
							// for userChildName on the user's game object, offset by
							// userPositionOffset.
							if (this.atUserObject)
							{
								this.userBox.BaseOffset = this.userPositionOffset;
								this.userBox.AtObject = TransformHelper.GetChildObject(this.userChildName, user.GameObject);
							}
							// InitIn is called last, after content, visibility and position are
							// set.
							this.userBox.InitIn();
						}
					}
				}
				
				// targets must not be null when target changes are shown.
				if (this.showTargetChanges &&
					targets.Count > 0)
				{
					UI.TargetInformationDisplay targetInfo = (this.ownTargetInfo ? this.targetInfo :
						ORK.TextDisplaySettings.targetInfoDisplay);

					if (this.targetUseOneBox)
					{
						// The combined box gets a title without a specific combatant, no HUD and
						// no combatant, so it is never placed at a target's object.
						title = targetInfo.GetTitle(null, null, shortcut);
						System.Text.StringBuilder txt = new System.Text.StringBuilder();
						for (int i = 0; i < targets.Count; i++)
						{
							if (targets[i] != null)
							{
								// The separation text goes before each non-null target at an index
								// above 0.
								if (i > 0)
								{
									txt.Append(this.targetSeparation[ORK.Game.Language]);
								}
								if (this.targetBestiaryInformation)
								{
									// Looked up before the text is built, since the text then
									// depends on bestiary knowledge.
									targets[i].FindBestiaryEntry();
								}
								txt.Append(targetInfo.GetText(targets[i], new StatusChangeInformation(shortcut, user, targets[i]),
									shortcut, this.targetBestiaryInformation));
							}
						}
						text = txt.ToString();
						this.AddBox(bIndex++, title, text, null, null);
					}
					else
					{
						title = "";
						text = "";
						// Null targets get no box, so bIndex only advances for non-null targets.
						for (int i = 0; i < targets.Count; i++)
						{
							if (targets[i] != null)
							{
								if (this.targetBestiaryInformation)
								{
									targets[i].FindBestiaryEntry();
								}
								StatusChangeInformation statusChange = new StatusChangeInformation(shortcut, user, targets[i]);
								title = targetInfo.GetTitle(targets[i], statusChange, shortcut);
								text = targetInfo.GetText(targets[i], statusChange, shortcut, this.targetBestiaryInformation);
								GUIBox box = this.AddBox(bIndex++, title, text,
									this.GetHUD(this.targetHUDPlacement, targets[i], this.useTargetHUD, this.targetHUDID, this.targetBestiaryInformation), targets[i]);
								// Hidden like the user box until CombatantCursorOver checks the
								// hover.
								if (this.targetCursorOver)
								{
									box.Hidden = true;
								}
							}
						}
					}
				}
				// Closes boxes left over from a call that placed more. For example, 3 boxes before
				// and 2 now close and remove the box at index 2.
				this.DropBoxFrom(bIndex);
				
				// Passing changed = true forces an immediate visibility sync with the currently
				// hovered combatant.
				this.CombatantCursorOver(ORK.Battle.CursorOverCombatant, true);
			}
		}
		
		/// <summary>
		/// This overload does nothing; boxes are only built by the overload that takes user and
		/// targets.
		/// </summary>
		public void Show()
		{
		}
		
		private CombatantHUDWrapper GetHUD(HUDWrapperPlacement placement, Combatant combatant, bool useHUD, int hudID, bool isBestiary)
		{
			// Returns a wrapper only when a HUD is requested, is of Combatant type and defines at
			// least one element; otherwise it returns null, which leaves the box without a HUD.
			// The wrapper carries the placement and the bestiary flag.
			if (useHUD)
			{
				HUDSetting hud = ORK.HUDs.Get(hudID);
				if (HUDType.Combatant == hud.type)
				{
					CombatantHUDSetting hs = hud.settings as CombatantHUDSetting;
					// Assumes that a Combatant type HUD carries CombatantHUDSetting settings.
					if (hs.element.Length > 0)
					{
						CombatantHUDWrapper wrapper = new CombatantHUDWrapper(combatant, hs.element, isBestiary);
						wrapper.placement = placement;
						return wrapper;
					}
				}
			}
			return null;
		}
		
		private GUIBox AddBox(int index, string title, string text, CombatantHUDWrapper data, Combatant combatant)
		{
			if (this.targetBox == null)
			{
				this.targetBox = new List<GUIBox>();
			}
			
			// The index is below the count for a reused box. Otherwise it equals the count,
			// because Show passes consecutive indices from 0, and a new box is appended.
			if (index < this.targetBox.Count)
			{
				DialogueContent content = this.targetBox[index].Content as DialogueContent;
				content.Data = data;
				content.Update(text, title, null);
				// A reused box is only repositioned when placed at a target's object; relative and
				// stacked offsets stay as they were set at creation.
				if (this.atTargetObject)
				{
					if (combatant != null)
					{
						this.targetBox[index].BaseOffset = this.targetPositionOffset;
						this.targetBox[index].AtObject = TransformHelper.GetChildObject(this.targetChildName, combatant.GameObject);
					}
				}
				return this.targetBox[index];
			}
			else
			{
				GUIBox box = ORK.GUIBoxes.Create(this.targetBoxID);
				this.targetBox.Add(box);
				DialogueContent content = new DialogueContent(text, title, null, this);
				content.Data = data;
				box.Content = content;
				box.controlable = false;
				
				if (this.atTargetObject)
				{
					if (combatant != null)
					{
						box.BaseOffset = this.targetPositionOffset;
						box.AtObject = TransformHelper.GetChildObject(this.targetChildName,
							combatant.GameObject);
					}
				}
				else if (index > 0)
				{
					// Only boxes after the first are offset. Relative mode anchors at the
					// relativeTo corner of the previous box; otherwise the offset is multiplied by
					// the index, so (0, 50) at index 2 gives (0, 100).
					if (this.isRelative)
					{
						box.BaseOffset = this.targetPositionOffset;
						box.SetRelativeTo(this.targetBox[index-1], this.relativeTo);
					}
					else
					{
						box.BaseOffset = this.targetPositionOffset * index;
					}
				}
				box.InitIn();
				return box;
			}
		}

		private void DropBoxFrom(int index)
		{
			if (this.targetBox != null)
			{
				for (int i = index; i < this.targetBox.Count; i++)
				{
					this.targetBox[i].InitOut();
					// Decrementing i after RemoveAt keeps the loop on the same index as the list
					// shifts down, so every box from index on is closed and removed.
					this.targetBox.RemoveAt(i--);
				}
			}
		}

		public void FocusGained(GUIBox origin)
		{
		}

		public void FocusLost(GUIBox origin)
		{
		}

		public void OutOfBoxClick(GUIBox origin)
		{
		}

		public void Close()
		{
			this.user = null;
			this.targets = null;
			// The user box is closed only if it is not already closing or closed, and the
			// reference is dropped only in that case.
			if (this.userBox != null && !this.userBox.IsClosing && !this.userBox.IsClosed)
			{
				this.userBox.InitOut();
				this.userBox = null;
			}

			if (this.targetBox != null && this.targetBox.Count > 0)
			{
				for (int i = 0; i < this.targetBox.Count; i++)
				{
					if (!this.targetBox[i].IsClosing &&
						!this.targetBox[i].IsClosed)
					{
						this.targetBox[i].InitOut();
					}
				}
				// The list is emptied even of boxes already closing, so the next Show creates
				// fresh boxes.
				this.targetBox.Clear();
			}
		}

		public void Closed(GUIBox origin)
		{
		}

		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Records the index and closes every box.
			this.current = index;
			this.Close();
		}

		public void SelectionChanged(int index, GUIBox origin)
		{
		}

		public void Canceled(GUIBox origin)
		{
			// Plays the origin box's cancel sound before closing everything; origin must not be
			// null.
			origin.Audio.PlayCancel();
			this.current = -1;
			this.Close();
		}
	}
}
