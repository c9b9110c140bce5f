using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using MivoDor.Behaviours;
using MivoDor.AI;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Combatant portrait set.
	/// </summary>
	public class CombatantPortraitSet : BaseData
	{
		/// <summary>
		/// Holds the portraits of one set; may be empty.
		/// </summary>
		[
			ORKEditorArray(false,
				"Add Portrait", "Adds a portrait to this portrait set.", "",
				"Remove", "Removes this portrait from the portrait set.", "",
				isMove = true, isCopy = true,
				foldout = true, foldoutText = new string[] { "Portrait", "Define the portrait that will be used.", ""})
		]
		public CombatantPrefabViewPortrait[] portrait = new CombatantPrefabViewPortrait[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.CombatantPortraitSet"/> class.
		/// </summary>
		public CombatantPortraitSet()
		{
		}
	}
}
