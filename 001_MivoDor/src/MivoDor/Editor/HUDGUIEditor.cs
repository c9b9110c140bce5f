/*
 * Provides the HUD page of a WYSIWYG GUI editor. It builds a preview GUIBox from a HUDSetting,
 * draws a toolbar that picks which part of the HUD is editable, and overlays interactive
 * rectangles for element bounds, element background images, element contents and HUD images. The
 * constructor stores the settings and parent editor, and CreateBox builds the preview box that
 * ShowWYSIWYG later reads through parentEditor.Box. ShowWYSIWYG recomputes tmpBoxBounds from that
 * box on every call. The Show helpers add this origin to stored relative rects before an
 * interaction and subtract it again before writing back. Each element helper returns true as soon
 * as one rectangle reports an interaction, which ends the pass for the remaining elements, while
 * the toolbar toggles held in fields decide what gets drawn.
 */
using System.Collections.Generic;
using MivoDor;
using MivoDor.UI;
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
	/// <summary>
	/// HUD GUI editor.
	/// </summary>
	public class HUDGUIEditor : SettingsGUIEditor
	{
		#region Editor
		/// <summary>
		/// HUD settings.
		/// </summary>
		HUDSetting settings;
		
		/// <summary>
		/// GUI box settings used for creation.
		/// </summary>
		GUIBoxSetting guiBoxSettings;
		
		/// <summary>
		/// Temp box bounds used for editing.
		/// </summary>
		Rect tmpBoxBounds;
		
		/// <summary>
		/// Combatatant for showing status effects.
		/// </summary>
		Combatant combatant;
		
		
		/// <summary>
		/// HUD element editing type.
		/// </summary>
		enum HUDElementEditing
		{
			/// <summary>
			/// ShowWYSIWYG treats HUDImages separately and edits only the HUD's background and
			/// foreground images. The other three values choose which per-element rectangle the
			/// element helpers expose: the element's own bounds, its background image bounds, or
			/// its inner contents.
			/// </summary>
			ElementBounds,
			ElementBGImages,
			ElementContents,
			HUDImages
		}
		
		/// <summary>
		/// True, if the element bounds can be seen.
		/// </summary>
		bool showBoxPadding = false;
		
		/// <summary>
		/// True, if single element editing is enabled.
		/// </summary>
		bool singleElement = false;
		
		/// <summary>
		/// Index of the single element.
		/// </summary>
		int elementIndex = 0;
		
		/// <summary>
		/// True, when the number of lines can be changed.
		/// </summary>
		bool changeTextLines = false;
		
		/// <summary>
		/// The number of lines in the console.
		/// </summary>
		int textLines = 2;
		
		/// <summary>
		/// True, if the WYSIWYG editor changes the pressed image.
		/// </summary>
		bool showPressed = false;
		
		/// <summary>
		/// True, if the control type axis can be seen and changed.
		/// </summary>
		bool showAxisRadius = false;
		
		/// <summary>
		/// True, if the portrait position can be changed in element editing mode.
		/// </summary>
		bool showPortrait = false;
		
		/// <summary>
		/// Index of the single navigation label.
		/// </summary>
		int labelIndex = 0;
		
		/// <summary>
		/// The HUD element editing state.
		/// </summary>
		HUDElementEditing elementEditing = HUDElementEditing.ElementBounds;
		
		
		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="MivoDor.Editor.HUDGUIEditor"/> class.
		/// </summary>
		/// <param name="settings">HUD settings.</param>
		/// <param name="parent">Parent editor.</param>
		public HUDGUIEditor(HUDSetting settings, ORKGUIEditor parent)
		{
			this.settings = settings;
			
			// The GUI box settings are looked up right away from guiBoxID, so ShowWYSIWYG has
			// padding and anchor values even if it runs before CreateBox.
			this.guiBoxSettings = ORK.GUIBoxes.Get(this.settings.guiBoxID);
			this.parentEditor = parent;
		}
		
		/// <summary>
		/// Gets the element count.
		/// </summary>
		/// <returns>The element count.</returns>
		private int GetElementCount()
		{
			// Casts the type-specific settings object for each HUD type that has an element array
			// and returns the array's length. Timebar, Console and any other type fall through to
			// 0. Each cast relies on settings.settings matching settings.type; a mismatched pair
			// throws an InvalidCastException.
			if(this.settings.type == HUDType.Information)
			{
				return ((InformationHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Interaction == this.settings.type)
			{
				return ((InteractionHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Combatant == this.settings.type)
			{
				return ((CombatantHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.TurnOrder == this.settings.type)
			{
				return ((TurnOrderHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Control == this.settings.type)
			{
				return ((ControlHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Navigation == this.settings.type)
			{
				return ((NavigationHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Tooltip == this.settings.type)
			{
				return ((TooltipHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Quest == this.settings.type)
			{
				return ((QuestHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.LatestTurn == this.settings.type)
			{
				return ((LatestTurnHUDSetting)this.settings.settings).element.Length;
			}
			else if(HUDType.Object == this.settings.type)
			{
				return ((ObjectHUDSetting)this.settings.settings).element.Length;
			}
			// A count of 0 gives ShowToolbar an empty selection list, so no element popup is drawn
			// and elementIndex is reset to 0.
			return 0;
		}
		
		/// <summary>
		/// Gets the image settings.
		/// </summary>
		/// <returns>The image settings.</returns>
		private HUDImageSettings GetImageSettings()
		{
			// Uses the same dispatch as GetElementCount, but Timebar is handled here as well, so
			// Timebar HUD images can be edited even though Timebar elements are not counted.
			if(this.settings.type == HUDType.Information)
			{
				return ((InformationHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Interaction == this.settings.type)
			{
				return ((InteractionHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Combatant == this.settings.type)
			{
				return ((CombatantHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.TurnOrder == this.settings.type)
			{
				return ((TurnOrderHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Control == this.settings.type)
			{
				return ((ControlHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Navigation == this.settings.type)
			{
				return ((NavigationHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Tooltip == this.settings.type)
			{
				return ((TooltipHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Quest == this.settings.type)
			{
				return ((QuestHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.LatestTurn == this.settings.type)
			{
				return ((LatestTurnHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Timebar == this.settings.type)
			{
				return ((TimebarHUDSetting)this.settings.settings).image;
			}
			else if(HUDType.Object == this.settings.type)
			{
				return ((ObjectHUDSetting)this.settings.settings).image;
			}
			// Console and any other unhandled type return null, which makes ShowImages draw
			// nothing in HUDImages mode.
			return null;
		}
		#endregion
		#region Base
		/// <summary>
		/// Creates a gui box.
		/// </summary>
		/// <returns>The gui box.</returns>
		/// <param name="forceSize">If set to <c>true</c>, the box dimensions
		/// will be forced to comply to the settings.</param>
		public override GUIBox CreateBox(bool forceSize)
		{
			// The box settings are fetched again on every rebuild, so padding and anchor used
			// later in ShowWYSIWYG follow the guiBoxID currently set on the HUD.
			this.guiBoxSettings = ORK.GUIBoxes.Get(this.settings.guiBoxID);
			GUIBox guibox = new GUIBox(this.guiBoxSettings);
			guibox.forceSize = forceSize;
			guibox.controlable = false;
			// The content is built by the type-specific settings object and receives the whole
			// HUDSetting, so each rebuild reflects the current settings.
			guibox.Content = settings.settings.CreateContent(this.settings);
			
			if(HUDType.Combatant == settings.type || HUDType.TurnOrder == settings.type
				|| HUDType.LatestTurn == settings.type)
			{
				// Only content that actually is a CombatantHUDContent receives the preview
				// combatant. Any other content created for these three HUD types is left without
				// one.
				if(guibox.Content is CombatantHUDContent)
				{
					// The preview combatant is created lazily on the first rebuild and then reused
					// on all later ones, so its status effects are only added a single time.
					if(this.combatant == null)
					{
						this.combatant = ORK.Combatants.Create(0, new Group(), false, false);
						this.combatant.Init();
						// Adds one status effect per index, from 0 to ORK.StatusEffects.Count - 1.
						// For example, with 5 registered effects the combatant carries effects 0
						// to 4.
						for(int i = 0; i < ORK.StatusEffects.Count; ++i)
						{
							this.combatant.Status.Effects.Add(i,
								this.combatant, null, true, false, null, null, null);
						}
					}
					((CombatantHUDContent)guibox.Content).Combatant = this.combatant;
				}
			}
			
			// additional layout infos
			if(HUDType.Combatant == settings.type)
			{
				CombatantHUDSetting setting = (CombatantHUDSetting)settings.settings;
				// A combatant HUD with the Layout type gets a layout created in a rect at 0,0
				// sized to ORKCore's default screen size. The layout is assigned to the box first
				// and UpdatePlacement is called afterwards.
				if(HUDLayoutType.Layout == setting.layout.type)
				{
					GUIBaseLayout layout = setting.layout.layout.Create(
						new Rect(Vector2.zero, ORKCore.Instance.DefaultScreenSize));
					guibox.Layout = layout;
					layout.UpdatePlacement();
				}
			}
			else if(HUDType.TurnOrder == settings.type)
			{
				// Turn order HUDs follow the same layout rule as combatant HUDs, reading the
				// layout type and layout from their own settings.
				TurnOrderHUDSetting setting = (TurnOrderHUDSetting)this.settings.settings;
				if(HUDLayoutType.Layout == setting.layout.type)
				{
					GUIBaseLayout layout = setting.layout.layout.Create(
						new Rect(Vector2.zero, ORKCore.Instance.DefaultScreenSize));
					guibox.Layout = layout;
					layout.UpdatePlacement();
				}
			}
			else if(HUDType.Console == settings.type)
			{
				ORK.Game.Console.Clear();
				for(int i = 0; i < this.textLines; ++i)
				{
					ORK.Game.Console.AddLine("Console line " + i, 0);
				}
			}
			else if(HUDType.LatestTurn == settings.type)
			{
				LatestTurnHUDSetting setting = (LatestTurnHUDSetting)this.settings.settings;
				// Latest-turn HUDs decide with a useLayout flag instead of a layout type. When the
				// flag is set, the layout is created, assigned and placed the same way as above.
				if(setting.useLayout)
				{
					GUIBaseLayout layout = setting.layout.Create(
						new Rect(Vector2.zero, ORKCore.Instance.DefaultScreenSize));
					guibox.Layout = layout;
					layout.UpdatePlacement();
				}
			}
			return guibox;
		}
		#endregion
		#region WYSIWYG

		/// <summary>
		/// Show the WYSIWYG editing toolbar.
		/// </summary>
		/// <param name="baseEditor">Base editor.</param>
		public override void ShowToolbar(BaseEditor baseEditor)
		{
			// The popup writes straight into elementEditing. ShowWYSIWYG reads that field on its
			// next call to decide which rectangles to expose.
			ORKEditor.EnumPopup<HUDElementEditing>("Editable Settings", ref this.elementEditing,
				"Select which parts of the HUD will be editable in the GUI editor:\n"
				+ "- Element Bounds: The position and size of the HUD elements.\n"
				+ "- Element BG Images: The position and size of the HUD elements background images.\n"
				+ "- Element Contents: The position, size and offsets of HUD elements contents.\n"
				+ "- HUD Images: The background and foreground image position and size of the HUD.",
				"", null, baseEditor);
			
			EditorGUILayout.Separator();
			
			// In HUDImages mode none of the padding, element, console or portrait options apply,
			// so the rest of the toolbar is hidden.
			if(HUDElementEditing.HUDImages != this.elementEditing)
			{
				ORKEditor.ToggleButton("Padding", ref this.showBoxPadding,
					"Show the padding bounds of the GUI box.");
				EditorGUILayout.Separator();
				
				// Console HUDs offer no element selection. Instead there is a Text toggle that,
				// when on, also shows a slider limiting textLines to 0–20. A new line count only
				// appears in the preview once CreateBox runs again, because that is where
				// textLines is read.
				if(HUDType.Console == this.settings.type)
				{
					if(this.changeTextLines)
					{
						ORKEditor.ToggleButton("Text", ref this.changeTextLines,
							"Change the text lines.");
						ORKEditor.BeginSetting("Text Lines");
						ORKEditor.Label("Text Lines");
						this.textLines = EditorGUILayout.IntSlider(
							this.textLines, 0, 20, ORKEditor.W_MEDIUM_BUTTON);
						ORKEditor.EndSetting("Text Lines",
							"Set the number of text lines displayed in the console.");
					}
					else
					{
						ORKEditor.ToggleButton("Text", ref this.changeTextLines,
							"Change the text lines.");
					}
				}
				else
				{
					ORKEditor.ToggleButton("Single Element", ref singleElement,
						"Edit only a single element at a time.");
					if(this.singleElement)
					{
						// The popup lists "Element 0" up to "Element n-1" using GetElementCount.
						// For example, 3 elements produce three entries.
						string[] list = new string[this.GetElementCount()];
						for(int i = 0; i < list.Length; ++i)
						{
							list[i] = "Element " + i;
						}
						if(list.Length > 0)
						{
							ORKEditor.NoTitlePopup("Element Selection", ref this.elementIndex, list,
								"Select the element that will be edited.");
						}
						// The index is clamped after the popup. If the element array shrank, for
						// example elementIndex 4 with only 3 elements, it resets to 0 instead of
						// pointing past the end.
						if(this.elementIndex < 0
							|| this.elementIndex >= list.Length)
						{
							this.elementIndex = 0;
						}
					}
					
					EditorGUILayout.Separator();
					if(HUDElementEditing.ElementContents == this.elementEditing)
					{
						// These two toggles only matter to ShowControlElements in contents mode.
						// They switch between the pressed and normal image rects and show the axis
						// radius handle.
						if(HUDType.Control == this.settings.type)
						{
							// show pressed
							ORKEditor.ToggleButton("Pressed", ref this.showPressed,
								"Show the pressed button image.");
							ORKEditor.ToggleButton("Axis Radius", ref this.showAxisRadius,
								"Show the maximum distance to the axis center for"
								+ " 'Axis' and 'Joystick' type control elements.");
						}
						else if(HUDType.Navigation == this.settings.type
							&& this.singleElement && this.elementIndex >= 0)
						{
							// Label selection needs a chosen element, so it appears only when
							// Single Element is on and elementIndex is inside the navigation
							// element array. The label list is sized from that element's content
							// array, and labelIndex is clamped the same way as elementIndex.
							NavigationHUDSetting setting = (NavigationHUDSetting)
								this.settings.settings;
							if(this.elementIndex < setting.element.Length)
							{
								string[] list = new string[setting.element[this.elementIndex].content.Length];
								for(int i = 0; i < list.Length; ++i)
								{
									list[i] = "Label " + i;
								}
								if(list.Length > 0)
								{
									ORKEditor.NoTitlePopup("Label Selection", ref this.labelIndex, list,
										"Select the label of the navigation element that will be edited.");
								}
								if(this.labelIndex < 0
									|| this.labelIndex >= list.Length)
								{
									this.labelIndex = 0;
								}
							}
						}
					}
					else
					{
						// Outside contents mode, the three combatant-based HUD types offer a
						// Portrait toggle. ShowWYSIWYG handles the portrait before any element
						// when this toggle is on.
						if(HUDType.Combatant == this.settings.type
							|| HUDType.TurnOrder == this.settings.type
							|| HUDType.LatestTurn == this.settings.type)
						{
							// show portrait
							ORKEditor.ToggleButton("Portrait", ref this.showPortrait,
								"Show the portrait position.\nThe position can be changed when the"
								+ " HUD uses it's own portrait position.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the WYSIWYG GUI.
		/// </summary>
		public override void ShowWYSIWYG(bool forceSize, bool allWires)
		{
			// The origin is taken from the parent's live preview box and then shifted through
			// GetRectAnchor by the negative box size for the box anchor. Every relative rect in
			// the helpers below is offset from the resulting x and y.
			this.tmpBoxBounds = this.parentEditor.Box.bounds;
			GUIHelper.GetRectAnchor(ref this.tmpBoxBounds,
				-this.tmpBoxBounds.width, -this.tmpBoxBounds.height, this.guiBoxSettings.boxAnchor);
			
			if(HUDElementEditing.HUDImages == this.elementEditing)
			{
				// HUD images are positioned against the unpadded box, because padding is only
				// added further down in the else branch.
				this.ShowImages(this.GetImageSettings(), allWires);
			}
			else
			{
				// show portraits
				bool stop = false;
				// The portrait is handled before the elements. If ShowPortraitPosition reports an
				// interaction, stop stays true and padding and all element handling are skipped
				// for this pass.
				if(this.showPortrait)
				{
					if(HUDType.Combatant == this.settings.type)
					{
						CombatantHUDSetting setting = (CombatantHUDSetting)this.settings.settings;
						if(setting.showPortrait)
						{
							// The position comes from the HUD's own portraitPosition when
							// ownPortraitPosition is set. Otherwise it comes from the GUI box's
							// position when the box has its own, and otherwise from the global
							// menu settings. The HUD's own flag is also passed as the first
							// argument, and the unpadded box bounds are used.
							stop = this.ShowPortraitPosition(
								setting.ownPortraitPosition,
								setting.ownPortraitPosition
									? setting.portraitPosition
									: this.guiBoxSettings.ownPortraitPosition
									? this.guiBoxSettings.portraitPosition
									: ORK.MenuSettings.portraitPosition,
								this.tmpBoxBounds);
						}
					}
					else if(HUDType.TurnOrder == this.settings.type)
					{
						TurnOrderHUDSetting setting = (TurnOrderHUDSetting)this.settings.settings;
						if(setting.showPortrait)
						{
							stop = this.ShowPortraitPosition(
								setting.ownPortraitPosition,
								setting.ownPortraitPosition
									? setting.portraitPosition
									: this.guiBoxSettings.ownPortraitPosition
									? this.guiBoxSettings.portraitPosition
									: ORK.MenuSettings.portraitPosition,
								this.tmpBoxBounds);
						}
					}
					else if(HUDType.LatestTurn == this.settings.type)
					{
						LatestTurnHUDSetting setting = (LatestTurnHUDSetting)this.settings.settings;
						if(setting.showPortrait)
						{
							stop = this.ShowPortraitPosition(
								setting.ownPortraitPosition,
								setting.ownPortraitPosition
									? setting.portraitPosition
									: this.guiBoxSettings.ownPortraitPosition
									? this.guiBoxSettings.portraitPosition
									: ORK.MenuSettings.portraitPosition,
								this.tmpBoxBounds);
						}
					}
				}
				if(!stop)
				{
					// Padding is added only here, after the portrait step. Element rects are
					// therefore relative to the padded inner area, and portrait rects to the
					// unpadded box. For example, a box origin of (100,50) with padding (10,5,10,5)
					// gives an element origin of (110,55).
					this.tmpBoxBounds.x += this.guiBoxSettings.boxPadding.x;
					this.tmpBoxBounds.y += this.guiBoxSettings.boxPadding.y;
					
					if(this.showBoxPadding)
					{
						// The padding rect's x and y are already shifted. Its width loses padding
						// x and z, and its height loses y and w, so a 300x200 box with padding
						// (10,5,10,5) shows a 280x190 red rect.
						Rect r1 = this.tmpBoxBounds;
						r1.width -= this.guiBoxSettings.boxPadding.x
							+ this.guiBoxSettings.boxPadding.z;
						r1.height -= this.guiBoxSettings.boxPadding.y
							+ this.guiBoxSettings.boxPadding.w;
						this.parentEditor.ShowBounds(r1, "Box Padding", Color.red);
					}
					
					// The element array is taken from the settings object that matches the HUD
					// type. Timebar and Console have no branch here, so outside HUDImages mode
					// nothing beyond the padding rect is drawn for them.
					HUDElement[] element;
					if(this.settings.type == HUDType.Information)
					{
						element = ((InformationHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.Interaction == this.settings.type)
					{
						element = ((InteractionHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.Combatant == this.settings.type)
					{
						element = ((CombatantHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.TurnOrder == this.settings.type)
					{
						element =  ((TurnOrderHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.Control == this.settings.type)
					{
						// Control elements use their stored bounds directly rather than
						// GetBoundsFinal, and they carry extra axis and image rects, so they go
						// through their own helper.
						stop = this.ShowControlElements(
							((ControlHUDSetting)this.settings.settings).element, allWires);
					}
					else if(HUDType.Navigation == this.settings.type)
					{
						// Navigation works on the live entries of the preview box content rather
						// than on the settings array. Each entry carries runtime bounds that
						// ShowNavigationElements compares against the stored bounds. If the box
						// content is of another type, nothing is shown.
						if(this.parentEditor.Box.Content
							is NavigationHUDContent)
						{
							stop = this.ShowNavigationElements(
								((NavigationHUDContent)this.parentEditor.Box.Content).Content,
								allWires);
						}
					}
					else if(HUDType.Tooltip == this.settings.type)
					{
						element = ((TooltipHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.Quest == this.settings.type)
					{
						element = ((QuestHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.LatestTurn == this.settings.type)
					{
						element = ((LatestTurnHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
					else if(HUDType.Object == this.settings.type)
					{
						element = ((ObjectHUDSetting)this.settings.settings).element;
						stop = this.ShowElements(element, allWires);
					}
				}
			}
		}

		/// <summary>
		/// Shows the settings GUI.
		/// </summary>
		/// <param name="baseEditor">Base editor.</param>
		public override void ShowSettings(BaseEditor baseEditor)
		{
			// automate settings
			EditorAutomation.Automate(this.settings, baseEditor);
		}
		
		/// <summary>
		/// Shows the elements.
		/// </summary>
		/// <returns><c>true</c>, if elements was shown, <c>false</c> otherwise.</returns>
		/// <param name="element">Elements.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		private bool ShowElements(HUDElement[] element, bool allWires)
		{
			if(element != null && element.Length > 0)
			{
				// lastBounds is the padded inner area placed at 0,0. For example, a 300x200 box
				// with padding (10,5,10,5) gives (0,0,280,190). Every element's final bounds are
				// resolved against this rect.
				Rect lastBounds = new Rect(0, 0,
					this.tmpBoxBounds.width - (this.guiBoxSettings.boxPadding.x + this.guiBoxSettings.boxPadding.z),
					this.tmpBoxBounds.height - (this.guiBoxSettings.boxPadding.y + this.guiBoxSettings.boxPadding.w));
				Rect[] bounds = new Rect[element.Length];
				
				for(int i = 0; i < element.Length; ++i)
				{
					// Each element is resolved against the inner area and the previous element's
					// final rect, with element 0 using the inner area for both. The bounds
					// therefore have to be computed in order, from the first element up.
					bounds[i] = element[i].bounds.GetBoundsFinal(lastBounds,
						i > 0 ? bounds[i - 1] : lastBounds);
					// In single-element mode the other elements are only skipped for drawing.
					// Their bounds were still computed above, so the chain leading to the selected
					// element stays correct.
					if(!this.singleElement || this.elementIndex == i)
					{
						if(HUDElementEditing.ElementBounds == this.elementEditing)
						{
							// The element rect is moved into screen space for the interaction and
							// moved back before it is compared and stored.
							Rect r1 = bounds[i];
							r1.x += this.tmpBoxBounds.x;
							r1.y += this.tmpBoxBounds.y;
							if(this.RectInteraction(ref r1, "Element Bounds " + i, Color.green, allWires))
							{
								r1.x -= this.tmpBoxBounds.x;
								r1.y -= this.tmpBoxBounds.y;

								// SetBounds runs only on a real change and is given the same two
								// reference rects used for resolving. The final rect is then
								// recomputed, so the label shows what GetBoundsFinal now produces
								// rather than the raw dragged rect.
								if(r1 != bounds[i])
								{
									element[i].bounds.SetBounds(r1, lastBounds,
										i > 0 ? bounds[i - 1] : lastBounds);
									
									bounds[i] = element[i].bounds.GetBoundsFinal(lastBounds,
										i > 0 ? bounds[i - 1] : lastBounds);
								}
								GUI.Label(new Rect(Event.current.mousePosition.x,
									Event.current.mousePosition.y, 500, 20),
									bounds[i].ToString());
								// Returning true ends the whole pass, so only one rectangle is
								// handled while an interaction is reported. Later elements are
								// neither resolved nor drawn this time.
								return true;
							}
						}
						else if(HUDElementEditing.ElementBGImages == this.elementEditing)
						{
							if(element[i].showBackground)
							{
								// Background image bounds are stored relative to the element. Both
								// the box origin and the element's final position are added for
								// display and subtracted before storing.
								Rect r2 = element[i].bg.bounds;
								r2.x += this.tmpBoxBounds.x + bounds[i].x;
								r2.y += this.tmpBoxBounds.y + bounds[i].y;
								
								if(this.RectInteraction(ref r2, "Background Image Bounds " + i,
									Color.green, allWires))
								{
									r2.x -= this.tmpBoxBounds.x + bounds[i].x;
									r2.y -= this.tmpBoxBounds.y + bounds[i].y;
									element[i].bg.bounds = r2;
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].bg.bounds.ToString());
									return true;
								}
							}
						}
						else if(HUDElementEditing.ElementContents == this.elementEditing)
						{
							// Only HUDStatus elements have editable contents. Any other element
							// type is passed over in this mode, and the loop continues with the
							// next element.
							if(element[i] is HUDStatus
								&& this.ShowStatusElement(element[i] as HUDStatus,
									bounds[i], allWires, i))
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Shows the control elements.
		/// </summary>
		/// <returns><c>true</c>, if control elements was shown, <c>false</c> otherwise.</returns>
		/// <param name="element">Elements.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		private bool ShowControlElements(HUDControl[] element, bool allWires)
		{
			if(element != null && element.Length > 0)
			{
				for(int i = 0; i < element.Length; ++i)
				{
					if(!this.singleElement || this.elementIndex == i)
					{
						if(HUDElementEditing.ElementBounds == this.elementEditing)
						{
							// Control bounds are stored relative to the padded box origin, without
							// any chaining to previous elements.
							Rect r1 = element[i].bounds;
							r1.x += this.tmpBoxBounds.x;
							r1.y += this.tmpBoxBounds.y;
							if(this.RectInteraction(ref r1, "Element Bounds " + i, Color.green, allWires))
							{
								r1.x -= this.tmpBoxBounds.x;
								r1.y -= this.tmpBoxBounds.y;
								
								element[i].bounds = r1;
								GUI.Label(new Rect(Event.current.mousePosition.x,
									Event.current.mousePosition.y, 500, 20),
									element[i].bounds.ToString());

								return true;
							}
						}
						else if(HUDElementEditing.ElementBGImages == this.elementEditing)
						{
							if(element[i].showBackground)
							{
								Rect r2 = element[i].bg.bounds;
								// The background rect sits inside the element, so its screen
								// position is the box origin plus the element's stored position.
								r2.x += this.tmpBoxBounds.x + element[i].bounds.x;
								r2.y += this.tmpBoxBounds.y + element[i].bounds.y;
								
								if(this.RectInteraction(ref r2, "Background Image Bounds " + i,
									Color.green, allWires))
								{
									r2.x -= this.tmpBoxBounds.x + element[i].bounds.x;
									r2.y -= this.tmpBoxBounds.y + element[i].bounds.y;
									element[i].bg.bounds = r2;
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].bg.bounds.ToString());
									return true;
								}
							}
						}
						else if(HUDElementEditing.ElementContents == this.elementEditing)
						{
							// offset for rect positions
							Vector2 normalOffset = Vector2.zero;
							
							// Axis and Joystick elements get a red handle four grid cells square
							// at axisCenter; with gridSize 10 it is 40x40. The handle is only
							// moved, not resized, and its top-left is stored as axisCenter
							// relative to the element.
							if(HUDControlType.Axis == element[i].type
								|| HUDControlType.Joystick == element[i].type)
							{
								Rect r1 = new Rect(element[i].axisCenter.x, element[i].axisCenter.y,
									this.parentEditor.gridSize * 4, this.parentEditor.gridSize * 4);
								r1.x += this.tmpBoxBounds.x + element[i].bounds.x;
								r1.y += this.tmpBoxBounds.y + element[i].bounds.y;
								if(MoveRectInteraction(ref r1, "Axis Center " + i, Color.red, allWires))
								{
									element[i].axisCenter.x = r1.x - this.tmpBoxBounds.x
										- element[i].bounds.x;
									element[i].axisCenter.y = r1.y - this.tmpBoxBounds.y
										- element[i].bounds.y;
									
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].axisCenter.ToString());
									return true;
								}
								else
								{
									// When the handle is not being dragged, axisCenter becomes the
									// offset for the radius disc and the button image rects. Those
									// rects are then relative to the axis center for Axis and
									// Joystick types, and to the element itself for other types,
									// where the offset stays zero.
									normalOffset = element[i].axisCenter;
								}
								
								if(this.showAxisRadius)
								{
									// Handles.color is saved and restored around the disc, so the
									// red color does not carry over into later handle drawing.
									Color c = Handles.color;
									Handles.color = Color.red;
									Handles.DrawWireDisc(new Vector3(this.tmpBoxBounds.x + element[i].bounds.x
										+ normalOffset.x, this.tmpBoxBounds.y + element[i].bounds.y
										+ normalOffset.y, 0), Vector3.forward, element[i].maxDist);
									Handles.color = c;
									
									// r1 is reused here. Its width carries maxDist into
									// SpacingInteraction, and the resulting width is written back
									// as the new maxDist.
									r1.width = element[i].maxDist;
									if(this.SpacingInteraction(ref r1, "Axis Radius " + i, Color.red, true, allWires))
									{
										element[i].maxDist = r1.width;
										GUI.Label(new Rect(Event.current.mousePosition.x,
											Event.current.mousePosition.y, 500, 20),
											element[i].maxDist.ToString());
										return true;
									}
								}
							}
							// With Pressed on, only the pressed image rect is editable, and only
							// for elements that use one; an element without usePressed shows
							// nothing while Pressed is on. With Pressed off, the normal image rect
							// is edited instead.
							if(element[i].usePressed && this.showPressed)
							{
								Rect pImgBounds = element[i].pImgBounds;
								pImgBounds.x += (this.tmpBoxBounds.x + element[i].bounds.x)
									+ normalOffset.x;
								pImgBounds.y += (this.tmpBoxBounds.y + element[i].bounds.y)
									+ normalOffset.y;
								
								if(this.RectInteraction(ref pImgBounds, "Pressed Button Bounds " + i,
									Color.green, allWires))
								{
									pImgBounds.x -= (this.tmpBoxBounds.x + element[i].bounds.x)
										+ normalOffset.x;
									pImgBounds.y -= (this.tmpBoxBounds.y + element[i].bounds.y)
										+ normalOffset.y;
									
									element[i].pImgBounds = pImgBounds;
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].pImgBounds.ToString());
									return true;
								}
							}
							else if(!this.showPressed)
							{
								// The normal image rect is offset by the box origin, the element
								// position and the axis offset, and those same amounts are removed
								// before it is stored.
								Rect imgBounds = element[i].imgBounds;
								imgBounds.x += (this.tmpBoxBounds.x + element[i].bounds.x)
									+ normalOffset.x;
								imgBounds.y += (this.tmpBoxBounds.y + element[i].bounds.y)
									+ normalOffset.y;
								
								if(this.RectInteraction(ref imgBounds, "Button Bounds " + i,
									Color.green, allWires))
								{
									imgBounds.x -= (this.tmpBoxBounds.x + element[i].bounds.x)
										+ normalOffset.x;
									imgBounds.y -= (this.tmpBoxBounds.y + element[i].bounds.y)
										+ normalOffset.y;
									
									element[i].imgBounds = imgBounds;
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].imgBounds.ToString());
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the navigation elements.
		/// </summary>
		/// <returns><c>true</c>, if control elements was shown, <c>false</c> otherwise.</returns>
		/// <param name="element">Elements.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		private bool ShowNavigationElements(List<KeyValuePair<Vector2, MultiNavigationHUDContent>> element,
			bool allWires)
		{
			if(element != null && element.Count > 0)
			{
				NavigationHUDSetting setting = (NavigationHUDSetting)this.settings.settings;
				for(int i = 0; i < element.Count; ++i)
				{
					// In single-element mode an entry is matched by reference: it is shown when
					// its setting is the same object as the selected settings element. If
					// elementIndex is out of range, nothing is shown at all.
					if(!this.singleElement || (this.elementIndex >= 0
						&& this.elementIndex < setting.element.Length
						&& setting.element[this.elementIndex] == element[i].Value.setting))
					{
						if(HUDElementEditing.ElementBounds == this.elementEditing)
						{
							// diff is how far the runtime bounds sit from the stored bounds. It is
							// added for display and removed before writing, so only the stored
							// setting bounds change. For example, stored x 20 and runtime x 50
							// give a diff of 30, and dragging to screen x box.x+60 stores 30.
							Vector2 diff = new Vector2(element[i].Value.bounds.x
								- element[i].Value.setting.bounds.x,
								element[i].Value.bounds.y - element[i].Value.setting.bounds.y);
							Rect r1 = element[i].Value.setting.bounds;
							r1.x += this.tmpBoxBounds.x + diff.x;
							r1.y += this.tmpBoxBounds.y + diff.y;
							
							// snap to grid off for this element
							bool snap = this.parentEditor.snapToGrid;
							this.parentEditor.snapToGrid = false;
							
							if(this.RectInteraction(ref r1, "Element Bounds " + i, Color.green, allWires))
							{
								r1.x -= this.tmpBoxBounds.x + diff.x;
								r1.y -= this.tmpBoxBounds.y + diff.y;
								
								element[i].Value.setting.bounds = r1;

								// Snapping is restored here when the drag returns true, and after
								// the interaction check otherwise.
								if(snap)
								{
									this.parentEditor.snapToGrid = true;
									// Snapping is applied to the stored rect in settings
									// coordinates, after the screen offsets have been removed,
									// instead of during the screen-space interaction.
									this.parentEditor.SnapToGrid(ref element[i].Value.setting.bounds);
								}

								GUI.Label(new Rect(Event.current.mousePosition.x,
									Event.current.mousePosition.y, 500, 20),
									element[i].Value.setting.bounds.ToString());
								return true;
							}
							this.parentEditor.snapToGrid = snap;
						}
						else if(HUDElementEditing.ElementBGImages == this.elementEditing)
						{
							// Background bounds are only editable for entries whose setting has
							// showBackground enabled. Entries without it are skipped in this mode.
							if(element[i].Value.setting.showBackground)
							{
								Vector2 diff = new Vector2(element[i].Value.bounds.x
									- element[i].Value.setting.bounds.x,
									element[i].Value.bounds.y - element[i].Value.setting.bounds.y);
								
								// The background rect sits inside the element. Its origin is the
								// box origin plus the stored element position plus diff.
								Rect r2 = element[i].Value.setting.bg.bounds;
								r2.x += this.tmpBoxBounds.x + element[i].Value.setting.bounds.x + diff.x;
								r2.y += this.tmpBoxBounds.y + element[i].Value.setting.bounds.y + diff.y;
								
								// snap to grid off for this element
								bool snap = this.parentEditor.snapToGrid;
								this.parentEditor.snapToGrid = false;
								
								if(this.RectInteraction(ref r2, "Background Image Bounds " + i,
									Color.green, allWires))
								{
									r2.x -= this.tmpBoxBounds.x + element[i].Value.setting.bounds.x + diff.x;
									r2.y -= this.tmpBoxBounds.y + element[i].Value.setting.bounds.y + diff.y;
									
									element[i].Value.setting.bg.bounds = r2;
									
									if(snap)
									{
										this.parentEditor.snapToGrid = true;
										// As with element bounds, the snap is applied to the
										// stored background rect after conversion back to
										// element-relative coordinates.
										this.parentEditor.SnapToGrid(ref element[i].Value.setting.bg.bounds);
									}
									
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].Value.setting.bg.bounds.ToString());
									return true;
								}
								this.parentEditor.snapToGrid = snap;
							}
						}
						else if(HUDElementEditing.ElementContents == this.elementEditing)
						{
							// Label editing needs Single Element on and a labelIndex that fits
							// this entry's content array. The same labelIndex is used for every
							// matched entry.
							if(this.singleElement && this.labelIndex >= 0
								&& this.labelIndex < element[i].Value.setting.content.Length)
							{
								Vector2 diff = new Vector2(element[i].Value.bounds.x
									- element[i].Value.setting.bounds.x,
									element[i].Value.bounds.y - element[i].Value.setting.bounds.y);
								Rect r1 = element[i].Value.setting.bounds;
								r1.x += this.tmpBoxBounds.x + diff.x;
								r1.y += this.tmpBoxBounds.y + diff.y;
								
								// element bounds
								this.parentEditor.ShowBounds(r1, "Element Bounds", Color.red);
								
								// r1 is reused for the label rect, which is stored relative to the
								// element. It is placed at the box origin plus the element's
								// stored position plus diff.
								r1 = element[i].Value.setting.content[this.labelIndex].bounds;
								r1.x += this.tmpBoxBounds.x + element[i].Value.setting.bounds.x + diff.x;
								r1.y += this.tmpBoxBounds.y + element[i].Value.setting.bounds.y + diff.y;
								
								// snap to grid off for this element
								bool snap = this.parentEditor.snapToGrid;
								this.parentEditor.snapToGrid = false;
								
								// area for the measurements
								Rect area = new Rect(0, 0, element[i].Value.setting.bounds.width,
									element[i].Value.setting.bounds.height);

								// Besides the label rect, RelativeRectInteraction receives the
								// label's anchor and relativeTo, plus an area of the element's
								// width and height at 0,0. Placement and measurements are
								// therefore taken inside the element.
								if(this.RelativeRectInteraction(ref r1,
									"Label Bounds " + this.labelIndex,
									element[i].Value.setting.content[this.labelIndex].anchor, Color.green,
									true, element[i].Value.setting.content[this.labelIndex].relativeTo,
									area, TextAnchor.UpperLeft, allWires))
								{
									r1.x -= this.tmpBoxBounds.x + element[i].Value.setting.bounds.x
										+ diff.x;
									r1.y -= this.tmpBoxBounds.y + element[i].Value.setting.bounds.y
										+ diff.y;

									element[i].Value.setting.content[this.labelIndex].bounds = r1;
									
									if(snap)
									{
										this.parentEditor.snapToGrid = true;
										// The label rect is snapped in element-relative
										// coordinates, after the screen and element offsets have
										// been removed.
										this.parentEditor.SnapToGrid(ref element[i].Value.setting.content[this.labelIndex].bounds);
									}
									
									GUI.Label(new Rect(Event.current.mousePosition.x,
										Event.current.mousePosition.y, 500, 20),
										element[i].Value.setting.content[this.labelIndex].bounds.ToString());
									return true;
								}
								this.parentEditor.snapToGrid = snap;
							}
						}
					}
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Shows the state element.
		/// </summary>
		/// <returns><c>true</c>, if state element was shown, <c>false</c> otherwise.</returns>
		/// <param name="element">Status element.</param>
		/// <param name="elementBounds">Element bounds.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		/// <param name="i">The index of the element.</param>
		bool ShowStatusElement(HUDStatus element, Rect elementBounds, bool allWires, int i)
		{
			// Each status type sends its list settings to the list helpers, with a flag saying
			// whether that part is in use. The || short-circuits, so the size handle is only
			// checked when neither offset handle reported an interaction.
			if(HUDStatusType.Status == element.type)
			{
				// A status list counts as a list whenever listValues is any nonzero enum value,
				// and only then are its offset handles shown.
				return this.ShowListOffset(0 != (int)element.status.listValues, ref element.status.off,
					elementBounds, allWires, i);
			}
			else if(HUDStatusType.Effect == element.type)
			{
				// Effect offsets are shown unless only one effect is displayed. Cell size is shown
				// only when the list is shown and setCellSize is on.
				return this.ShowListOffset(!element.effect.one, ref element.effect.spacing, elementBounds,
					allWires, i) ||
					this.ShowListSize(!element.effect.one && element.effect.setCellSize,
					ref element.effect.cellSize, elementBounds, allWires, i);
			}
			else if(HUDStatusType.Attribute == element.type)
			{
				// Attack attributes, and likewise defence attributes and resistances below, show
				// offsets when list is on. They show a size handle only when setSize is also on.
				return this.ShowListOffset(element.atkAttr.list, ref element.atkAttr.off, elementBounds,
					allWires, i) ||
					this.ShowListSize(element.atkAttr.list && element.atkAttr.setSize,
					ref element.atkAttr.size, elementBounds, allWires, i);
			}
			else if(HUDStatusType.Defend == element.type)
			{
				return this.ShowListOffset(element.defAttr.list, ref element.defAttr.off, elementBounds,
					allWires, i) ||
					this.ShowListSize(element.defAttr.list && element.defAttr.setSize,
					ref element.defAttr.size, elementBounds, allWires, i);
			}
			else if(HUDStatusType.Resistance == element.type)
			{
				return this.ShowListOffset(element.defID.list, ref element.defID.off, elementBounds,
					allWires, i) ||
					this.ShowListSize(element.defID.list && element.defID.setSize,
					ref element.defID.size, elementBounds, allWires, i);
			}
			else if(HUDStatusType.Portrait == element.type)
			{
				// The element rect is moved to screen space. A portrait rect is then built at the
				// stored position, sized by imageSize or a 100x100 default, placed from the
				// relativeTo point of the element, and shifted by its anchor.
				Rect entryBounds = elementBounds;
				entryBounds.x += this.tmpBoxBounds.x;
				entryBounds.y += this.tmpBoxBounds.y;
				
				Rect portraitBounds = new Rect(element.portrait.position.x,
					element.portrait.position.y,
					element.portrait.setSize ? element.portrait.imageSize.x : 100f,
					element.portrait.setSize ? element.portrait.imageSize.y : 100f);
				Vector2 relPos = GUIHelper.GetRectAnchor(entryBounds, element.portrait.relativeTo);
				portraitBounds.x += relPos.x;
				portraitBounds.y += relPos.y;
				
				GUIHelper.GetRectAnchor(ref portraitBounds, -portraitBounds.width,
					-portraitBounds.height, element.portrait.anchor);
				
				// With setSize the portrait can be resized; without it the portrait can only be
				// moved, because the 100x100 default is never stored. Since && binds tighter than
				// ||, exactly one of the two interactions is tried.
				if(element.portrait.setSize && RectInteraction(ref portraitBounds,
					"Portrait Bounds " + i, Color.green, allWires)
						|| (!element.portrait.setSize && MoveRectInteraction(ref portraitBounds,
							"Portrait Position " + i, Color.green, allWires)))
				{
					// The conversion runs in reverse. The anchor shift is removed first, then the
					// relativeTo offset recomputed from the entry bounds, which leaves the
					// position relative to the element.
					GUIHelper.GetRectAnchorReverse(ref portraitBounds, -portraitBounds.width,
						-portraitBounds.height, element.portrait.anchor);
					
					relPos = GUIHelper.GetRectAnchor(entryBounds, element.portrait.relativeTo);
					portraitBounds.x -= relPos.x;
					portraitBounds.y -= relPos.y;
					
					element.portrait.position.x = portraitBounds.x;
					element.portrait.position.y = portraitBounds.y;
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20),
						element.portrait.position.ToString());
					
					// The size is only written back when setSize is on. In that case a second
					// label just below the first shows the new image size.
					if(element.portrait.setSize)
					{
						element.portrait.imageSize.x = portraitBounds.width;
						element.portrait.imageSize.y = portraitBounds.height;
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y + 20, 500, 20),
							element.portrait.imageSize.ToString());
					}
					
					return true;
				}
			}
			else if(HUDStatusType.Button == element.type)
			{
				// Shortcut buttons always expose the spacing handles. Their cell size is only
				// exposed when setCellSize is on.
				return this.ShowListOffset(true, ref element.shortcut.spacing, elementBounds,
					allWires, i) ||
					this.ShowListSize(element.shortcut.setCellSize, ref element.shortcut.cellSize,
					elementBounds, allWires, i);
			}
			return false;
		}
		
		/// <summary>
		/// Shows the HUD images.
		/// </summary>
		/// <param name="image">Image.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		void ShowImages(HUDImageSettings image, bool allWires)
		{
			// Unlike the element helpers, this one does not return on an interaction, so every
			// image is still handled after one is edited. Relative images are offset from the
			// relativeTo anchor point of the unpadded box bounds, and non-relative ones are passed
			// in without any box offset.
			if(image != null)
			{
				// background images
				for(int i = 0; i < image.backgroundImage.Length; ++i)
				{
					Rect r1 = image.backgroundImage[i].bounds;
					if(image.backgroundImage[i].isRelative)
					{
						Vector2 relDiff = GUIHelper.GetRectAnchor(this.tmpBoxBounds,
							image.backgroundImage[i].relativeTo);
						r1.x += relDiff.x;
						r1.y += relDiff.y;
					}
					
					if(this.RectInteraction(ref r1, "Background Image" + i + " Bounds ",
						Color.green, allWires))
					{
						if(image.backgroundImage[i].isRelative)
						{
							// The relative offset is recomputed from tmpBoxBounds before storing,
							// so the saved bounds are again relative to the chosen anchor point.
							Vector2 relDiff = GUIHelper.GetRectAnchor(this.tmpBoxBounds,
								image.backgroundImage[i].relativeTo);
							
							r1.x -= relDiff.x;
							r1.y -= relDiff.y;
						}
						image.backgroundImage[i].bounds = r1;

						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20),
							image.backgroundImage[i].bounds.ToString());
					}
				}
				
				// foreground images
				for(int i = 0; i < image.foregroundImage.Length; ++i)
				{
					// Foreground images follow the same relative or non-relative rule as the
					// background images above.
					Rect r1 = image.foregroundImage[i].bounds;
					if(image.foregroundImage[i].isRelative)
					{
						Vector2 relDiff = GUIHelper.GetRectAnchor(this.tmpBoxBounds,
							image.foregroundImage[i].relativeTo);
						r1.x += relDiff.x;
						r1.y += relDiff.y;
					}
					
					if(this.RectInteraction(ref r1, "Foreground Image " + i + " Bounds ",
						Color.green, allWires))
					{
						if(image.foregroundImage[i].isRelative)
						{
							Vector2 relDiff = GUIHelper.GetRectAnchor(this.tmpBoxBounds,
								image.foregroundImage[i].relativeTo);
							
							r1.x -= relDiff.x;
							r1.y -= relDiff.y;
						}
						image.foregroundImage[i].bounds = r1;
						
						GUI.Label(new Rect(Event.current.mousePosition.x,
							Event.current.mousePosition.y, 500, 20),
							image.foregroundImage[i].bounds.ToString());
					}
				}
			}
		}
		
		
		/// <summary>
		/// Shows the bar bounds.
		/// </summary>
		/// <returns><c>true</c>, if bar bounds was shown, <c>false</c> otherwise.</returns>
		/// <param name="useBar">Value.</param>
		/// <param name="barBounds">Bounds.</param>
		/// <param name="elementBounds">Element bounds.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		/// <param name="i">The index of the element.</param>
		bool ShowBarBounds(bool useBar, ref Rect barBounds, Rect elementBounds, bool allWires, int i)
		{
			// The bar rect is stored relative to the element. It is only shown when useBar is set,
			// moved to screen space by the box origin plus the element position, and written back
			// in relative form after an interaction.
			if(useBar)
			{
				Rect r = barBounds;
				r.x += this.tmpBoxBounds.x + elementBounds.x;
				r.y += this.tmpBoxBounds.y + elementBounds.y;
				if(this.RectInteraction(ref r, "Bar Bounds " + i, Color.green, allWires))
				{
					r.x -= this.tmpBoxBounds.x + elementBounds.x;
					r.y -= this.tmpBoxBounds.y + elementBounds.y;
					barBounds = r;
					
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20), barBounds.ToString());
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Shows the offset.
		/// </summary>
		/// <returns><c>true</c>, if offset was shown, <c>false</c> otherwise.</returns>
		/// <param name="list">State list.</param>
		/// <param name="offset">Offset.</param>
		/// <param name="elementBounds">Element bounds.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		/// <param name="i">The index of the element.</param>
		bool ShowListOffset(bool list, ref Vector2 offset, Rect elementBounds, bool allWires, int i)
		{
			// Offset X is a horizontal spacing handle that starts at the element's right edge and
			// is offset.x wide. For example, an element at x 10 with width 80 and offset.x 5 puts
			// the handle at box.x+90, 5 wide.
			if(list)
			{
				// offset X
				Rect r = elementBounds;
				r.x += this.tmpBoxBounds.x + elementBounds.width;
				r.y += this.tmpBoxBounds.y;
				r.width = offset.x;

				if(this.SpacingInteraction(ref r, "Offset X " + i,
					Color.red, true, allWires))
				{
					offset.x = r.width;
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20),
						offset.x.ToString());
					return true;
				}
				
				// offset Y
				r = elementBounds;
				r.x += this.tmpBoxBounds.x;
				r.y += this.tmpBoxBounds.y + elementBounds.height;
				r.height = offset.y;
				
				if(this.SpacingInteraction(ref r, "Offset Y " + i,
					Color.red, false, allWires))
				{
					offset.y = r.height;
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20),
						offset.y.ToString());
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Shows the list element size.
		/// </summary>
		/// <returns><c>true</c>, if list element size was shown, <c>false</c> otherwise.</returns>
		/// <param name="setSize">Value.</param>
		/// <param name="size">Size.</param>
		/// <param name="elementBounds">Element bounds.</param>
		/// <param name="allWires">If set to <c>true</c>, all wires will be shown.</param>
		/// <param name="i">The index of the element.</param>
		bool ShowListSize(bool setSize, ref Vector2 size, Rect elementBounds, bool allWires, int i)
		{
			// The size handle is anchored at the element's top-left in screen space and starts at
			// the current size. Only its width and height are read back into size.
			if(setSize)
			{
				// list element size
				Rect r = new Rect(this.tmpBoxBounds.x + elementBounds.x,
					this.tmpBoxBounds.y + elementBounds.y,
					size.x, size.y);
				if(this.SizeRectInteraction(ref r, "List Element Size " + i, Color.green, allWires))
				{
					size.x = r.width;
					size.y = r.height;
					GUI.Label(new Rect(Event.current.mousePosition.x,
						Event.current.mousePosition.y, 500, 20), size.ToString());
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
