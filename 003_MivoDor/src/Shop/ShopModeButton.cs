/*
 * Sets up one button of the shop's buy, sell or exit choice by pairing a ShopMode with the content
 * the button shows.
 */
using System;
using MivoDor.Behaviours;

namespace MivoDor.Shop
{
	/// <summary>
	/// The shop mode button class.
	/// </summary>
	public class ShopModeButton : BaseData
	{
		[ORKEditorHelp("Button Type", 
				"Select the type of the button:\n" +
				"- Buy: Opens the shop for buying items and equipment.\n" +
				"- Sell: Opens the shop for selling from the inventory to the shop.\n" +
				"- Exit: Closes the shop.", "")]
		public ShopMode type = ShopMode.Buy;
		[ORKEditorInfo(separator = true, labelText = "Button")]
		public ContentButton button = new ContentButton("Buy");
		
		
		public ShopModeButton()
		{}
		
		
		public ShopModeButton(ShopMode type)
		{
			this.type = type;
			// The button text defaults to the enum name, so ShopMode.Sell produces a button
			// labelled Sell.
			this.button = new ContentButton(this.type.ToString());
		}
		
		
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// A languageInfo array found in the data is passed to the button, which fills its
			// content from it.
			if (data.ContainsArray<DataObject>("languageInfo"))
			{
				this.button.DataUpgrade(data.GetFileArray("languageInfo"));
			}
		}
	}
}
