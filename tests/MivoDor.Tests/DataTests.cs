/*
 * Checks that data written from settings objects reads back with the same values. Objects built in
 * code are turned into a data file, either plain or encrypted. They are read back through
 * XMLParser or ToDataObject into new objects, and their fields are compared. The tests cover
 * escaping in text, asset references kept through the file's asset list, nested objects and
 * arrays, encryption, and derived types inside a base-typed array next to a null entry.
 */
using MivoDor.Formulas;
using MivoDor.Formulas.Steps;
using MivoDor.XML;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class DataTests
	{
		private static ClassesSettings CreateClasses(Texture icon)
		{
			ClassesSettings settings = new ClassesSettings(null);
			settings.Add();
			Class entry = settings.data[0];
			// The name holds XML special characters, quotes and a CR LF pair, so escaping and line
			// breaks must survive the round trip.
			entry.languageInfo[0].name = "Knight <&> \"A\"\r\nline";
			entry.languageInfo[0].icon = icon;
			entry.useClassLevel = true;
			entry.statusDevelopmentID = 2;
			entry.ownLvlUp = true;
			entry.lvlUp = new LevelUpBonus();
			entry.lvlUp.recover = true;
			entry.atkAttrStart = new AtkAttrStartValue[] { new AtkAttrStartValue() };
			entry.atkAttrStart[0].attributeID = 1;
			entry.atkAttrStart[0].startValue = new float[] { 0.1f, 2.5f };
			entry.controlMapID = new int[] { 3, 4 };
			return settings;
		}

		[Fact]
		public void SettingsDataWrittenAndParsedBackGivesSameValues()
		{
			TestGame.Start();
			Texture icon = new Texture2D(4, 4);
			ClassesSettings settings = DataTests.CreateClasses(icon);

			ORKDataFile file = settings.GetData().GetDataFile(settings.FILENAME, false);
			// The file's asset list is passed to the parser, so the icon reference resolves back
			// to the very same Texture instance (see the Same assert).
			DataObject parsed = new XMLParser(file.GetXML(), file.assets).Parse();
			ClassesSettings loaded = new ClassesSettings(null);
			loaded.SetData(parsed);

			Assert.Equal(1, loaded.Count);
			Class entry = loaded.data[0];
			Assert.Equal("Knight <&> \"A\"\r\nline", entry.GetName());
			Assert.Same(icon, entry.languageInfo[0].icon);
			Assert.True(entry.useClassLevel);
			Assert.Equal(2, entry.statusDevelopmentID);
			Assert.NotNull(entry.lvlUp);
			Assert.True(entry.lvlUp.recover);
			Assert.Single(entry.atkAttrStart);
			Assert.Equal(1, entry.atkAttrStart[0].attributeID);
			Assert.Equal(new float[] { 0.1f, 2.5f }, entry.atkAttrStart[0].startValue);
			Assert.Equal(new int[] { 3, 4 }, entry.controlMapID);
			// Writing the loaded settings again must give identical XML, so nothing is dropped or
			// reordered on the way through.
			Assert.Equal(file.GetXML(), loaded.GetData().GetDataFile(settings.FILENAME, false).GetXML());
		}

		[Fact]
		public void EncryptedDataFileReadsBackAndPlainDataStillLoads()
		{
			TestGame.Start();
			ClassesSettings settings = DataTests.CreateClasses(null);
			string xml = settings.GetData().GetDataFile(settings.FILENAME, false).GetXML();

			ORKDataFile encrypted = settings.GetData().GetDataFile(settings.FILENAME, true);
			Assert.True(encrypted.encrypted);
			// The plain text of the name must not appear in the encrypted data.
			Assert.DoesNotContain("Knight", encrypted.data);
			Assert.Equal(xml, encrypted.GetXML());
			// Plain XML passed through LoadGame comes back unchanged, so data that isn't encrypted
			// still loads.
			Assert.Equal(xml, ORKCore.SecurityHandler.LoadGame(xml));

			ClassesSettings loaded = new ClassesSettings(null);
			loaded.SetData(encrypted.ToDataObject());
			Assert.Equal(2, loaded.data[0].statusDevelopmentID);
		}

		[Fact]
		public void StepsOfDerivedTypesKeepTheirTypeAndValues()
		{
			TestGame.Start();
			Formula formula = new Formula("f");
			RandomStep random = new RandomStep();
			random.random = new int[] { 2, 3 };
			random.next = 1;
			// A derived step and a null entry sit in a base-typed array. The loaded array must
			// keep its length of 2, the RandomStep type with its values, and the null.
			formula.step = new BaseFormulaStep[] { random, null };

			ORKDataFile file = formula.GetData().GetDataFile("formula", false);
			Formula loaded = new Formula();
			loaded.SetData(file.ToDataObject());

			Assert.Equal("f", loaded.name);
			Assert.Equal(2, loaded.step.Length);
			RandomStep step = Assert.IsType<RandomStep>(loaded.step[0]);
			Assert.Equal(new int[] { 2, 3 }, step.random);
			Assert.Equal(1, step.next);
			Assert.Null(loaded.step[1]);
		}
	}
}
