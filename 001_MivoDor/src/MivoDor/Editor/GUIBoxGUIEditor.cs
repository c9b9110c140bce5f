/*
 * Lets a user preview a GUI box setting and edit it by dragging in a WYSIWYG editor. CreateBox
 * builds a sample GUIBox with placeholder text lines, choices and tabs, using counts set in
 * ShowToolbar. ShowToolbar also picks which group of values is editable. ShowWYSIWYG draws
 * interactive rectangles for that group and writes any changed values straight back into the
 * shared settings object. The choice and tab modes read the arrays that CreateBox last stored, so
 * they draw nothing until CreateBox has run with a count above zero. ShowSettings shows the same
 * settings as ordinary fields.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public class GUIBoxGUIEditor : SettingsGUIEditor
	{
		/// <summary>
		/// Edited in place: every drag in ShowWYSIWYG writes directly into this object's fields and
		/// is not applied to a copy.
		/// </summary>
		GUIBoxSetting settings;

		/// <summary>
		/// Rebuilt by each CreateBox call and left null when the matching count is zero;
		/// ShowWYSIWYG null-checks both arrays before using them.
		/// </summary>
		ChoiceContent[] choices;
		ChoiceContent[] tabs;

		/// <summary>
		/// These three toggles are drawn and used only while the BoxBounds mode is selected.
		/// </summary>
		bool showIn = false;
		bool showOut = false;
		bool showPortrait = false;
		bool changeTextLines = false;
		/// <summary>
		/// Kept at zero or above by the toolbar clamp; zero gives the content box empty text.
		/// </summary>
		int textLines = 2;
		bool changeChoices = false;
		int choiceCount = 2;
		bool showTitles = false;
		bool changeTabs = false;
		/// <summary>
		/// Starts at zero, so the preview has no tabs until the slider is moved; the slider limits
		/// it to 0 to 20.
		/// </summary>
		int tabCount = 0;

		GUIBoxEditing guiBoxEditing = GUIBoxEditing.BoxBounds;
		
		public GUIBoxGUIEditor(GUIBoxSetting settings, ORKGUIEditor parent)
		{
			this.settings = settings;
			this.parentEditor = parent;
		}

		public override GUIBox CreateBox(bool forceSize)
		{
			// Cleared first so that a count of zero leaves the array null rather than holding the
			// previous preview's entries.
			this.choices = null;
			this.tabs = null;
			string name = "";
			if (this.textLines > 0)
			{
				name = "Content Box";
				for (int i = 1; i < this.textLines; i++)
				{
					name += "\nText Line " + i;
				}
			}
			if (this.choiceCount > 0)
			{
				this.choices = new ChoiceContent[this.choiceCount];
				for (int i = 0; i < this.choices.Length; i++)
				{
					// The second argument is false only for index 1, so one choice differs from
					// the rest. A title is attached only while showTitles is on.
					this.choices[i] = new ChoiceContent(
						new GUIContent("Choice " + i), 
						i != 1, 
						"Info", this.showTitles ? new GUIContent("Title " + i) : null);
				}
			}

			GUIBox box = new GUIBox(this.settings);
			box.forceSize = forceSize;
			box.controlable = false;
			box.Content = new DialogueContent(name, "Name Box", this.choices, null);
			// Tabs are set on the Content created just above, so this must follow the Content
			// assignment; the first tab (index 0) is selected.
			if (tabCount > 0)
			{
				tabs = new ChoiceContent[tabCount];
				for (int i = 0; i < tabs.Length; i++)
				{
					tabs[i] = new ChoiceContent(new GUIContent("Tab " + i));
				}
				box.Content.SetTabs(tabs, 0);
			}

			return box;
		}
		public override void ShowToolbar(BaseEditor baseEditor)
		{
			if (this.changeTextLines)
			{
				// The toggle is drawn in both branches; turning it on only adds the count field
				// underneath.
				ORKEditor.ToggleButton("Text", ref this.changeTextLines, "Change the text lines.");
				ORKEditor.BeginSetting("Text Lines");
				this.textLines = EditorGUILayout.IntField("Text Lines", this.textLines, ORKEditor.WIDTH);
				// Negative input is clamped to zero; CreateBox treats zero as no text.
				if (this.textLines < 0)
				{
					this.textLines = 0;
				}
				ORKEditor.EndSetting("Text Lines", "Set the number of text lines.");
			}
			else
			{
				ORKEditor.ToggleButton("Text", ref this.changeTextLines, "Change the text lines.");
			}
			EditorGUILayout.Separator();
			if (this.changeChoices)
			{
				ORKEditor.ToggleButton("Choices", ref this.changeChoices, "Change the choices.");
				ORKEditor.BeginSetting("Choices");
				this.choiceCount = EditorGUILayout.IntField("Choices", this.choiceCount, ORKEditor.WIDTH);
				// Clamped the same way as the text lines; zero makes CreateBox leave choices null.
				if (this.choiceCount < 0)
				{
					this.choiceCount = 0;
				}
				ORKEditor.EndSetting("Choices", "Set the number of displayed choices.");
				ORKEditor.ToggleButton("Titles", ref this.showTitles, "Show choice titles.");
			}
			else
			{
				ORKEditor.ToggleButton("Choices", ref this.changeChoices, "Change the choices.");
			}
			EditorGUILayout.Separator();
			if (changeTabs)
			{
				ORKEditor.ToggleButton("Tabs", ref this.changeTabs, "Change the tabs.");
				ORKEditor.BeginSetting("Tabs");
				ORKEditor.Label("Tabs");
				// The slider itself keeps the value within 0 to 20, so no clamp is needed here.
				tabCount = EditorGUILayout.IntSlider(tabCount, 0, 20, ORKEditor.W_MEDIUM_BUTTON);
				ORKEditor.EndSetting("Tabs", "Set the number of displayed tabs.");
			}
			else
			{
				ORKEditor.ToggleButton("Tabs", ref this.changeTabs, "Change the tabs.");
			}
			EditorGUILayout.Separator();
			ORKEditor.EnumPopup<GUIBoxEditing>("Editable Settings", ref this.guiBoxEditing,
				"Select which parts of the GUI box will be editable in the GUI editor:\n" +
				"- Box Bounds: The position and size of the content and name box.\n" +
				"- Box Paddings: The padding of the content and name box.\n" +
				"- Choice Paddings: The padding of the choice buttons and spacing between the buttons.\n" +
				"- Tabs Paddings: The tabs padding and tab button paddings.", baseEditor: baseEditor);

			// Move and portrait positions only appear in the bounds mode, which is the only mode
			// in ShowWYSIWYG that reads these toggles.
			if (guiBoxEditing == GUIBoxEditing.BoxBounds)
			{
				ORKEditor.ToggleButton("In", ref this.showIn, "Show the move in start position.");
				ORKEditor.ToggleButton("Out", ref this.showOut, "Show the move out end position.");
				ORKEditor.ToggleButton("Portrait", ref this.showPortrait, "Show the portrait position.\n" +
					"The position can be changed when the GUI box uses it's own portrait position.");
			}
		}
		public override void ShowWYSIWYG(bool forceSize, bool allWires)
		{
			if (this.guiBoxEditing == GUIBoxEditing.BoxBounds)
			{
				// Set as soon as one handle reports an interaction, so later handles are skipped
				// and only one value changes per call.
				bool notShow = false;
				if (this.settings.openBoxBehaviour.useMove && this.showIn)
				{
					Rect r = this.settings.boxBounds;
					r.x = settings.openBoxBehaviour.movePosition.x;
					r.y = settings.openBoxBehaviour.movePosition.y;
					// Applies the box anchor to get the drawn rectangle. GetRectAnchorReverse
					// undoes this before the write-back, so the stored position stays relative to
					// the anchor.
					GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, this.settings.boxAnchor);
					if (this.MoveRectInteraction(ref r, "Move In Start Position", Color.red, true))
					{
						GUIHelper.GetRectAnchorReverse(ref r, -r.width, -r.height, this.settings.boxAnchor);

						settings.openBoxBehaviour.movePosition.x = r.x;
						settings.openBoxBehaviour.movePosition.y = r.y;

						// Shows the new value in a 500 by 20 label at the mouse position; every
						// interaction below repeats this feedback.
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), this.settings.openBoxBehaviour.movePosition.ToString());
						notShow = true;
					}
				}
				if (!notShow && this.settings.closeBoxBehaviour.useMove && this.showOut)
				{
					Rect r = this.settings.boxBounds;
					r.x = settings.closeBoxBehaviour.movePosition.x;
					r.y = settings.closeBoxBehaviour.movePosition.y;
					GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, this.settings.boxAnchor);
					if (this.MoveRectInteraction(ref r, "Move Out End Position", Color.red, true))
					{
						GUIHelper.GetRectAnchorReverse(ref r, -r.width, -r.height, this.settings.boxAnchor);

						settings.closeBoxBehaviour.movePosition.x = r.x;
						settings.closeBoxBehaviour.movePosition.y = r.y;

						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), this.settings.closeBoxBehaviour.movePosition.ToString());
						notShow = true;
					}
				}
				if (!notShow && this.showPortrait)
				{
					Rect r = this.settings.boxBounds;
					GUIHelper.GetRectAnchor(ref r, -r.width, -r.height, settings.boxAnchor);

					// Uses the box's own portrait position when enabled and otherwise the
					// menu-wide one, placed relative to the anchored content box.
					notShow = this.ShowPortraitPosition(settings.ownPortraitPosition,
						(settings.ownPortraitPosition ? settings.portraitPosition : ORK.MenuSettings.portraitPosition), r);
				}
				if (!notShow)
				{
					// The name box is tested first; the content box bounds are handled only when
					// the name box handle reports nothing.
					if (this.RelativeRectInteraction(ref this.settings.nameBounds, "Name Box Bounds",
						this.settings.nameAnchor, Color.green, this.settings.nameRelative, this.settings.nameRelativeTo, 
						this.settings.boxBounds, this.settings.boxAnchor, allWires))
					{
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), this.settings.nameBounds.ToString());
					}
					else if (this.AnchorRectInteraction(ref this.settings.boxBounds, "Content Box Bounds",
						this.settings.boxAnchor, Color.green, allWires))
					{
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), this.settings.boxBounds.ToString());
					}
				}
			}
			else if (GUIBoxEditing.BoxPaddings == this.guiBoxEditing)
			{
				Rect boxrect = settings.boxBounds;
				GUIHelper.GetRectAnchor(ref boxrect, -boxrect.width, -boxrect.height, settings.boxAnchor);

				// When the name box is relative, its stored position is an offset from the chosen
				// anchor point of the content box, so that point is added first.
				Rect namerect = settings.nameBounds;
				if (settings.nameRelative)
				{
					Vector2 vec = GUIHelper.GetRectAnchor(boxrect, settings.nameRelativeTo);
					namerect.x += vec.x;
					namerect.y += vec.y;
				}
				GUIHelper.GetRectAnchor(ref namerect, -namerect.width, -namerect.height, settings.nameAnchor);

				// The inner rectangle is the outer one shrunk by the padding, where x is left, y
				// top, z right and w bottom. For example, a 100x50 box at (10,10) with padding
				// (5,5,5,5) gives 90x40 at (15,15).
				Rect r = namerect;
				r.x += settings.namePadding.x;
				r.y += settings.namePadding.y;
				r.width -= (settings.namePadding.x + settings.namePadding.z);
				r.height -= (settings.namePadding.y + settings.namePadding.w);
				if (this.RectInteraction(ref r, "Name Box Padding", Color.green, allWires))
				{
					// Solves the same relation back. If the 100-wide box at x 10 has its inner
					// edge dragged to x 20 with width 80, then x becomes 10 and z = 100 - 80 - 10
					// = 10.
					settings.namePadding.x = r.x - namerect.x;
					settings.namePadding.y = r.y - namerect.y;
					settings.namePadding.z = namerect.width - r.width - settings.namePadding.x;
					settings.namePadding.w = namerect.height - r.height - settings.namePadding.y;
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20), settings.namePadding.ToString());
				}
				else
				{
					r = boxrect;
					r.x += settings.boxPadding.x;
					r.y += settings.boxPadding.y;
					r.width -= (settings.boxPadding.x + settings.boxPadding.z);
					r.height -= (settings.boxPadding.y + settings.boxPadding.w);
					if (this.RectInteraction(ref r, "Content Box Padding", Color.green, allWires))
					{
						settings.boxPadding.x = r.x - boxrect.x;
						settings.boxPadding.y = r.y - boxrect.y;
						settings.boxPadding.z = boxrect.width - r.width - settings.boxPadding.x;
						settings.boxPadding.w = boxrect.height - r.height - settings.boxPadding.y;
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), settings.boxPadding.ToString());
					}
					else if (BoxHeightAdjustment.BoxSize == settings.heightAdjustment)
					{
						// The scroll padding strip sits just right of the padded content area,
						// with the padding as its width. It is offered only when the box height
						// follows the box size.
						r.x += r.width;
						r.width = settings.scrollPadding;
						if (this.SpacingInteraction(ref r, "Scroll Padding", Color.red, true, allWires))
						{
							settings.scrollPadding = r.width;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), settings.scrollPadding.ToString());
						}
					}
				}
			}
			else if (GUIBoxEditing.ChoicePaddings == this.guiBoxEditing)
			{
				Rect boxrect = settings.boxBounds;
				GUIHelper.GetRectAnchor(ref boxrect, -boxrect.width, -boxrect.height, settings.boxAnchor);

				// Reads the buttonBounds of the choices that CreateBox stored; nothing is drawn
				// while no choices exist.
				if (this.choices != null && this.choices.Length > 0)
				{
					for (int i = 0; i < this.choices.Length; i++)
					{
						// The selected-choice offset handle is drawn only once, as a strip ending
						// at the left edge of the first button.
						if (i == 0)
						{
							Rect r = this.choices[i].buttonBounds;
							r.x += settings.boxPadding.x + boxrect.x;
							r.y += settings.boxPadding.y + boxrect.y;
							r.width = settings.selectedChoiceOffset;
							r.x -= r.width;
							if (this.SpacingInteraction(ref r, "Selected Offset " + i, Color.red, true, allWires))
							{
								settings.selectedChoiceOffset = r.width;
								GUI.Label(new Rect(Event.current.mousePosition.x,
									Event.current.mousePosition.y, 500, 20), settings.selectedChoiceOffset.ToString());
								// Each break leaves the loop after the first handled handle, so
								// one drag cannot change several values at once.
								break;
							}
						}

						// Button bounds are relative to the padded content area, so the box
						// position and box padding are added before the button padding shrinks the
						// rectangle.
						Rect br = this.choices[i].buttonBounds;
						br.x += settings.buttonSettings.padding.x + settings.boxPadding.x + boxrect.x;
						br.y += settings.buttonSettings.padding.y + settings.boxPadding.y + boxrect.y;
						br.width -= (settings.buttonSettings.padding.x + settings.buttonSettings.padding.z);
						br.height -= (settings.buttonSettings.padding.y + settings.buttonSettings.padding.w);
						if (this.RectInteraction(ref br, "Choice Button Padding " + i, Color.green, allWires))
						{
							// Reverses the offset above: the box position and box padding are
							// removed again, leaving only the button padding.
							settings.buttonSettings.padding.x = br.x
								- this.choices[i].buttonBounds.x - boxrect.x - settings.boxPadding.x;
							settings.buttonSettings.padding.y = br.y
								- this.choices[i].buttonBounds.y - boxrect.y - settings.boxPadding.y;
							settings.buttonSettings.padding.z = this.choices[i].buttonBounds.width - br.width - settings.buttonSettings.padding.x;
							settings.buttonSettings.padding.w = this.choices[i].buttonBounds.height - br.height - settings.buttonSettings.padding.y;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), settings.buttonSettings.padding.ToString());
							break;
						}

						// A strip below each button whose height is the vertical spacing. It is
						// offered only in List mode and passes false where the horizontal strips
						// pass true.
						Rect yr = this.choices[i].buttonBounds;
						yr.x += settings.boxPadding.x + boxrect.x;
						yr.y += settings.boxPadding.y + boxrect.y + yr.height;
						yr.height = this.settings.choiceSpacing.y;
						if (this.settings.choiceMode == ChoiceButtonMode.List
							&& this.SpacingInteraction(ref yr, "Choice Spacing Y " + i, Color.red, false, allWires))
						{
							this.settings.choiceSpacing.y = yr.height;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), this.settings.choiceSpacing.y.ToString());
							break;
						}

						// A strip right of each button whose width is the horizontal spacing, also
						// only in List mode.
						Rect xr = this.choices[i].buttonBounds;
						xr.x += settings.boxPadding.x + boxrect.x + xr.width;
						xr.y += settings.boxPadding.y + boxrect.y;
						xr.width = this.settings.choiceSpacing.x;
						if (this.settings.choiceMode == ChoiceButtonMode.List
							&& this.SpacingInteraction(ref xr, "Choice Spacing X " + i, Color.red, true, allWires))
						{
							this.settings.choiceSpacing.x = xr.width;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), this.settings.choiceSpacing.x.ToString());
							break;
						}

						if (this.showTitles)
						{
							// The title padding strip lies directly left of the button, so its x
							// is moved back by its own width.
							Rect ttr = this.choices[i].buttonBounds;
							ttr.x += settings.boxPadding.x + boxrect.x - settings.choiceTitlePadding;
							ttr.y += settings.boxPadding.y + boxrect.y;
							ttr.width = settings.choiceTitlePadding;
							if (this.SpacingInteraction(ref ttr, "Title Padding " + i, Color.red, true, allWires))
							{
								settings.choiceTitlePadding = ttr.width;
								GUI.Label(new Rect(Event.current.mousePosition.x,
									Event.current.mousePosition.y, 500, 20), settings.choiceTitlePadding.ToString());
								break;
							}

							if (settings.choiceSetTitleWidth)
							{
								// Title width is measured from the title bounds instead of the
								// button bounds, starting at the title's left edge.
								Rect txr = this.choices[i].titleBounds;
								txr.x += settings.boxPadding.x + boxrect.x;
								txr.y += settings.boxPadding.y + boxrect.y;
								txr.width = settings.choiceTitleWidth;
								if (this.SpacingInteraction(ref txr, "Title Width " + i, Color.red, true, allWires))
								{
									settings.choiceTitleWidth = txr.width;
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20), settings.choiceTitleWidth.ToString());
									break;
								}
							}
						}
					}
				}
			}
			else if (GUIBoxEditing.TabsPaddings == this.guiBoxEditing)
			{
				Rect boxrect = settings.boxBounds;
				GUIHelper.GetRectAnchor(ref boxrect, -boxrect.width, -boxrect.height, settings.boxAnchor);
				// Marks that a tab handle was used, so the overall tabs padding handle below is
				// not also offered in the same call.
				bool not = false;

				if (tabs != null && tabs.Length > 0)
				{
					for (int i = 0; i < this.tabs.Length; i++)
					{
						Rect br = this.tabs[i].buttonBounds;
						// Tab buttons are placed inside the tabs padding rather than the content
						// box padding, so that padding is what gets added and later removed.
						br.x += settings.tabsButtonSettings.padding.x + settings.tabsPadding.x + boxrect.x;
						br.y += settings.tabsButtonSettings.padding.y + settings.tabsPadding.y + boxrect.y;
						br.width -= (settings.tabsButtonSettings.padding.x + settings.tabsButtonSettings.padding.z);
						br.height -= (settings.tabsButtonSettings.padding.y + settings.tabsButtonSettings.padding.w);
						if (this.RectInteraction(ref br, "Tab Button Padding " + i, Color.green, allWires))
						{
							settings.tabsButtonSettings.padding.x = br.x
								- this.tabs[i].buttonBounds.x - boxrect.x - settings.tabsPadding.x;
							settings.tabsButtonSettings.padding.y = br.y
								- this.tabs[i].buttonBounds.y - boxrect.y - settings.tabsPadding.y;
							settings.tabsButtonSettings.padding.z = this.tabs[i].buttonBounds.width - br.width - settings.tabsButtonSettings.padding.x;
							settings.tabsButtonSettings.padding.w = this.tabs[i].buttonBounds.height - br.height - settings.tabsButtonSettings.padding.y;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), settings.tabsButtonSettings.padding.ToString());
							not = true;
							break;
						}

						Rect xr = this.tabs[i].buttonBounds;
						xr.x += settings.tabsPadding.x + boxrect.x + xr.width;
						xr.y += settings.tabsPadding.y + boxrect.y;
						xr.width = this.settings.tabsSpacing;
						if (this.SpacingInteraction(ref xr, "Tabs Spacing " + i, Color.red, true, allWires))
						{
							this.settings.tabsSpacing = xr.width;
							GUI.Label(new Rect(Event.current.mousePosition.x,
								Event.current.mousePosition.y, 500, 20), this.settings.tabsSpacing.ToString());
							not = true;
							break;
						}
					}
				}

				// The overall tabs padding is offered when no tab handle was used, including when
				// there are no tabs at all.
				if (!not)
				{
					Rect r = boxrect;
					r.x += settings.tabsPadding.x;
					r.y += settings.tabsPadding.y;
					r.width -= (settings.tabsPadding.x + settings.tabsPadding.z);
					r.height -= (settings.tabsPadding.y + settings.tabsPadding.w);
					if (this.RectInteraction(ref r, "Tabs Padding", Color.green, allWires))
					{
						settings.tabsPadding.x = r.x - boxrect.x;
						settings.tabsPadding.y = r.y - boxrect.y;
						settings.tabsPadding.z = boxrect.width - r.width - settings.tabsPadding.x;
						settings.tabsPadding.w = boxrect.height - r.height - settings.tabsPadding.y;
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20), settings.tabsPadding.ToString());
					}
				}
			}
		}
		public override void ShowSettings(BaseEditor baseEditor)
		{
			// The settings object is passed to EditorAutomation, which draws its fields in the
			// settings panel.
			EditorAutomation.Automate(this.settings, baseEditor);
		}

		/// <summary>
		/// The modes chosen in the toolbar popup; each one selects a single branch of ShowWYSIWYG.
		/// </summary>
		enum GUIBoxEditing
		{
			BoxBounds,
			BoxPaddings,
			ChoicePaddings,
			TabsPaddings
		}
	}
}
