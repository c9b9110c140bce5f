using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The content of a button in every language.
	/// </summary>
	public class ContentButton : BaseData
	{
		[ORKEditorArray(ORKDataType.Language, foldout = true)]
		public TextImageDescriptionContent[] button = ArrayHelper.CreateArray<TextImageDescriptionContent>(ORK.Languages.Count);

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ContentButton"/> class.
		/// </summary>
		public ContentButton()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ContentButton"/> class.
		/// </summary>
		/// <param name="name">The name of the button in every language.</param>
		public ContentButton(string name)
		{
			for(int i = 0; i < this.button.Length; i++)
			{
				this.button[i].name = name;
			}
		}

		/// <summary>
		/// Reads old data that stored the button of each language as its own data.
		/// </summary>
		/// <param name="data">The data of each language.</param>
		public void DataUpgrade(DataObject[] data)
		{
			if(data != null)
			{
				for(int i = 0; i < data.Length && i < this.button.Length; i++)
				{
					this.button[i].SetData(data[i]);
				}
			}
		}

		/// <summary>
		/// Gets the button of the current language.
		/// </summary>
		public TextImageDescriptionContent Current
		{
			get
			{
				return this.button[ORK.Game.Language];
			}
		}

		/// <summary>
		/// Gets the button of the current language as a choice.
		/// </summary>
		/// <returns>The choice.</returns>
		public ChoiceContent GetChoiceContent()
		{
			ChoiceContent content = new ChoiceContent(this.Current.GetContent());
			content.description = this.Current.description;
			return content;
		}
	}
}
