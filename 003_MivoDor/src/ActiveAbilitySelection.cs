using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Active ability selection class.
	/// </summary>
	public class ActiveAbilitySelection: BaseData
	{
		public ActiveAbilitySelection()
		{
			this.abilityID = 0;
			// Starts at 1 to match the editor limit of at least 1.
			this.level = 1;
		}

		[ORKEditorHelpAttribute("Ability", "Select the ability that will be used.", "")]
		public int abilityID;

		[ORKEditorHelpAttribute("Ability Level", "Set the level of the ability", ""), 
		ORKEditorLimit(1, false)]
		public int level;

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// load from old version
			if(data.Contains<int>("id"))
			{
				data.Get("id", ref this.abilityID);
			}
		}

		/// <summary>
		/// Creates the shortcut.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="state">State.</param>
		public AbilityShortcut CreateShortcut(AbilityState state)
		{
			return new AbilityShortcut(this.abilityID, this.level, state);
		}
	}
}
