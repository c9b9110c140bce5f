using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Limit ability selection.
	/// </summary>
	public class LimitAbility : BaseData
	{
		/// <summary>
		/// Ability types are matched through the type path of the checked type, not only by their
		/// exact ID.
		/// </summary>
		[ORKEditorHelp("Ability Type", "Select the ability type.", "")]
		[ORKEditorInfo(ORKDataType.AbilityType, noAutoAdd = true)]
		[ORKEditorArray(false, "Add Ability Type", "Adds an ability type.",
			"", "Remove", "Removes the ability type.", "",
			isHorizontal = true)]
		public int[]			abilityType = new int[0];
		/// <summary>
		/// Individual abilities are matched by their exact ID.
		/// </summary>
		[ORKEditorHelp("Ability", "Select the ability.", "")]
		[ORKEditorInfo(ORKDataType.Ability, noAutoAdd = true)]
		[ORKEditorArray(false, "Add Ability", "Adds an ability.",
			"", "Remove", "Removes the ability.", "",
			isHorizontal = true)]
		public int[]			ability = new int[0];

		/************************************************************************************************************/
		
		/// <summary>
		/// Creates the limit ability.
		/// </summary>
		public LimitAbility()
		{
		}

		#region Load & Save
		/// <summary>
		/// Updates the data.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <param name="typeName">Type name.</param>
		/// <param name="name">Name.</param>
		public void UpdateData(DataObject data, string typeName, string name)
		{
			// The keys come from the caller, so different owners can store their limits under
			// their own names.
			data.Get(typeName, out this.abilityType);
			data.Get(name, out this.ability);
		}
		#endregion
		#region Contains
		/// <summary>
		/// Contains the specified combatant ability ID or combatant ability type ID.
		/// </summary>
		/// <returns><c>true</c>, if the ability ID or ability type ID is contained.</returns>
		/// <param name="abilityID">Ability I.</param>
		/// <param name="typeID">Ability type I.</param>
		public bool Contains(int abilityID, int typeID)
		{
			// Matches when either the type or the ability is listed. The type is checked first.
			return this.ContainsType(typeID) || this.Contains(abilityID);
		}

		/// <summary>
		/// Contains the specified combatant ability ID.
		/// </summary>
		/// <returns><c>true</c>, if the ability ID is contained.</returns>
		/// <param name="abilityID">Ability I.</param>
		public bool Contains(int abilityID)
		{
			for (int n = 0; n < this.ability.Length; n++)
			{
				if (this.ability[n] == abilityID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Contains the specified combatant ability type ID.
		/// </summary>
		/// <returns><c>true</c>, if the ability type ID is contained.</returns>
		/// <param name="typeID">Ability type I.</param>
		public bool ContainsType(int typeID)
		{
			// An empty type list returns false without looking up the type at all.
			if (this.abilityType.Length != 0)
			{
				// Matches when any configured type equals any entry of the path that GetTypePath
				// returns for typeID.
				List<int> path = ORK.AbilityTypes.Get(typeID).GetTypePath();
				for (int n = 0; n < this.abilityType.Length; n++)
				{
					for (int i = 0; i < path.Count; i++)
					{
						if (this.abilityType[n] == path[i])
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		#endregion
	}
}
