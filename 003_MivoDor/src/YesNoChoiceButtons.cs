using System;
using UnityEngine;

using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// A content button to be used for the "Yes" and "No" buttons of a choice.
	/// 
	/// If no choice is used, the "Ok" and "Cancel" buttons are used.
	/// </summary>
	public class YesNoChoiceButtons : BaseData
	{
		/// <summary>
		/// Whether to use a choice to accept or cancel.
		/// </summary>
		[ORKEditorHelp("Use Choice", 
		               "Use a choice to accept or cancel, the 'Yes' and 'No' options of the choice will be defined here.\n" +
		               "If disabled, the 'Ok' and 'Cancel' buttons of the GUI box will be used.", "")]
		public bool useChoice = false;
		
		/// <summary>
		/// The yes button.
		/// </summary>
		[ORKEditorInfo("Yes Button", "The button used to accept.", "", endFoldout=true)]
		[ORKEditorLayout("useChoice", true, autoInit=true, constTypes=new Type[]{typeof(string)}, constValues=new object[]{"Yes"})]
		public ContentButton yesButton;
		
		/// <summary>
		/// The no button.
		/// </summary>
		[ORKEditorInfo("No Button", "The button used to decline/cancel.", "", endFoldout=true)]
		[ORKEditorLayout(endCheckGroup=true, autoInit=true, constTypes=new Type[]{typeof(string)}, constValues=new object[]{"No"})]
		public ContentButton noButton;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.YesNoChoiceButtons"/> class.
		/// </summary>
		public YesNoChoiceButtons()
		{
		}
		
		/// <summary>
		/// Gets the buttons.
		/// </summary>
		/// <returns>The buttons.</returns>
		public ChoiceContent[] GetButtons()
		{
			// Without a choice null is returned, and the box's Ok and Cancel buttons are used;
			// with one, yes is always index 0 and no index 1.
			if(this.useChoice)
			{
				ChoiceContent[] array = new ChoiceContent[2];
				array[0] = this.yesButton.GetChoiceContent();
				array[1] = this.noButton.GetChoiceContent();
				return array;
			}
			return null;
		}	}}
