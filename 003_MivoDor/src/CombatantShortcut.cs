using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Shortcut that wraps a combatant, for example one offered in a shop. It cannot be used,
	/// targeted or sold, and carries only a buy price.
	/// </summary>
	public class CombatantShortcut : CoreIShortcut, IShortcut
	{	
		private Combatant	combatant;
		/// <summary>
		/// -1 means no quantity has been set. GetCopy also treats negative values as "keep the
		/// copied quantity".
		/// </summary>
		private int 		quantity = -1;
		
		public CombatantShortcut(){}
		public CombatantShortcut(Combatant combatant, int quantity)
		{
			this.combatant = combatant;
			this.quantity = quantity;
		}
		
		/// <summary>
		/// Gets a copy of the shortcut with a specific quantity.
		/// </summary>
		public IShortcut	GetCopy(int quantity)
		{
			CombatantShortcut	shortcut = new CombatantShortcut();
			// The copy creates a new Combatant from the saved data. The copy therefore is not the
			// same combatant object and will not compare equal through IsEqual.
			shortcut.LoadGame(SaveGame());
			if(quantity >= 0)
				shortcut.quantity = quantity;
			return shortcut;
		}
		/// <summary>
		/// Returns true, if the two shortcuts are equal.
		/// </summary>
		public bool			IsEqual(IShortcut shortcut)
		{
			if(shortcut is CombatantShortcut)
				return (((CombatantShortcut)shortcut).combatant == this.combatant);
			return false;
		}

		/// <summary>
		/// Gets the combatant.
		/// </summary>
		public Combatant	Combatant
		{
			get
			{
				return combatant;
			}
		}
		
		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		public int	Quantity
		{
			set
			{
				quantity = value;
			}
			get
			{
				return quantity;
			}
		}
		public string	QuantityFormatted
		{
			get
			{
				return FormatQuantity(Quantity);
			}
		}
		public string	FormatQuantity(int quantity)
		{
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}
		public int BuyPrice(Combatant user)
		{
			// Without a combatant the buy price is 0.
			if(null != combatant)
				return combatant.Setting.GetBuyPrice(user, null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, combatant));
			return 0;
		}
		public int SellPrice(Combatant user)
		{
			return 0;
		}
		/// <summary>
		/// Returns true, if the shortcut can be used in context.
		/// </summary>
		public bool IsUseable(UseableIn useIn)
		{
			return false;
		}

		
		public int	ID
		{
			get
			{
				// The ID and most other getters need a combatant to be set. A shortcut built with
				// the parameterless constructor has none until LoadGame runs.
				return combatant.ID;
			}
		}
		public int	TypeID
		{
			get
			{
				return combatant.TypeID;
			}
		}
		public IContentSimple GetTypeContent()
		{
			return ORK.CombatantTypes.Get(combatant.TypeID);
		}
		public string	GetName()
		{
			return combatant.GetName();
		}
		public string GetShortName()
		{
			return combatant.GetShortName();
		}
		public string	GetDescription()
		{
			return combatant.GetDescription();
		}
		public string GetIconTextCode()
		{
			return combatant.GetIconTextCode();
		}
		public Texture	GetIcon()
		{
			return combatant.GetIcon();
		}
		public GUIContent GetContent()
		{
			return combatant.GetContent();
		}
		public string	GetInfo(Combatant c)
		{
			return combatant.GetInfo(c);
		}
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		/// <summary>
		/// Returns true, if the shortcut is removable.
		/// </summary>
		public bool IsDropable()
		{
			return false;
		}
		/// <summary>
		/// Returns true, if the combatant can use it.
		/// </summary>
		public bool	CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		/// <summary>
		/// Use this instance.
		/// </summary>
		public bool	Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}
		/// <summary>
		/// Gets the possible targets.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="available">Available.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant>();
		}
		/// <summary>
		/// Check target is valid.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}
		/// <summary>
		/// Gets the portrait for the specified combatant type.
		/// </summary>
		public IPortrait	GetPortrait(int typeID)
		{
			return combatant.UI.GetPortrait(typeID);
		}
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		
		//---data---
		public DataObject	SaveGame()
		{
			DataObject		data = new DataObject();
			data.Set("quantity", quantity);
			// The whole combatant is stored inside the shortcut's data.
			data.Set("combatant", combatant.SaveGame());
			data.Set(DataSerializer.TYPE, GetType().Name);
			return data;
		}
		public void LoadGame(DataObject data)
		{
			if(null != data)
			{
				data.Get("quantity", ref quantity);
				// Each load builds a new combatant in its own new group, separate from any group
				// already in play.
				combatant = new Combatant(data.GetFile("combatant"), false, new Group());
			}
		}
	}
}
