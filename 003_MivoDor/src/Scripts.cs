using UnityEngine;
using System.Collections.Generic;

using MivoDor;

#region EventStartObject

namespace MivoDor
{
	/// <summary>
	///  Data stored for object-related start of events.
	/// </summary>
	[System.Serializable]
	public class EventStartObject
	{
		/// <summary>
		/// Checks the name?
		/// </summary>
		public bool checkName = false;
		
		/// <summary>
		/// Is the name a Tag?
		/// </summary>
		public bool isTag = false;
		
		/// <summary>
		/// The name.
		/// </summary>
		public string name = "";

		/// <summary>
		/// The components.
		/// </summary>
		public string[] components = new string[0];
		
		public EventStartObject()
		{
		}
	
		/// <summary>
		/// Checks the object on name and components.
		/// </summary>
		/// <returns><c>true</c>, if the preset fits this game object, <c>false</c> otherwise.</returns>
		/// <param name="gameObject">Game object.</param>
		public bool CheckObject(GameObject gameObject)
		{
			// The name check runs first, so component lookups happen only for objects whose name
			// or tag matches.
			return (this.CheckName(gameObject) && this.CheckComponents(gameObject));
		}
	
		/// <summary>
		/// Checks the name of the game object and if it has a <see cref="components">component</see>.
		/// </summary>
		/// <returns><c>true</c>, if the preset fits this game object, <c>false</c> otherwise.</returns>
		/// <param name="gameObject">Game object.</param>
		public bool CheckName(GameObject gameObject)
		{
			// When checkName is off, any object passes. Otherwise the tag or the object name must
			// equal name exactly.
			return (!this.checkName || 
					((this.isTag && gameObject.tag == this.name) || 
					 (!this.isTag && gameObject.name == this.name)));
		}

		/// <summary>
		/// Checks the components of the game object and if it has a <see cref="components">component</see>.
		/// </summary>
		/// <returns><c>true</c>, if the preset fits this game object, <c>false</c> otherwise.</returns>
		/// <param name="gameObject">Game object.</param>
		public bool CheckComponents(GameObject gameObject)
		{
			// An empty components array passes any object. Otherwise every listed component must
			// be found on the object.
			if(this.components.Length > 0)
			{
				for(int i = 0; i < this.components.Length; i++)
				{
					if(ComponentHelper.Get(gameObject, this.components[i]) == null)
					{
						return false;
					}
				}
			}
			return true;
		}
	}
}
#endregion

#region PlayAudioCombatantForComponent
namespace MivoDor
{
	/// <summary>
	/// Overrides AudioComponentSettings with combatant audio sources.
	/// </summary>
	[System.Serializable]
	public class PlayAudioCombatantForComponent : BaseData
	{
		/// <summary>
		/// Should a sound type from the combatant be used?
		/// </summary>
		[ORKEditorHelp("Use Sound Type", "The combatant's defined sound of a selected sound type will be used.", "")]
		public bool useSoundType;
		
		/// <summary>
		/// The sound type to use for the audio clip to play.
		/// </summary>
		[ORKEditorHelp("Sound Type", "Select the sound type that will be played.", ""),
		 ORKEditorLayout("useSoundType", true)]
		public int soundTypeID;

		/// <summary>
		/// The audio clip to play.
		/// </summary>
		[ORKEditorHelp("Audio Clip", "The selected audio clip will be played.", ""),
		 ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true)]
		public AudioClip audioClip;

		/// <summary>
		/// The volume to play the audio clip with.
		/// </summary>
		[ORKEditorHelp("Volume", "The volume used to play the audio clip.", ""),
		 ORKEditorLimit(0f, 1f)]
		public float volume;
		
		public PlayAudioCombatantForComponent()
		{
			this.useSoundType = false;
			this.soundTypeID = 0;
			// Full volume by default. The editor limits the value to the range 0 to 1.
			this.volume = 1;
		}
		
