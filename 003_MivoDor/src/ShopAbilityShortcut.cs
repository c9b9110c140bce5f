using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An ability sold in a shop, to a combatant or (as group ability) to a group.
	/// </summary>
	public class ShopAbilityShortcut : IShortcut
	{
		private AbilityShortcut shortcut;

		private bool isGroupAbility = false;

		private int quantity = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShopAbilityShortcut"/> class.
		/// </summary>
		public ShopAbilityShortcut()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ShopAbilityShortcut"/> class.
		/// </summary>
		/// <param name="abilityID">Ability ID.</param>
		/// <param name="level">Ability level.</param>
		/// <param name="isGroupAbility">If set to <c>true</c> the ability is sold to the group.</param>
		/// <param name="quantity">The quantity (-1 for unlimited).</param>
		public ShopAbilityShortcut(int abilityID, int level, bool isGroupAbility, int quantity)
		{
			this.shortcut = new AbilityShortcut(abilityID, level, AbilityState.None);
			this.isGroupAbility = isGroupAbility;
			this.quantity = quantity;
		}

		/// <summary>
		/// Gets the sold ability.
		/// </summary>
		public AbilityShortcut Shortcut
		{
			get { return this.shortcut; }
		}

		/// <summary>
		/// Gets whether the ability is sold to the group.
		/// </summary>
		public bool IsGroupAbility
		{
			get { return this.isGroupAbility; }
		}

		/// <summary>
		/// Gets the ability level.
		/// </summary>
		public int Level
		{
			get { return this.shortcut.Level; }
		}

		/// <summary>
		/// Determines whether the combatant (or its group) can buy the ability, i.e. hasn't
		/// learned it yet.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		public bool CanBuy(Combatant combatant)
		{
			if(combatant == null)
			{
				return false;
			}
			else if(this.isGroupAbility)
			{
				return !combatant.Group.Abilities.HasLearned(this.shortcut.ID, this.shortcut.Level);
			}
			return !combatant.Abilities.HasLearned(this.shortcut.ID, this.shortcut.Level);
		}

		#region IShortcut
		/// <summary>
		/// Gets a copy with the quantity.
		/// </summary>
		/// <param name="quantity">The quantity, negative values keep the quantity.</param>
		public IShortcut GetCopy(int quantity)
		{
			return new ShopAbilityShortcut(this.shortcut.ID, this.shortcut.Level, this.isGroupAbility,
				quantity >= 0 ? quantity : this.quantity);
		}

		/// <summary>
		/// Determines whether the shortcut sells the same ability.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			ShopAbilityShortcut other = shortcut as ShopAbilityShortcut;
			return other != null && other.shortcut.ID == this.shortcut.ID &&
				other.shortcut.Level == this.shortcut.Level && other.isGroupAbility == this.isGroupAbility;
		}

		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			return this.shortcut.BuyPrice(user);
		}

		/// <summary>
		/// Gets the sell price (abilities can't be sold).
		/// </summary>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return 0;
		}

		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		public int Quantity
		{
			get { return this.quantity; }
			set { this.quantity = value; }
		}

		/// <summary>
		/// Gets the formatted quantity.
		/// </summary>
		public string QuantityFormatted
		{
			get { return this.FormatQuantity(this.quantity); }
		}

		/// <summary>
		/// Formats a quantity.
		/// </summary>
		/// <param name="quantity">The quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Gets the drag wrapper.
		/// </summary>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}

		/// <summary>
		/// A sold ability can't be used.
		/// </summary>
		public bool IsUseable(UseableIn useIn)
		{
			return false;
		}

		/// <summary>
		/// A sold ability can't be used.
		/// </summary>
		public bool CanUse(Combatant combatant, bool checkTime, bool checkUseCosts)
		{
			return false;
		}

		/// <summary>
		/// A sold ability can't be dropped.
		/// </summary>
		public bool IsDropable()
		{
			return false;
		}

		/// <summary>
		/// A sold ability can't be used.
		/// </summary>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}

		/// <summary>
		/// A sold ability has no targets.
		/// </summary>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant>();
		}

		/// <summary>
		/// A sold ability has no targets.
		/// </summary>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}
		#endregion

		#region IContent
		/// <summary>
		/// Gets the ability ID.
		/// </summary>
		public int ID
		{
			get { return this.shortcut.ID; }
		}

		/// <summary>
		/// Gets the ability type ID.
		/// </summary>
		public int TypeID
		{
			get { return this.shortcut.TypeID; }
		}

		/// <summary>
		/// Gets the ability type.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return this.shortcut.GetTypeContent();
		}

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string GetName()
		{
			return this.shortcut.GetName();
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		public string GetShortName()
		{
			return this.shortcut.GetShortName();
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string GetDescription()
		{
			return this.shortcut.GetDescription();
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.shortcut.GetIconTextCode();
		}

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public Texture GetIcon()
		{
			return this.shortcut.GetIcon();
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		public GUIContent GetContent()
		{
			return this.shortcut.GetContent();
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return this.shortcut.GetInfo(c);
		}

		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <param name="typeID">Portrait type ID.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.shortcut.GetPortrait(typeID);
		}

		/// <summary>
		/// Gets the preview of the ability.
		/// </summary>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return this.shortcut.GetPreview(combatant, selectedPreview);
		}
		#endregion

		#region ISaveData
		/// <summary>
		/// Saves to a data object.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("id", this.shortcut.ID);
			data.Set("level", this.shortcut.Level);
			data.Set("group", this.isGroupAbility);
			data.Set("quantity", this.quantity);
			return data;
		}

		/// <summary>
		/// Loads from a data object.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				int id = 0;
				int level = 1;
				data.Get("id", ref id);
				data.Get("level", ref level);
				data.Get("group", ref this.isGroupAbility);
				data.Get("quantity", ref this.quantity);
				this.shortcut = new AbilityShortcut(id, level, AbilityState.None);
			}
		}
		#endregion
	}
}
