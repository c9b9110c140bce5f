using System.Collections.Generic;
using UnityEngine;
using ORK = MivoDor.ORK;

namespace MivoDor
{
	/// <summary>
	/// Inventory entry for a crafting recipe. Using it crafts with the user; the recipe is not
	/// equipped on a target.
	/// </summary>
	public class CraftingRecipeShortcut : IInventoryShortcut, ICallCombatantSelection
	{	
		private CraftingRecipe recipe;
		
		public event NotifyShortcut QuantityChanged
		{
			add { quantityChangedHandler += value; }
			remove { quantityChangedHandler -= value; }
		}
		private NotifyShortcut	quantityChangedHandler;
		
		public CraftingRecipeShortcut(){}
		public CraftingRecipeShortcut(int id, int quantity)
		{
			this.id = id;
			// Only consumable recipes keep a count; others are always 1. Unlike AI rulesets there
			// is no lower clamp, so 0 or a negative value is kept as given.
			this.quantity = (Setting.consume ? quantity : 1);
		}
		
		public virtual string	GUID
		{
			get { return guid; }
			set { guid = value; }
		}
		private string			guid = "";
		private int				id = 0;
		private int 			quantity = 0;
		protected float 		timestamp = 0;
		private bool			isNewContent = false;
		private string			name = "";
		private string			description = "";
		
		
		/// <summary>
		/// Split into a new shortcut.
		/// </summary>
		public IInventoryShortcut	Split(int newQuantity)
		{
			CraftingRecipeShortcut	shortcut = GetCopy(newQuantity) as CraftingRecipeShortcut;

			// Quantity is split only for consumable recipes. Otherwise the copy and the original
			// both stay at 1.
			if(Setting.consume)
			{
				shortcut.quantity = newQuantity;
				Quantity -= newQuantity;
			}
			return shortcut;
		}
		/// <summary>
		/// Get a copy of the shortcut.
		/// </summary>
		public IShortcut	GetCopy(int newQuantity)
		{
			CraftingRecipeShortcut	shortcut = new CraftingRecipeShortcut();
			// The copy is made through a save and load round trip, so the GUID and timestamp are
			// carried over; the recipe is looked up again on first access.
			shortcut.LoadGame(SaveGame());
			if(newQuantity >= 0)
				shortcut.quantity = newQuantity;
			return shortcut;
		}
		/// <summary>
		/// Returns true, if the two shortcuts are equal.
		/// </summary>
		public bool			IsEqual(IShortcut shortcut)
		{
			CraftingRecipeShortcut	abilityShortcut = shortcut as CraftingRecipeShortcut;
			if(null != abilityShortcut && id == abilityShortcut.id && quantity == abilityShortcut.quantity && name == abilityShortcut.name && description == abilityShortcut.description)
				return true;
			return false;
		}
		
