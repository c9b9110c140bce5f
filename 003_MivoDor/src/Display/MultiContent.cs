/*
 * Lays out a text with embedded '#' codes as a list of placed text, icon and wait labels inside a
 * box, and later reveals those labels bit by bit for a typing effect. Each constructor runs one of
 * two near-identical layout passes: Create measures with a GUIStyle, and CreateNewUI measures
 * through UIHelper. Both walk the text segment by segment, hand each '#' code to
 * ReplaceSpecialTexts, and wrap, align and split lines into columns. A code's format change is
 * applied at the start of the following segment. Text left over when the box is full or after the
 * NextPage code goes to remainingText, and DoTyping or DoNewUITyping then spend a character count
 * over the finished label list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Display
{
	/// <summary>
	/// Content including labels with support of text with line wrap and special codes.
	/// </summary>
	public class MultiContent
	{
		/// <summary>the content labels to draw.</summary>
		public List<BaseLabel> label = null;

		/// <summary>The size and position of the content.</summary>
		public Rect bounds = new Rect();

		/// <summary>String after the line limit of a content box was reached and it was specified to only show the text that fits inside the box.</summary>
		public string remainingText = "";

		/////////////////////////////////////////////////////////////////////////////////////////////
		// constructor

		#region constructor

		/// <summary>
		/// A content object.
		/// </summary>
		/// <param name="text">the text to show.</param>
		/// <param name="startIcon">the icon to show at the beginning of the text.</param>
		/// <param name="contentIcon">the icon to show via special text code.</param>
		/// <param name="textBounds">bounds of the text to show.</param>
		/// <param name="lineSpacing">space between te lines.</param>
		/// <param name="alignment">the horizontal alignment of the text.</param>
		/// <param name="vAlignment">the vertical alignment of the text.</param>
		/// <param name="heightAdjustment">the height adjustment if the text is longer than the given bounds.</param>
		/// <param name="oneline">If set, only shows the first line of the text.</param>
		/// <param name="textFormat">The initial text format.</param>
		public MultiContent(string text, Texture startIcon, Texture contentIcon, Rect textBounds, float lineSpacing, TextAlignment alignment, VerticalTextAlignment vAlignment, BoxHeightAdjustment heightAdjustment, bool oneline, TextFormat textFormat)
		{
			// The global IsNewUI setting decides which layout pass builds the labels; both passes
			// fill the same label list and bounds but measure sizes differently.
			if (ORK.GUI.IsNewUI)
			{
				// This overload lays out a single column, so the column spacing of 10 has no
				// effect: spacing is only read when a second column starts or when columns are
				// redistributed.
				this.CreateNewUI(text, startIcon, contentIcon, textBounds, lineSpacing, alignment, vAlignment, heightAdjustment, oneline, textFormat, 1, 10.0f);
			}
			else
			{
				this.Create(text, startIcon, contentIcon, textBounds, lineSpacing, alignment, vAlignment, heightAdjustment, oneline, textFormat, 1, 10.0f);
			}        
		}

		/// <summary>
		/// A content object.
		/// </summary>
		/// <param name="text">the text to show.</param>
		/// <param name="startIcon">the icon to show at the beginning of the text.</param>
		/// <param name="contentIcon">the icon to show via special text code.</param>
		/// <param name="textBounds">bounds of the text to show.</param>
		/// <param name="lineSpacing">space between te lines.</param>
		/// <param name="alignment">the horizontal alignment of the text.</param>
		/// <param name="vAlignment">the vertical alignment of the text.</param>
		/// <param name="heightAdjustment">the height adjustment if the text is longer than the given bounds.</param>
		/// <param name="oneline">If set, only shows the first line of the text.</param>
		/// <param name="textFormat">The initial text format.</param>
		/// <param name="columns">Amount of text columns.</param>
		/// <param name="columnSpacing">Space between the columns.</param>
		public MultiContent(string text, Texture startIcon, Texture contentIcon, Rect textBounds, float lineSpacing, TextAlignment alignment, VerticalTextAlignment vAlignment, BoxHeightAdjustment heightAdjustment, bool oneline, TextFormat textFormat, int columns, float columnSpacing)
		{
			// Same choice as the shorter constructor, with the column count and spacing given by
			// the caller; with more than one column and heightAdjustment None, overflowing lines
			// continue in the next column to the right.
			if (ORK.GUI.IsNewUI)
			{
				this.CreateNewUI(text, startIcon, contentIcon, textBounds, lineSpacing, alignment, vAlignment, heightAdjustment, oneline, textFormat, columns, columnSpacing);            
			}
			else
			{
				this.Create(text, startIcon, contentIcon, textBounds, lineSpacing, alignment, vAlignment, heightAdjustment, oneline, textFormat, columns, columnSpacing);
			}
		}
		#endregion

		/////////////////////////////////////////////////////////////////////////////////////////////
		// functions

		#region functions
		/// <summary>
		/// Changes all label bounds by the new offset values.
		/// </summary>
		/// <param name="xAdd">the new x offset.</param>
		/// <param name="yAdd">the new y offset.</param>
		public void ChangePosition(float xAdd, float yAdd)
		{
			// Offsets every label by the given amounts through ChangeX and ChangeY; the bounds
			// field is not updated here.
			for (int i = 0; i < this.label.Count; i++)
			{
				this.label[i].ChangeX(xAdd);
				this.label[i].ChangeY(yAdd);
			}
		}

		/// <summary>
		/// Does the typing process.
		/// </summary>
		public void DoTyping(ref bool isTyping, ref int typingIndex, ref float typingInterval, ref float typingAudioInterval, GUIStyle textStyle)
		{
			// Called repeatedly with a growing typingIndex, the number of characters to reveal.
			// The index is spent label by label: each label shorter than what is left is drawn
			// whole, the first label that is not is drawn in part, and drawing stops once nothing
			// is left.
			if (this.label.Count > 0)
			{
				// count is the part of typingIndex not yet used up by earlier labels; it goes to
				// zero or below once a partly drawn label has taken the rest.
				int count = typingIndex;
				for (int i = 0; i < this.label.Count; i++)
				{
					// The comparison is strict: a label counts as complete only when more
					// characters than its length remain. Example: with labels of length 5 and 3
					// and a typingIndex of 8, count is 3 at the second label, so that label goes
					// through the partial branch and typing only ends at a typingIndex of 9.
					if (this.label[i].Length < count)
					{
						// A wait label reached this way is used once. Its time becomes the new
						// typing and typing-audio interval, the caller's index is lowered by one,
						// the label is removed from the list, and this call draws nothing after
						// it.
						if (this.label[i] is WaitLabel)
						{
							typingInterval = ((WaitLabel)this.label[i]).time;
							typingAudioInterval = typingInterval;
							typingIndex--;
							this.label.RemoveAt(i);
							break;
						}
						else
						{
							this.label[i].Show(textStyle);
							// Typing ends only when the label drawn whole is the last one in the
							// list.
							if(i == this.label.Count - 1)
							{
								isTyping = false;
							}
						}
					}
					else if(count > 0)
					{
						// Draws the first count characters of the label that the index currently
						// reaches into.
						this.label[i].Show(textStyle, count);
					}
					else
					{
						// count is zero or below, so the remaining labels are not drawn in this
						// call.
						break;
					}
					// Example: with lengths 5 and 3 and a typingIndex of 7, the first label is
					// drawn whole, count drops to 2, and the second label shows 2 characters.
					count -= this.label[i].Length;
				}
			}
			else
			{
				// An empty label list ends typing at once.
				isTyping = false;
			}
		}
		#endregion

		/////////////////////////////////////////////////////////////////////////////////////////////
		// create

		#region create
		/// <summary>
		/// Replaces the special codes.
		/// </summary>
		/// <param name="i">The index to check for special texts.</param>
		/// <param name="text">The text.</param>
		/// <param name="format">The format used.</param>
		/// <param name="skip">Amount of chars to skip before readding the next text.</param>
		/// <param name="icon">If set, will display the given icon.</param>
		/// <param name="contentIcon">The icon to use if a content icon will be used.</param>
		private void ReplaceSpecialTexts(
			ref int i, ref string text, ref MultiContentFormat format, 
			ref int skip, ref float waitTime, ref Texture icon, ref Texture contentIcon,
			ref bool finished, ref bool setNextX, ref float nextX, 
			ref bool setNextY, ref float nextY, ref bool addNextX, ref bool addNextY)
		{
			// Reads the code that starts at the '#' at index i and reports its effect through the
			// ref arguments: requested format values in format, an icon to place after the
			// preceding text, a wait time, a pending position, or finished. skip tells the caller
			// where to resume; the caller lowers i by one afterwards, so it resumes at i - 1 +
			// skip. Each branch tests IndexOf(code, i) == i, which means the code matches exactly
			// at i. The first matching branch wins, so a code that is a prefix of another has to
			// be tested after it.
			if (text.Length - i < 1)
			{
				// i is at or past the end of the text, so there is nothing to read and only a skip
				// of 1 is returned.
				skip = 1;
				return;
			}

			// The text-format codes share the TextCode.Text prefix, and the nested tests pick the
			// specific code.
			if (text.IndexOf(TextCode.Text, i) == i)
			{
				if (text.IndexOf(TextCode.TextColor, i) == i)
				{
					// NextSpecial reads the number written after the code. A negative result
					// leaves the requested colour unchanged, while the code is still skipped.
					int textcolor = TextHelper.NextSpecial(ref text, TextCode.TextColor, i);
					if (textcolor >= 0)
					{
						format.newFormat.colorID = textcolor;
					}

					// Parameter codes end at the next '#' after the opening one. Example: an
					// opening '#' at 10 and a closing '#' at 16 give skip 16 + 2 - 10 = 8; the
					// caller, having lowered i to 9, resumes at 9 + 8 = 17, right after the
					// closing '#'.
					skip = text.IndexOf('#', (i + 1)) + 2 - i;
				}
				else if (text.IndexOf(TextCode.TextShadow, i) == i)
				{
					int textshadow = TextHelper.NextSpecial(ref text, TextCode.TextShadow, i);
					if (textshadow >= 0)
					{
						format.newFormat.shadowColorID = textshadow;
					}

					skip = text.IndexOf('#', (i + 1)) + 2 - i;
				}
				else if (text.IndexOf(TextCode.TextSize, i) == i)
				{
					int textsize = TextHelper.NextSpecial(ref text, TextCode.TextSize, i);
					if (textsize >= 0)
					{
						format.newFormat.fontSize = textsize;
					}
					skip = text.IndexOf('#', (i + 1)) + 2 - i;
				}
				else if (text.IndexOf(TextCode.TextStyle_Normal, i) == i)
				{
					format.newFormat.fontStyle = FontStyle.Normal;
					// Fixed codes skip their own length plus one, which makes up for the caller
					// lowering i. Example: a 4-character code at 10 gives skip 5, and the caller
					// resumes at 9 + 5 = 14.
					skip = TextCode.TextStyle_Normal.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextStyle_BoldItalic, i) == i)
				{
					format.newFormat.fontStyle = FontStyle.BoldAndItalic;
					skip = TextCode.TextStyle_BoldItalic.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextStyle_Bold, i) == i)
				{
					format.newFormat.fontStyle = FontStyle.Bold;
					skip = TextCode.TextStyle_Bold.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextStyle_Italic, i) == i)
				{
					format.newFormat.fontStyle = FontStyle.Italic;
					skip = TextCode.TextStyle_Italic.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Left, i) == i)
				{
					// Only the requested alignment changes here; the layout pass adopts it at the
					// start of its next segment.
					format.newAlignment = TextAlignment.Left;
					skip = TextCode.TextAlign_Left.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Center, i) == i)
				{
					format.newAlignment = TextAlignment.Center;
					skip = TextCode.TextAlign_Center.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Right, i) == i)
				{
					format.newAlignment = TextAlignment.Right;
					skip = TextCode.TextAlign_Right.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Top, i) == i)
				{
					format.newVAlignment = VerticalTextAlignment.Top;
					skip = TextCode.TextAlign_Top.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Middle, i) == i)
				{
					format.newVAlignment = VerticalTextAlignment.Middle;
					skip = TextCode.TextAlign_Middle.Length + 1;
				}
				else if (text.IndexOf(TextCode.TextAlign_Bottom, i) == i)
				{
					format.newVAlignment = VerticalTextAlignment.Bottom;
					skip = TextCode.TextAlign_Bottom.Length + 1;
				}
			}
			else if (text.IndexOf(TextCode.Reset, i) == i)
			{
				// Reset codes set the requested values back to the defaults that were captured
				// when the layout pass created its MultiContentFormat.
				if (text.IndexOf(TextCode.ResetColor, i) == i)
				{
					format.newFormat.colorID = format.defaultFormat.colorID;
					skip = TextCode.ResetColor.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetShadow, i) == i)
				{
					format.newFormat.shadowColorID = format.defaultFormat.shadowColorID;
					skip = TextCode.ResetShadow.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetSize, i) == i)
				{
					format.newFormat.fontSize = format.defaultFormat.fontSize;
					skip = TextCode.ResetSize.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetStyle, i) == i)
				{
					format.newFormat.fontStyle = format.defaultFormat.fontStyle;
					skip = TextCode.ResetStyle.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetAlignment, i) == i)
				{
					format.newAlignment = format.defaultAlignment;
					skip = TextCode.ResetAlignment.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetVAlignment, i) == i)
				{
					format.newVAlignment = format.defaultVAlignment;
					skip = TextCode.ResetVAlignment.Length + 1;
				}
				else if (text.IndexOf(TextCode.ResetFormat, i) == i)
				{
					// Replaces the whole requested format and both alignments with the defaults in
					// one step.
					format.newFormat = format.defaultFormat;
					format.newAlignment = format.defaultAlignment;
					format.newVAlignment = format.defaultVAlignment;
					skip = TextCode.ResetFormat.Length + 1;
				}
			}
			else if (text.IndexOf(TextCode.Last, i) == i)
			{
				// Last codes request the values that were current before the most recent change.
				// The layout pass stores those in oldFormat, oldAlignment and oldVAlignment each
				// time it applies a change.
				if (text.IndexOf(TextCode.LastColor, i) == i)
				{
					format.newFormat.colorID = format.oldFormat.colorID;
					skip = TextCode.LastColor.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastShadow, i) == i)
				{
					format.newFormat.shadowColorID = format.oldFormat.shadowColorID;
					skip = TextCode.LastShadow.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastSize, i) == i)
				{
					format.newFormat.fontSize = format.oldFormat.fontSize;
					skip = TextCode.LastSize.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastStyle, i) == i)
				{
					format.newFormat.fontStyle = format.oldFormat.fontStyle;
					skip = TextCode.LastStyle.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastAlignment, i) == i)
				{
					format.newAlignment = format.oldAlignment;
					skip = TextCode.LastAlignment.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastVAlignment, i) == i)
				{
					format.newVAlignment = format.oldVAlignment;
					skip = TextCode.LastVAlignment.Length + 1;
				}
				else if (text.IndexOf(TextCode.LastFormat, i) == i)
				{
					// Restores the whole previous format and both previous alignments at once.
					format.newFormat = format.oldFormat;
					format.newAlignment = format.oldAlignment;
					format.newVAlignment = format.oldVAlignment;
					skip = TextCode.LastFormat.Length + 1;
				}
			}
			else if (text.IndexOf(TextCode.X, i) == i)
			{
				// The text after the code is parsed as a float into nextX. Only a successful parse
				// raises setNextX, and the caller then moves x there before it draws the following
				// segment.
				if (float.TryParse(TextHelper.NextSpecialString(ref text, TextCode.X, i), out nextX))
				{
					setNextX = true;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Y, i) == i)
			{
				if (float.TryParse(TextHelper.NextSpecialString(ref text, TextCode.Y, i), out nextY))
				{
					setNextY = true;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.OffsetX, i) == i)
			{
				// OffsetX writes the same nextX as the X code; the flags decide whether the caller
				// sets x to that value or adds it to x.
				if (float.TryParse(TextHelper.NextSpecialString(ref text, TextCode.OffsetX, i), out nextX))
				{
					addNextX = true;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.OffsetY, i) == i)
			{
				if (float.TryParse(TextHelper.NextSpecialString(ref text, TextCode.OffsetY, i), out nextY))
				{
					addNextY = true;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Wait, i) == i)
			{
				// A wait time that does not parse becomes -1. The caller only inserts a wait label
				// for values above zero, so such a code adds no pause.
				if (!float.TryParse(TextHelper.NextSpecialString(ref text, TextCode.Wait, i), out waitTime))
				{
					waitTime = -1.0f;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.NextPage, i) == i)
			{
				// Ends the layout. Skip 3 makes the caller resume two characters past the '#', and
				// finished makes the caller stop and keep the rest of the text in remainingText.
				skip = 3;
				// One newline or carriage-return character directly after the code is skipped as
				// well, so the remaining text does not start with it.
				if (text.Length - (i + skip - 1) >= 1 && (text[i + skip - 1] == '\n' || text[i + skip - 1] == '\r'))
				{
					++skip;
				}
				finished = true;
			}
			else if (text.IndexOf(TextCode.Sharp, i) == i)
			{
				// Moving i forward by one means the caller's lowered i lands back on the '#', so
				// the '#' is drawn at the end of the preceding segment; skip 2 then resumes past
				// the character that follows. Example: a '#' at 4 gives i = 5, the segment ends at
				// 4, and the next segment starts at 6.
				i++;
				skip = 2;
			}
			else if (text.IndexOf(TextCode.ContentIcon, i) == i)
			{
				// Uses the icon handed to the constructor. When it is null, the caller draws no
				// icon.
				icon = contentIcon;
				skip = TextCode.ContentIcon.Length + 1;
			}
			else if (text.IndexOf(TextCode.ResourcesIcon, i) == i)
			{
				// The text between the code and the closing '#' is used as a Resources path; an
				// empty string loads nothing and leaves icon as it was.
				string next = TextHelper.NextSpecialString(ref text, TextCode.ResourcesIcon, i);
				if (next != "")
				{
					// The as cast gives null when the loaded object is not a Texture.
					icon = Resources.Load(next, typeof(Texture)) as Texture;
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AreaCurrent_TypeIcon, i) == i)
			{
				// Uses the type icon of the area the game is currently in, found through that
				// area's typeID.
				icon = ORK.AreaTypes.GetIcon(ORK.Areas.Get(ORK.Game.AreaID).typeID);
				skip = TextCode.AreaCurrent_TypeIcon.Length + 1;
			}
			else if (text.IndexOf(TextCode.AreaCurrentIcon, i) == i)
			{
				icon = ORK.Areas.GetIcon(ORK.Game.AreaID);
				skip = TextCode.AreaCurrentIcon.Length + 1;
			}
			else if (text.IndexOf(TextCode.Area_TypeIcon, i) == i)
			{
				// Icon codes that take an ID read it with NextSpecial and only look the icon up
				// when the ID is not negative; the closing '#' is skipped either way.
				int aid = TextHelper.NextSpecial(ref text, TextCode.Area_TypeIcon, i);
				if (aid >= 0)
				{
					// Type-icon codes first resolve the ID to its entry and then use that entry's
					// type ID to look up the icon.
					icon = ORK.AreaTypes.GetIcon(ORK.Areas.Get(aid).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AreaIcon, i) == i)
			{
				int aid = TextHelper.NextSpecial(ref text, TextCode.AreaIcon, i);
				if (aid >= 0)
				{
					icon = ORK.Areas.GetIcon(aid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AreaTypeIcon, i) == i)
			{
				int aid = TextHelper.NextSpecial(ref text, TextCode.AreaTypeIcon, i);
				if (aid >= 0)
				{
					icon = ORK.AreaTypes.GetIcon(aid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Teleport_TypeIcon, i) == i)
			{
				int tid = TextHelper.NextSpecial(ref text, TextCode.Teleport_TypeIcon, i);
				if (tid >= 0)
				{
					icon = ORK.AreaTypes.GetIcon(ORK.Teleports.Get(tid).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.TeleportIcon, i) == i)
			{
				int tid = TextHelper.NextSpecial(ref text, TextCode.TeleportIcon, i);
				if (tid >= 0)
				{
					icon = ORK.Teleports.GetIcon(tid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Currency_TypeIcon, i) == i)
			{
				int cid = TextHelper.NextSpecial(ref text, TextCode.Currency_TypeIcon, i);
				if (cid >= 0)
				{
					icon = ORK.ItemTypes.GetIcon(ORK.Currencies.Get(cid).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CurrencyIcon, i) == i)
			{
				int cid = TextHelper.NextSpecial(ref text, TextCode.CurrencyIcon, i);
				if (cid >= 0)
				{
					icon = ORK.Currencies.GetIcon(cid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Item_TypeIcon, i) == i)
			{
				int iid = TextHelper.NextSpecial(ref text, TextCode.Item_TypeIcon, i);
				if (iid >= 0)
				{
					icon = ORK.ItemTypes.GetIcon(ORK.Items.Get(iid).itemType);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ItemIcon, i) == i)
			{
				int iid = TextHelper.NextSpecial(ref text, TextCode.ItemIcon, i);
				if (iid >= 0)
				{
					icon = ORK.Items.GetIcon(iid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CraftingRecipe_TypeIcon, i) == i)
			{
				int iid = TextHelper.NextSpecial(ref text, TextCode.CraftingRecipe_TypeIcon, i);
				if (iid >= 0)
				{
					icon = ORK.CraftingTypes.GetIcon(ORK.CraftingRecipes.Get(iid).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CraftingRecipeIcon, i) == i)
			{
				int iid = TextHelper.NextSpecial(ref text, TextCode.CraftingRecipeIcon, i);
				if (iid >= 0)
				{
					icon = ORK.CraftingRecipes.GetIcon(iid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Weapon_TypeIcon, i) == i)
			{
				int wid = TextHelper.NextSpecial(ref text, TextCode.Weapon_TypeIcon, i);
				if (wid >= 0)
				{
					icon = ORK.ItemTypes.GetIcon(ORK.Weapons.Get(wid).itemType);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.WeaponIcon, i) == i)
			{
				int wid = TextHelper.NextSpecial(ref text, TextCode.WeaponIcon, i);
				if (wid >= 0)
				{
					icon = ORK.Weapons.GetIcon(wid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Armor_TypeIcon, i) == i)
			{
				int wid = TextHelper.NextSpecial(ref text, TextCode.Armor_TypeIcon, i);
				if (wid >= 0)
				{
					icon = ORK.ItemTypes.GetIcon(ORK.Armors.Get(wid).itemType);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ArmorIcon, i) == i)
			{
				int wid = TextHelper.NextSpecial(ref text, TextCode.ArmorIcon, i);
				if (wid >= 0)
				{
					icon = ORK.Armors.GetIcon(wid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Ability_TypeIcon, i) == i)
			{
				int aid = TextHelper.NextSpecial(ref text, TextCode.Ability_TypeIcon, i);
				if (aid >= 0)
				{
					icon = ORK.AbilityTypes.GetIcon(ORK.Abilities.Get(aid).abilityType);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AbilityIcon, i) == i)
			{
				int aid = TextHelper.NextSpecial(ref text, TextCode.AbilityIcon, i);
				if (aid >= 0)
				{
					icon = ORK.Abilities.GetIcon(aid);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Log_TypeIcon, i) == i)
			{
				int aid = TextHelper.NextSpecial(ref text, TextCode.Log_TypeIcon, i);
				if (aid >= 0)
				{
					icon = ORK.LogTypes.GetIcon(ORK.Logs.Get(aid).logTypeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.LogIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.LogIcon, i);
				if (id >= 0)
				{
					icon = ORK.Logs.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Quest_TypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.Quest_TypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.QuestTypes.GetIcon(ORK.Quests.Get(id).questTypeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.QuestIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.QuestIcon, i);
				if (id >= 0)
				{
					icon = ORK.Game.Quests.GetQuestIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.QuestTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.QuestTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.QuestTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.QuestTaskIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.QuestTaskIcon, i);
				if (id >= 0)
				{
					icon = ORK.Game.Quests.GetTaskIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ShopIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ShopIcon, i);
				if (id >= 0)
				{
					icon = ORK.Shops.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ItemTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ItemTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.ItemTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CraftingTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.CraftingTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.CraftingTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AbilityTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.AbilityTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.AbilityTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AbilityTreeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.AbilityTreeIcon, i);
				if (id >= 0)
				{
					icon = ORK.AbilityTrees.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.EquipmentPartIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.EquipmentPartIcon, i);
				if (id >= 0)
				{
					icon = ORK.EquipmentParts.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.LogTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.LogTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.LogTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.SceneObjectTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.SceneObjectTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.SceneObjectTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.SceneObjectIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.SceneObjectIcon, i);
				if (id >= 0)
				{
					icon = ORK.SceneObjects.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.SceneObject_TypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.SceneObject_TypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.SceneObjectTypes.GetIcon(ORK.SceneObjects.Get(id).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.StatusValueIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.StatusValueIcon, i);
				if (id >= 0)
				{
					icon = ORK.StatusValues.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.StatusValue_TypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.StatusValue_TypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.StatusTypes.GetIcon(ORK.StatusValues.Get(id).statusTypeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.StatusTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.StatusTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.StatusTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.StatusEffectTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.StatusEffectTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.StatusEffectTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.StatusEffectIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.StatusEffectIcon, i);
				if (id >= 0)
				{
					icon = ORK.StatusEffects.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ClassIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ClassIcon, i);
				if (id >= 0)
				{
					icon = ORK.Classes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CombatantIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.CombatantIcon, i);
				if (id >= 0)
				{
					icon = ORK.Combatants.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.CombatantTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.CombatantTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.CombatantTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Combatant_TypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.Combatant_TypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.CombatantTypes.GetIcon(ORK.Combatants.Get(id).typeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ResearchTreeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ResearchTreeIcon, i);
				if (id >= 0)
				{
					icon = ORK.ResearchTrees.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ResearchTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ResearchTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.ResearchTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ResearchTree_TypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ResearchTree_TypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.ResearchTypes.GetIcon(ORK.ResearchTrees.Get(id).researchTypeID);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ResearchItemIcon, i) == i)
			{
				// Two-parameter code: the first number follows the code, and the second follows
				// the first number and its '#'.
				int researchTree = TextHelper.NextSpecial(ref text, TextCode.ResearchItemIcon, i);
				if (researchTree >= 0)
				{
					// Reads the second number by using the code, the first number and '#' together
					// as the prefix. Example: a first number of 3 makes the prefix the code
					// followed by "3#".
					int researchItem = TextHelper.NextSpecial(ref text, TextCode.ResearchItemIcon + researchTree + "#", i);
					if(researchItem >= 0)
					{
						icon = ORK.ResearchTrees.GetIcon(researchTree, researchItem);
					}
				}
				// Skips to the second '#' after the opening one. Example: an opening '#' at 10,
				// followed by '#' at 14 and 17, gives skip = 17 + 2 - 10 = 9, and the caller
				// resumes at 9 + 9 = 18.
				skip = text.IndexOf('#', text.IndexOf('#', (i + 1)) + 1) + 2 - i;
			}
			else if (text.IndexOf(TextCode.Faction_BenefitIcon, i) == i)
			{
				int faction = TextHelper.NextSpecial(ref text, TextCode.Faction_BenefitIcon, i);
				if (faction >= 0)
				{
					int level = TextHelper.NextSpecial(ref text, TextCode.Faction_BenefitIcon + faction + "#", i);
					if (level >= 0)
					{
						// The two numbers go to GetCurrentBenefit, and the icon shown is the icon
						// of the benefit it returns.
						icon = ORK.FactionBenefits.GetIcon(ORK.Game.Faction.GetCurrentBenefit(faction, level));
					}
				}
				skip = text.IndexOf('#', text.IndexOf('#', (i + 1)) + 1) + 2 - i;
			}
			else if (text.IndexOf(TextCode.FactionIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.FactionIcon, i);
				if (id >= 0)
				{
					icon = ORK.Factions.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.FactionBenefitIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.FactionBenefitIcon, i);
				if (id >= 0)
				{
					icon = ORK.FactionBenefits.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AttackAttributeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.AttackAttributeIcon, i);
				if (id >= 0)
				{
					icon = ORK.AttackAttributes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.AttackAttributeSubIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.AttackAttributeSubIcon, i);
				if (id >= 0)
				{
					int subid = TextHelper.NextSpecial(ref text, TextCode.AttackAttributeSubIcon + id + "#", i);
					if (subid >= 0)
					{
						icon = ORK.AttackAttributes.GetIcon(id, subid);
					}
				}
				skip = text.IndexOf('#', text.IndexOf('#', (i + 1)) + 1) + 2 - i;
			}
			else if (text.IndexOf(TextCode.DefenceAttributeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.DefenceAttributeIcon, i);
				if (id >= 0)
				{
					icon = ORK.DefenceAttributes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.DefenceAttributeSubIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.DefenceAttributeSubIcon, i);
				if (id >= 0)
				{
					int subid = TextHelper.NextSpecial(ref text, TextCode.DefenceAttributeSubIcon + id + "#", i);
					if (subid >= 0)
					{
						icon = ORK.DefenceAttributes.GetIcon(id, subid);
					}
				}
				skip = text.IndexOf('#', text.IndexOf('#', (i + 1)) + 1) + 2 - i;
			}
			else if (text.IndexOf(TextCode.ConsoleTypeIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.ConsoleTypeIcon, i);
				if (id >= 0)
				{
					icon = ORK.ConsoleTypes.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.DifficultyIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.DifficultyIcon, i);
				if (id >= 0)
				{
					icon = ORK.Difficulties.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else if (text.IndexOf(TextCode.LanguageIcon, i) == i)
			{
				int id = TextHelper.NextSpecial(ref text, TextCode.LanguageIcon, i);
				if (id >= 0)
				{
					icon = ORK.Languages.GetIcon(id);
				}
				skip = text.IndexOf('#', (i + 1)) + 2 - i;
			}
			else
			{
				// An unrecognised code clears the icon and skips 2, so the caller resumes right
				// after the '#'. The '#' itself is dropped, and the characters after it are drawn
				// as normal text.
				icon = null;
				skip = 2;
			}
		}

		/// <summary>
		/// Create this content object.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="startIcon">An icon to display at the beginning of the text.</param>
		/// <param name="contentIcon">The icon used for the content icon code.</param>
		/// <param name="textBounds">The bounds for this content.</param>
		/// <param name="lineSpacing">The line spacing between each text line.</param>
		/// <param name="alignment">The horizontal text alignment.</param>
		/// <param name="vAlignment">The vertical text alignment.</param>
		/// <param name="heightAdjustment">The height adjustment mode.</param>
		/// <param name="oneline">if set, all lines will be printed in one line.</param>
		/// <param name="textFormat">The initial text format.</param>
		/// <param name="columns">The amount of text columns.</param>
		/// <param name="columnSpacing">The space between each column.</param>
		private void Create(string text, Texture startIcon, Texture contentIcon, Rect textBounds, float lineSpacing, 
			TextAlignment alignment, VerticalTextAlignment vAlignment, BoxHeightAdjustment heightAdjustment, 
			bool oneline, TextFormat textFormat, int columns, float columnSpacing)
		{            
			// Builds the label list in repeated passes over the text. Each pass takes the text
			// from lasti up to the next '#' or '\n', applies any format or position requested by
			// the previous code, measures the segment with textStyle and wraps it, then handles
			// the code or line break that ended it. Columns are filled during the loop when
			// heightAdjustment is None; otherwise the text is laid out as one tall column and
			// split afterwards.
			int currentcolumn = 1;
			// Word wrap is off because line breaking is done here by measuring segments; the style
			// is used only to measure text and icons.
			GUIStyle textStyle = new GUIStyle("label");
			textStyle.wordWrap = false;

			// format holds three sets of values: the defaults given here, the requested values
			// that codes write, and the previous values kept for the Last codes.
			MultiContentFormat format = new MultiContentFormat(textFormat, alignment, vAlignment);
			if (textFormat.font != null)
			{
				textStyle.font = textFormat.font;
			}
			textStyle.fontSize = textFormat.fontSize;
			textStyle.fontStyle = textFormat.fontStyle;
			// Width and height start at zero and are later set from the labels' right and bottom
			// edges.
			this.bounds = new Rect(textBounds.x, textBounds.y, 0.0f, 0.0f);
			this.remainingText = "";
			this.label = new List<BaseLabel>();

			bool finished = false;
			int lasti = 0;
			float x = textBounds.x;
			float y = textBounds.y;
			int i = 0;
			int skip = 0;
			int line;
			int tmpline;

			bool setnextx = false;
			bool setnexty = false;
			bool addnextx = false;
			bool addnexty = false;
			float nextx = 0.0f;
			float nexty = 0.0f;
			bool lineskipped = false;
			Vector2 size = Vector2.zero;
			Vector2 osize = Vector2.zero;
			Texture labelIcon = null;
			GUIContent content = null;

			bool newline = false;
			int lastnewline = 0;

			bool spaceswitch = false;
			bool posswitch = false;

			// A start icon is placed before any text. When it fits on the line, the text that
			// follows starts after it with a leading space.
			if (startIcon != null)
			{
				content = new GUIContent(startIcon);
				size = textStyle.CalcSize(content);
				this.label.Add(new ImageLabel(startIcon, new Rect(x, y, size.x, size.y)));
				if (x + size.x <= textBounds.x + textBounds.width)
				{
					x += size.x;
					// spaceswitch makes the next text label begin with a space, which separates it
					// from the icon.
					spaceswitch = true;
				}
				else
				{
					y += size.y + lineSpacing;
					newline = true;
				}
				osize = size;
			}

			// Wait time requested by the last code; -1 means that no wait is pending.
			float ww = -1f;
			// Each pass handles one segment. finished is set at the end of the text, by the
			// NextPage code, when no column is left, or when nothing fits at the start of a line.
			while (!finished)
			{
				skip = 0;
				newline = false;
				labelIcon = null;
				content = null;
				// Requested format values are applied here, at the start of the next pass, so a
				// code affects the text after it. Before a value changes, the current value is
				// saved as the previous value for the Last codes.
				if (textFormat.colorID != format.newFormat.colorID)
				{
					format.oldFormat.colorID = textFormat.colorID;
					// A colour ID of -1, or one at or beyond the size of the colour list, falls
					// back to the default colour. Example: with 8 colours, ID 8 uses the default.
					if (format.newFormat.colorID == -1 || format.newFormat.colorID >= ORK.Colors.Count)
					{
						textFormat.colorID = format.defaultFormat.colorID;
					}
					else
					{
						textFormat.colorID = format.newFormat.colorID;
					}
				}

				if (textFormat.shadowColorID != format.newFormat.shadowColorID)
				{
					format.oldFormat.shadowColorID = textFormat.shadowColorID;
					if (format.newFormat.shadowColorID == -1 || format.newFormat.shadowColorID >= ORK.Colors.Count)
					{
						textFormat.shadowColorID = format.defaultFormat.shadowColorID;
					}
					else
					{
						textFormat.shadowColorID = format.newFormat.shadowColorID;
					}
				}

				if (textFormat.fontSize != format.newFormat.fontSize)
				{
					format.oldFormat.fontSize = textFormat.fontSize;
					// A negative requested font size falls back to the default size.
					if (format.newFormat.fontSize < 0)
					{
						textFormat.fontSize = format.defaultFormat.fontSize;
					}
					else
					{
						textFormat.fontSize = format.newFormat.fontSize;
					}
				}

				if (textFormat.fontStyle != format.newFormat.fontStyle)
				{
					format.oldFormat.fontStyle = textFormat.fontStyle;
					textFormat.fontStyle = format.newFormat.fontStyle;
				}

				// An alignment change takes effect for the line that is being built, because lines
				// are only aligned when they end.
				if (alignment != format.newAlignment)
				{
					format.oldAlignment = alignment;
					alignment = format.newAlignment;
				}
				if (vAlignment != format.newVAlignment)
				{
					format.oldVAlignment = vAlignment;
					vAlignment = format.newVAlignment;
				}

				// The measuring style has to follow the format before the segment is measured, or
				// the size would use the previous font size and style.
				textStyle.fontSize = textFormat.fontSize;
				textStyle.fontStyle = textFormat.fontStyle;

				// The segment runs from lasti to whichever comes first: the next '#' or the next
				// '\n'.
				tmpline = text.IndexOf("#", lasti);
				line = text.IndexOf("\n", lasti);
				if (tmpline != -1 && (line == -1 || tmpline < line))
				{
					i = tmpline;
				}
				else
				{
					i = line;
				}
				// No code or line break remains, so the segment runs to the last character and the
				// loop is set to end; a wrap further down can still clear this flag.
				if (i == -1)
				{
					i = text.Length - 1;
					finished = true;
				}

				// Position codes from the previous pass move the pen before this segment is drawn.
				// A move in x sets posswitch, which turns off horizontal alignment and the moving
				// of a whole segment to the next line. A move in y sets lineskipped, which turns
				// off vertical alignment for this line.
				if (setnextx)
				{
					x = nextx;
					setnextx = false;
					posswitch = true;
				}

				if (setnexty)
				{
					y = nexty;
					setnexty = false;
					lineskipped = true;
				}

				if (addnextx)
				{
					x += nextx;
					addnextx = false;
					posswitch = true;
				}

				if (addnexty)
				{
					y += nexty;
					addnexty = false;
					lineskipped = true;
				}

				// The wait label goes into the list ahead of the text that follows the wait code,
				// so typing pauses between the two.
				if (ww > 0f)
				{
					this.label.Add(new WaitLabel(ww));
					ww = -1f;
				}
				// The character at i ended the segment and is handled here. i is then lowered so
				// that it indexes the last character of the segment itself.
				if (!finished)
				{
					if(text[i] == '#')
					{
						this.ReplaceSpecialTexts(ref i, ref text, ref format, ref skip, ref ww, ref labelIcon, ref contentIcon, ref finished, ref setnextx, ref nextx, ref setnexty, ref nexty, ref addnextx, ref addnexty);
					}
					else if(text.Length - i >= 1 && (text.Substring(i, 1) == "\n" || text.Substring(i, 1) == "\r"))
					{
						newline = true;
						// A line break skips 2, so the next segment starts right after the '\n': i
						// - 1 + 2.
						skip = 2;
					}
					--i;
				}

				// Nothing is drawn when the segment is empty, for example when two codes follow
				// each other directly.
				if (i - lasti + 1 > 0)
				{
					// spaceswitch puts a space in front of text that follows an icon on the same
					// line.
					content = new GUIContent((spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1));
					size = textStyle.CalcSize(content);
					bool drawlabel = true;
					//wordwrap
					if (x + size.x > textBounds.x + textBounds.width)
					{
						// The segment runs past the right edge, so it is wrapped. labelIcon is
						// dropped and skip is set to 0, so the next pass starts at the wrap point
						// and reads the ending code or line break again on the new line.
						newline = true;
						labelIcon = null;
						skip = 0;

						// li is where the next line starts if the segment has to be cut inside a
						// word.
						int li = i;
						int lastspace = 0;
						// First the line is ended at a space. Each step moves back before the last
						// space found and searches again, until the text up to a space fits or no
						// space is left.
						while (x + size.x > textBounds.x + textBounds.width)
						{
							--i;
							if (i >= 0 && i < text.Length)
							{
								// Searches backwards from i over only the i - lasti + 1 characters
								// of this segment; the space that is found stays at the end of the
								// measured text.
								lastspace = text.LastIndexOf(' ', i, i - lasti + 1);
								if (lastspace > 0)
								{
									i = lastspace;
									li = i + 1;
									if (i - lasti + 1 > 0)
									{
										content = new GUIContent((spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1));
										size = textStyle.CalcSize(content);
									}
								}
								else
								{
									break;
								}
							}
							else
							{
								// i dropped below zero, so the pass stops with finished set.
								i = 0;
								finished = true;
								break;
							}
						}

						// The segment is still too wide after the word search, and the line
						// already holds other content. Nothing is drawn now, and i goes back to
						// lasti, so the whole segment is tried again at the start of the next
						// line. size goes back to the previous segment's size, which the overflow
						// test after the line break reads.
						if (x + size.x > textBounds.x + textBounds.width && x > textBounds.x && !posswitch)
						{
							drawlabel = false;
							i = lasti;
							size = osize;
						}
						else
						{
							// At the start of a line, or after an x position code, the segment is
							// cut one character at a time until it fits; an empty result ends the
							// loop with a zero size.
							while (x + size.x > textBounds.x + textBounds.width)
							{
								--i;
								li = i + 1;
								if (i - lasti + 1 > 0)
								{
									content = new GUIContent((spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1));
									size = textStyle.CalcSize(content);
								}
								else
								{
									content = new GUIContent("");
									size = Vector2.zero;
									break;
								}
							}

							// Then the code looks back for a space, going no further back than
							// lasti + 1, so that the cut falls at the end of a word where
							// possible.
							while (i > lasti + 1 && (' ' != text[i]))
							{
								--i;
							}
							if (i - lasti + 1 > 0 && ' ' == text[i])
							{
								content = new GUIContent((spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1));
							}
							else
							{
								// No space was found. i becomes the first character that did not
								// fit, the measured text stays cut inside the word, and the next
								// line starts at that character.
								i = li;
							}
							size = textStyle.CalcSize(content);
						}
						// The requested format is set back to the current one. The code that ended
						// this segment will be read again on the next line, and the wrapped text
						// before it must keep the current format.
						format.newFormat = textFormat;
						format.newAlignment = alignment;
						format.newVAlignment = vAlignment;

						// The pass stops only when nothing fit at the very start of a line.
						// Otherwise the loop goes on, even after the last segment, to lay out the
						// wrapped rest.
						finished = (x == textBounds.x && i == lasti);
					}

					if (drawlabel)
					{
						// The label keeps this segment's format and its measured rectangle, and
						// the pen then moves right by the label's width.
						this.label.Add(new TextLabel(content.text, new Rect(x, y, size.x, size.y), textFormat));
						x += size.x;
						if (!newline)
						{
							spaceswitch = false;
						}
					}
				}

				// An icon from the code is drawn after the text, one dot's width apart.
				if (labelIcon != null)
				{
					content = new GUIContent(labelIcon);
					size = textStyle.CalcSize(content);
					x += textStyle.CalcSize(new GUIContent(".")).x;
					if (x + size.x <= textBounds.x + textBounds.width)
					{
						this.label.Add(new ImageLabel(labelIcon, new Rect(x, y, size.x, size.y)));
						x += size.x;
						spaceswitch = true;
						labelIcon = null;
					}
					else
					{
						// The icon does not fit, so the line ends; the icon is kept and drawn at
						// the start of the next line further down.
						newline = true;
					}
				}

				if (newline)
				{
					// Right and centre alignment shift every label of the ending line by the free
					// space. Example: a width of 200 with the line ending at textBounds.x + 150
					// leaves 50, so right alignment adds 50 and centre alignment adds 25. An x
					// position code on the line turns this off.
					if (alignment != TextAlignment.Left && !posswitch && lastnewline < this.label.Count)
					{
						float oa = (textBounds.width - (x - textBounds.x));
						if (TextAlignment.Center == alignment)
						{
							oa /= 2;
						}
						for (int h = lastnewline; h < this.label.Count; ++h)
						{
							this.label[h].ChangeX(oa);
						}
					}

					// The tallest label sets the height of the line.
					float maxh = 0f;
					for (int h = lastnewline; h < this.label.Count; ++h)
					{
						if (maxh < this.label[h].bounds.height)
						{
							maxh = this.label[h].bounds.height;
						}
					}

					// The y of shorter labels is increased within the line. Example: a 32-high
					// icon and a 16-high text give the text an offset of 8 for middle alignment
					// and 16 for bottom alignment.
					if (vAlignment != VerticalTextAlignment.Top && !lineskipped && lastnewline < this.label.Count)
					{
						if (VerticalTextAlignment.Middle == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY((maxh - this.label[h].bounds.height) / 2);
							}
						}
						else if (VerticalTextAlignment.Bottom == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY(maxh - this.label[h].bounds.height);
							}
						}
					}

					posswitch = false;
					lineskipped = false;
					// lastnewline is the index of the first label on the next line; the alignment
					// steps only touch labels from that index on.
					lastnewline = this.label.Count;

					x = textBounds.x;
					y += maxh + lineSpacing;
					spaceswitch = false;

					// A space right at the next start point, after a wrap or a '\n', is skipped,
					// so the new line does not begin with it.
					if (i + skip < text.Length && ' ' == text[i + skip])
					{
						++i;
					}

					// With oneline set, or when y plus the last measured height passes
					// textBounds.height while heightAdjustment is None, the text moves to the next
					// column. When no column is left, layout stops and the rest becomes
					// remainingText.
					if (oneline || ((y + size.y > textBounds.height && heightAdjustment == BoxHeightAdjustment.None)))
					{
						++currentcolumn;
						if (currentcolumn > columns)
						{
							finished = true;
						}
						else
						{
							// The next column starts one column width plus the spacing to the
							// right, back at the top. Example: x 10, width 200 and spacing 10 put
							// the new column at x 220.
							textBounds.x += textBounds.width + columnSpacing;
							x = textBounds.x;
							y = textBounds.y;
						}
					}
					else if(labelIcon != null)
					{
						// Places the icon that did not fit at the end of the previous line at the
						// start of this one.
						content = new GUIContent(labelIcon);
						size = textStyle.CalcSize(content);
						x += textStyle.CalcSize(new GUIContent(".")).x;
						this.label.Add(new ImageLabel(labelIcon, new Rect(x, y, size.x, size.y)));
						x += size.x;
						spaceswitch = true;
						labelIcon = null;
					}
				}
				else if (finished)
				{
					// The last line gets the same horizontal and vertical alignment as lines that
					// end with a break; no column test is needed because the loop ends here.
					if (alignment != TextAlignment.Left && !posswitch && lastnewline < this.label.Count)
					{
						float oa = (textBounds.width - (x - textBounds.x));
						if (TextAlignment.Center == alignment)
						{
							oa /= 2;
						}
						for (int h = lastnewline; h < this.label.Count; ++h)
						{
							this.label[h].ChangeX(oa);
						}
					}

					float maxh = 0f;
					for (int h = lastnewline; h < this.label.Count; ++h)
					{
						if (maxh < this.label[h].bounds.height)
						{
							maxh = this.label[h].bounds.height;
						}
					}

					if (vAlignment != VerticalTextAlignment.Top && !lineskipped && lastnewline < this.label.Count)
					{
						if (VerticalTextAlignment.Middle == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY((maxh - this.label[h].bounds.height) / 2);
							}
						}
						else if (VerticalTextAlignment.Bottom == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY(maxh - this.label[h].bounds.height);
							}
						}
					}

					x = textBounds.x;
					y += maxh + lineSpacing;
				}
				// i indexes the last character handled and skip is the distance to the next start,
				// so lasti becomes the start of the next segment. With skip 0 after a wrap, the
				// next pass begins exactly at the wrap point.
				lasti = (i + skip);
				// Kept so that a segment moved whole to the next line can restore this size.
				osize = size;
			}

			// When lasti is before the last character, the leftover text is prefixed with codes
			// for the requested format and alignments, so laying it out again starts with the same
			// look.
			if (lasti < text.Length - 1)
			{
				this.remainingText = TextHelper.GetTextFormatString(format.newFormat)
					+ TextHelper.GetAlignmentString(format.newAlignment)
					+ TextHelper.GetVAlignmentString(format.newVAlignment)
					+ text.Substring(lasti, text.Length - lasti);
			}

			// bounds.width and bounds.height become the largest right-edge and bottom-edge
			// coordinates among the labels.
			for (i = 0; i < this.label.Count; ++i)
			{
				if(this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
				{
					this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
				}
				if(this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
				{
					this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
				}
			}

			// With several columns and a height adjustment other than None, layout ran as one tall
			// column; that column is now cut into columns of about equal height.
			if (columns > 1 && heightAdjustment != BoxHeightAdjustment.None)
			{
				// Example: a total height of 300 and 3 columns give a column height of 100. With
				// Scroll, the column height is never below the box height.
				float h = this.bounds.height / columns;
				if (BoxHeightAdjustment.Scroll == heightAdjustment && h < textBounds.height)
				{
					h = textBounds.height;
				}
				// Each pass moves every label below h one column to the right and reduces its y by
				// the y of the first such label in list order, so what remains starts at y 0.
				// Repeated passes push whatever is still below h into the following columns.
				for (int c = 0; c < columns; ++c)
				{
					bool switched = false;
					float oldoff = 0f;
					for (i = 0; i < this.label.Count; ++i)
					{
						if (h < this.label[i].bounds.y)
						{
							if (!switched)
							{
								switched = true;
								oldoff = -this.label[i].bounds.y;
							}
							this.label[i].ChangeX(textBounds.width + columnSpacing);
							this.label[i].ChangeY(oldoff);
						}
					}
				}

				// The bounds are measured again over the moved labels.
				this.bounds.width = 0f;
				this.bounds.height = 0f;
				for (i = 0; i < this.label.Count; ++i)
				{
					if (this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
					{
						this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
					}
					if (this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
					{
						this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
					}
				}
			}
		}
		#endregion

		#region CreateNewUI
		/// <summary>
		/// Create this content object.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="startIcon">An icon to display at the beginning of the text.</param>
		/// <param name="contentIcon">The icon used for the content icon code.</param>
		/// <param name="textBounds">The bounds for this content.</param>
		/// <param name="lineSpacing">The line spacing between each text line.</param>
		/// <param name="alignment">The horizontal text alignment.</param>
		/// <param name="vAlignment">The vertical text alignment.</param>
		/// <param name="heightAdjustment">The height adjustment mode.</param>
		/// <param name="oneline">if set, all lines will be printed in one line.</param>
		/// <param name="textFormat">The initial text format.</param>
		/// <param name="columns">The amount of text columns.</param>
		/// <param name="columnSpacing">The space between each column.</param>
		private void CreateNewUI(string text, Texture startIcon, Texture contentIcon, Rect textBounds, float lineSpacing,
			TextAlignment alignment, VerticalTextAlignment vAlignment, BoxHeightAdjustment heightAdjustment,
			bool oneline, TextFormat textFormat, int columns, float columnSpacing)
		{
			// Runs the same layout as Create, but text sizes come from UIHelper.CalculateTextSize
			// with the current textFormat, and icon sizes come from the texture's own width and
			// height instead of a GUIStyle.
			int currentcolumn = 1;
			MultiContentFormat format = new MultiContentFormat(textFormat, alignment, vAlignment);
			// When no font is set, the new-UI default font is written into textFormat, so
			// measuring and the labels both use it.
			if (textFormat.font == null)
			{
				textFormat.font = ORK.MenuSettings.newUI.defaultFont;
			}
			this.bounds = new Rect(textBounds.x, textBounds.y, 0.0f, 0.0f);
			this.remainingText = "";
			this.label = new List<BaseLabel>();
			bool finished = false;
			int lasti = 0;
			float x = textBounds.x;
			float y = textBounds.y;
			int i = 0;
			int skip = 0;
			int line;
			int tmpline;

			bool setnextx = false;
			bool setnexty = false;
			bool addnextx = false;
			bool addnexty = false;
			float nextx = 0.0f;
			float nexty = 0.0f;
			bool lineskipped = false;
			Vector2 size = Vector2.zero;
			Vector2 osize = Vector2.zero;
			Texture labelIcon = null;
			// This local string shadows the label field, which is reached as this.label in this
			// method.
			string label = "";

			bool newline = false;
			int lastnewline = 0;
			bool spaceswitch = false;
			bool posswitch = false;

			if (startIcon != null)
			{
				// The start icon's size is its texture size in pixels.
				size = new Vector2(startIcon.width, startIcon.height);
				this.label.Add(new ImageLabel(startIcon, new Rect(x, y, size.x, size.y)));
				if (x + size.x <= textBounds.x + textBounds.width)
				{
					x += size.x;
					spaceswitch = true;
				}
				else
				{
					y += size.y + lineSpacing;
					newline = true;
				}
				osize = size;
			}

			float ww = -1f;
			while (!finished)
			{
				skip = 0;
				newline = false;
				labelIcon = null;
				label = "";

				// Same deferred application of requested format values as in Create, with the
				// previous values saved for the Last codes.
				if (textFormat.colorID != format.newFormat.colorID)
				{
					format.oldFormat.colorID = textFormat.colorID;
					if (format.newFormat.colorID == -1 || format.newFormat.colorID >= ORK.Colors.Count)
					{
						textFormat.colorID = format.defaultFormat.colorID;
					}
					else
					{
						textFormat.colorID = format.newFormat.colorID;
					}
				}

				if (textFormat.shadowColorID != format.newFormat.shadowColorID)
				{
					format.oldFormat.shadowColorID = textFormat.shadowColorID;
					if (format.newFormat.shadowColorID == -1 || format.newFormat.shadowColorID >= ORK.Colors.Count)
					{
						textFormat.shadowColorID = format.defaultFormat.shadowColorID;
					}
					else
					{
						textFormat.shadowColorID = format.newFormat.shadowColorID;
					}
				}

				if (textFormat.fontSize != format.newFormat.fontSize)
				{
					format.oldFormat.fontSize = textFormat.fontSize;
					if (format.newFormat.fontSize < 0)
					{
						textFormat.fontSize = format.defaultFormat.fontSize;
					}
					else
					{
						textFormat.fontSize = format.newFormat.fontSize;
					}
				}

				if (textFormat.fontStyle != format.newFormat.fontStyle)
				{
					format.oldFormat.fontStyle = textFormat.fontStyle;
					textFormat.fontStyle = format.newFormat.fontStyle;
				}

				if (alignment != format.newAlignment)
				{
					format.oldAlignment = alignment;
					alignment = format.newAlignment;
				}
				if (vAlignment != format.newVAlignment)
				{
					format.oldVAlignment = vAlignment;
					vAlignment = format.newVAlignment;
				}

				tmpline = text.IndexOf("#", lasti);
				line = text.IndexOf("\n", lasti);
				if (tmpline != -1 && (line == -1 || tmpline < line))
				{
					i = tmpline;
				}
				else
				{
					i = line;
				}
				if (i == -1)
				{
					i = text.Length - 1;
					finished = true;
				}

				if (setnextx)
				{
					x = nextx;
					setnextx = false;
					posswitch = true;
				}

				if (setnexty)
				{
					y = nexty;
					setnexty = false;
					lineskipped = true;
				}

				if (addnextx)
				{
					x += nextx;
					addnextx = false;
					posswitch = true;
				}

				if (addnexty)
				{
					y += nexty;
					addnexty = false;
					lineskipped = true;
				}

				if (ww > 0f)
				{
					this.label.Add(new WaitLabel(ww));
					ww = -1f;
				}
				if (!finished)
				{
					if (text[i] == '#')
					{
						this.ReplaceSpecialTexts(ref i, ref text, ref format, ref skip, ref ww, ref labelIcon, ref contentIcon, ref finished, ref setnextx, ref nextx, ref setnexty, ref nexty, ref addnextx, ref addnexty);
					}
					else if (text.Length - i >= 1 && (text.Substring(i, 1) == "\n" || text.Substring(i, 1) == "\r"))
					{
						newline = true;
						skip = 2;
					}
					--i;
				}

				if (i - lasti + 1 > 0)
				{
					label = (spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1);
					// Measured with textFormat, which already holds this pass's font size and
					// style, so no separate style update is needed as in Create.
					size = UIHelper.CalculateTextSize(label, textFormat);
					bool drawlabel = true;
					//wordwrap
					if (x + size.x > textBounds.x + textBounds.width)
					{
						newline = true;
						labelIcon = null;
						skip = 0;

						int li = i;
						int lastspace = 0;
						while (x + size.x > textBounds.x + textBounds.width)
						{
							--i;
							if (i >= 0 && i < text.Length)
							{
								lastspace = text.LastIndexOf(' ', i, i - lasti + 1);
								if (lastspace > 0)
								{
									i = lastspace;
									li = i + 1;
									if (i - lasti + 1 > 0)
									{
										label = (spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1);
										size = UIHelper.CalculateTextSize(label, textFormat);
									}
								}
								else
								{
									break;
								}
							}
							else
							{
								i = 0;
								finished = true;
								break;
							}
						}

						// Same deferral as in Create: a segment that still does not fit after the
						// word search is tried again whole on the next line when the line already
						// has content.
						if (x + size.x > textBounds.x + textBounds.width && x > textBounds.x && !posswitch)
						{
							drawlabel = false;
							i = lasti;
							size = osize;
						}
						else
						{
							while (x + size.x > textBounds.x + textBounds.width)
							{
								--i;
								li = i + 1;
								if (i - lasti + 1 > 0)
								{
									label = (spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1);
									size = UIHelper.CalculateTextSize(label, textFormat);
								}
								else
								{
									label = "";
									size = Vector2.zero;
									break;
								}
							}

							while (i > lasti + 1 && (' ' != text[i]))
							{
								--i;
							}
							if (i - lasti + 1 > 0 && ' ' == text[i])
							{
								label = (spaceswitch ? " " : "") + text.Substring(lasti, i - lasti + 1);
							}
							else
							{
								i = li;
							}
							size = UIHelper.CalculateTextSize(label, textFormat);
						}
						// The requested format is reset for the same reason as in Create, because
						// the ending code is read again on the next line.
						format.newFormat = textFormat;
						format.newAlignment = alignment;
						format.newVAlignment = vAlignment;

						finished = (x == textBounds.x && i == lasti);
					}

					if (drawlabel)
					{
						this.label.Add(new TextLabel(label, new Rect(x, y, size.x, size.y), textFormat));
						x += size.x;
						if (!newline)
						{
							spaceswitch = false;
						}
					}
				}

				if (labelIcon != null)
				{
					// The icon's size is its texture size, and the gap before it is the width of a
					// dot in the current format.
					size = new Vector2(labelIcon.width, labelIcon.height);
					x += UIHelper.CalculateTextSize(".", textFormat).x;
					if (x + size.x <= textBounds.x + textBounds.width)
					{
						this.label.Add(new ImageLabel(labelIcon, new Rect(x, y, size.x, size.y)));
						x += size.x;
						spaceswitch = true;
						labelIcon = null;
					}
					else
					{
						newline = true;
					}
				}

				if (newline)
				{
					if (alignment != TextAlignment.Left && !posswitch && lastnewline < this.label.Count)
					{
						float oa = (textBounds.width - (x - textBounds.x));
						if (TextAlignment.Center == alignment)
						{
							oa /= 2;
						}
						for (int h = lastnewline; h < this.label.Count; ++h)
						{
							this.label[h].ChangeX(oa);
						}
					}

					float maxh = 0f;
					for (int h = lastnewline; h < this.label.Count; ++h)
					{
						if (maxh < this.label[h].bounds.height)
						{
							maxh = this.label[h].bounds.height;
						}
					}

					if (vAlignment != VerticalTextAlignment.Top && !lineskipped && lastnewline < this.label.Count)
					{
						if (VerticalTextAlignment.Middle == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY((maxh - this.label[h].bounds.height) / 2);
							}
						}
						else if (VerticalTextAlignment.Bottom == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY(maxh - this.label[h].bounds.height);
							}
						}
					}

					posswitch = false;
					lineskipped = false;
					lastnewline = this.label.Count;

					x = textBounds.x;
					y += maxh + lineSpacing;
					spaceswitch = false;

					if (i + skip < text.Length && ' ' == text[i + skip])
					{
						++i;
					}

					// Same column and stop rule as in Create, based on y, the last measured height
					// and textBounds.height.
					if (oneline || ((y + size.y > textBounds.height && heightAdjustment == BoxHeightAdjustment.None)))
					{
						++currentcolumn;
						if (currentcolumn > columns)
						{
							finished = true;
						}
						else
						{
							textBounds.x += textBounds.width + columnSpacing;
							x = textBounds.x;
							y = textBounds.y;
						}
					}
					else if (labelIcon != null)
					{
						size = new Vector2(labelIcon.width, labelIcon.height);
						x += UIHelper.CalculateTextSize(".", textFormat).x;
						this.label.Add(new ImageLabel(labelIcon, new Rect(x, y, size.x, size.y)));
						x += size.x;
						spaceswitch = true;
						labelIcon = null;
					}
				}
				else if (finished)
				{
					if (alignment != TextAlignment.Left && !posswitch && lastnewline < this.label.Count)
					{
						float oa = (textBounds.width - (x - textBounds.x));
						if (TextAlignment.Center == alignment)
						{
							oa /= 2;
						}
						for (int h = lastnewline; h < this.label.Count; ++h)
						{
							this.label[h].ChangeX(oa);
						}
					}

					float maxh = 0f;
					for (int h = lastnewline; h < this.label.Count; ++h)
					{
						if (maxh < this.label[h].bounds.height)
						{
							maxh = this.label[h].bounds.height;
						}
					}

					if (vAlignment != VerticalTextAlignment.Top && !lineskipped && lastnewline < this.label.Count)
					{
						if (VerticalTextAlignment.Middle == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY((maxh - this.label[h].bounds.height) / 2);
							}
						}
						else if (VerticalTextAlignment.Bottom == vAlignment)
						{
							for (int h = lastnewline; h < this.label.Count; ++h)
							{
								this.label[h].ChangeY(maxh - this.label[h].bounds.height);
							}
						}
					}

					x = textBounds.x;
					y += maxh + lineSpacing;
				}
				lasti = (i + skip);
				osize = size;
			}

			// Leftover text gets the same format and alignment prefix as in Create.
			if (lasti < text.Length - 1)
			{
				this.remainingText = TextHelper.GetTextFormatString(format.newFormat)
					+ TextHelper.GetAlignmentString(format.newAlignment)
					+ TextHelper.GetVAlignmentString(format.newVAlignment)
					+ text.Substring(lasti, text.Length - lasti);
			}

			for (i = 0; i < this.label.Count; ++i)
			{
				if (this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
				{
					this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
				}
				if (this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
				{
					this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
				}
			}

			// Same redistribution into columns of about equal height as in Create.
			if (columns > 1 && heightAdjustment != BoxHeightAdjustment.None)
			{
				float h = this.bounds.height / columns;
				if (BoxHeightAdjustment.Scroll == heightAdjustment && h < textBounds.height)
				{
					h = textBounds.height;
				}
				for (int c = 0; c < columns; ++c)
				{
					bool switched = false;
					float oldoff = 0f;
					for (i = 0; i < this.label.Count; ++i)
					{
						if (h < this.label[i].bounds.y)
						{
							if (!switched)
							{
								switched = true;
								oldoff = -this.label[i].bounds.y;
							}
							this.label[i].ChangeX(textBounds.width + columnSpacing);
							this.label[i].ChangeY(oldoff);
						}
					}
				}

				this.bounds.width = 0f;
				this.bounds.height = 0f;
				for (i = 0; i < this.label.Count; ++i)
				{
					if (this.bounds.width < this.label[i].bounds.x + this.label[i].bounds.width)
					{
						this.bounds.width = this.label[i].bounds.x + this.label[i].bounds.width;
					}
					if (this.bounds.height < this.label[i].bounds.y + this.label[i].bounds.height)
					{
						this.bounds.height = this.label[i].bounds.y + this.label[i].bounds.height;
					}
				}
			}
		}
		#endregion

		#region new UI functions
		/// <summary>
		/// Same walk over the labels as DoTyping, but every label is updated on each call. Labels
		/// the count has not yet reached are hidden with NewUITyping(0, false) instead of the loop
		/// stopping, and no GUIStyle is needed.
		/// </summary>
		public void DoNewUITyping(ref bool isTyping, ref int typingIndex, ref float typingInterval, ref float typingAudioInterval)
		{
			if (this.label.Count > 0)
			{
				int count = typingIndex;
				for (int i = 0; i < this.label.Count; i++)
				{
					if (this.label[i].Length < count)
					{
						if (this.label[i] is WaitLabel)
						{
							typingInterval = ((WaitLabel)this.label[i]).time;
							typingAudioInterval = typingInterval;
							typingIndex--;
							this.label.RemoveAt(i);
							break;
						}
						else
						{
							// -1 together with true shows the whole label.
							this.label[i].NewUITyping(-1, true);
							if (i == this.label.Count - 1)
							{
								isTyping = false;
							}
						}
					}
					else if (count > 0)
					{
						// Shows the first count characters of the label the index reaches into.
						this.label[i].NewUITyping(count, true);
					}
					else
					{
						// count is used up, so this label and every later one are hidden.
						this.label[i].NewUITyping(0, false);
					}
					count -= this.label[i].Length;
				}
			}
			else
			{
				isTyping = false;
			}
		}

		/// <summary>
		/// Shows the whole text.
		/// </summary>
		public void NewUIFullTyped()
		{
			// Shows every label in full with the same -1, true call; isTyping is not changed here.
			for (int i = 0; i < this.label.Count; i++)
			{
				this.label[i].NewUITyping(-1, true);
			}
		}
		#endregion
	}
}
