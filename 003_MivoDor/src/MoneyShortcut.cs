using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Money shortcut.
	/// </summary>
	public class MoneyShortcut : IInventoryShortcut
	{
		/// <summary>
		/// Occurs when the quantity changed.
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
		/// GUID of the itemshortcut.
		/// </summary>
		private string guid = "";
		/// <summary>
		/// The id of the currency this shortcut is associated with.
		/// </summary>
		private int id = 0;
		/// <summary>
		/// Quantity of the currency in this shortcut
		/// </summary>
		private int quantity = 0;
		/// <summary>
		/// The currency's timestamp
		/// </summary>
		protected float timestamp = 0;
		/// <summary>
		/// The currency associated with this shortcut.
		/// </summary>
		private Currency currency = null;
		
		/// <summary>
		/// Base event for quantity changing.
		/// </summary>
		private NotifyShortcut quantityChangedHandler;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MoneyShortcut"/> class.
		/// </summary>
		public MoneyShortcut()
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MoneyShortcut"/> class.
		/// </summary>
		/// <param name="id">The currency ID.</param>
		/// <param name="quantity">The initial currency quantity</param>
		public MoneyShortcut(int id, int quantity)
		{
			// Unlike items, a currency entry runs no init event and sets up no variables when it
			// is built.
			this.id = id;
			this.quantity = quantity;
		}

		#region IShortcut
		
		/// <summary>
		/// Gets or sets the GUID of the itemshortcut.
		/// </summary>
		/// <value>The GUID.</value>
		public virtual string GUID
		{
			get
			{
				return this.guid;
			}
			set
			{
				this.guid = value;
			}
		}
		
		/// <summary>
		/// Splits the shortcut into two of them.
		/// </summary>
		/// <returns>The new MoneyShortcut.</returns>
		/// <param name="newQuantity">New shortcut quantity.</param>
		public IInventoryShortcut Split(int newQuantity)
		{
			// GetCopy ignores a negative quantity. Assigning again here makes the copy hold
			// exactly newQuantity.
			MoneyShortcut o = this.GetCopy(newQuantity) as MoneyShortcut;
			o.quantity = newQuantity;
			
			// Through the property, the source's QuantityChanged listeners fire. Example:
			// splitting 30 from 100 leaves 70.
			this.Quantity -= newQuantity;
			return o;
		}
		/// <summary>
		/// Gets a copy of this shortcut.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="newQuantity">New shortcut quantity.</param>
		public IShortcut GetCopy(int newQuantity)
		{
			MoneyShortcut shortcut = new MoneyShortcut();
			// The save and load round trip carries the guid, id, quantity and timestamp. Nothing
			// else is kept.
			shortcut.LoadGame(this.SaveGame());
			if(newQuantity >= 0)
			{
				shortcut.quantity = newQuantity;
			}
			return shortcut;
		}
		/// <summary>
		/// Determines whether the passed shortcut is equal to this shortcut.
		/// </summary>
		/// <returns><c>true</c> if this the shortcuts are equal, false otherwise.</returns>
		/// <param name="shortcut">The passed shortcut to compare with.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			// Unlike items, quantity is part of equality, so two entries of one currency with
			// different amounts are not equal.
			return (shortcut is MoneyShortcut
				&& this.id == ((MoneyShortcut)shortcut).id
				&& this.quantity == ((MoneyShortcut)shortcut).quantity);
		}
		
		/// <summary>
		/// Gets or sets the quantity of the currency.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				// Listeners fire only when the value actually changes.
				if(this.quantity != value)
				{
					this.quantity = value;
					if(this.quantityChangedHandler != null)
					{
						this.quantityChangedHandler(this);
					}
				}
			}
		}
		/// <summary>
		/// Gets the Inventory Quantity Formatted.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}
		/// <summary>
		/// Get the string value of an item quantity.
		/// </summary>
		/// <returns>The quantity formatted as string.</returns>
		/// <param name="quantity">The quantity value, not the ShortcutItem's!</param>
		public string FormatQuantity(int quantity)
		{
			return this.Setting.FormatQuantity(quantity);
		}
		
		/// <summary>
		/// Currencies don't have price, that's why it's 1 all the time.
		/// </summary>
		/// <returns>1.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			// The price per unit is 1, so a currency's value equals its quantity.
			return 1;
		}
		/// <summary>
		/// Currencies don't have price, that's why it's 1 all the time.
		/// </summary>
		/// <returns>1.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return 1;
		}
		
		/// <summary>
		/// Gets the currency setting.
		/// </summary>
		/// <value>The setting.</value>
		public Currency Setting
		{
			get
			{
				// The currency is looked up by id once and cached. A later change of id does not
				// refresh it.
				if(this.currency == null)
				{
					this.currency = ORK.Currencies.Get(this.id);
				}
				return this.currency;
			}
		}
		#endregion
		#region IInventoryShortcut
		
		/// <summary>
		/// Gets the base item type id.
		/// </summary>
		/// <value>The type ID.</value>
		public int ItemTypeID
		{
			get
			{
				return this.Setting.itemType;
			}
		}
		/// <summary>
		/// Gets the inventory add type.
		/// </summary>
		/// <value>The inventory add type of the item.</value>
		public InventoryAddType InventoryAddType
		{
			get
			{
				// Currencies always stack automatically, whatever the inventory settings say.
				return InventoryAddType.AutoStack;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Inventory space is used per Stack.
		/// </summary>
		/// <value><c>true</c> if Inventory space is used per stack; otherwise, <c>false</c>.</value>
		public bool InventorySpacePerStack
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets the space the shortcut with the specified quantity occupies.
		/// Currency can't occupy any space.
		/// </summary>
		/// <returns>The occupied space.</returns>
		/// <param name="quantity">Quantity.</param>
		public float GetOccupiedSpace(int quantity)
		{
			return 0;
		}
		/// <summary>
		/// Gets the stack limit.
		/// </summary>
		/// <value>The stack limit.</value>
		public int StackLimit
		{
			get
			{
				// -1 is returned as the stack limit, as opposed to items, which report 0 when
				// unresolved.
				return -1;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the currency can be stolen with skills.
		/// This is always true.
		/// </summary>
		/// <value><c>true</c> if the currency is stealable; otherwise, <c>false</c>.</value>
		public bool Stealable
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the currency can be sold in shop.
		/// Currencies can't be sold.
		/// </summary>
		/// <value><c>true</c> if the item is sellable; otherwise, <c>false</c>.</value>
		public bool Sellable
		{
			get
			{
				return false;
			}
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
		#region ITargetRange
		
		/// <summary>
		/// Gets all possible targets of this item commited by the user.
		/// </summary>
		/// <returns>All possible targets.</returns>
		/// <param name="user">The user which commited this shortcut.</param>
		/// <param name="available">All combatants the user considers as available, if null its all standard combatants.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			// A new empty list is returned on every call, so callers may change it freely.
			return new List<Combatant>();
		}
		/// <summary>
		/// Determines whether this shortcut can target the specified user and target.
		/// Currencies can't target anything.
		/// </summary>
		/// <returns><c>true</c> if this instance can target the specified user and target; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}
		#endregion
		#region IUsable
		
		/// <summary>
		/// Determines whether this shortcut can be used in the specified UseableIn.
		/// Currencies can NEVER be used.
		/// </summary>
		/// <param name="useIn">UseableIn.</param>
		/// <returns><c>false</c>, always.</returns>
		public bool IsUseable(UseableIn useIn)
		{
			// Every use path returns false, so no currency is ever used, queued or targeted.
			return false;
		}
		/// <summary>
		/// Determines whether this item can be used by the combatant using blockers and its use condition.
		/// Currencies for obvious reasons can NEVER be used.
		/// </summary>
		/// <param name="c">User.</param>
		/// <param name="checkTime">Check timers?</param>
		/// <param name="checkUseCosts">Check use costs?</param>
		/// <returns><c>false</c>, always.</returns>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		/// <summary>
		/// Determines whether this instance can be dropped.
		/// </summary>
		/// <returns><c>true</c> if the instance can be dropped; otherwise, <c>false</c>.</returns>
		public bool IsDropable()
		{
			return this.Setting.dropable;
		}
		/// <summary>
		/// Use the item with the specified user and targets.
		/// Obviously, Currencies can't be used. 
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">Use in battle action collection?</param>
		/// <returns><c>false</c>, always.</returns>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}
		#endregion
		#region IContent
		
		/// <summary>
		/// Gets the unique id of the content instance.
		/// </summary>
		/// <value>The unique id of the instance.</value>
		public int ID
		{
			get
			{
				return this.id;
			}
		}
		/// <summary>
		/// Gets the content's type id.
		/// </summary>
		/// <value>The type id.</value>
		public int TypeID
		{
			get
			{
				return this.Setting.itemType;
			}
		}
		/// <summary>
		/// Gets the content type's content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.Setting.GetTypeContent();
		}
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.Setting.GetName();
		}
		/// <summary>
		/// Gets the short name.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.Setting.GetShortName();
		}
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.Setting.GetDescription();
		}
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			return this.Setting.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.Setting.GetIcon();
		}
		
		/// <summary>
		/// Gets the GUIContent.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return this.Setting.GetContent();
		}
		
		/// <summary>
		/// Gets the information.
		/// </summary>
		/// <returns>The information.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return ORK.InventorySettings.quantityText.GetCurrencyText(this);
		}
		
		/// <summary>
		/// Gets a GUI dragable object.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">Owner.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		#endregion
		#region IPortraitContent

		/// <summary>
		/// Gets a portrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Preview type</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.Setting.GetPortrait(typeID);
		}
		#endregion
		#region IPreviewable
		
		/// <summary>
		/// Gets the preview.
		/// Currencies can't be previewed.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant to preview on.</param>
		/// <param name="selectedPreview">The selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, 
			PreviewSelection selectedPreview)
		{
			return null;
		}
		#endregion
		#region IMarkNewContent

		/// <summary>
		/// Unmark the shortcut with the specified identifier.
		/// Only removes the IDs from the shortcut itself, keeping the flag to know it should be marked.
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void UnmarkID(int id)
		{}
		/// <summary>
		/// Gets or sets a value indicating whether this shortcut is marked as new entry, just a flag.
		/// Currencies don't mark!
		/// </summary>
		/// <value><c>true</c> if this shortcut is a new entry; otherwise, <c>false</c>.</value>
		public bool IsNewContent
		{
			get
			{
				// Currencies are never flagged as new, and setting the flag has no effect.
				return false;
			}
			set
			{ }
		}
		/// <summary>
		/// Determines whether to mark this shortcut as new content on first add to inventory.
		/// Currencies don't mark!
		/// </summary>
		/// <returns><c>true</c>, if first add is allowed, <c>false</c> otherwise.</returns>
		public bool MarkFirstAdd()
		{
			return false;
		}
		/// <summary>
		/// Determines whether to mark this shortcut as new content on each add to inventory.
		/// Currencies don't mark!
		/// </summary>
		/// <returns><c>true</c>, if each add is allowed, <c>false</c> otherwise.</returns>
		public bool MarkEachAdd()
		{
			return false;
		}
		/// <summary>
		/// Determines whether to mark this shortcut as new content on shortcut change.
		/// Currencies don't mark!
		/// </summary>
		/// <returns><c>true</c>, if each change is allowed, <c>false</c> otherwise.</returns>
		public bool MarkEachChange()
		{
			return false;
		}
		
		/// <summary>
		/// Unmark a shortcut in the inventory view context.
		/// </summary>
		/// <returns><c>true</c>, if a single ID gets unmarked or the shortcut as flag got removed, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner of the inventory.</param>
		/// <param name="unmarkID">Unmark identifier.</param>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			return false;
		}
		/// <summary>
		/// Unmark a shortcut in the inventory selection context.
		/// </summary>
		/// <returns><c>true</c>, if a single ID gets unmarked or the shortcut as flag got removed, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner of the inventory.</param>
		/// <param name="unmarkID">Unmark identifier.</param>
		public bool UnmarkSelection(Combatant owner, int unmarkID)
		{
			return false;
		}
		#endregion
		#region IVariableSource

		/// <summary>
		/// Has variable source variables?
		/// Currencies don't have variables!
		/// </summary>
		/// <value><c>true</c> if it has own variables; otherwise, <c>false</c>.</value>
		public bool HasVariables
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Gets the variables of the variable source.
		/// Currencies have no variables!
		/// </summary>
		/// <value>Always <c>null</c>.</value>
		public VariableHandler Variables
		{
			get
			{
				// Callers must check HasVariables before using Variables. Unlike items, this
				// returns null instead of creating a handler.
				return null;
			}
		}
		#endregion
		#region ISaveData
		
		/// <summary>
		/// Creates a DataObject containing all settings to save the game.
		/// </summary>
		/// <returns>The data object.</returns>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			data.Set("guid", this.guid);
			
			data.Set("id", this.id);
			data.Set("quantity", this.quantity);
			data.Set("timestamp", this.timestamp);
			
			// The type name is stored so loading builds a MoneyShortcut.
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			
			return data;
		}
		/// <summary>
		/// Loads a DataObject to load the saved data.
		/// </summary>
		/// <param name="data">The data object.</param>
		public void LoadGame(DataObject data)
		{
			if(data != null)
			{
				data.Get("guid", ref this.guid);

				// id is read first so that Setting, if it is not yet cached, resolves the loaded
				// currency.
				data.Get ("id", ref this.id);
				data.Get("quantity", ref this.quantity);
				data.Get("timestamp", ref this.timestamp);
			}
		}
		#endregion
	}
}
