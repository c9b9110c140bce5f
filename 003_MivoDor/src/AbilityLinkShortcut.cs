using System.Collections.Generic;

using UnityEngine;


namespace MivoDor
{
	/// <summary>
	/// The ability shortcut class.
	/// </summary>
	public class AbilityLinkShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, IUseCostDisplay, IReuseTime, ILevelUpCostText
	{
		/// <summary>
		/// The ability.
		/// </summary>
		private AbilityShortcut shortcut;

		/// <summary>
		/// The type for this shortcut.
		/// </summary>
		private ShortcutAbilityLinkType type = ShortcutAbilityLinkType.BaseAttack;
		/// <summary>
		/// The corresponding index, only needed for base attack shortcuts.
		/// </summary>
		private int index = 0;

		
		/// <summary>
		/// Initializes a new instance of the ability link shortcut class.
		/// </summary>
		public AbilityLinkShortcut()
		{
		}
		
		/// <summary>
		/// Initializes a new instance of the ability link shortcut class.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="type">The ability link type.</param>
		/// <param name="index">The corresponding index, only needed for base attack shortcuts.</param>
		public AbilityLinkShortcut(Combatant combatant, ShortcutAbilityLinkType type, int index)
		{
			// Type and index must be set before UpdateAbility, since both pick which ability gets
			// linked.
			this.type = type;
			this.index = index;
			
			this.UpdateAbility(combatant);
		}
		
		/// <summary>
		/// Will get the currently linked ability of the combatant.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		public void UpdateAbility(Combatant combatant)
		{
			if (ShortcutAbilityLinkType.BaseAttack == this.type)
			{
				// An index of -1 follows the currently selected base attack instead of a fixed
				// one.
				shortcut = (index == -1) ? combatant.Abilities.GetCurrentBaseAttack() : combatant.Abilities.GetBaseAttack(index);
			}
			else if (ShortcutAbilityLinkType.CounterAttack == this.type)
			{
				// Any other link type leaves the linked ability as it was.
				shortcut = combatant.Abilities.GetCounterAttack();
			}
		}

		/// <summary>
		/// Gets the currently referenced ability.
		/// </summary>
		/// <value>The shortcut.</value>
		public AbilityShortcut Shortcut
		{
			get
			{
				return this.shortcut;
			}
		}
		
		/// <summary>
		/// Gets a copy (link) of the ability shortcut.
		/// </summary>
		/// <param name="quantity">The amount of the ability.</param>
		public IShortcut GetCopy(int quantity)
		{
			// The quantity is ignored; the copy shares the same linked ability and link settings.
			AbilityLinkShortcut copy = new AbilityLinkShortcut();
			copy.type = this.type;
			copy.index = this.index;
			copy.shortcut = this.shortcut;
			return copy;
		}
		
		/// <summary>
		/// Determines whether the specified shortcut is an ability link shortcut
		/// and references the same ability.
		/// </summary>
		/// <param name="shortcut">The ability shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			if (shortcut is AbilityLinkShortcut)
			{
				AbilityLinkShortcut ability = (AbilityLinkShortcut) shortcut;
				// The index only matters for base attacks; counter attack links match on type and
				// ability alone.
				return ability.type == this.type && (this.type != ShortcutAbilityLinkType.BaseAttack || ability.index == this.index) && ability.shortcut == this.shortcut;
			}
			return false;
		}
		
		#region IShortcut, IContent, IContentSimple

		/// <summary>
		/// Gets the ID of the referenced ability.
		/// </summary>
		public int ID
		{
			get
			{
				// Every member below forwards to the linked ability, so all of them need
				// UpdateAbility to have found one first.
				return this.shortcut.ID;
			}
		}
		
		/// <summary>
		/// Gets the type content ID of the referenced ability.
		/// </summary>
		public int TypeID
		{
			get
			{
				return this.shortcut.TypeID;
			}
		}

		/// <summary>
		/// Gets the type content object of the referenced ability. 
		/// </summary>
		/// <returns></returns>
		public IContentSimple GetTypeContent()
		{
			return this.shortcut.GetTypeContent();
		}

		/// <summary>
		/// Gets the amount of the ability.
		/// </summary>
		public int Quantity
		{
			get
			{
				// Reading and writing the quantity acts on the linked ability itself, not on this
				// link.
				return this.shortcut.Quantity;
			}
			set
			{
				this.shortcut.Quantity = value;
			}
		}
		
		/// <summary>
		/// Gets the ability quantity string for the HUD.
		/// </summary>
		public string QuantityFormatted
		{
			get
			{
				return FormatQuantity(Quantity);
			}
		}
		
		/// <summary>
		/// Gets the formatted quantity.
		/// </summary>
		public string FormatQuantity(int quantity)
		{
			return this.shortcut.FormatQuantity(quantity);
		}

		/// <summary>
		/// Gets the price for buying one piece of an ability.
		/// </summary>
		public int BuyPrice(Combatant user)
		{
			return this.shortcut.BuyPrice(user);
		}
		
		/// <summary>
		/// Gets the price for selling one piece of an ability.
		/// </summary>
		public int SellPrice(Combatant user)
		{
			return this.shortcut.SellPrice(user);
		}
		
