using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Research item HUD element.
	/// </summary>
	public class HUDResearchItem : HUDElement
	{
		/// <summary>
		/// The research item display object.
		/// </summary>
		public ResearchItemDisplay display = new ResearchItemDisplay();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.HUDResearchItem"/> class.
		/// </summary>
		public HUDResearchItem() : base()
		{
		}
		
		/// <summary>
		/// Sets the HUD element data.
		/// </summary>
		/// <param name="data">The HUD element data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The display's own settings are only read when a type is stored.
			if(data.Contains<int>("type"))
			{
				this.display.SetData(data);
			}
			// Non-text displays use bar bounds: the position is offset from the element's own,
			// while width and height replace it, e.g. 10 + 5 = 15 for x.
			if(this.display.type != HUDResearchItemType.Information
				&& data.ContainsArray<float>("barBounds"))
			{
				float[] floatValue;
				if(data.Get("barBounds", out floatValue))
				{
					Rect rect = ArrayHelper.GetRect(floatValue);
					this.bounds.position.x += rect.x;
					this.bounds.position.y += rect.y;
					this.bounds.width = rect.width;
					this.bounds.height = rect.height;
				}
			}
		}
		
		// Creates the label.
		public void CreateLabel(GUIBox box, out List<BaseLabel> label,
			Rect bounds, ResearchItem item, Combatant combatant)
		{
			// Always starts a new list, so any labels from a previous call are discarded.
			label = new List<BaseLabel>();

			this.display.CreateLabel(box, ref label, bounds, item, combatant);
		}
	}
}
