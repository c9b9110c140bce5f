using System.Collections.Generic;
using UnityEngine;
using ORK = MivoDor.ORK;
using MivoDor.AI;

namespace MivoDor
{
	/// <summary>
	/// Inventory entry for an AI ruleset, referenced by ruleset ID. Using it equips the ruleset on
	/// a target combatant rather than consuming anything.
	/// </summary>
	public class AIRulesetShortcut : IInventoryShortcut, ICallCombatantSelection
	{
		private AIRuleset aiRuleset;
		
		public event NotifyShortcut QuantityChanged
		{
			add { quantityChangedHandler += value; }
			remove { quantityChangedHandler -= value; }
		}
		private NotifyShortcut	quantityChangedHandler;
		
		public AIRulesetShortcut(){}
		public AIRulesetShortcut(int id, int quantity)
		{
			this.id = id;
			// When the ruleset does not use quantity the entry is always a single piece. Otherwise
			// a zero or negative quantity is raised to 1, so a new entry never starts empty.
			this.quantity = (Setting.useQuantity ? quantity : 1);
			if(this.quantity < 1)
				this.quantity = 1;
		}
		
		public virtual string	GUID
		{
			get { return guid; }
			set { guid = value; }
		}
		private string			guid = "";
		private int				id = 0;
		private int				quantity = 0;
		protected float 		timestamp = 0;
		private bool			isNewContent = false;
		private string			name = "";
		private string			description = "";
		
		
		/// <summary>
		/// Split into a new shortcut.
		/// </summary>
		public IInventoryShortcut	Split(int newQuantity)
		{
			// The copy is taken before the own quantity is reduced, so it carries the original
			// name, description, GUID and timestamp.
			AIRulesetShortcut	shortcut = GetCopy(newQuantity) as AIRulesetShortcut;
			
			// Without quantity both parts stay at 1 and nothing is subtracted. For example, with
			// quantity on, splitting 3 off a stack of 10 leaves 7 here and 3 in the copy.
			if(Setting.useQuantity)
			{
				shortcut.quantity = newQuantity;
				// Goes through the property so that quantity listeners are notified of the reduced
				// stack.
				Quantity -= newQuantity;
			}
			return shortcut;
		}
		/// <summary>
		/// Get a copy of the shortcut.
		/// </summary>
		public IShortcut	GetCopy(int newQuantity)
		{
			AIRulesetShortcut	shortcut = new AIRulesetShortcut();
			// Copies by running a save and load round trip, so every saved field is carried over,
			// including the GUID. The cached ruleset is not copied and is looked up again on first
			// access.
			shortcut.LoadGame(SaveGame());
			// A negative value keeps the copied quantity.
			if(newQuantity >= 0)
				shortcut.quantity = newQuantity;
			return shortcut;
		}
		/// <summary>
		/// Returns true, if the two shortcuts are equal.
		/// </summary>
		public bool			IsEqual(IShortcut shortcut)
		{
			AIRulesetShortcut	abilityShortcut = shortcut as AIRulesetShortcut;
			// The timestamp, GUID and new-content flag do not count toward equality; a different
			// quantity makes two entries unequal.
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
				// With quantity off, any assignment forces 1 and raises no QuantityChanged event.
				if(Setting.useQuantity)
				{
					// The event only fires on a real change, so setting the same value again stays
					// silent.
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
				// Reports 1 whenever quantity is off, even if the stored field holds something
				// else, for example after loading.
				return (Setting.useQuantity ? quantity : 1);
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
		/// Gets the AI ruleset setting.
		/// </summary>
		public AIRuleset	Setting
		{
			get
			{
				// The ruleset is looked up lazily and cached. The ID must be valid before the
				// first access, because every property that goes through this one depends on it.
				if(null == aiRuleset)
				{
					this.aiRuleset = ORK.AIRulesets.Get(id);
				}
				return aiRuleset;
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
		/// <summary>
		/// AI rulesets take up no inventory space and have no stack limit (-1), so they never count
		/// against capacity.
		/// </summary>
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
			// A null list means all combatants found from the user's perspective. The filter then
			// keeps only those able to equip the ruleset.
			if(null == available)
			{
				available = ORK.Game.Combatants.Get(user, true, null, Consider.No, Consider.Ignore, Consider.Ignore, null);
			}
			for(int i = 0; i < available.Count; ++i)
			{
				if(Setting.CanEquip(available[i]))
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
			return Setting.CanEquip(target);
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
			return (Setting.CanEquip(c));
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
			// Only the first target receives the ruleset; any further targets are ignored. An
			// empty list returns false without touching anything.
			if(targets.Count > 0 && null != targets[0] && Setting.CanEquip(targets[0]))
			{
				targets[0].AI.EquipAIRulesetAccess(id, -1, true, true, true);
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
			// Opens the equip combatant selection configured in the GUI settings, not the item
			// selection.
			ORK.CombatantSelections.Get(ORK.GUI.Settings.comEquipID).ShowUse(this, parent, useAction, false);
		}

		
		public int ID
		{
			get
			{
				return id;
			}
		}
		public int TypeID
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
		public string GetName()
		{
			if(string.IsNullOrEmpty(name))
				return Setting.GetName();
			else
				return name;
		}
		public string GetShortName()
		{
			return Setting.GetShortName();
		}
		public string RenameableName
		{
			set
			{
				// "%n" in the new text is replaced with the current name, or the ruleset's name if
				// none is set, so a rename can build on the old name.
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
				// "%d" is replaced with the current description in the same way.
				description = value.Replace("%d", GetDescription());
			}
			get
			{
				return description;
			}
		}
		public string GetDescription()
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
		public Texture GetIcon()
		{
			return Setting.GetIcon();
		}
		public GUIContent GetContent()
		{
			GUIContent	content = Setting.GetContent();
			// A custom name overrides the content text. The icon and tooltip still come from the
			// ruleset.
			if(!string.IsNullOrEmpty(name))
			{
				content.text = name;
			}
			return content;
		}
		public string	GetInfo(Combatant c)
		{
			// Shows quantity text only for rulesets that use quantity; otherwise the info is
			// empty.
			return (Setting.useQuantity ? ORK.InventorySettings.quantityText.GetAIRulesetText(this) : "");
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
			return MarkNewContent.AIRuleset.MarkFirstAdd(this);
		}
		/// <summary>
		/// Marks the content, if content each add marking is set.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	MarkEachAdd()
		{
			return MarkNewContent.AIRuleset.MarkEachAdd(this);
		}
		/// <summary>
		/// Marks the content, if content each change marking is set.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	MarkEachChange()
		{
			return MarkNewContent.AIRuleset.MarkEachChange(this);
		}
		/// <summary>
		/// Unmarks the content view, if the content is supposed to be unmarked.
		/// Called by the framework, auto-executed.
		/// </summary>
		public bool	UnmarkView(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.AIRuleset.UnmarkView(this, unmarkID))
			{
				// The view flag passed here is false, while UnmarkSelection passes true, telling
				// the inventory which kind of unmarking changed its data.
				owner.Inventory.AIRulesets.MarkDataChanged(false);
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
			if(MarkNewContent.AIRuleset.UnmarkSelection(this, unmarkID))
			{
				owner.Inventory.AIRulesets.MarkDataChanged(true);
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
			// Stores the class name so the serializer can recreate the right shortcut type when
			// loading.
			data.Set(DataSerializer.TYPE, GetType().Name);
			return data;
		}
		/// <summary>
		/// A null data object leaves every field unchanged. Missing keys are expected to leave
		/// their fields unchanged as well.
		/// </summary>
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