		/// <summary>
		/// Gets the name of the referenced ability.
		/// </summary>
		public string GetName()
		{
			return this.shortcut.GetName();
		}

		/// <summary>
		/// Gets the short name of the referenced ability.
		/// </summary>
		public string GetShortName()
		{
			return this.shortcut.GetShortName();
		}
		
		/// <summary>
		/// Gets the description of the referenced ability.
		/// </summary>
		public string GetDescription()
		{
			return this.shortcut.GetDescription();
		}

		/// <summary>
		/// Gets the icon text code of the referenced ability.
		/// </summary>
		public string GetIconTextCode()
		{
			return this.shortcut.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the icon of the referenced ability.
		/// </summary>
		public Texture GetIcon()
		{
			return this.shortcut.GetIcon();
		}
		
		/// <summary>
		/// Gets the GUI content of the referenced ability.
		/// </summary>
		public GUIContent GetContent()
		{
			return this.shortcut.GetContent();
		}
		
		/// <summary>
		/// Gets additional ability information.
		/// </summary>
		public string GetInfo(Combatant combatant)
		{
			return this.shortcut.GetInfo(combatant);
		}

		/// <summary>
		/// Gets the display string for battle use costs.
		/// </summary>
		public string GetUseCostText(Combatant user)
		{
			return this.shortcut.GetUseCostText(user);
		}

		/// <summary>
		/// Gets the shortcut hud wrapper for drag and drop.
		/// </summary>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return this.shortcut.GetDrag(user);
		}
		
		/// <summary>
		/// Gets the level up cost formatted string.
		/// </summary>
		public string GetLevelUpCostString(Combatant combatant)
		{
			return this.shortcut.GetLevelUpCostString(combatant);
		}

		/// <summary>
		/// Determines whether the ability is used in the determined container.
		/// </summary>
		public bool IsUseable(UseableIn useIn)
		{
			return this.shortcut.IsUseable(useIn);
		}
		
		/// <summary>
		/// Determines whether the combatant is able to use the referenced ability.
		/// </summary>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return this.shortcut.CanUse(c, checkTime, checkUseCosts);
		}
		
		/// <summary>
		/// Determines whether the ability is dropable.
		/// </summary>
		public bool IsDropable()
		{
			return this.shortcut.IsDropable();
		}
		
		/// <summary>
		/// Uses the referenced ability.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="useAction">If set to <c>true</c> use the action system of the combatant.</param>
		/// <returns><c>true</c>, if use was successful, <c>false</c> otherwise.</returns>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return this.shortcut.Use(user, targets, useAction);
		}
		
		/// <summary>
		/// Determines whether the given type is used as reuse time.
		/// </summary>
		public bool IsReuseTime(EndAfter type)
		{
			return this.shortcut.IsReuseTime(type);
		}
		
		/// <summary>
		/// Gets the reuse time formatted text.
		/// </summary>
		public string GetReuseTimeText(Combatant user, int decimals)
		{
			return this.shortcut.GetReuseTimeText(user, decimals);
		}

		/// <summary>
		/// Gets the reuse time of the referenced ability.
		/// </summary>
		public float GetReuseTime(Combatant user)
		{
			return this.shortcut.GetReuseTime(user);
		}
		
		/// <summary>
		/// Gets the max reuse time of the referenced ability.
		/// </summary>
		public float GetMaxReuseTime(Combatant user)
		{
			return this.shortcut.GetMaxReuseTime(user);
		}
		
		/// <summary>
		/// Gets a list of possible targets for the referenced ability.
		/// </summary>
		/// <param name="user">The user that is using the ability.</param>
		/// <param name="available">The available combatants.</param>
		/// <returns>A list of possible targets.</returns>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return this.shortcut.GetPossibleTargets(user, available);
		}

		/// <summary>
		/// Checks if the given target is supported / reachable by the referenced ability.
		/// </summary>
		/// <param name="user">The user that is using the ability.</param>
		/// <param name="target">The current target.</param>
		/// <returns><c>true</c>, if reachable, <c>false</c> otherwise.</returns>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return this.shortcut.CanTarget(user, target);
		}

		/// <summary>
		/// Gets the portrait of the referenced ability.
		/// </summary>
		public IPortrait GetPortrait(int typeID)
		{
			return this.shortcut.GetPortrait(typeID);
		}

		/// <summary>
		/// Gets the preview for the target with the selected use.
		/// </summary>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return this.shortcut.GetPreview(combatant, selectedPreview);
		}

		#endregion

		#region Savegame

		/// <summary>
		/// Stores all data for saving the game.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			// Only the link type and index are saved; the linked ability is found again from the
			// combatant after loading.
			data.SetEnum("type", type);
			data.Set("index", this.index);
			data.Set(DataSerializer.TYPE, this.GetType ().Name);
			return data;
		}
		
		/// <summary>
		/// Restores all saved data from the savegame.
		/// </summary>
		/// <param name="data">The data object.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				// Loading leaves the linked ability unset until UpdateAbility runs with the owning
				// combatant.
				data.Get <ShortcutAbilityLinkType> ("type", ref type);
				data.Get("index", ref this.index);
			}
		}
		
		#endregion
	}
}
