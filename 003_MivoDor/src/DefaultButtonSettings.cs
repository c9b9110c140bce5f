namespace MivoDor
{
	/// <summary>
	/// Button settings.
	/// </summary>
	public class DefaultButtonSettings : BaseData
	{
		/// <summary>
		/// The default cancel button.
		/// </summary>
		[ORKEditorInfo("Cancel Button", "The default cancel button.", "",
		               endFoldout=true)]
		public ContentButton cancelButton = new ContentButton("Cancel");
		/// <summary>
		/// The default back button.
		/// </summary>
		[ORKEditorInfo("Back Button", "The default back button.", "",
		               endFoldout=true)]
		public ContentButton backButton = new ContentButton("Back");
		/// <summary>
		/// The default use button.
		/// </summary>
		[ORKEditorInfo("Use Button", "The default use button.", "",
		               endFoldout=true)]
		public ContentButton useButton = new ContentButton("Use");
		/// <summary>
		/// The default give button.
		/// </summary>
		[ORKEditorInfo("Give Button", "The default give button.", "",
		               endFoldout=true)]
		public ContentButton giveButton = new ContentButton("Give");
		/// <summary>
		/// The default equip button.
		/// </summary>
		[ORKEditorInfo("Equip Button", "The default equip button.", "",
		               endFoldout=true)]
		public ContentButton equipButton = new ContentButton("Equip");
		/// <summary>
		/// The default unequip button.
		/// </summary>
		[ORKEditorInfo("Unequip Button", "The default unequip button.", "",
		               endFoldout=true)]
		public ContentButton unequipButton = new ContentButton("Unequip");
		/// <summary>
		/// The default remove button.
		/// </summary>
		[ORKEditorInfo("Remove Button", "The default remove button.", "",
		               endFoldout=true)]
		public ContentButton removeButton = new ContentButton("Remove");
		/// <summary>
		/// The default drop button.
		/// </summary>
		[ORKEditorInfo("Drop Button", "The default drop button.", "",
		               endFoldout=true)]
		public ContentButton dropButton = new ContentButton("Drop");
		/// <summary>
		/// The default level up button, with editor settings like the other default buttons.
		/// </summary>
		[ORKEditorInfo("Level Up Button", "The default level up button.", "",
		               endFoldout=true)]
		public ContentButton levelUpButton = new ContentButton("Level Up");

		/// <summary>
		/// Init
		/// </summary>
		public DefaultButtonSettings()
		{
		
		}
		
		/// <summary>
		/// Set the specified data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The button fields are only upgraded when the data holds a cancelButton array. Data
			// without it keeps only what base.SetData applies.
			base.SetData(data);
			
			// The presence of cancelButton alone gates all nine DataUpgrade calls, so the other
			// button keys are expected to exist alongside it.
			if(data.ContainsArray<DataObject>("cancelButton") == true)
			{
				this.cancelButton.DataUpgrade(data.GetFileArray("cancelButton"));
				this.backButton.DataUpgrade(data.GetFileArray("backButton"));
				this.useButton.DataUpgrade(data.GetFileArray("useButton"));
				this.giveButton.DataUpgrade(data.GetFileArray("giveButton"));
				this.equipButton.DataUpgrade(data.GetFileArray("equipButton"));
				this.unequipButton.DataUpgrade(data.GetFileArray("unequipButton"));
				this.removeButton.DataUpgrade(data.GetFileArray("removeButton"));
				this.dropButton.DataUpgrade(data.GetFileArray("dropButton"));
				this.levelUpButton.DataUpgrade(data.GetFileArray("levelUpButton"));
			}
		}
	}
}
