/*
 * Settings for showing information pages in a GUI box, with keys to change pages and at least one
 * page kept in the editor.
 */
using System;
using UnityEngine;

namespace MivoDor.Menu
{
	public class InformationDisplay : BaseData
	{
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the information.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorInfo(labelText="Page Change Keys")]
		public MivoDor.UI.PageKeys pageKeys = new MivoDor.UI.PageKeys();

		[ORKEditorArray(false, "Add Page", "Adds an information page.",
		                "", "Remove",
		                "Removes this information page.", "",
		                isMove=true, isCopy=true, noRemoveCount=1, foldout=true,
		                foldoutText=new string[] {"Information Page", "Set the title and content of this information page.", ""})]
		public InformationPage[] page = {new InformationPage()};

		public InformationDisplay()
		{
		}

		/// <summary>
		/// Older data keeps the page key settings at this level, marked by "usePageKeys", and these
		/// are moved into pageKeys.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);	
			
			if(data.Contains<bool>("usePageKeys"))
			{
				this.pageKeys.SetData(data);
			}
		}
	}
}
