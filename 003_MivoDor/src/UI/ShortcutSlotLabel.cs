/*
 * Describes one configurable overlay drawn inside a shortcut slot's cell. Depending on type,
 * Create appends an icon image, a block of text labels, or a reuse-time value bar to the caller's
 * label list, and positions each one relative to a chosen corner of the cell. Text comes from a
 * per-language template: GetText fills its % codes from the shortcut, and
 * TextHelper.ReplaceSpecials then resolves variable codes. RegisterChanges and UnregisterChanges
 * attach and detach a notify callback on the combatant's reuse-time event, but only when the label
 * shows reuse time. CheckRequirements lets the caller skip the label for shortcuts that fail the
 * optional requirement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// An info box for shortcuts.
	/// </summary>
	public class ShortcutSlotLabel : BaseData
	{
		#region Variables

		/// <summary>
		/// The type of shortcut info box.
		/// </summary>
		public enum Type
		{
			/// <summary>
			/// Text label.
			/// </summary>
			Text,
			/// <summary>
			/// Icon.
			/// </summary>
			Icon,
			/// <summary>
			/// Value bar.
			/// </summary>
			Bar
		};

		/// <summary>
		/// The type of info box.
		/// </summary>
		[ORKEditorHelp("Type", "Select what will be displayed:" +
		               "\n- Text: A text displaying information about the shortcut or slot." +
		               "\n- Icon: The icon of the slot's shortcut." +
		               "\n- Bar: A value bar representing the shortcut's reuse time." +
		               " Only displayed if the shortcut has a running reuse time.", "")]
		public Type type;

		/// <summary>
		/// The position of the info label.
		/// </summary>
		[ORKEditorHelp("Position", "Set the X and Y position of the info label" +
		               " within a shortcut's bounds.", "")]
		public Vector2 position;

		/// <summary>
		/// The anchor of the info label.
		/// </summary>
		[ORKEditorHelp("Anchor", "Select the anchor of the info label." +
		               "\nE.g. 'Upper Left' will place the upper left corner of the" +
		               " info label at the defined position, " +
		               "'Lower Right' will place the lower right corner of the image at" +
		               " the defined position.", "")]
		public TextAnchor anchor;

		/// <summary>
		/// The reference corner.
		/// </summary>
		[ORKEditorHelp("Relative To", "Select the the corner of the shortcut's bounds" +
		               " the info label will be relative to.", "")]
		public TextAnchor relativeTo;

		/// <summary>
		/// Sets the info label's size.
		/// </summary>
		[ORKEditorHelp("Set Size", "Set the size of this info label." +
		               "\nIf disabled, the info label will use the size of the cell.", "")]
		[ORKEditorInfo(separator = true)]
		public bool setSize;

		/// <summary>
		/// The size of the info label.
		/// </summary>
		[ORKEditorHelp("Size", "Define the width (X) and height (Y) of the info label.", "")]
		[ORKEditorLayout("setSize", true, endCheckGroup = true, endGroups = 2)]
		public Vector2 size;

		/// <summary>
		/// The scale mode.
		/// </summary>
		[ORKEditorHelp("Scale Mode", "How to scale the icon to the used bounds.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("type", Type.Icon)]
		public ScaleMode scaleMode;

		/// <summary>
		/// Alpha blend?
		/// </summary>
		[ORKEditorHelp("Alpha Blend", "Whether to alpha blend the icon on to" +
		               " the display (the default).\nIf false, the picture is drawn on to" +
		               " the display.", "")]
		public bool alphaBlend;

		/// <summary>
		///  Image aspect to use.
		/// </summary>
		[ORKEditorHelp("Image Aspect", "Aspect ratio to use for the source image.\nIf 0 (the" +
			" default), the aspect ratio from the image is used. Pass in w/h for the desired" +
			" aspect ratio.\nThis allows the aspect ratio of the source image to be adjusted" +
			" without changing the pixel width and height.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public float imageAspect;

		/// <summary>
		/// Use slot variables.
		/// </summary>
		[ORKEditorHelp("Use Shortcut Variables", "Use variables from items/abilities" +
		               "/equipment (if available) when replacing variable text codes." +
		               "\nIf disabled, uses global variables.", "")]
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout("type", Type.Text)]
		public bool useShortcutVariables;

		/// <summary>
		/// The text information of the shortcut.
		/// </summary>
		[ORKEditorInfo(separator = true,
		               label = new string[]
		               {
			"%n = name, %sn = short name, %d = description, %i = icon",
			"% = info (quantity, use costs), %s = slot index",
			"%r = reuse time/turns, %r1 = with 1 decimal (0.0), %r2 = with 2 decimal (0.00)",
			"Abilities:",
			"%uc = use count, %muc = maximum use count",
			"Equipment:",
			"%ed = equipment durability, %ed1 = durability format 0.0, " +
			"%ed2 = durability format 0.00",
			"%md = max durability, %md1 = max durability format 0.0, " +
			"%md2 = max durability format 0.00",
			"Ability, Equipment:",
			"%lvl = level",
			"%l = level points, %ml = max level points (next level up), " +
				"%ml2 = min level points",
			"%rl = remaining value until maximum level points (i.e. max - current)",
			"%rl2 = remaining value until minimum level points (i.e. current - min)"
		})]
		[ORKEditorLayout(endCheckGroup = true)]
		public TextHUD text;

		/// <summary>
		/// The bounds of the value bar.
		/// </summary>
		[ORKEditorHelp("Bar Bounds", "Define the bounds of the value bar." +
		               "\nThe bounds are within the requirement's bounds," +
		               " i.e. X=0, Y=0 is at the upper left corner of" +
		               " the status effect's cell bounds.", "")]
		[ORKEditorLayout("type", Type.Bar)]
		public Rect barBounds;


		/// <summary>
		/// Whether to use a display requirement.
		/// </summary>
		[ORKEditorHelp("Use Requirements", "Use defined requirements and variable conditions" +
		               " to determine if this content will be displayed.", "")]
		[ORKEditorInfo("Display Requirements", "Optionally use requirements" +
		               " and variable conditions to dtermine if this content will be displayed.", "")]
		public bool useRequirements;

		/// <summary>
		/// The display requirement.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useRequirements", true, endCheckGroup = true, autoInit = true)]
		public ShortcutRequirement requirement;

		/// <summary>
		/// The data.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public ValueBar bar;

		#endregion

		/// <summary>
		/// Defaults give a text label anchored at the cell's upper-left corner that takes the
		/// cell's size; the 50x50 size and the 100x10 bar bounds only matter once setSize or the
		/// Bar type is chosen.
		/// </summary>
		public ShortcutSlotLabel ()
		{
			this.type = Type.Text;
			this.position = Vector2.zero;
			this.anchor = TextAnchor.UpperLeft;
			this.relativeTo = TextAnchor.UpperLeft;
			
			this.setSize = false;
			this.size = new Vector2(50, 50);
			
			this.scaleMode = ScaleMode.StretchToFill;
			this.alphaBlend = true;
			this.imageAspect = 0;

			this.useShortcutVariables = false;
			this.text = new TextHUD();

			this.barBounds = new Rect(0, 0, 100, 10);

			this.useRequirements = false;
		}

		#region Functions

		/// <summary>
		/// Loads the serialized fields through the base class, then applies an extra stored
		/// "useIcon" flag.
		/// </summary>
		public override void SetData (DataObject data)
		{
			base.SetData(data);

			// When the stored flag is true, the type is forced to Icon. When it is false or
			// missing, the type loaded by the base call is kept.
			if(data.Contains<bool>("useIcon"))
			{
				bool use = false;
				data.Get("useIcon", ref use);

				if(use)
				{
					this.type = Type.Icon;
				}
			}
		}

		/// <summary>
		/// Registers the notify object for slot changes.
		/// </summary>
		/// <param name="combatant"></param>
		/// <param name="notify"></param>
		public void RegisterChanges (Combatant combatant,
		                                    Notify notify)
		{
			// Subscribes only when the label's content depends on reuse time, so slots that don't
			// show it are not refreshed on every reuse-time change.
			switch(this.type)
			{
			case Type.Text:
				{
					// Reads the template in the current game language, so the decision follows
					// whichever language is active at the moment of registration.
					string value = this.text.text [ORK.Game.Language];

					// "%r" also matches "%r1" and "%r2". A template that contains "%rl" (remaining
					// level points) is excluded from this check even when it also holds a reuse
					// code.
					if(value.Contains("%r") && !value.Contains("%rl"))
					{
						combatant.UI.ReuseTimeChanged += notify;
					}
				}
				break;
			case Type.Bar:

				// A bar only exists while reuse time runs, so it always needs reuse-time updates.
				combatant.UI.ReuseTimeChanged += notify;

				break;
			}
		}

		/// <summary>
		/// Unregisters the notify object for slot changes.
		/// </summary>
		/// <param name="combatant"></param>
		/// <param name="notify"></param>
		public void UnregisterChanges (Combatant combatant,
		                                      Notify notify)
		{
			// Mirrors RegisterChanges test for test, so the handler is removed only where it was
			// added. The type and the current-language text must be unchanged since registration
			// for the pair to match.
			switch(this.type)
			{
			case Type.Text:
				{
					string value = this.text.text [ORK.Game.Language];
					
					if(value.Contains("%r") && !value.Contains("%rl"))
					{
						combatant.UI.ReuseTimeChanged -= notify;
					}
				}
				break;
			case Type.Bar:
				
				combatant.UI.ReuseTimeChanged -= notify;
				
				break;
			}
		}

		/// <summary>
		/// Checks the requirements.
		/// </summary>
		/// <returns>The requirements.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool CheckRequirements (IShortcut shortcut)
		{
			// Short-circuits, so requirement is only consulted when useRequirements is true; with
			// requirements off every shortcut passes.
			return !this.useRequirements || this.requirement.Check(shortcut);
		}

		/// <summary>
		/// Creates the labels.
		/// </summary>
		/// <param name="box">Box.</param>
		/// <param name="label">Label.</param>
		/// <param name="combatant">Combatant.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="bounds">Bounds.</param>
		/// <param name="index">Index.</param>
		public void Create (GUIBox box,
		                            ref List<BaseLabel> label,
		                            Combatant combatant,
		                            IShortcut shortcut,
		                            Rect bounds,
		                            int index)
		{
			// Each branch appends to the caller's list and never clears it, so labels from several
			// ShortcutSlotLabels can collect in one list.
			switch(this.type)
			{
			case Type.Icon:
				{
					// An empty slot (null shortcut) or a shortcut without an icon adds nothing.
					if(shortcut != null)
					{
						Texture icon = shortcut.GetIcon();
						
						if(icon != null)
						{
							// The image starts at the cell origin, with either the configured size
							// or the full cell bounds.
							ImageLabel il = new ImageLabel(icon,
							                               this.setSize
							                               ? new Rect(bounds.x, bounds.y,
								                               this.size.x, this.size.y)
								: bounds,
							                               this.scaleMode,
							                               this.alphaBlend,
							                               this.imageAspect);
							
							// r holds the label's offset from the cell origin, not a screen
							// position; it starts at the configured position with the image's own
							// size.
							Rect r = new Rect(this.position.x,
							                  this.position.y,
							                  il.bounds.width,
							                  il.bounds.height);
							
							// Shifts the offset by where the reference corner lies relative to the
							// cell origin. For example, with bounds at (10, 20), if the reference
							// point returned is (74, 84), a position of (5, 5) becomes (69, 69).
							Vector2 o = GUIHelper.GetRectAnchor(bounds, this.relativeTo);
							
							r.x += o.x-bounds.x;
							r.y += o.y-bounds.y;
							
							// Adjusts r using the negated label size and the anchor, so the anchor
							// setting decides which point of the label sits at the computed
							// offset.
							GUIHelper.GetRectAnchor(ref r,
							                        -r.width,
							                        -r.height,
							                        this.anchor);
							
							// ChangeX and ChangeY take an amount to add, so the image placed at
							// the cell origin moves by the offset in r.
							il.ChangeX(r.x);
							il.ChangeY(r.y);
							
							label.Add(il);
						}
					}
				}
				break;
			case Type.Text:
				{
					// A template that is empty in the current language produces no labels at all.
					if(this.text.text[ORK.Game.Language] != "")
					{
						// Variable text codes resolve against global variables unless the
						// shortcut's own variables are requested.
						VariableHandler h = ORK.Game.Variables;
						
						if(this.useShortcutVariables)
						{
							// When shortcut variables are requested but the shortcut is no
							// variable source, or has no variables, null is passed on instead of
							// falling back to the globals.
							IVariableSource contentVariables = shortcut as IVariableSource;
							h = (contentVariables != null && contentVariables.HasVariables)
								? contentVariables.Variables
									: null;
						}
						
						// % codes are filled first and variable codes second. With a fixed size
						// the text box keeps its height (Fix); otherwise it grows to fit the text
						// (Grow).
						MultiContent mc = new MultiContent(TextHelper.ReplaceSpecials(
							this.GetText(combatant, shortcut, this.text.text[ORK.Game.Language],
						             index), h),
						                                   null,
						                                   null,
						                                   this.setSize
						                                   ? new Rect(bounds.x,
							                                   bounds.y,
							                                   this.size.x,
							                                   this.size.y)
							: bounds,
						                                   this.text.lineSpacing,
						                                   this.text.alignment,
						                                   this.text.vAlignment,
						                                   this.setSize
						                                   ? BoxHeightAdjustment.Fix
							: BoxHeightAdjustment.Grow,
						                                   false,
						                                   (TextFormat)this.text.textFormat,
						                                   box.IconSize);
						
						// Builds the offset rectangle from the configured position, with a size
						// taken from the built text bounds minus the cell origin, before the same
						// corner and anchor adjustment used for icons.
						Rect r = new Rect(this.position.x,
						                  this.position.y,
						                  mc.bounds.width-bounds.x,
						                  mc.bounds.height-bounds.y);
						
						Vector2 o = GUIHelper.GetRectAnchor(bounds, this.relativeTo);
						
						r.x += o.x-bounds.x;
						r.y += o.y-bounds.y;
						
						GUIHelper.GetRectAnchor(ref r,
						                        -r.width,
						                        -r.height,
						                        this.anchor);
						
						// Moves every line label of the MultiContent together, and only then are
						// they copied into the caller's list.
						mc.ChangePosition(r.x, r.y);
						
						label.AddRange(mc.label);
					}
				}
				break;
			case Type.Bar:
				{
					// Only shortcuts with reuse time can show a bar, and only while their
					// remaining time is above zero. A finished reuse time adds nothing.
					IReuseTime cs = shortcut as IReuseTime;
					if(cs != null)
					{
						float rt = cs.GetReuseTime(combatant);
						if(rt > 0)
						{
							// barBounds is offset from the cell origin, while its width and height
							// are used as given. The remaining time is passed as both current
							// values, with 0 as the minimum and the shortcut's maximum reuse time
							// as the maximum.
							this.bar.Create(ref label,
							                new Rect(bounds.x+this.barBounds.x,
								bounds.y+this.barBounds.y,
								this.barBounds.width,
								this.barBounds.height),
							                rt,
							                rt,
							                0,
							                cs.GetMaxReuseTime(combatant));
						}
					}
				}
				break;
			}
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="text">Text.</param>
		/// <param name="index">Index.</param>
		private string GetText (Combatant combatant,
		                        IShortcut shortcut,
		                        string text,
		                        int index)
		{
			// Codes are replaced longest-first wherever one is a prefix of another ("%ml2" before
			// "%ml", "%rl" before "%l" and "%r", "%md" and "%ed" before "%d", "%sn" before "%s").
			// The order matters because otherwise a short code would consume part of a longer one.
			if(shortcut != null)
			{
				if(shortcut is AbilityShortcut)
				{
					AbilityShortcut ability = (AbilityShortcut)shortcut;

					// Abilities have no durability, so those codes are blanked. "%lvl" is filled
					// here, before the "%l" replacement further down.
					text = text.Replace("%lvl", ability.LevelFormatted)
						.Replace("%md2", "")
						.Replace("%md1", "")
						.Replace("%md", "")
						.Replace("%ed2", "")
						.Replace("%ed1", "")
						.Replace("%ed", "");

					// Level-point codes are only filled for abilities that can level up. For
					// example, with 30 level points, a minimum of 20 and a maximum of 50, "%rl2"
					// shows 10 and "%rl" shows 20.
					if(ability.CanLevelUp())
					{
						text = text.Replace("%ml2",
						                    ability.FormatLevelPoints(ability.MinLevelPoints))
							.Replace("%ml",
							         ability.FormatLevelPoints(ability.MaxLevelPoints))
							.Replace("%rl2",
							         ability.FormatLevelPoints(ability.LevelPoints-ability.MinLevelPoints))
							.Replace("%rl",
							         ability.FormatLevelPoints(ability.MaxLevelPoints-ability.LevelPoints))
							.Replace("%l",
							         ability.FormatLevelPoints(ability.LevelPoints));
					}
					else
					{
						text = text.Replace("%ml2", "")
							.Replace("%ml", "")
							.Replace("%rl2", "")
							.Replace("%rl", "")
							.Replace("%l", "");
					}

					// Use counts go through the shared integer number formatting; abilities
					// without a use count blank both codes.
					if(ability.HasUseCount)
					{
						text = text.Replace("%muc",
						                    ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.MaxUseCount))
							.Replace("%uc",
							         ORK.TextDisplaySettings.numberFormatting.FormatInt(ability.UseCount));
					}
					else
					{
						text = text.Replace("%muc", "")
							.Replace("%uc", "");
					}
				}
				else if(shortcut is EquipShortcut)
				{
					EquipShortcut equip = (EquipShortcut)shortcut;

					// Equipment has no use count, so those codes are blanked, while "%lvl" is
					// filled before the "%l" replacement below.
					text = text.Replace("%lvl", equip.LevelFormatted)
						.Replace("%muc", "")
						.Replace("%uc", "");

					if(equip.CanLevelUp())
					{
						text = text.Replace("%ml2",
						                    equip.FormatLevelPoints(equip.MinLevelPoints))
							.Replace("%ml",
							         equip.FormatLevelPoints(equip.MaxLevelPoints))
							.Replace("%rl2",
							         equip.FormatLevelPoints(equip.LevelPoints-equip.MinLevelPoints))
							.Replace("%rl",
							         equip.FormatLevelPoints(equip.MaxLevelPoints-equip.LevelPoints))
							.Replace("%l",
							         equip.FormatLevelPoints(equip.LevelPoints));
					}
					else
					{
						text = text.Replace("%ml2", "")
							.Replace("%ml", "")
							.Replace("%rl2", "")
							.Replace("%rl", "")
							.Replace("%l", "");
					}

					// A durability of -1 means the equipment tracks none, and every durability
					// code is blanked. Otherwise, for example, a durability of 12.4 gives "12.40",
					// "12.4" and "12" for "%ed2", "%ed1" and "%ed".
					if(equip.Durability != -1)
					{
						text = text.Replace("%md2", equip.MaxDurability.ToString("0.00"))
							.Replace("%md1", equip.MaxDurability.ToString("0.0"))
							.Replace("%md", equip.MaxDurability.ToString("0"))
							.Replace("%ed2", equip.Durability.ToString("0.00"))
							.Replace("%ed1", equip.Durability.ToString("0.0"))
							.Replace("%ed", equip.Durability.ToString("0"));
					}
					else
					{
						text = text.Replace("%md2", "")
							.Replace("%md1", "")
							.Replace("%md", "")
							.Replace("%ed2", "")
							.Replace("%ed1", "")
							.Replace("%ed", "");
					}
				}
				else
				{
					// Shortcuts that are neither abilities nor equipment blank all level,
					// use-count and durability codes.
					text = text.Replace("%ml2", "")
						.Replace("%ml", "")
						.Replace("%rl2", "")
						.Replace("%rl", "")
						.Replace("%lvl", "")
						.Replace("%l", "")
						.Replace("%muc", "")
						.Replace("%uc", "")
						.Replace("%md2", "")
						.Replace("%md1", "")
						.Replace("%md", "")
						.Replace("%ed2", "")
						.Replace("%ed1", "")
						.Replace("%ed", "");
				}
				
				// Reuse codes run after the "%rl" codes are gone; "%r2" and "%r1" go before "%r"
				// and request 2 and 1 decimals, with 0 for "%r".
				IReuseTime sl = shortcut as IReuseTime;
				if(sl != null)
				{
					text = text.Replace("%r2", sl.GetReuseTimeText(combatant, 2));
					text = text.Replace("%r1", sl.GetReuseTimeText(combatant, 1));
					text = text.Replace("%r", sl.GetReuseTimeText(combatant, 0));
				}
				else
				{
					text = text.Replace("%r2", "");
					text = text.Replace("%r1", "");
					text = text.Replace("%r", "");
				}

				// Name, description, icon and slot-index codes are shared by every shortcut type.
				// The slot index comes from the caller's index argument.
				text = text.Replace("%n", shortcut.GetName());
				text = text.Replace("%sn", shortcut.GetShortName());
				text = text.Replace("%d", shortcut.GetDescription());
				text = text.Replace("%i", shortcut.GetIconTextCode());
				text = text.Replace("%s", ORK.TextDisplaySettings.numberFormatting.FormatInt(index));
				
				// Any "%" still left, such as the bare info code, is replaced with the shortcut's
				// info text for this combatant.
				if(text.Contains("%"))
				{
					return text.Replace("%", shortcut.GetInfo(combatant));
				}
				return text;
			}

			// An empty slot keeps only the slot index. All other codes are blanked, and the final
			// bare "%" is removed last so it can't break up the longer codes.
			return text.Replace("%n", "")
                .Replace("%sn", "")
                .Replace("%d", "")
                .Replace("%i", "")
                .Replace("%s", ORK.TextDisplaySettings.numberFormatting.FormatInt(index))
                .Replace("%ml2", "")
                .Replace("%ml", "")
                .Replace("%rl2", "")
                .Replace("%rl", "")
                .Replace("%lvl", "")
                .Replace("%l", "")
                .Replace("%r2", "")
                .Replace("%r1", "")
                .Replace("%r", "")
                .Replace("%muc", "")
                .Replace("%uc", "")
                .Replace("%md2", "")
                .Replace("%md1", "")
                .Replace("%md", "")
                .Replace("%ed2", "")
                .Replace("%ed1", "")
                .Replace("%ed", "")
                .Replace("%", "");
		}
		#endregion
	}
}