		/// <summary>
		/// Plays the audio clip.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void Play(Combatant combatant)
		{
			if(combatant != null)
			{
				AudioClip aclip;
				if(this.useSoundType)
				{
					// Uses the combatant's clip for the chosen sound type instead of audioClip.
					aclip = combatant.Animations.GetAudioClip(this.soundTypeID);
				}
				else
				{
					aclip = this.audioClip;
				}
				// Without a clip, or without an audio source on the combatant, nothing plays and
				// no error is raised.
				if(aclip != null)
				{
					AudioSource asrc = combatant.Object.GetAudioSource();
					if(asrc != null)
					{
						ComponentHelper.PlayOneShot(asrc.gameObject, aclip, this.volume);
					}
				}
			}
		}
	}
}
#endregion

#region AvailableEquipment
namespace MivoDor
{
	/// <summary>
	/// The available equipment data.
	/// </summary>
	public class AvailableEquipment : BaseData
	{
		/// <summary>
		/// The equipment parts that can be equipped.
		/// </summary>
		[ORKEditorInfo("Equipment Parts", "Select the available equipment parts to equip weapons and armors on.", "", endFoldout = true),
		 ORKEditorArray(ORKDataType.EquipmentParts)]
		public bool[] equipPart;
		
		/// <summary>
		/// Exclude the selected weapons?
		/// </summary>
		[ORKEditorHelp("Exclude Weapons", "The selected/enabled weapons can't be equipped.\n" +
										  "If disabled, the selected/enabled weapons can be equipped.", "")]
		public bool excludeWeapons;
		
		/// <summary>
		/// The selected weapons.
		/// </summary>
		[ORKEditorInfo("Weapons", "Select the weapons this class can equip.\n" +
						  "Only weapons that match the selected equipment parts are shown.", "", endFoldout = true)]
		public bool[] weapon;

		/// <summary>
		/// Exclude the selected armors?
		/// </summary>
		[ORKEditorHelp("Exclude Armors", "The selected/enabled armors can't be equipped.\n" +
										  "If disabled, the selected/enabled armors can be equipped.", "")]
		public bool excludeArmors;
		
		/// <summary>
		/// The selected armors.
		/// </summary>
		[ORKEditorInfo("Armors", "Select the armors this class can equip.\n" +
						  "Only armors that match the selected equipment parts are shown.", "", endFoldout = true)]
		public bool[] armor;
		
				
		public AvailableEquipment()
		{
			// Each array gets one flag per database entry at construction, all false, so nothing
			// is selected.
			this.equipPart = new bool[ORK.EquipmentParts.Count];

			this.excludeWeapons = false;
			this.weapon = new bool[ORK.Weapons.Count];
			
			this.excludeArmors = false;
			this.armor = new bool[ORK.Armors.Count];
		}
		
