using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Shows a flying text at a game object.
	/// </summary>
	public class FlyingText : MonoBehaviour
	{
		private string text = "";

		private TextFormat textFormat;

		private float visibleTime = 1.0f;

		private float time = 0.0f;

		// counting to a number
		private bool countToValue = false;

		private float value = 0;

		private float countTime = 0;

		private string valueText = "";

		private string valueFormat = "";

		/// <summary>
		/// Shows a text for the defined time, the flying text is destroyed afterwards.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="visibleTime">The time in seconds the text is visible.</param>
		public void Show(string text, TextFormat textFormat, float visibleTime)
		{
			this.text = text;
			this.textFormat = textFormat;
			this.visibleTime = visibleTime;
			this.time = 0;
			this.countToValue = false;
		}

		/// <summary>
		/// Shows a number counting from 0 to the value within the count time.
		/// The text's '%' is replaced by the formatted current value.
		/// </summary>
		/// <param name="text">The text, '%' is replaced by the value.</param>
		/// <param name="value">The value counted to.</param>
		/// <param name="valueFormat">The number format of the value.</param>
		/// <param name="countTime">The time in seconds used for counting.</param>
		/// <param name="textFormat">The text format.</param>
		/// <param name="visibleTime">The time in seconds the text is visible.</param>
		public void ShowNumber(string text, float value, string valueFormat, float countTime,
			TextFormat textFormat, float visibleTime)
		{
			this.valueText = text;
			this.value = value;
			this.valueFormat = valueFormat;
			this.countTime = countTime;
			this.Show(text.Replace("%", this.FormatValue(countTime > 0 ? 0 : value)), textFormat, visibleTime);
			this.countToValue = countTime > 0;
		}

		private string FormatValue(float current)
		{
			return current.ToString(this.valueFormat);
		}

		private void Update()
		{
			this.time += Time.deltaTime;
			if(this.countToValue)
			{
				if(this.time >= this.countTime)
				{
					this.countToValue = false;
					this.text = this.valueText.Replace("%", this.FormatValue(this.value));
				}
				else
				{
					this.text = this.valueText.Replace("%", this.FormatValue(
						(float)System.Math.Round(this.value * this.time / this.countTime)));
				}
			}
			if(this.time >= this.visibleTime)
			{
				Object.Destroy(this.gameObject);
			}
		}

		private void OnGUI()
		{
			Vector3 position = VectorHelper.WorldToScreenPosition(this.transform.position, true);
			new TextLabel(this.text, new Rect(position.x, position.y, Screen.width, Screen.height),
				this.textFormat).Show();
		}
	}
}
