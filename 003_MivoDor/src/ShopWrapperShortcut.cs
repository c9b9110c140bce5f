using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The wrapper shortcut class used for a shop's item selling.
	/// </summary>
	public class ShopWrapperShortcut : IInventoryShortcut, IMarkNewContent
	{
		//--------------------------------------------------
		// Variables
		//--------------------------------------------------
		/// <summary>
		/// The shortcut.
		/// </summary>
		private IShortcut shortcut = null;

		/// <summary>
		/// The shop.
		/// </summary>
		private Shop.ShopScreen shop = null;

		/// <summary>
		/// The custom shop price.
		/// </summary>
		private int price = -1;

		/// <summary>
		/// The quantity changed handler.
		/// </summary>
		private NotifyShortcut quantityChangedHandler;
		/// <summary>
		/// Occurs when the quantity was changed.
		/// </summary>
		public event NotifyShortcut QuantityChanged
		{
			add
			{
				this.quantityChangedHandler += value;
			}
			remove
			{
				this.quantityChangedHandler -= value;
			}
		}

		/// <summary>
		/// The timestamp.
		/// </summary>
		protected float timestamp = 0;
		/// <summary>
		/// The new content.
		/// </summary>
		private bool isNewContent = false;

		//--------------------------------------------------
		// Constructor
		//--------------------------------------------------
		/// <summary>
		/// Creates a new wrapper shortcut.
		/// </summary>
		public ShopWrapperShortcut()
		{}

		/// <summary>
		/// Creates a new wrapper shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="price">The price.</param>
		public ShopWrapperShortcut(IShortcut shortcut, int price = -1)
		{
			// A price of -1 means no custom shop price, so BuyPrice falls back to the wrapped
			// shortcut's own buy price.
			this.shortcut = shortcut;
			this.price = price;
			// The new-content flag is copied once from the wrapped shortcut at construction; later
			// changes to either side are not mirrored.
			if (this.shortcut is IMarkNewContent)
			{
				this.isNewContent = ((IMarkNewContent)this.shortcut).IsNewContent;
			}
		}

		#region IGUID
		/// <summary>
		/// Gets or sets the identifier string.
		/// </summary>
		/// <value>The identifier string.</value>
		public virtual string GUID
		{
			get
			{
				// The wrapper has no identity of its own, so it always reports an empty identifier
				// and ignores assignments.
				return "";
			}
			set
			{
				// Nothing.
			}
		}
		#endregion

		/// <summary>
		/// Sets the shop.
		/// </summary>
		/// <param name="shop">Shop.</param>
		public void SetShop(Shop.ShopScreen shop)
		{
			// Without a shop, prices are returned unmodified and CurrencyID falls back to 0.
			this.shop = shop;
		}

		#region IInventoryShortcut
		/// <summary>
		/// Splits the specified quantity.
		/// </summary>
		/// <param name="newQuantity">Quantity.</param>
		public IInventoryShortcut Split(int newQuantity)
		{
			// The wrapped shortcut is reduced first and the split part gets a fresh copy with the
			// same custom price. For example, a stack of 5 split by 2 leaves 3 here and returns a
			// new wrapper holding 2.
			this.shortcut.Quantity -= newQuantity;

			// The new wrapper has no shop set, so its prices stay unmodified until SetShop is
			// called on it.
			return new ShopWrapperShortcut(this.shortcut.GetCopy(newQuantity), this.price);
		}
		#endregion

		#region IShortcut
		/// <summary>
		/// Returns a copy of the shortcut with the specified quantity.
		/// </summary>
		/// <returns>A copy of the shortcut.</returns>
		/// <param name="quantity">The number of the copy's quantity.</param>
		public IShortcut GetCopy(int quantity)
		{
			// The copy keeps the custom price but not the shop, the timestamp or the new-content
			// flag beyond what the wrapped copy reports.
			return new ShopWrapperShortcut(this.shortcut.GetCopy(quantity), this.price);
		}
		
		/// <summary>
		/// Determines whether the shortcut is the same as the specified one.
		/// </summary>
		/// <returns><c>true</c> if this instance is equal the specified one; otherwise, <c>false</c>.</returns>
		/// <param name="shortcut">The shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			if (shortcut is ShopWrapperShortcut)
			{
				ShopWrapperShortcut other = (ShopWrapperShortcut)shortcut;

				// Two wrappers match only if both their custom prices and their wrapped shortcuts
				// match, so the same goods at different prices never stack.
				return this.price == other.price && this.shortcut.IsEqual(other.shortcut);
			}
			return false;
		}
		#endregion

		#region Shortcut
		/// <summary>
		/// Gets or sets the shortcut instance.
		/// </summary>
		/// <value>The shortcut instance.</value>
		public IShortcut Shortcut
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
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID
		{
			get
			{
				return this.shortcut.ID;
			}
		}

		/// <summary>
		/// Gets the type identifier.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.shortcut.TypeID;
			}
		}

		/// <summary>
		/// Gets the item type identifier.
		/// </summary>
		/// <value>The item type identifier.</value>
		public int ItemTypeID
		{
			get
			{
				// Abilities, combatants and quests take the item type from their settings; other
				// inventory content reports its own, and anything else falls back to the type ID.
				if (this.IsAbility)
				{
					return ((ShopAbilityShortcut)this.shortcut).Shortcut.Setting.ItemTypeID;
				}
				else if (this.IsCombatant)
				{
					return ((CombatantShortcut)this.shortcut).Combatant.Setting.ItemTypeID;
				}
				else if (this.IsQuest)
				{
					return ((QuestShortcut)this.shortcut).Setting.ItemTypeID;
				}
				else if (this.shortcut is IInventoryShortcut)
				{
					IInventoryShortcut inv = this.shortcut as IInventoryShortcut;
					if (inv != null)
					{
						return inv.ItemTypeID;
					}
				}
				return this.shortcut.TypeID;
			}
		}

		/// <summary>
		/// Gets the type of the inventory add.
		/// </summary>
		/// <value>The type of the inventory add.</value>
		public InventoryAddType InventoryAddType
		{
			get
			{
				// Shop goods always ask to be stacked automatically, whatever the wrapped
				// shortcut's own add type is.
				return InventoryAddType.AutoStack;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the shortcut occupies space in a stack.
		/// </summary>
		/// <value><c>true</c> if  takes inventory space per stack; otherwise, <c>false</c>.</value>
		public bool InventorySpacePerStack
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets the occupied space.
		/// </summary>
		/// <returns>The occupied space.</returns>
		/// <param name="quantity">Quantity.</param>
		public float GetOccupiedSpace(int quantity)
		{
			// Non-inventory content and quantities of zero or less occupy no space.
			return quantity > 0 && this.shortcut is IInventoryShortcut
				? ((IInventoryShortcut)this.shortcut).GetOccupiedSpace(quantity) : 0;
		}

		/// <summary>
		/// Gets the maximum stack per slot count.
		/// </summary>
		/// <value>The stack per slot maximum.</value>
		public int StackLimit
		{
			get
			{
				// Shop wrappers do not limit stack size.
				return -1; // does intentionally not matter.
			}
		}

		/// <summary>
		/// Gets a value indicating whether the shortcut can be stolen.
		/// </summary>
		/// <value><c>true</c> if stealable; otherwise, <c>false</c>.</value>
		public bool Stealable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the shortcut can be sold.
		/// </summary>
		/// <value><c>true</c> if the shortcut can be sold; otherwise, <c>false</c>.</value>
		public bool Sellable
		{
			get
			{
				// Only wrapped inventory content can be sold; abilities, combatants and quests
				// never can.
				return (this.shortcut is IInventoryShortcut)
					&& ((IInventoryShortcut)this.shortcut).Sellable;
			}
		}
		#endregion

		#region IContent
		/// <summary>
		/// Gets the item type.
		/// </summary>
		/// <value>The item type.</value>
		public ItemType ItemType
		{
			get
			{
				return ORK.ItemTypes.Get(this.ItemTypeID);
			}
		}

		/// <summary>
		/// Gets the type content that represents this content class.
		/// </summary>
		/// <returns>The type content that represents this content class.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.shortcut.GetTypeContent();
		}
		#endregion

		#region IContentSimple
		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		/// <value>The quantity.</value>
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
		/// Gets the quantity string.
		/// </summary>
		/// <value>The quantity string.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}
		
		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="quantity">Quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return this.shortcut.FormatQuantity(quantity);
		}
		
		/// <summary>
		/// Gets the buy price calculation of the shortcut.
		/// Returns <c>-1</c> if there is no buy price.
		/// </summary>
		/// <returns>The price.</returns>
		/// <param name="user">The user.</param>
		public int BuyPrice(Combatant user)
		{
			// get buy
			int buyPrice = this.price != -1 ? this.price : this.shortcut.BuyPrice(user);
			// apply modification
			return this.shop != null ? this.shop.GetModifiedBuyPrice(user, buyPrice) : buyPrice;
		}

		/// <summary>
		/// Gets the sell price calculation of the shortcut.
		/// Returns <c>-1</c> if there is no sell price.
		/// </summary>
		/// <returns>The price.</returns>
		/// <param name="user">The user.</param>
		public int SellPrice(Combatant user)
		{
			// get sell
			int sellPrice = this.shortcut.SellPrice(user);
			// apply modification
			return this.shop != null ? this.shop.GetModifiedSellPrice(user, sellPrice) : sellPrice;
		}
		#endregion

		#region ITimestamp
		/// <summary>
		/// Gets or sets the timestamp.
		/// </summary>
		/// <value>The timestamp.</value>
		public float Timestamp
		{
			get
			{
				return this.timestamp;
			}
			set
			{
				this.timestamp = value;
			}
		}
		#endregion

		#region ShopWrapperShortcut
		/// <summary>
		/// Determines whether this shortcut is the same type of the other one.
		/// </summary>
		/// <returns><c>true</c>, if this is the same type of the other one, <c>false</c> otherwise.</returns>
		/// <param name="other">Other.</param>
		public bool IsSameType(ShopWrapperShortcut other)
		{
			// Compares only the runtime type of the wrapped shortcuts, not IDs or prices, and
			// needs a non-null other.
			return this.shortcut.GetType() == other.shortcut.GetType();
		}
		
		/// <summary>
		/// Gets whether this instance has a item shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is item; otherwise, <c>false</c>.</value>
		public bool IsItem
		{
			get
			{
				return this.shortcut is ItemShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has a weapon shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is weapon; otherwise, <c>false</c>.</value>
		public bool IsWeapon
		{
			get
			{
				return this.shortcut is EquipShortcut
					&& ((EquipShortcut)this.shortcut).IsType(EquipSet.Weapon);
			}
		}

		/// <summary>
		/// Gets whether this instance has a armor shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is armor; otherwise, <c>false</c>.</value>
		public bool IsArmor
		{
			get
			{
				return this.shortcut is EquipShortcut
					&& ((EquipShortcut)this.shortcut).IsType(EquipSet.Armor);
			}
		}

		/// <summary>
		/// Gets whether this instance has a ability shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is ability; otherwise, <c>false</c>.</value>
		public bool IsAbility
		{
			get
			{
				return this.shortcut is ShopAbilityShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has a character shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is character; otherwise, <c>false</c>.</value>
		public bool IsCombatant
		{
			get
			{
				return this.shortcut is CombatantShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has a quest shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance is quest; otherwise, <c>false</c>.</value>
		public bool IsQuest
		{
			get
			{
				return this.shortcut is QuestShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has an AI Behaviour shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance has an AI Behaviour; otherwise, <c>false</c>.</value>
		public bool IsAIBehaviour
		{
			get
			{
				return this.shortcut is AIBehaviourShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has an AI Ruleset shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance has an AI Ruleset; otherwise, <c>false</c>.</value>
		public bool IsAIRuleset
		{
			get
			{
				return this.shortcut is AIRulesetShortcut;
			}
		}

		/// <summary>
		/// Gets whether this instance has a crafting recipe shortcut.
		/// </summary>
		/// <value><c>true</c> if this instance has a crafting recipe; otherwise, <c>false</c>.</value>
		public bool IsCraftingRecipe
		{
			get
			{
				return this.shortcut is CraftingRecipeShortcut;
			}
		}

		/// <summary>
		/// Checks whether the user can buy this.
		/// </summary>
		/// <returns><c>true</c>, if it is able to buy, <c>false</c> otherwise.</returns>
		/// <param name="combatant">The user.</param>
		public bool CanBuy(Combatant combatant)
		{
			// Each content kind has its own buy rule; anything not listed falls through to the
			// inventory's allowed count.
			if (this.IsAbility)
			{
				return ((ShopAbilityShortcut)this.shortcut).CanBuy(combatant);
			}
			else if (this.IsCombatant)
			{
				// Combatants can always be bought.
				return true;
			}
			else if (this.IsQuest)
			{
				QuestShortcut quest = (QuestShortcut)this.shortcut;
				// A quest is offered only if it is not already held and its requirements are met
				// by the buyer.
				return !ORK.Game.Quests.HasQuest(quest.ID)
					&& quest.CheckRequirements(combatant);
			}
			else if (this.IsAIBehaviour)
			{
				// Check if AI can have more.
				return ((AIBehaviourShortcut)this.shortcut).Setting.useQuantity
					|| !combatant.Inventory.AIBehaviours.Contains(this.shortcut.ID);
			}
			else if (this.IsAIRuleset)
			{
				// Check if AI can have more.
				return ((AIRulesetShortcut)this.shortcut).Setting.useQuantity
					|| !combatant.Inventory.AIRulesets.Contains(this.shortcut.ID);
			}
			else if (this.IsCraftingRecipe)
			{
				// Check if user can add more.
				return ((CraftingRecipeShortcut)this.shortcut).Setting.consume
					|| !combatant.Inventory.Crafting.Contains(this.shortcut.ID);
			}
			// A nonzero allowed count permits the purchase, so any value other than 0 counts as
			// allowed.
			return combatant.Inventory.GetAllowedCount(this.shortcut) != 0;
		}

		/// <summary>
		/// Determines whether this instance is single quantity.
		/// </summary>
		/// <returns><c>true</c> if this instance is single quantity; otherwise, <c>false</c>.</returns>
		public bool IsSingleQuantity()
		{
			// Content that neither uses quantity nor is consumed can only be held once, so it is
			// sold one at a time.
			if (this.IsAIBehaviour)
			{
				return !((AIBehaviourShortcut)this.shortcut).Setting.useQuantity;
			}
			else if (this.IsAIRuleset)
			{
				return !((AIRulesetShortcut)this.shortcut).Setting.useQuantity;
			}
			else if (this.IsCraftingRecipe)
			{
				return !((CraftingRecipeShortcut)this.shortcut).Setting.consume;
			}
			return false;
		}

		/// <summary>
		/// Gets the content name.
		/// </summary>
		/// <returns>Content name.</returns>
		public string GetName()
		{
			return this.shortcut.GetName();
		}

		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.shortcut.GetShortName();
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.shortcut.GetDescription();
		}
		
		/// <summary>
		/// Gets the content icon text code.
		/// Used when the icon is applied to text.
		/// </summary>
		/// <returns>Text code of the icon.</returns>
		public string GetIconTextCode()
		{
			return this.shortcut.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the content icon texture.
		/// </summary>
		/// <returns>Icon texture.</returns>
		public Texture GetIcon()
		{
			return this.shortcut.GetIcon();
		}
		
		/// <summary>
		/// Gets the GUIContent with name, icon, tooltip and icon text code of the skill content.
		/// </summary>
		/// <returns>GUIContent of the skill content.</returns>
		public GUIContent GetContent()
		{
			return this.shortcut.GetContent();
		}
		
		/// <summary>
		/// Gets the description for the player.
		/// </summary>
		/// <returns>Description.</returns>
		/// <param name="c">Combatant to calculate.</param>
		public string GetInfo(Combatant c)
		{
			// Shows the buy price for the given combatant in the shop's currency.
			return ORK.Currencies.Get(this.CurrencyID).FormatQuantity(this.BuyPrice(c));
		}
		
		#region Drag
		/// <summary>
		/// Gets the drag content.
		/// </summary>
		/// <returns>The drag HUDComponent content.</returns>
		/// <param name="user">Target.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion
		
		/// <summary>
		/// Gets the currency ID.
		/// </summary>
		/// <value>The currency identifier.</value>
		public int CurrencyID
		{
			get
			{
				// Currency 0 is used when no shop has been set.
				return this.shop != null ? this.shop.Setting.currencyID : 0;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether the shortcut is useable at the specified location.
		/// </summary>
		/// <returns><c>true</c> if this instance is useable at the specified position; otherwise, <c>false</c>.</returns>
		/// <param name="useIn">Use in.</param>
		public bool IsUseable(UseableIn useIn)
		{
			// Shop goods are only for display and trade; they can never be used, targeted or
			// dropped.
			return false;
		}
		
		/// <summary>
		/// Determines whether the specified user can use this ability.
		/// </summary>
		/// <returns><c>true</c> if this instance can be used by the specified user; otherwise, <c>false</c>.</returns>
		/// <param name="c">User.</param>
		/// <param name="checkTime">If set to <c>true</c> check the ability time.</param>
		/// <param name="checkUseCosts">If set to <c>true</c> check the items, costs and charges.</param>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether the shortcut can be dropped.
		/// </summary>
		/// <returns><c>true</c>, if the shortcut can be dropped, <c>false</c> otherwise.</returns>
		public bool IsDropable()
		{
			return false;
		}
		
		/// <summary>
		/// Uses the shortcut.
		/// </summary>
		/// <returns><c>true</c>, if used, <c>false</c> otherwise.</returns>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="useAction">If set to <c>true</c> use action times.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}
		
		/// <summary>
		/// Gets the possible targets.
		/// </summary>
		/// <returns>The possible (selectable) targets.</returns>
		/// <param name="user">Owner.</param>
		/// <param name="available">All available targets.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant>();
		}
		
		/// <summary>
		/// Determines whether this instance can target the specified target.
		/// </summary>
		/// <returns>Whether this instance can target the specified target.</returns>
		/// <param name="user">User combatant.</param>
		/// <param name="target">Target to check.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}
		#endregion

		#region IPortraitContent
		/// <summary>
		/// Gets the portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type I.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.shortcut.GetPortrait(typeID);
		}
		#endregion

		#region IVariableSource
		/// <summary>
		/// Gets a value indicating whether this instance has variables.
		/// </summary>
		/// <value><c>true</c> if this instance has variables; otherwise, <c>false</c>.</value>
		public bool HasVariables
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the variables.
		/// </summary>
		/// <value>The variables.</value>
		public VariableHandler Variables
		{
			get
			{
				return null;
			}
		}
		#endregion

		#region IPreviewable
		/// <summary>
		/// Gets the preview content.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="selectedPreview">The current status preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			// The wrapped shortcut must implement IPreviewable, or the cast throws.
			return this.shortcut.GetPreview(combatant, selectedPreview);
		}
		#endregion

		#region IMarkNewContent
		/// <summary>
		/// Unmarks the ID from view and selection.
		/// </summary>
		/// <param name="id">Matching id.</param>
		public void UnmarkID(int id)
		{}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is new content.
		/// </summary>
		/// <value><c>true</c> if this instance is new content; otherwise, <c>false</c>.</value>
		public bool IsNewContent
		{
			get
			{
				return this.isNewContent;
			}
			set
			{
				// Only assigns on a real change; no event is raised either way.
				if (this.isNewContent != value)
				{
					this.isNewContent = value;
				}
			}
		}

		/// <summary>
		/// Marks the first shortcut add.
		/// </summary>
		/// <returns><c>true</c>, if first add was marked, <c>false</c> otherwise.</returns>
		public bool MarkFirstAdd()
		{
			return MarkNewContent.Shop.MarkFirstAdd(this);
		}

		/// <summary>
		/// Marks each shortcut add.
		/// </summary>
		/// <returns><c>true</c>, if each add was marked, <c>false</c> otherwise.</returns>
		public bool MarkEachAdd()
		{
			return MarkNewContent.Shop.MarkEachAdd(this);
		}

		/// <summary>
		/// Marks each shortcut change.
		/// </summary>
		/// <returns><c>true</c>, if each change was marked, <c>false</c> otherwise.</returns>
		public bool MarkEachChange()
		{
			return MarkNewContent.Shop.MarkEachChange(this);
		}

		/// <summary>
		/// Unmarks the shortcut from view.
		/// </summary>
		/// <returns><c>true</c> if unmarked, <c>false</c> otherwise.</returns>
		/// <param name="owner">The owning combatant.</param>
		/// <param name="unmarkID">The unmark identifier.</param>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			// The wrapped inventory content is unmarked only after the shop marking succeeds,
			// keeping both in step.
			if (MarkNewContent.Shop.UnmarkView(this, unmarkID))
			{
				if (this.shortcut is IInventoryShortcut)
				{
					((IInventoryShortcut)this.shortcut).UnmarkView(owner, unmarkID);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unmarks the shortcut from selections.
		/// </summary>
		/// <returns><c>true</c> if unmarked, <c>false</c> otherwise.</returns>
		/// <param name="owner">The owning combatant.</param>
		/// <param name="unmarkID">The unmark ID.</param>
		public bool UnmarkSelection(Combatant owner, int unmarkID)
		{
			if (MarkNewContent.Shop.UnmarkSelection(this, unmarkID))
			{
				if (this.shortcut is IInventoryShortcut)
				{
					((IInventoryShortcut)this.shortcut).UnmarkSelection(owner, unmarkID);
				}
				return true;
			}
			return false;
		}
		#endregion

		#region ISaveData
		/// <summary>
		/// Saves the data.
		/// </summary>
		/// <returns>The saved data.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("price", this.price);
			data.Set("isNewContent", this.isNewContent);
			data.Set("timestamp", this.timestamp);

			// The type name is stored so that ShortcutHelper.Load can recreate this wrapper by
			// reflection.
			data.Set(DataSerializer.TYPE, this.GetType().Name);

			// The wrapped shortcut must not be null here, or saving throws.
			data.Set("shortcut", this.shortcut.SaveGame());

			return data;
		}
		
		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public void LoadGame(DataObject data)
		{
			if (data != null)
			{
				// Missing keys leave the current field values unchanged.
				data.Get("price", ref this.price);
				data.Get("isNewContent", ref this.isNewContent);
				data.Get("timestamp", ref this.timestamp);

				DataObject file = data.GetFile("shortcut");
				if (file != null)
				{
					// If the stored shortcut cannot be loaded this becomes null, which later
					// delegating calls do not guard against.
					this.shortcut = ShortcutHelper.Load(file);
				}
			}
		}
		#endregion
	}
}
