using System;
using MivoDor.Editor;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests
	{
		[Fact]
		public void PopupsAndPerEntryArraysListTheEntriesOfTheirSettingsDataType()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			// a status type's parent type popup lists the status types
			window.EditSetting(ORKDataType.StatusTypes, 0);
			EditorTests.Press(window, "Add");
			window.EditSetting(ORKDataType.StatusTypes, 0);
			EditorTests.Press(window, "Is Sub Type");
			EditorTests.Press(window, ORK.StatusTypes.GetNames(true)[1]);
			Assert.Equal(1, ORK.StatusTypes.Get(0).parentTypeID);

			// the inventory's quantity text has a text per language, edited by the language's name
			// (the edition caps the editor at one language, the test adds its own)
			ORK.Languages.Add();
			window.section = Array.IndexOf(ORKEditorWindow.SECTIONS, "Inventory");
			window.Sections[window.section].SetIndex(Array.IndexOf(window.Sections[window.section].SUBSECTIONS, "Inventory Settings"));
			EditorTests.Press(window, ORK.Languages.GetNames(true)[1]);
			Assert.Equal(1, window.editLanguage);
		}
	}
}
