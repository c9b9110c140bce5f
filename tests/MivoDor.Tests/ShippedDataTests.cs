/*
 * Checks that no BaseSettings entry in the shipped project data holds more items than the editor
 * window's security limit for its data type.
 */
using MivoDor.Editor;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests
	{
		[Fact]
		public void TheShippedDataHoldsNoEntryPastTheEditionCaps()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			foreach(CoreSettings settings in ORK.Data.All)
			{
				BaseSettings data = settings as BaseSettings;
				// Settings that aren't BaseSettings pass without a check, and FILENAME names the
				// failing settings.
				Assert.True(data == null || data.Count <= window.Security.GetLimit(data.DataType), settings.FILENAME);
			}
		}
	}
}
