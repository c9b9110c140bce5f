/*
 * Describes a HUD element that shows localized text for a game object, optionally gated by display
 * requirements, and reacts to clicks. CreateLabels first runs CheckRequirements, then builds the
 * text with GetText. GetText fills name, description and icon placeholders from the given content
 * and its type content. The text and the formatting fields go to MultiContent, which lays out the
 * labels. CreateLabelsEditor does the same without requirements, using the first scene object as
 * sample content. CheckClick passes clicks to the configured click actions in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// HUD element that display text.
	/// </summary>
	public class HUDObject : HUDElement
	{
		/// <summary>
		/// The requirements for displaying this HUD element.
		/// </summary>
		[ORKEditorInfo(endFoldout=true, separator=true, labelText="Variable Conditions")]
		[ORKEditorLayout(endCheckGroup=true,autoInit=true)]
		public ObjectRequirement requirements;
		
		/// <summary>
		/// One text per language, indexed by ORK.Game.Language in GetText, where the placeholders
		/// are replaced.
		/// </summary>
		[ORKEditorHelp("Text", "The text that will be displayed.", "")]
		[ORKEditorInfo(separator=true, isTextArea=true, label=new string[]{"You can use scene object or combatant component information:"
			, "%n = name, %short name, %d = description, %i = icon"
			, "%tn = name, %tsn = type short name, %td = description, %ti = icon"})]
		[ORKEditorArray(ORKDataType.String)]
		public string[] text = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		
		[ORKEditorHelp("Line Spacing", "The space between text lines.", "")]
		[ORKEditorInfo("Text Formatting", "Define the appearance of the text, e.g. alignment, text/shadow color, font size/style.", "")]
		public float lineSpacing = 10;
		
		[ORKEditorHelp("Text Alignment", "Select how the text will be aligned horizontally.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public TextAlignment alignment = default(TextAlignment);
		
		[ORKEditorHelp("Line Alignment", "Select how text lines will be aligned vertically.\nThis is used to align text lines consisting of labels with different heights (e.g. text and icons).", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=75)]
		public VerticalTextAlignment vAlignment = VerticalTextAlignment.Middle;
		
		[ORKEditorInfo(separator=true, endFoldout=true)]
		public TextFormatSetting textFormat = TextFormatSetting.Default;
		
		
		/// <summary>
		/// When false, CheckRequirements returns true without looking at hasSceneObject or
		/// requirements.
		/// </summary>
		[ORKEditorHelp("Use Requirements", "Use game variable conditions.", "")]
		[ORKEditorInfo("Display Requirements", "Displaying this HUD element can depend game variable conditions.\nIf the requirements aren't met, the element won't be displayed.", "")]
		public bool useRequirements = false;
		
		/// <summary>
		/// Checked against the content passed to CheckRequirements: Yes needs non-null content, No
		/// needs null content.
		/// </summary>
		[ORKEditorHelp("Has Scene Object", "Select if the game object this HUD is displayed on has a 'Scene Object' component attached:\n- Yes: The game object has a 'Scene Object' component attached.\n- No: The game object doesn't have a 'Scene Object' component attached.\n- Ignore: 'Scene Object' compoment is ignored.", "")]
		[ORKEditorInfo(isEnumToolbar=true, toolbarWidth=50)]
		[ORKEditorLayout("useRequirements", true)]
		public Consider hasSceneObject = Consider.Ignore;
		
		/// <summary>
		/// CheckClick goes through these in array order, and an action that consumes the click
		/// stops the rest.
		/// </summary>
		[ORKEditorArray(false, "Add Click Action",
			"Adds a click action to this HUD element.", "",
			"Remove",
			"Removes this click action.", "",
			isCopy=true,
			isMove=true,
			foldout=true,
			foldoutText=new string[]{"Click Action", "Define what happens when the HUD element is clicked.", ""})]
		public HUDClickAction[] clickAction = new HUDClickAction[0];
		
		public HUDObject()
		{
		}
		
		/// <summary>
		/// Content presence is tested first, so hasSceneObject Yes with null content fails without
		/// evaluating the variable conditions.
		/// </summary>
		public bool CheckRequirements(GameObject gameObject, IContent content)
		{
			if(useRequirements)
			{
				if(Consider.Yes == hasSceneObject)
				{
					if(content == null)
					{
						return false;
					}
				}
				else if(Consider.No == hasSceneObject)
				{
					if(content != null)
					{
						return false;
					}
				}
				return this.requirements.Check(gameObject);
			}
			return true;
		}
		
		public void CreateLabels(GUIBox box,
			out List<MivoDor.UI.BaseLabel> label,
			Rect displayBounds,
			GameObject gameObject,
			IContent content)
		{
			if(this.CheckRequirements(gameObject, content))
			{
				// The processed text is wrapped in a MultiContent with auto height adjustment and
				// the box's icon size, and only its label list is kept.
				label = new MivoDor.UI.MultiContent(TextHelper.ReplaceSpecials(this.GetText(content)),
					null,
					null,
					displayBounds,
					lineSpacing,
					alignment,
					vAlignment,
					BoxHeightAdjustment.Auto,
					false,
					(TextFormat)this.textFormat,
					box.IconSize).label;
			}
			else
			{
				// Null tells the caller that nothing is displayed; the out parameter must be
				// assigned on both paths.
				label = null;
			}
		}
		
		public void CreateLabelsEditor(GUIBox box,
			out List<MivoDor.UI.BaseLabel> label,
			Rect displayBounds)
		{
			// The first scene object serves as sample content, and requirements are not checked
			// here.
			label = new MivoDor.UI.MultiContent(TextHelper.ReplaceSpecials(this.GetText(ORK.SceneObjects.Get(0))),
				null,
				null,
				displayBounds,
				this.lineSpacing,
				this.alignment,
				this.vAlignment,
				BoxHeightAdjustment.Auto,
				false,
				(TextFormat)this.textFormat,
				box.IconSize).label;
		}
		
		private string GetText(IContent content)
		{
			if(content != null)
			{
				// Type content may be null, and its placeholders then become empty strings.
				IContentSimple typeContent = content.GetTypeContent();
				// The "%n" step leaves "%sn" and "%tn" intact because another letter follows the
				// %, so each placeholder is matched only by its own step.
				return this.text[ORK.Game.Language]
					.Replace("%n", content.GetName())
					.Replace("%sn", content.GetShortName())
					.Replace("%d", content.GetDescription())
					.Replace("%i", content.GetIconTextCode())
					.Replace("%tn", typeContent != null ? typeContent.GetName() : "")
					.Replace("%tsn", typeContent != null ? typeContent.GetShortName() : "")
					.Replace("%td", typeContent != null ? typeContent.GetDescription() : "")
					.Replace("%ti", typeContent != null ? typeContent.GetIconTextCode() : "");
			}
			// Without content, every placeholder is removed rather than left in the text.
			return this.text[ORK.Game.Language]
				.Replace("%n", "")
				.Replace("%sn", "")
				.Replace("%d", "")
				.Replace("%i", "")
				.Replace("%tn", "")
				.Replace("%tsn", "")
				.Replace("%td", "")
				.Replace("%ti", "");
		}
		
		/// <summary>
		/// Check click.
		/// </summary>
		/// <returns>
		/// Click consumed.
		/// </returns>
		/// <param name='combatant'>
		/// The combatant involved, can be null.
		/// </param>
		/// <param name='position'>
		/// Position of the mouse cursor.
		/// </param>
		/// <param name='releasedAfter'>
		/// The mouse button has been released after the given amount of seconds (constant if still pressing).
		/// </param>
		/// <param name='clickConsumed'>
		/// Whether the click has been consumed or not.
		/// </param>
		public override bool CheckClick(Combatant combatant,
			Vector2 position,
			float releasedAfter,
			ref bool clickConsumed)
		{
			bool result = false;
			for(int i = 0; i < this.clickAction.Length; ++i)
			{
				if(this.clickAction[i].CheckClick(combatant,
					releasedAfter,
					ref clickConsumed))
				{
					// Returns at once on a consumed click. With actions A (hit, not consumed), B
					// (hit, consumed) and C, the result is true after B and C is skipped.
					if(clickConsumed)
					{
						return true;
					}
					result = true;
				}
			}
			return result;
		}
	}
}