		/// <summary>
		/// Gets or sets the quantity.
		/// </summary>
		public int	Quantity
		{
			set
			{
				// For recipes that are not consumed, quantity is fixed at 1 and no event fires.
				if(Setting.consume)
				{
					if(quantity != value)
					{
						quantity = value;
						
						//if quantity changed, call the notify delegate, if set.
						if(null != quantityChangedHandler)
						{
							quantityChangedHandler(this);
						}
					}
				}
				else
				{
					quantity = 1;
				}
			}
			get
			{
				return (Setting.consume ? quantity : 1);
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
			return Setting.FormatQuantity(quantity);
		}
		public int BuyPrice(Combatant user)
		{
			return Setting.price.GetBuyPrice(user, null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
		}
		public int SellPrice(Combatant user)
		{
			return Setting.price.GetSellPrice(user, null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
		}
		/// <summary>
		/// Gets the crafting recipe setting.
		/// </summary>
		public CraftingRecipe	Setting
		{
			get
			{
				if(null == recipe)
				{
					// The recipe is looked up lazily and cached by ID, which must be set before
					// the first access.
					this.recipe = ORK.CraftingRecipes.Get(id);
				}
				return recipe;
			}
		}
		public bool				HasVariables
		{
			get
			{
				return false;
			}
		}
		public VariableHandler	Variables
		{
			get
			{
				return null;
			}
		}
		
		public int						ItemTypeID
		{
			get
			{
				return Setting.ItemTypeID;
			}
		}
		public InventoryAddType	InventoryAddType
		{
			get
			{
				return InventoryAddType.AutoStack;
			}
		}
		public bool				InventorySpacePerStack
		{
			get
			{
				return false;
			}
		}
		public float			GetOccupiedSpace(int quantity)
		{
			return 0.0f;
		}
		public int				StackLimit
		{
			get
			{
				return -1;
			}
		}
		public bool				Stealable
		{
			get
			{
				return false;
			}
		}
		public bool				Sellable
		{
			get
			{
				return Setting.price.sellable;
			}
		}
		public float			Timestamp
		{
			set
			{
				timestamp = value;
			}
			get
			{
				return timestamp;
			}
		}
		
		/// <summary>
		/// Gets a list of possible targets.
		/// </summary>
		public List<Combatant>	GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant>	list = new List<Combatant>();
			if(null == available)
			{
				available = ORK.Game.Combatants.Get(user, true, null, Consider.No, Consider.Ignore, Consider.Ignore, null);
			}
			for(int i = 0; i < available.Count; ++i)
			{
				// Targets are filtered by whether they can create the recipe.
				if(Setting.CanCreate(available[i]))
				{
					list.Add(available[i]);
				}
			}
			return list;
		}
		/// <summary>
		/// Returns true, if the target combatant is a possible target.
		/// </summary>
		public bool	CanTarget(Combatant user, Combatant target)
		{
			return Setting.CanCreate(target);
		}
		/// <summary>
		/// Returns true, if the shortcut can be used in context.
		/// </summary>
		public bool IsUseable(UseableIn useIn)
		{
			return true;
		}
		/// <summary>
		/// Returns true, if the combatant can use it.
		/// </summary>
		public bool	CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return (Setting.CanCreate(c));
		}
		/// <summary>
		/// Returns true, if the shortcut is removable.
		/// </summary>
		public bool IsDropable()
		{
			return false;
		}
		/// <summary>
		/// Use the shortcut on the targets.
		/// </summary>
		public bool	Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Crafting always uses the user; the target list is ignored, so an empty list still
			// works.
			if(null != user && Setting.CanCreate(user))
			{
				ORK.Access.Inventory.UseCraftingRecipe(user, ID, null);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Calls the combatant selection for a shortcut usage.
		/// Called by the framework, if this shortcut has been selected in a menu.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="useAction">If set to <c>true</c> use action usage.</param>
		public void	CallCombatantSelection(MivoDor.Menu.Parts.BaseMenuPart parent, bool useAction)
		{
			// Uses the item combatant selection configured in the GUI settings.
			ORK.CombatantSelections.Get(ORK.GUI.Settings.comItemID).ShowUse(this, parent, useAction, false);
		}
		
		
		public int	ID
		{
			get
			{
				return id;
			}
		}
		public int	TypeID
		{
			get
			{
				return Setting.typeID;
			}
		}
		public IContentSimple GetTypeContent()
		{
			return Setting.GetTypeContent();
		}
		public string	GetName()
		{
			if(string.IsNullOrEmpty(name))
				return Setting.GetName();
			else
				return name;
		}
		public string RenameableName
		{
			set
			{
				// "%n" and "%d" pull in the current name and description, as with AI rulesets.
				name = value.Replace("%n", GetName());
			}
			get
			{
				return name;
			}
		}
		public string RenameableDescription
		{
			set
			{
				description = value.Replace("%d", GetDescription());
			}
			get
			{
				return description;
			}
		}
		public string GetShortName()
		{
			return Setting.GetShortName();
		}
		public string	GetDescription()
		{
			if(string.IsNullOrEmpty(description))
				return Setting.GetDescription();
			else
				return description;
		}
		public string GetIconTextCode()
		{
			return Setting.GetIconTextCode();
		}
		public Texture	GetIcon()
		{
			return Setting.GetIcon();
		}
		public GUIContent GetContent()
		{
			GUIContent	content = Setting.GetContent();
			if(!string.IsNullOrEmpty(name))
			{
				content.text = name;
			}
			return content;
		}
		public string	GetInfo(Combatant c)
		{
			// Quantity text is shown only for consumable recipes.
			return (Setting.consume ? ORK.InventorySettings.quantityText.GetCraftingRecipeText(this) : "");
		}
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		/// <summary>
		/// Gets the portrait for the specified combatant type.
		/// </summary>
		public IPortrait	GetPortrait(int typeID)
		{
			return Setting.GetPortrait(typeID);
		}
		public StatusPreview	GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		
		public void UnmarkID(int id){}
		
		public bool	IsNewContent
		{
			set
			{
				if(isNewContent != value)
				{
					this.isNewContent = value;
				}
			}
			get
			{
				return isNewContent;
			}
		}
		/// <summary>
		/// Marks the content, if content first add marking is set.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	MarkFirstAdd()
		{
			return MarkNewContent.CraftingRecipe.MarkFirstAdd(this);
		}
		/// <summary>
		/// Marks the content, if content each add marking is set.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	MarkEachAdd()
		{
			return MarkNewContent.CraftingRecipe.MarkEachAdd(this);
		}
		/// <summary>
		/// Marks the content, if content each change marking is set.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	MarkEachChange()
		{
			return MarkNewContent.CraftingRecipe.MarkEachChange(this);
		}
		/// <summary>
		/// Unmarks the content view, if the content is supposed to be unmarked.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	UnmarkView(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.CraftingRecipe.UnmarkView(this, unmarkID))
			{
				// The crafting inventory is marked as changed with the view flag false; selection
				// unmarking passes true.
				owner.Inventory.Crafting.MarkDataChanged(false);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Unmarks the content selection, if the content is supposed to be unmarked.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	UnmarkSelection(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.CraftingRecipe.UnmarkSelection(this, unmarkID))
			{
				owner.Inventory.Crafting.MarkDataChanged(true);
				return true;
			}
			return false;
		}

		public DataObject	SaveGame()
		{
			DataObject	data = new DataObject();
			data.Set("guid", guid);
			data.Set("id", id);
			data.Set("quantity", quantity);
			data.Set("isNewContent", isNewContent);
			data.Set("name", name);
			data.Set("description", description);
			data.Set("timestamp", timestamp);
			// The class name is saved so loading can recreate a CraftingRecipeShortcut.
			data.Set(DataSerializer.TYPE, GetType().Name);
			return data;
		}
		public void LoadGame(DataObject data)
		{
			if(null != data)
			{
				data.Get("guid", ref guid);
				data.Get("id", ref id);
				data.Get("quantity", ref quantity);
				data.Get("isNewContent", ref isNewContent);
				data.Get("name", ref name);
				data.Get("description", ref description);
				data.Get("timestamp", ref timestamp);
			}
		}
	}
}
