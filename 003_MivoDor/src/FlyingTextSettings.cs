using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a flying text.
	/// </summary>
	public class FlyingTextSettings : BaseData
	{
		[ORKEditorHelp("Text", "The text displayed by the flying text.\n" +
			"Use '%' to display the value (e.g. damage) or info text, '%n' to display the name of the content.", "")]
		[ORKEditorInfo(isTextArea = true)]
		public string text = "%";

		public TextFormatSetting textFormat = new TextFormatSetting();

		[ORKEditorHelp("Count To Value", "A displayed number counts from 0 to the value.", "")]
		public bool countToValue = false;

		[ORKEditorHelp("Count Time (s)", "The time in seconds used to count to the value.", "")]
		[ORKEditorLayout("countToValue", true, endCheckGroup = true)]
		[ORKEditorLimit(0.0f, false)]
		public float countTime = 0.5f;

		[ORKEditorHelp("Visible Time (s)", "The time in seconds the flying text is visible.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float visibleTime = 1.5f;

		public FlyingTextPositionSettings position = new FlyingTextPositionSettings();

		/// <summary>
		/// Initializes a new instance of the <see cref="FlyingTextSettings"/> class.
		/// </summary>
		public FlyingTextSettings() : base()
		{
		}

		/// <summary>
		/// Gets the displayed text, '%' is replaced by the info text and '%n' by the content's name.
		/// </summary>
		private string GetText(string info, IContentSimple content)
		{
			return this.text.Replace("%n", content != null ? content.GetName() : "").Replace("%", info);
		}

		private FlyingText Create(Combatant combatant, GameObject targetObject)
		{
			if(ORK.GUI.BlockFlyingTexts)
			{
				return null;
			}
			else if(targetObject != null && combatant == null)
			{
				return this.position.CreateFlyingText(targetObject);
			}
			else if(combatant != null && (targetObject != null || combatant.GameObject != null))
			{
				return this.position.CreateFlyingText(combatant, targetObject);
			}
			return null;
		}

		/// <summary>
		/// Shows a flying text using the settings' text format.
		/// </summary>
		/// <param name="info">The info text, replaces '%' in the text.</param>
		/// <param name="combatant">The combatant the text is displayed at.</param>
		/// <param name="targetObject">Displayed at this game object instead of the combatant's, if not null.</param>
		/// <param name="content">The content, its name replaces '%n' in the text.</param>
		public void ShowText(string info, Combatant combatant, GameObject targetObject, IContentSimple content)
		{
			this.ShowText(info, combatant, targetObject, content, this.textFormat);
		}

		/// <summary>
		/// Shows a flying text using a text format.
		/// </summary>
		/// <param name="info">The info text, replaces '%' in the text.</param>
		/// <param name="combatant">The combatant the text is displayed at.</param>
		/// <param name="targetObject">Displayed at this game object instead of the combatant's, if not null.</param>
		/// <param name="content">The content, its name replaces '%n' in the text.</param>
		/// <param name="textFormat">The text format.</param>
		public void ShowText(string info, Combatant combatant, GameObject targetObject,
			IContentSimple content, TextFormat textFormat)
		{
			FlyingText flyingText = this.Create(combatant, targetObject);
			if(flyingText != null)
			{
				flyingText.Show(this.GetText(info, content), textFormat, this.visibleTime);
			}
		}

		/// <summary>
		/// Shows a number as flying text using the settings' text format.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="combatant">The combatant the text is displayed at.</param>
		/// <param name="targetObject">Displayed at this game object instead of the combatant's, if not null.</param>
		/// <param name="content">The content, its name replaces '%n' in the text.</param>
		/// <param name="valueFormat">The number format of the value.</param>
		public void ShowNumber(float value, Combatant combatant, GameObject targetObject,
			IContentSimple content, string valueFormat)
		{
			this.ShowNumber(value, combatant, targetObject, content, this.textFormat, valueFormat);
		}

		/// <summary>
		/// Shows a number as flying text using a text format.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="combatant">The combatant the text is displayed at.</param>
		/// <param name="targetObject">Displayed at this game object instead of the combatant's, if not null.</param>
		/// <param name="content">The content, its name replaces '%n' in the text.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="valueFormat">The number format of the value.</param>
		public void ShowNumber(float value, Combatant combatant, GameObject targetObject,
			IContentSimple content, TextFormat textFormat, string valueFormat)
		{
			FlyingText flyingText = this.Create(combatant, targetObject);
			if(flyingText != null)
			{
				flyingText.ShowNumber(this.text.Replace("%n", content != null ? content.GetName() : ""),
					value, valueFormat, this.countToValue ? this.countTime : 0, textFormat, this.visibleTime);
			}
		}
	}
}
