using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A loot table: items, equipment, currencies and other content that can be looted.
	/// </summary>
	public class Loot : BaseLanguageData
	{
		/// <summary>
		/// The loot.
		/// </summary>
		[ORKEditorArray(false, "Add Loot", "Adds an item, equipment, currency or other content to the loot table.", "",
			"Remove", "Removes this loot.", "",
			isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] { "Loot", "Define the content and the chance it will be looted.", "" })]
		public ItemGain[] item = new ItemGain[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Loot"/> class.
		/// </summary>
		public Loot()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Loot"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public Loot(string name) : base(name)
		{
		}

		/// <summary>
		/// Adds the loot to the list.
		/// </summary>
		/// <param name="list">The list the loot is added to.</param>
		/// <param name="combatant">The combatant the loot comes from.</param>
		/// <param name="looter">The combatant getting the loot.</param>
		/// <param name="useChance">If set to <c>true</c> each loot's chance is checked.</param>
		public void Get(ref List<IShortcut> list, Combatant combatant, Combatant looter, bool useChance)
		{
			for(int i = 0; i < this.item.Length; i++)
			{
				IShortcut shortcut = useChance ?
					this.item[i].CreateShortcutChance(looter, combatant) :
					this.item[i].CreateShortcut(looter, combatant);
				if(shortcut != null && shortcut.Quantity > 0)
				{
					list.Add(shortcut);
				}
			}
		}
	}
}
