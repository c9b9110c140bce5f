using UnityEngine;
using UnityEngine.SceneManagement;

namespace MivoDor
{
	/// <summary>
	/// A text: a defined text, a game variable, a PlayerPrefs text or the scene name.
	/// </summary>
	public class StringValue : BaseData
	{
		[ORKEditorHelp("Value Type", "Select where the text comes from:\n" +
			"- Value: A defined text.\n" +
			"- Game Variable: The value of a string game variable.\n" +
			"- Player Prefs: The value of a PlayerPrefs string.\n" +
			"- Scene Name: The name of the current scene.", "")]
		public StringValueType type = StringValueType.Value;

		[ORKEditorHelp("Value", "The text, or the key of the game variable or PlayerPrefs string.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("type", StringValueType.SceneName, elseCheckGroup = true, endCheckGroup = true)]
		public string value = "";

		/// <summary>
		/// Creates an empty text.
		/// </summary>
		public StringValue()
		{
		}

		/// <summary>
		/// Gets the text.
		/// </summary>
		public string GetValue()
		{
			if(StringValueType.GameVariable == this.type)
			{
				return ORK.Game.Variables.GetString(this.value);
			}
			else if(StringValueType.PlayerPrefs == this.type)
			{
				return PlayerPrefs.GetString(this.value);
			}
			else if(StringValueType.SceneName == this.type)
			{
				return SceneManager.GetActiveScene().name;
			}
			return this.value;
		}

		/// <summary>
		/// A short text describing the value (for the editor).
		/// </summary>
		public string GetInfoText()
		{
			if(StringValueType.Value == this.type)
			{
				return this.value;
			}
			else if(StringValueType.SceneName == this.type)
			{
				return "Scene Name";
			}
			return this.value + " (" + this.type + ")";
		}
	}
}
