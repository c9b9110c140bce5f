using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// An input key that selects the next target of a combatant or its group in battle.
	/// </summary>
	public class TargetSelectionSetting : BaseData
	{
		/// <summary>
		/// The input key that selects the next target.
		/// </summary>
		[ORKEditorHelp("Input Key", "The input key that selects the next target.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int keyID = 0;

		/// <summary>
		/// Enemies are selected (else allies).
		/// </summary>
		[ORKEditorHelp("Select Enemies", "Enemies are selected, else allies.", "")]
		public bool enemies = true;

		/// <summary>
		/// The key only works while no GUI box is shown.
		/// </summary>
		[ORKEditorHelp("Only Without GUI", "The key only works while no GUI box is shown.", "")]
		public bool onlyWithoutGUI = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public TargetSelectionSetting()
		{
		}

		/// <summary>
		/// Selects the next target when the key is pressed.
		/// </summary>
		/// <param name="user">The combatant selecting.</param>
		/// <param name="guiShown">A GUI box is shown.</param>
		/// <param name="index">The index of this selection.</param>
		/// <param name="selected">The selected targets.</param>
		public void Tick(Combatant user, bool guiShown, int index, SelectedTargets selected)
		{
			if(user != null && selected != null && !(this.onlyWithoutGUI && guiShown) &&
				ORK.InputKeys.Get(this.keyID).GetButton())
			{
				List<Combatant> list = new List<Combatant>();
				List<Combatant> combatants = ORK.Battle.Combatants;
				for(int i = 0; i < combatants.Count; i++)
				{
					if(!combatants[i].Status.IsDead && user.IsEnemy(combatants[i]) == this.enemies)
					{
						list.Add(combatants[i]);
					}
				}
				if(list.Count > 0)
				{
					Combatant current = selected.Get(index);
					int next = (list.IndexOf(current) + 1) % list.Count;
					selected.Set(index, list[next]);
				}
			}
		}
	}
}
