namespace MivoDor
{
	using System.Collections.Generic;
	using UnityEngine;
	using MivoDor.AI;
	using MivoDor.Menu.Parts;

	/// <summary>
	/// AIBehaviour-Shortcut.
	/// </summary>
	public class AIBehaviourShortcut : IInventoryShortcut
	{
		/// <summary>
		/// Called when the quantity of the shortcut changed.
		/// </summary>
		public event NotifyShortcut QuantityChanged
		{
			add			{ this.quantityChangedHandler += value; }
			remove		{ this.quantityChangedHandler -= value; }
		}
		
		
		//AI-Behaviour setting.
		private MivoDor.AI.AIBehaviour			aiBehaviour = null;

		//QuantityChanged
		private NotifyShortcut						quantityChangedHandler;

		//variables
		private string								guid = "";
		private int									id = 0;
		private int									quantity = 0;
		
		//timestamp
		protected float								timestamp = 0;
	
		//new content
		private bool								isNewContent = false;
		
		//name and description
		private string								name = "";
		private string								description = "";

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AIBehaviourShortcut"/> class.
		/// </summary>
		public AIBehaviourShortcut()
		{
		
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.AIBehaviourShortcut"/> class.
		/// </summary>
		/// <param name="id">Equip-ID.</param>
		/// <param name="quantity">Quantity.</param>
		public AIBehaviourShortcut(int id, int quantity)
		{
			this.id = id;
			// Without quantity usage the stored count is forced to 1. Any count below 1 is also
			// raised to 1. Reading Setting here resolves and caches the behaviour for this id.
			this.quantity = (this.Setting.useQuantity == true ? quantity : 1);
			if(this.quantity < 1)
			{
				this.quantity = 1;
			}
		}
		
		/// <summary>
		/// Gets or sets the GUID.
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
		/// Splits the equip with the specified quantity.
		/// Creates a new equip with the specified quantity and reduce the original quantity.
		/// </summary>
		/// <returns>The new equip-shortcut.</returns>
		/// <param name="newQuantity">New quantity.</param>
		public IInventoryShortcut Split(int newQuantity)
		{
			// The copy goes through a SaveGame and LoadGame round trip, so it carries the same
			// guid, name, description and timestamp as this instance.
			AIBehaviourShortcut newEq = this.GetCopy(newQuantity) as AIBehaviourShortcut;
			if(this.Setting.useQuantity == true)
			{
				newEq.quantity = newQuantity;
				// Setting through the Quantity property raises QuantityChanged on this instance.
				// The copy's field is set directly, so it raises nothing.
				this.Quantity -= newQuantity;
			}
			return newEq;
		}
		
		/// <summary>
		/// Gets the copy with the specified new quantity.
		/// The copy can be saved separately from this equip, and has a unique GUID.
		/// The state of the copy is the same as the state of this equip.
		/// </summary>
		/// <returns>The copy.</returns>
		/// <param name="newQuantity">New quantity.</param>
		public IShortcut GetCopy(int newQuantity)
		{
			AIBehaviourShortcut newEq = new AIBehaviourShortcut();
			// The copy shares this instance's guid, because the guid is saved and restored like
			// the other fields.
			newEq.LoadGame(this.SaveGame());
			// A negative newQuantity keeps the copied quantity.
			if(newQuantity >= 0)
			{
				newEq.quantity = newQuantity;
			}
			return newEq;
		}
		
		/// <summary>
		/// Determines whether this instance is equal to the specified equip.
		/// Checks if the type of equip is equal, but not the Quantity value.
		/// </summary>
		/// <returns><c>true</c> if this instance is equal the specified equip; otherwise, <c>false</c>.</returns>
		/// <param name="shortcut">The shortcut to compare to.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			AIBehaviourShortcut equip = shortcut as AIBehaviourShortcut;
			// Quantity is not compared. Equality needs the same id,
			// custom name and description.
			return equip != null && this.id == equip.id &&
			this.name == equip.name && this.description == equip.description;
		}
		