		/// <summary>
		/// Gets a list of selected equipment parts.
		/// </summary>
		/// <returns>The equipment parts.</returns>
		public List<int> GetEquipmentParts()
		{
			List<int> list = new List<int>();
			for(int i = 0; i < this.equipPart.Length; i++)
			{
				if(this.equipPart[i])
				{
					list.Add(i);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Gets an array of names of the selected equipment parts.
		/// </summary>
		/// <returns>The equipment part names.</returns>
		/// <param name="showIDs">Return names with ids?</param>
		public string[] GetEquipmentPartNames(bool showIDs)
		{
			List<int> epl = this.GetEquipmentParts();
			// Names follow ascending part ID. With showIDs set, part 3 reads as "3: " followed by
			// its name.
			string[] names = new string[epl.Count];
			for(int i = 0; i < epl.Count; i++)
			{
				if(showIDs)
				{
					names[i] = epl[i] + ": " + ORK.EquipmentParts.GetName(epl[i]);
				}
				else
				{
					names[i] = ORK.EquipmentParts.GetName(epl[i]);
				}
			}
			return names;
		}
		
		/// <summary>
		/// Is the weapon of this id available?
		/// </summary>
		/// <returns><c>true</c>, if this weapon is equipable, <c>false</c> otherwise.</returns>
		/// <param name="id">Weapon ID.</param>
		public bool IsWeaponEquipable(int id)
		{
			// IDs outside the array are never equipable, whatever the exclude flag says. The array
			// length is fixed by the weapon count when this object is constructed.
			if(id >= 0 && id < this.weapon.Length)
			{
				// True when the selection and the exclude flag differ. With excludeWeapons false,
				// only selected weapons pass; with it true, only unselected ones pass. For
				// example, weapon[2] = true and excludeWeapons = true gives false.
				return this.weapon[id] != this.excludeWeapons;
			}
			return false;
		}
		
		/// <summary>
		/// Is the armor of this id equipable?
		/// </summary>
		/// <returns><c>true</c>, if armor is aquipable, <c>false</c> otherwise.</returns>
		/// <param name="id">Armor ID.</param>
		public bool IsArmorEquipable(int id)
		{
			if(id >= 0 && id < this.armor.Length)
			{
				// Same rule as weapons: the armour passes when armor[id] differs from
				// excludeArmors.
				return this.armor[id] != this.excludeArmors;
			}
			return false;
		}
	}
}
#endregion

#region QuestType
namespace MivoDor
{
	/// <summary>
	/// Database entry of quest types.
	/// </summary>
	public class QuestType : BaseLanguageData
	{
		/// <summary>
		/// Is this Type a sub type?
		/// </summary>
		[ORKEditorHelp("Is Sub Type", "This quest type is a sub type of another quest type.", ""),
		 ORKEditorInfo("Base Settings", "Define the base settings of this quest type.", "")]
		public bool isSubType = false;
		
		/// <summary>
		/// The parent quest type id when a sub type.
		/// </summary>
		[ORKEditorHelp("Parent Quest Type", "Select the quest type that is the parent type of this quest type.\n" +
								  "Selecting the this quest type as parent type will result in this type not being a sub type.", ""),
		 ORKEditorInfo(ORKDataType.QuestTypes),
		 ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;

		/// <summary>
		/// Gets the real parent type. If this quest type is not a sub type, -1 is returned.
		/// </summary>
		/// <value>The real type of the parent.</value>
		public int ParentType
		{
			get
			{
				// A type whose parent is its own ID counts as a root, so -1 is returned even when
				// isSubType is set.
				if(isSubType && this.realID != this.parentTypeID)
				{
					return this.parentTypeID;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Gets the type at the highest level.
		/// </summary>
		/// <value>The type of the root.</value>
		public int RootType
		{
			get
			{
				if(isSubType && this.realID != this.parentTypeID)
				{
					// Recurses through parents until it reaches a type that is not a sub type.
					// Every parent ID on the chain must resolve through ORK.QuestTypes.Get.
					return ORK.QuestTypes.Get(parentTypeID).RootType;
				}
				return realID;
			}
		}
		
		
		/// <summary>
		/// The item type of a quest type.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type of this quest type.\n" +
								  "The item type is used when listing quests in shops.", ""),
		 ORKEditorInfo(ORKDataType.ItemType, separator = true, endFoldout = true)]
		public int itemTypeID = 0;
		
		/// <summary>
		/// Creates an instance of <see cref="QuestType"/>.
		/// </summary>
		public QuestType()
		{
		}
		
		/// <summary>
		/// Creates an instance of <see cref="QuestType"/>.
		/// </summary>
		/// <param name="name">Name.</param>
		public QuestType(string name) : base(name)
		{
		}
		
		/// <summary>
		/// Has sub types?
		/// </summary>
		/// <returns><c>true</c>, if has sub types, <c>false</c> otherwise</returns>
		public bool HasSubTypes()
		{
			for(int i = 0; i < ORK.QuestTypes.Count; i++)
			{
				// Scans every quest type. Roots report ParentType -1, so only direct children
				// match.
				if(ORK.QuestTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Is a sub type of parent id?
		/// </summary>
		/// <param name="parentID">Parent ID.</param>
		public bool IsSubTypeOf(int parentID)
		{
			// Also checks ancestors, so C with the chain C -> B -> A is a sub type of both B and
			// A. A root type is never a sub type of anything.
			if(this.isSubType && this.parentTypeID != this.realID)
			{
				if(this.parentTypeID == parentID)
				{
					return true;
				}
				else
				{
					return ORK.QuestTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// Walks up from this type and returns the type whose parent is parentID. For the chain C
		/// -&gt; B -&gt; A, where A is a root: C with A gives B, C with B gives C, and C with -1
		/// gives A. If parentID is not an ancestor, the result is -1.
		/// </summary>
		public int GetParentTypeAfter(int parentID)
		{
			if(this.isSubType && parentTypeID != realID)
			{
				if(this.ParentType == parentID)
				{
					return this.ID;
				}
				else
				{
					return ORK.QuestTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
				}
			}
			else
			{
				// no more parents, must be sub of -1 for a result
				return (parentID == -1 ? this.ID : -1);
			}
		}

		/// <summary>
		/// Passing -2 adds every type as itself. A type that is parentID, or a direct child of it,
		/// adds itself. A deeper descendant adds its ancestor directly below parentID instead, so
		/// listing the children of A from C adds B. Each ID is added at most once.
		/// </summary>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			if(((parentID == -2 || this.ID == parentID) || this.ParentType == parentID))
			{
				if(!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if(parentID == -1 || this.IsSubTypeOf(parentID))
			{
				int i = this.GetParentTypeAfter(parentID);
				if(i != -1 && !list.Contains(i))
				{
					list.Add(i);
				}
			}
		}
		
		public List<int> GetTypePath()
		{
			List<int> path = new List<int>();
			this.AddTypePath(ref path);
			return path;
		}
		
		private void AddTypePath(ref List<int> list)
		{
			// Parents are inserted at the front, so the path reads root first, for example [A, B,
			// C] for type C.
			list.Insert(0, this.realID);
			// Stops when the parent is already in the path, so repeated IDs are never added.
			if(this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.QuestTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}
		
		public override string GetIconTextCode()
		{
			// For example, a realID of 5 gives QuestTypeIcon followed by "5#".
			return TextCode.QuestTypeIcon + this.realID + "#";
		}
	}
}
#endregion

#region QuestReward

namespace MivoDor
{
	/// <summary>
	/// Quest rewards are the rewards the player gets when a quest was completed.
	/// </summary>
	public class QuestReward : BaseData
	{
		/// <summary>
		/// The experience rewards.
		/// </summary>
		[ORKEditorInfo("Experience Rewards", "The player can receive experience rewards.\n" +
								  "The player is used as user and target when using formulas to calculate the reward.", "", endFoldout = true)]
		public QuestExperienceReward[] experience;
		
		/// <summary>
		/// The normal status value rewards.
		/// </summary>
		[ORKEditorInfo("Normal Status Value Rewards", "The player can receive 'Normal' status value rewards.\n" +
						 "This will add permanent bonuses to 'Normal' type status values.\n" +
								  "The player is used as user and target when using formulas to calculate the reward.", "", endFoldout = true)]
		public NormalStatusValueReward[] normalSV;
		
		/// <summary>
		/// Item-Rewards for the player.
		/// </summary>
		[ORKEditorInfo("Item Rewards", "The player can receive items, currencies, weapons and armors as rewards.", "", endFoldout = true),
		 ORKEditorArray(false, "Add Item Reward", "Add an item reward.", "", "Remove", "Remove this item reward.", "",
						isMove = true, isCopy = true, foldout = true,
						foldoutText = new string[]{"Item Reward",
							"This item, weapon or armor will be added to the player's inventory.\n" +
							"Use the chance setting to determine if the item will be added to the inventory.",
							""})]
		public ItemGain[] item;
		
		public QuestReward()
		{
			// Empty arrays let GetRewards loop without null checks when no rewards are set.
			this.experience = new QuestExperienceReward[0];
			this.normalSV = new NormalStatusValueReward[0];
			this.item = new ItemGain[0];
		}
		
		/// <summary>
		/// Gets the rewards.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public void GetRewards(Combatant combatant)
		{
			// give exp rewards
			for(int i = 0; i < this.experience.Length; i++)
			{
				// Rewards are applied in order: experience, then status values, then items.
				// combatant is used without a null check here, unlike in Play, so callers must
				// pass one.
				this.experience[i].AddExperience(combatant);
			}
			// give normal status rewards
			for(int i = 0; i < this.normalSV.Length; i++)
			{
				this.normalSV[i].AddValue(combatant);
			}
			// give item rewards
			combatant.Inventory.Add(this.item, true, true);
		}
	}
}
#endregion
