using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Bestiary learning setting.
	/// </summary>
	public class BestiaryLearnSetting : BaseData
	{
		#region Members
		/// <summary>
		/// These four values form the lookup key in BestiaryHandler. Class and both levels count
		/// only when bestiary separation is on; otherwise every entry of the combatant resolves to
		/// one key.
		/// </summary>
		[ORKEditorHelp("Combatant", "Select the combatant used for the bestiary entry.", "")]
		[ORKEditorInfo(ORKDataType.Combatant)]
		public int combatantID = 0;
		[ORKEditorHelp("Class", "Select the class of the bestiary entry.", "")]
		[ORKEditorLayout(checkCallback = "check:bestiarySeparation")]
		public int classID = 0;
		[ORKEditorHelp("Level", "Set the level of the bestiary entry.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(checkCallback = "check:bestiarySeparation")]
		public int level = 1;
		[ORKEditorHelp("Class Level", "Set the level of the bestiary entry.", "")]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout(checkCallback = "check:bestiarySeparation")]
		public int classLevel = 1;

		/// <summary>
		/// Level and class level start at 1, the editor's lower limit for both.
		/// </summary>
		public BestiaryLearnSetting()
		{
			this.combatantID = 0;
			this.classID = 0;
			this.level = 1;
			this.classLevel = 1;
		}

		/// <summary>
		/// Gets the bestiary entry from this setting.
		/// </summary>
		/// <returns>The bestiary entry.</returns>
		public BestiaryEntry Get()
		{
			// Returns null when no entry exists for this key.
			return ORK.Game.Bestiary.GetEntry(this.combatantID, this.classID, this.level, this.classLevel);
		}
		/// <summary>
		/// Adds the bestiary entry from this setting.
		/// </summary>
		/// <param name="complete">Set the entry to complete.</param>
		/// <param name="areaIDs">Area IDs of this entry.</param>
		/// <param name="ignoreNotScanable">Ignore the combatant scan flag.</param>
		/// <param name="ignoreNoEntry">Ignore the combatant bestiary flag.</param>
		public void Add(bool complete, int[] areaIDs, bool ignoreNotScanable, bool ignoreNoEntry)
		{
			// Without complete, an existing entry is left as it is, and a blank one is added only
			// if none exists yet. ignoreNotScanable has no effect on that path.
			if (complete)
			{
				ORK.Game.Bestiary.SetComplete(
					this.combatantID,
					this.classID,
					this.level,
					this.classLevel,
					areaIDs,
					ignoreNotScanable,
					ignoreNoEntry);
			}
			else
			{
				ORK.Game.Bestiary.AddBlank(
					this.combatantID,
					this.classID,
					this.level,
					this.classLevel,
					areaIDs,
					ignoreNoEntry);
			}
		}
		/// <summary>
		/// Removes the bestiary entry from this setting.
		/// </summary>
		public void Remove()
		{
			ORK.Game.Bestiary.Remove(this.combatantID, this.classID, this.level, this.classLevel);
		}

		/// <summary>
		/// Determines whether this instance is known.
		/// </summary>
		/// <returns>true if this instance is known; otherwise, false.</returns>
		public bool IsKnown()
		{
			return ORK.Game.Bestiary.IsKnown(this.combatantID, this.classID, this.level, this.classLevel);
		}
		/// <summary>
		/// Determines whether this instance is complete.
		/// </summary>
		/// <returns>true if this instance is complete; otherwise, false.</returns>
		public bool IsComplete()
		{
			return ORK.Game.Bestiary.IsComplete(this.combatantID, this.classID, this.level, this.classLevel);
		}
		#endregion
	}

	/// <summary>
	/// Bestiary attribute.
	/// </summary>
	public class BestiaryAttribute : ISaveData
	{
		#region Members
		public bool[] attribute;

		public BestiaryAttribute(int size)
		{
			this.attribute = new bool[size];
		}

		/// <summary>
		/// Determines whether all attributes are complete.
		/// </summary>
		/// <returns>true if this instance is complete; otherwise, false.</returns>
		public bool IsComplete()
		{
			// An empty array counts as complete.
			for (int i = 0; i < this.attribute.Length; i++)
			{
				if (!this.attribute[i])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// Sets all attributes to the value.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="changed">Changed.</param>
		public void SetAll(bool value, ref bool changed)
		{
			// Slots that are already true are left untouched, so a call with true raises changed
			// only when at least one slot was still unknown. changed is never reset here, so
			// callers start it at false.
			for (int i = 0; i < this.attribute.Length; i++)
			{
				if (!this.attribute[i])
				{
					this.attribute[i] = value;
					changed = true;
				}
			}
		}

		/// <summary>
		/// Saves to a data object.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			var data = new DataObject();
			data.Set("attribute", this.attribute);
			return data;
		}
		/// <summary>
		/// Loads the data from a data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			// With null data the current array is kept.
			if (data != null)
			{
				data.Get("attribute", out this.attribute);
			}
		}
		#endregion
	}
}
