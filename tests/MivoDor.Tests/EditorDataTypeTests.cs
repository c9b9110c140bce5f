using MivoDor.Editor;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests
	{
		[Fact]
		public void PopupsListTheEntriesOfTheirSettingsDataType()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			// a status type's parent type popup lists the status types
			window.EditSetting(ORKDataType.StatusTypes, 0);
			EditorTests.Press(window, "Add");
			window.EditSetting(ORKDataType.StatusTypes, 0);
			EditorTests.Press(window, "Is Sub Type");
			EditorTests.Press(window, ORK.StatusTypes.GetNames(true)[1]);
			Assert.Equal(1, ORK.StatusTypes.Get(0).parentTypeID);

			// a combatant's type, an ID field of its data type, lists the combatant types
			window.EditSetting(ORKDataType.CombatantTypes, 0);
			EditorTests.Press(window, "Add");
			window.EditSetting(ORKDataType.Combatant, 0);
			EditorTests.Press(window, ORK.CombatantTypes.GetNames(true)[1]);
			Assert.Equal(1, ORK.Combatants.Get(0).typeID);
		}
	}
}
