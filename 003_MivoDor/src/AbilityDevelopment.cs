/*
 * Holds a named list of LearnAbility entries and hands each operation (init, forget, learn,
 * collecting ability types) to every entry in array order. Only the name and the array are stored
 * here; each entry decides what to do.
 */
using System.Collections.Generic;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// The ability development defines the abilities to learn at a specific level.
	/// </summary>
	public class AbilityDevelopment : BaseIndexData
	{
		/// <summary>
		/// The name of the ability development.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the ability development.", "")]
		[ORKEditorInfo("Base Settings", "Base settings of this ability development.", "",
			endFoldout = true,
			expandWidth = true)]
		public string name = "";

		/// <summary>
		/// The abilities to learn.
		/// </summary>
		[ORKEditorArray(false, "Add Ability", 
			"Add an ability to the learn list.\nThe ability will be learned automatically when reaching the defined base or class level.", "",
			"Remove", "Remove this ability from the list.", "", 
			isMove=true,
			isCopy=true,
			removeType = ORKDataType.Ability,
			removeCheckField = "ability.abilityID",
			foldout = true,
			foldoutText = new string[]
			{
				"Learn Ability",
				"Define the ability and when to learn it.\nThe ability will be learned automatically when reaching the defined base or class level.",
				""
			})]
		public LearnAbility[] atLevel = new LearnAbility[0];

		/// <summary>
		/// With no arguments, name stays empty and atLevel is an empty array, so every loop below
		/// does nothing.
		/// </summary>
		public AbilityDevelopment()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AbilityDevelopment"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public AbilityDevelopment(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// isClassChange is passed through unchanged to each entry.
		/// </summary>
		public void Init(Combatant combatant, bool isClassChange)
		{
			for (int n = 0; n < this.atLevel.Length; ++n)
			{
				this.atLevel[n].Init(combatant, isClassChange);
			}
		}

		/// <summary>
		/// Mirrors Init, calling Forget on each entry.
		/// </summary>
		public void Forget(Combatant combatant, bool isClassChange)
		{
			for (int n = 0; n < this.atLevel.Length; ++n)
			{
				this.atLevel[n].Forget (combatant, isClassChange);
			}
		}

		/// <summary>
		/// All entries share one StringBuilder by reference and write into it in array order.
		/// </summary>
		public void Learn (Combatant combatant, ref StringBuilder abilityText)
		{
			for (int n = 0; n < this.atLevel.Length; ++n)
			{
				this.atLevel[n].Learn(combatant, ref abilityText);
			}
		}

		/// <summary>
		/// Each entry may add to the same caller-owned list.
		/// </summary>
		public void GetAbilityTypes (int parentType, ref List<int> list, UseableIn useIn)
		{
			for (int n = 0; n < this.atLevel.Length; ++n)
			{
				this.atLevel [n].GetAbilityType (parentType, ref list, useIn);
			}
		}
	}
}