		/// <summary>
		/// Gets or sets the quantity of the equip. Doesnt have an effect if using quantity has been disabled.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity
		{
			get
			{
				// Reports 1 whenever quantity usage is off, regardless of the stored field.
				return this.Setting.useQuantity == true ? this.quantity : 1;
			}
			set
			{
				// The change handler only fires on an actual change while quantity usage is on.
				// Otherwise the field is reset to 1 silently.
				if(this.Setting.useQuantity == true)
				{
					if(this.quantity != value)
					{
						this.quantity = value;
						if(this.quantityChangedHandler != null)
						{
							this.quantityChangedHandler(this);
						}
					}
				}
				else this.quantity = 1;
			}
		}
		
		/// <summary>
		/// Gets the formatted quantity.
		/// </summary>
		/// <value>The formatted quantity.</value>
		public string QuantityFormatted
		{
			get
			{
				return FormatQuantity(this.Quantity);
			}
		}
		
		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The formatted quantity.</returns>
		/// <param name="quantity">Quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return this.Setting.FormatQuantity(quantity);
		}
		
		/// <summary>
		/// Determines buy price per piece.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			return this.Setting.price.GetBuyPrice(user, null, 
			               SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
		}
		
		/// <summary>
		/// Determines sell price per piece.
		/// </summary>
		/// <returns>The sell price.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return this.Setting.price.GetSellPrice(user, null,
			               SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this));
		}
		
		
		
		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public MivoDor.AI.AIBehaviour Setting
		{
			get
			{
				if(this.aiBehaviour == null)
				{
					// Resolved lazily from the id and cached, so changing id after the first
					// access would leave the old behaviour cached.
					this.aiBehaviour = ORK.AIBehaviours.Get(this.id);
				}
				return this.aiBehaviour;
			}
		}
		
		/// <summary>
		/// Returns if the shortcut has any variable values.
		/// </summary>
		/// <value><c>true</c> if it has variables; otherwise, <c>false</c>.</value>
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
		
		/// <summary>
		/// Gets the equip item type as string value.
		/// Used by the item picker to determine in which category the item should be displayed.
		/// </summary>
		/// <value>The type identifier.</value>
		public int ItemTypeID
		{
			get
			{
				return this.Setting.ItemTypeID;
			}
		}
		
		
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MivoDor.AIBehaviourShortcut"/> stackable.
		/// </summary>
		/// <value><c>true</c> if stackable; otherwise, <c>false</c>.</value>
		public InventoryAddType InventoryAddType
		{
			get
			{
				// Always auto-stacks, never splits into one entry per piece.
				return InventoryAddType.AutoStack;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance has quantity.
		/// </summary>
		/// <value><c>true</c> if this instance has quantity; otherwise, <c>false</c>.</value>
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
			// Takes no inventory space, whatever the quantity.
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
				// -1 is returned as the stack limit.
				return -1;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is stealable.
		/// </summary>
		/// <value><c>true</c> if this instance is stealable; otherwise, <c>false</c>.</value>
		public bool Stealable
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.AIBehaviourShortcut"/> is sellable.
		/// </summary>
		/// <value><c>true</c> if sellable; otherwise, <c>false</c>.</value>
		public bool Sellable
		{
			get
			{
				return this.Setting.price.sellable;
			}
		}
		
		//timestamp
		/// <summary>
		/// Gets the timestamp.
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

		/// <summary>
		/// Gets the possible targets.
		/// </summary>
		/// <returns>The possible targets.</returns>
		/// <param name="user">User.</param>
		/// <param name="available">Available.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			List<Combatant> possibleTargets = new List<Combatant>();
			
			//target-selection type 
			if(available == null)
			{
				// When no candidate list is given, the combatants are fetched from the game
				// relative to the user.
				available = ORK.Game.Combatants.Get(user, true, null, Consider.No, Consider.Ignore,
				                                    Consider.Ignore, null);
			}
			
			for(int i = 0; i < available.Count; i++)
			{
				if(this.Setting.CanEquip(available[i]) == true)
				{
					possibleTargets.Add(available[i]);
				}
			}
			
			return possibleTargets;
		}

		/// <summary>
		/// Determines whether a specific combatant can use the shortcut.
		/// </summary>
		/// <returns><c>true</c> if the specified combatant can use the shortcut; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			//can use, if combatant can equip the target associated with this equip
			return this.Setting.CanEquip(target);
		}
		
		/// <summary>
		/// Determines whether this instance is useable.
		/// </summary>
		/// <returns><c>true</c> if this instance can be used; otherwise, <c>false</c>.</returns>
		public bool IsUseable(UseableIn useIn)
		{
			return true;
		}
		
		/// <summary>
		/// Determines whether this instance can use.
		/// </summary>
		/// <returns><c>true</c> if this instance can use; otherwise, <c>false</c>.</returns>
		/// <param name="c">C.</param>
		/// <param name="checkTime">If set to <c>true</c> check time.</param>
		/// <param name="checkUseCosts">If set to <c>true</c> check use costs.</param>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return this.Setting.CanEquip(c);
		}
		
		/// <summary>
		/// Determines whether this instance is dropable.
		/// </summary>
		/// <returns><c>true</c> if this instance is dropable; otherwise, <c>false</c>.</returns>
		public bool IsDropable()
		{
			return false;
		}
			
		/// <summary>
		/// Use this instance on the first cobatant as target.
		/// Equips the first combatant with the AI-Behaviour.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">If set to <c>true</c> use action.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			// Only the first target is used, and only if it can equip this behaviour. An empty
			// list returns false.
			if(targets.Count > 0 && targets[0] != null && this.Setting.CanEquip(targets[0]) == true)
			{
				// The id is passed to the target's AI. The meaning of -1 and the flags is defined
				// by EquipAIBehaviourAccess.
				targets[0].AI.EquipAIBehaviourAccess(this.id, -1, true, true, true);

				return true;
			}
			return false;
		}

		/// <summary>
		/// Calls the combatant selection to let the user pick the combatant to equip this equip to.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="useAction">If set to <c>true</c> use equip using an action.</param>
		public void CallCombatantSelection(BaseMenuPart parent, bool useAction)
		{
			//call the combatant-selection
			ORK.CombatantSelections.Get(ORK.GUI.Settings.comEquipID)
			    .ShowUse(this, parent, useAction, false);
		}
		
		
		/// <summary>
		/// Gets the ID of the equip.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID
		{
			get
			{
				return this.id;
			}
		}
		
		/// <summary>
		/// Gets the type ID of the equip.
		/// </summary>
		/// <value>The type identifier.</value>
		public int TypeID
		{
			get
			{
				return this.Setting.typeID;
			}
		}
		
		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.Setting.GetTypeContent();
		}
		
		/// <summary>
		/// Gets the name of the equip.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			if(string.IsNullOrEmpty(this.name) == true)
			{
				return this.Setting.GetName();
			}
			return this.name;
		}
		
		/// <summary>
		/// Gets or sets the name of the renameable.
		/// </summary>
		/// <value>The name of the renameable.</value>
		public string RenameableName
		{
			get
			{
				return this.name;
			}
			set
			{
				// The %n in the new name is replaced with the current name, which is the custom
				// name if one is set, else the setting's name. Assigning null would throw.
				this.name = value.Replace("%n", this.GetName());
			}
		}
		
		/// <summary>
		/// Gets or sets the renameable description.
		/// </summary>
		/// <value>The renameable description.</value>
		public string RenameableDescription
		{
			get
			{
				return this.description;
			}
			set
			{
				// The %d in the new description is replaced with the current description,
				// following the same rule as the name.
				this.description = value.Replace("%d", this.GetDescription());
			}
		}
		
		/// <summary>
		/// Gets the short name of the equip.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.Setting.GetShortName();
		}
		
		/// <summary>
		/// Gets the description of the equip.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			if(string.IsNullOrEmpty(this.description) == true)
			{
				return this.Setting.GetDescription();
			}
			return this.description;
		}
		
		/// <summary>
		/// Gets the icon text code of the equip.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			return this.Setting.GetIconTextCode();
		}
		
		/// <summary>
		/// Gets the icon of the equip.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.Setting.GetIcon();
		}
		
		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			// A custom name only overrides the text. The icon and other content come from the
			// setting.
			GUIContent cont = this.Setting.GetContent();
			//custom name
			if(string.IsNullOrEmpty(this.name) == false)
			{
				cont.text = this.name;
			}
			return cont;
		}

		/// <summary>
		/// Gets the equip text.
		/// </summary>
		/// <returns>The equip text.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return this.Setting.useQuantity == true ?
				ORK.InventorySettings.quantityText.GetAIBehaviourText(this) : "";
		}

		/// <summary>
		/// Gets the drag.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}

		//IPortraitContent
		/// <summary>
		/// Gets the portrait for the specified portrait type id.
		/// </summary>
		/// <returns>The portrait.</returns>
		/// <param name="typeID">Type identifier.</param>
		public IPortrait GetPortrait(int typeID)
		{
			return this.Setting.GetPortrait(typeID);
		}
		
		/// <summary>
		/// Gets the preview for the specified combatant.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			return null;
		}
		
		//IMarkNewContent
		//unmarking with this ID
		/// <summary>
		/// Unmarks this instance with the specified ID.
		/// </summary>
		/// <param name="id">Unmarking ID.</param>
		public void UnmarkID(int id)
		{
			//no use yet
		}
		
		/// <summary>
		/// Sets if the content should be marked as new or not.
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
				if(this.isNewContent != value)
				{
					this.isNewContent = value;
				}
			}
		}
		/// <summary>
		/// Marks for first add.
		/// </summary>
		/// <returns><c>true</c> if new content was marked for any combatant; otherwise, <c>false</c>.</returns>
		public bool MarkFirstAdd()
		{
			return MarkNewContent.AIBehaviour.MarkFirstAdd(this);
		}

		/// <summary>
		/// Marks for each add.
		/// </summary>
		/// <returns><c>true</c> if new content was marked for any combatant; otherwise, <c>false</c>.</returns>
		public bool MarkEachAdd()
		{
			return MarkNewContent.AIBehaviour.MarkEachAdd(this);
		}

		/// <summary>
		/// Marks for each change.
		/// </summary>
		/// <returns><c>true</c> if new content was marked for any combatant; otherwise, <c>false</c>.</returns>
		public bool MarkEachChange()
		{
			return MarkNewContent.AIBehaviour.MarkEachChange(this);
		}
		
		//no new content
		/// <summary>
		/// Unmarks new content for the specified ID when the provided combatant didnt move.
		/// </summary>
		/// <returns><c>true</c> if new content was unmarked for the specified unmark ID and combatant; otherwise, <c>false</c>.</returns>
		/// <param name="owner">Owner.</param>
		/// <param name="unmarkID">Unmark ID.</param>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.AIBehaviour.UnmarkView(this, unmarkID) == true)
			{
				// Both unmark methods flag the owner's behaviour inventory as changed after a
				// successful unmark. The argument is false here and true on selection.
				owner.Inventory.AIBehaviours.MarkDataChanged(false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unmarks new content for the specified ID on selection.
		/// </summary>
		/// <returns><c>true</c> if new content was unmarked for the specified unmark ID; otherwise, <c>false</c>.</returns>
		/// <param name="unmarkID">Unmark ID.</param>
		public bool UnmarkSelection(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.AIBehaviour.UnmarkSelection(this, unmarkID) == true)
			{
				owner.Inventory.AIBehaviours.MarkDataChanged(true);
				return true;
			}
			return false;
		}

		//saveable
		/// <summary>
		/// Save this instance.
		/// </summary>
		public DataObject SaveGame()
		{
			DataObject data = new DataObject();
			
			data.Set("guid", this.guid);
			
			data.Set("id", this.id);
			data.Set("quantity", this.quantity);
			
			data.Set("isNewContent", this.isNewContent);
			
			data.Set("name", this.name);
			data.Set("description", this.description);
			
			data.Set("timestamp", this.timestamp);
	
			// The type name is stored with the data, under DataSerializer.TYPE.
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			return data;
		}
		
		/// <summary>
		/// Loads the data.
		/// </summary>
		/// <param name="data">Saved data.</param>
		public void LoadGame(DataObject data)
		{
			// Null data leaves all fields as they are. Missing keys rely on DataObject.Get leaving
			// the ref value unchanged.
			if(data != null)
			{
				data.Get("guid", ref this.guid);
				
				data.Get("id", ref this.id);
				data.Get("quantity", ref this.quantity);
				
				data.Get("isNewContent", ref this.isNewContent);
				
				data.Get("name", ref this.name);
				data.Get("description", ref this.description);
	
				data.Get("timestamp", ref this.timestamp);
			}
		}
	}
}
