using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Ability leaf shortcut.
	/// </summary>
	public class AbilityLeafShortcut : IShortcut
	{
		/// <summary>
		/// The setting.
		/// </summary>
		private AbilityLeaf setting;

		/// <summary>
		/// The shortcut.
		/// </summary>
		private AbilityShortcut shortcut;

		/// <summary>
		/// Initializes an empty instance of the class.
		/// </summary>
		public AbilityLeafShortcut()
		{
			
		}
		
		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="setting">Setting.</param>
		public AbilityLeafShortcut(AbilityLeaf setting)
		{
			// The wrapped ability shortcut is created once here with state None; the empty
			// constructor leaves both fields null, so most members would throw until they are set.
			this.setting = setting;
			this.shortcut = this.setting.ability.CreateShortcut(AbilityState.None);
		}

		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public AbilityLeaf Setting
		{
			get
			{
				return setting;
			}
		}

		/// <summary>
		/// Gets a copy of this instance.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="quantity">Quantity.</param>
		public IShortcut GetCopy(int quantity)
		{
			// GetCopy copies the leaf through its data, so the copy shares no setting object; the
			// quantity argument is not used.
			AbilityLeaf leaf = new AbilityLeaf();
			leaf.SetData(setting.GetData());
			return new AbilityLeafShortcut(leaf);
		}
		
		/// <summary>
		/// Determines whether this instance is equal to the specified shortcut.
		/// </summary>
		/// <returns><c>true</c> if this instance is equal the specified shortcut; otherwise, <c>false</c>.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			if(shortcut is AbilityLeafShortcut)
			{
				AbilityLeafShortcut other = shortcut as AbilityLeafShortcut;
				// Equality looks only at the wrapped ability shortcut, so two leaves of the same
				// ability with different settings count as equal.
				return this.shortcut.IsEqual(other.shortcut);
			}
			return false;
		}

		public AbilityShortcut Shortcut
		{
			get
			{
				return this.shortcut;
			}
			set
			{
				this.shortcut = value;
			}
		}

		/// <summary>
		/// Gets the ID of the item.
		/// </summary>
		/// <value>The ID.</value>
		public int ID
		{
			get
			{
				return shortcut.ID;
			}
		}
		
		/// <summary>
		/// Gets the type ID of the item. -1 if no type, can be a root type or sub type id.
		/// </summary>
		/// <value>The type ID.</value>
		public int TypeID
		{
			get
			{
				return shortcut.TypeID;
			}
		}

		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return shortcut.GetTypeContent();
		}

		/// <summary>
		/// Gets the stack size.
		/// </summary>
		/// <value>The stack size.</value>
		public int Quantity
		{
			get
			{
				return this.shortcut.Quantity;
			}
			set
			{
				this.shortcut.Quantity = value;
			}
		}
		
		/// <summary>
		/// Gets the formatted stack size.
		/// </summary>
		/// <value>The formatted stack size.</value>
		public string QuantityFormatted
		{
			get
			{
				return FormatQuantity(this.Quantity);
			}
		}
		
		/// <summary>
		/// Gets the formatted stack size.
		/// </summary>
		/// <returns>The formatted stack size.</returns>
		/// <param name="quantity">Quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return shortcut.FormatQuantity(quantity);
		}

		/// <summary>
		/// Gets the price to buy.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			return shortcut.BuyPrice(user);
		}
		
		/// <summary>
		/// Gets the price to sell.
		/// </summary>
		/// <returns>The sell price.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return shortcut.SellPrice(user);
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Own leaf texts take priority over the ability's texts, read in the current game
			// language.
			if(setting.ownName)
			{
				return setting.name[ORK.Game.Language];
			}
			return this.shortcut.GetName();
		}
		
		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			if(setting.ownShortName)
			{
				// An empty own short name falls back to GetName, which may itself be the leaf's
				// own name.
				return (setting.shortName[ORK.Game.Language] == "" ? 
				        this.GetName() : setting.shortName[ORK.Game.Language]);
			}
			return this.shortcut.GetShortName();
		}
		
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			if(setting.ownDescription)
			{
				return setting.description[ORK.Game.Language];
			}
			return this.shortcut.GetDescription();
		}
		
		/// <summary>
		/// Gets the icon textcode.
		/// </summary>
		/// <returns>The icon textcode.</returns>
		public string GetIconTextCode()
		{
			return this.shortcut.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.shortcut.GetIcon();
		}
		
		/// <summary>
		/// Gets the content for the GUI.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			if(setting.ownName)
			{
				// Only the text is replaced; the icon and other content come from the ability.
				GUIContent tempc = shortcut.GetContent();
				tempc.text = setting.name[ORK.Game.Language];
				return tempc;
			}
			return this.shortcut.GetContent();
		}
		
		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		/// <param name="combatant">Combatant.</param>
		public string GetInfo(Combatant combatant)
		{
			return this.shortcut.GetInfo(combatant);
		}
		
		/// <summary>
		/// Gets the drag content.
		/// </summary>
		/// <returns>The drag wrapper.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}

		/// <summary>
		/// Gets the level up cost string.
		/// </summary>
		/// <returns>The level up cost string.</returns>
		/// <param name="combatant">Combatant.</param>
		public string GetLevelUpCostString(Combatant combatant)
		{
			// The cost text comes from the leaf, not the ability.
			return this.setting.GetCostString(combatant);
		}
		
		/// <summary>
		/// Sees if the item is useable at the event.
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		/// <param name="useIn">Use in.</param>
		public bool IsUseable(UseableIn useIn)
		{
			// Leaf entries are for menus only; using, dropping and targeting always return false
			// or empty.
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance can be used.
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		/// <param name="c">C.</param>
		/// <param name="checkTime">If set to <c>true</c> check time.</param>
		/// <param name="checkUseCosts">If set to <c>true</c> check use costs.</param>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance is dropable.
		/// </summary>
		/// <returns>Always <c>false</c>.</returns>
		public bool IsDropable()
		{
			return false;
		}
		
		/// <summary>
		/// Use the specified user, target and useAction.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="targets">Target.</param>
		/// <param name="useAction">If set to <c>true</c> use action.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance has reuse time the specified type.
		/// </summary>
		/// <returns><c>true</c> if this instance has reuse time the specified type; otherwise, <c>false</c>.</returns>
		/// <param name="type">Type.</param>
		public bool IsReuseTime(EndAfter type)
		{
			return shortcut.IsReuseTime(type);
		}
		
		/// <summary>
		/// Gets the reuse time text.
		/// </summary>
		/// <returns>The reuse time text.</returns>
		/// <param name="user">User.</param>
		/// <param name="decimals">Decimals.</param>
		public string GetReuseTimeText(Combatant user, int decimals)
		{
			return shortcut.GetReuseTimeText(user, decimals);
		}

		/// <summary>
		/// Gets the reuse time value.
		/// </summary>
		/// <returns>The reuse time value.</returns>
		/// <param name="user">User.</param>
		public float GetReuseTime(Combatant user)
		{
			return shortcut.GetReuseTime(user);
		}
		
		/// <summary>
		/// Gets the max reuse time value.
		/// </summary>
		/// <returns>The max reuse time.</returns>
		/// <param name="user">User.</param>
		public float GetMaxReuseTime(Combatant user)
		{
			return shortcut.GetMaxReuseTime(user);
		}

		// Gets a list with all possible targets.
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant>();
		}

		// Determines wether the existent target is a valid target of this effect.
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.shortcut.GetPortrait(typeID);
		}

		/// <summary>
		/// Gets the preview.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">Combatant.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			// Cost preview is added only when the ability gives a preview; null is returned as is.
			StatusPreview preview = this.shortcut.GetPreview(combatant, selectedPreview);
			if(preview != null)
			{
				setting.GetCostPreview(combatant, preview);
			}
			return preview;
		}
		
		/// <summary>
		/// Saves all game relevant data.
		/// </summary>
		/// <returns>The game.</returns>
		public DataObject SaveGame()
		{
			// Leaf entries keep no save state; an empty data object is saved and loading does
			// nothing.
			return new DataObject();
		}
		
		/// <summary>
		/// Loads the game data and applies it where it is needed.
		/// </summary>
		/// <param name="data">Data to load.</param>
		public void LoadGame(DataObject data)
		{
			
		}
	}
}
