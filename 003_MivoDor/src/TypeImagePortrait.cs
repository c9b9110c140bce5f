namespace MivoDor
{
	/// <summary>
	/// An image portrait of a portrait type.
	/// </summary>
	public class TypeImagePortrait : ImagePortrait
	{
		[ORKEditorHelp("Portrait Type", "Select the portrait type of this portrait.\n" +
			"This portrait will be displayed when the selected portrait type is used.", "")]
		[ORKEditorInfo(ORKDataType.PortraitType)]
		public int typeID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TypeImagePortrait"/> class.
		/// </summary>
		public TypeImagePortrait()
		{
		}

		/// <summary>
		/// Converts old data holding one portrait into the array form.
		/// </summary>
		/// <returns>The portraits; empty if the old data had none.</returns>
		/// <param name="data">The data.</param>
		/// <param name="usePortraitName">The key of the old use portrait flag.</param>
		/// <param name="portraitName">The key of the old portrait data.</param>
		public static TypeImagePortrait[] UpgradeData(DataObject data, string usePortraitName, string portraitName)
		{
			bool use = false;
			if(data.Get(usePortraitName, ref use) && use)
			{
				DataObject portraitData = data.GetFile(portraitName);
				if(portraitData != null)
				{
					TypeImagePortrait[] portrait = new TypeImagePortrait[] { new TypeImagePortrait() };
					portrait[0].SetData(portraitData);
					return portrait;
				}
			}
			return new TypeImagePortrait[0];
		}

		/// <summary>
		/// Gets the portrait of a portrait type.
		/// </summary>
		/// <returns>The portrait, or null.</returns>
		/// <param name="typeID">The portrait type.</param>
		/// <param name="portrait">The portraits.</param>
		public static TypeImagePortrait GetPortrait(int typeID, TypeImagePortrait[] portrait)
		{
			if(portrait != null)
			{
				for(int i = 0; i < portrait.Length; i++)
				{
					if(portrait[i].typeID == typeID)
					{
						return portrait[i];
					}
				}
			}
			return null;
		}
	}
}
