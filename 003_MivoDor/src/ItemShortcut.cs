using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Item shortcut.
	/// </summary>
	public class ItemShortcut : IInventoryShortcut, ITargetRange, ICastTime, IRenameable, IUseCostDisplay, IReuseTime, ICallCombatantSelection, IStatusValueChangeSource, IKeyEventStarter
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
		/// The id of the item this shortcut is associated with.
		/// </summary>
		private int id = 0;
		/// <summary>
		/// Quantity of the items in this shortcut
		/// </summary>
		private int quantity = 0;
		/// <summary>
		/// The item data this shortcut is associated with.
		/// </summary>
		private Item item = null;
		/// <summary>
		/// The item's variables.
		/// </summary>
		private VariableHandler variableHandler = null;
		/// <summary>
		/// The item's timestamp
		/// </summary>
		protected float timestamp = 0;
		/// <summary>
		/// Is the item marked as new entry?
		/// </summary>
		private bool isNewContent = false;
		/// <summary>
		/// State if the target range is toggled.
		/// </summary>
		private bool targetRangeToggle = false;
		/// <summary>
		/// The name override.
		/// </summary>
		private string name = "";
		/// <summary>
		/// The description override.
		/// </summary>
		private string description = "";
		
		/// <summary>
		/// Base event for quantity changing.
		/// </summary>
		private NotifyShortcut quantityChangedHandler;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemShortcut"/> class.
		/// </summary>
		public ItemShortcut()
		{
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ItemShortcut"/> class.
		/// </summary>
		/// <param name="id">Item ID.</param>
		/// <param name="quantity">Item quantity.</param>
		public ItemShortcut(int id, int quantity)
		{
			// Id must be set before the variable setup below, because both read Setting, which is
			// looked up by id and cached on first access.
			this.id = id;
			this.quantity = quantity;
			// Initial variable values are applied first and the update listener is registered
			// afterwards, so the initial SetVariables calls do not trigger UpdateVariableChanges.
			this.InitVariables();
			this.RegisterUpdateVariables();
			
			// The init event only starts while the application is playing, so shortcuts built
			// outside play mode never run it. It also needs an active group leader, which is
			// passed as the starting object.
			var initEvent = (ORKGameEvent)Setting.initGameEvent;
			if(initEvent != null && Application.isPlaying)
			{
				ORK.GameEventTicker.StartEvent(initEvent, null, ORK.Game.ActiveGroup.Leader, this.GetSelectedData(), true);
			}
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
		/// <returns>The new ItemShortcut.</returns>
		/// <param name="newQuantity">New shortcut quantity.</param>
		public IInventoryShortcut Split(int newQuantity)
		{
			// GetCopy already applies a non-negative quantity. Assigning it again also covers a
			// negative newQuantity, which GetCopy would have left at the source quantity.
			ItemShortcut o = this.GetCopy(newQuantity) as ItemShortcut;
			o.quantity = newQuantity;
			
			// The source is reduced through the Quantity property, so its QuantityChanged
			// listeners fire. The new shortcut's quantity is written straight to the field and
			// raises nothing. Example: splitting 3 from 10 leaves 7 here and 3 in the copy.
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
			ItemShortcut shortcut = new ItemShortcut();
			// Copying goes through a save and load round trip, so the copy keeps the guid, name,
			// description and timestamp. The LoadGame step also runs InitVariables and registers
			// the update listener.
			shortcut.LoadGame(this.SaveGame());
			if(this.variableHandler != null)
			{
				// The variables are replaced with a copy of this shortcut's data. This keeps them
				// even when variableSave is off, in which case the round trip above carried no
				// variables.
				shortcut.variableHandler = new VariableHandler(false);
				shortcut.variableHandler.LoadGame(this.variableHandler.GetCopyData());
			}
			// A negative newQuantity keeps the source quantity.
			if(newQuantity >= 0)
			{
				shortcut.quantity = newQuantity;
			}
			// isNewContent already came across in the round trip. Setting it again keeps the copy
			// in step even if saving were to change.
			shortcut.isNewContent = this.isNewContent;
			
			// This is a second registration. LoadGame already registered UpdateVariableChanges on
			// the handler it created, and that handler was replaced above, so the new handler
			// needs its own listener.
			shortcut.RegisterUpdateVariables();
			return shortcut;
		}
		/// <summary>
		/// Determines whether the passed shortcut is equal to this shortcut.
		/// </summary>
		/// <returns><c>true</c> if this the shortcuts are equal, false otherwise.</returns>
		/// <param name="shortcut">The passed shortcut to compare with.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			ItemShortcut w = shortcut as ItemShortcut;
			// Quantity is not compared, so stacks of the same item with the same overrides count
			// as equal whatever their sizes. Variables match if both sides are null or empty, or
			// if both handlers compare equal.
			return w != null
				&& this.id == w.id
				&& this.name == w.name
				&& this.description == w.description
				&& (((this.variableHandler == null || this.variableHandler.IsEmpty) &&
					(w.variableHandler == null || w.variableHandler.IsEmpty))
					|| (this.variableHandler != null && w.variableHandler != null 
					&& this.variableHandler.IsEqual(w.variableHandler)));
		}
		
		#region InventoryShortcut

		/// <summary>
		/// Gets or sets the quantity of the item (inventory).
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
				// Listeners fire only on a real change. Writing the same value again raises
				// nothing.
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
			// quantity is the argument, not this shortcut's own quantity. Formatting follows the
			// item's settings.
			return this.Setting.FormatQuantity(quantity);
		}
		
		// prices
		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			return this.Setting.price.GetBuyPrice(user, null, this.GetSelectedData());
		}
		/// <summary>
		/// Gets the sell price.
		/// </summary>
		/// <returns>The sell price.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return this.Setting.price.GetSellPrice(user, null, this.GetSelectedData());
		}
		#endregion

		/// <summary>
		/// Gets the item setting.
		/// </summary>
		/// <value>The setting.</value>
		public Item Setting
		{
			get
			{
				// The item is looked up once by id and cached. Changing id afterwards, for example
				// through LoadGame, does not refresh the cached item.
				if(this.item == null)
				{
					this.item = ORK.Items.Get(this.id);
				}
				return this.item;
			}
		}
		
		/// <summary>
		/// Gets the currently selected data.
		/// </summary>
		/// <returns>The selected data.</returns>
		public virtual SelectedDataHandler GetSelectedData()
		{
			return SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, this);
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
				// The item's own add type wins only when the override flag is set. Otherwise the
				// global inventory setting applies.
				if(this.Setting.overrideInventoryAddType)
				{
					return this.Setting.inventoryAddType;
				}
				else
				{
					return ORK.InventorySettings.itemAddType;
				}
			}
		}
		/// <summary>
		/// Gets a value indicating whether the Inventory space is used per Stack.
		/// </summary>
		/// <value><c>true</c> if [inventory space per stack]; otherwise, <c>false</c>.</value>
		public bool InventorySpacePerStack
		{
			get
			{
				return this.Setting != null ? this.Setting.inventorySpacePerStack : false;
			}
		}
		/// <summary>
		/// Gets the space the shortcut with the specified quantity occupies.
		/// </summary>
		/// <returns>The occupied space.</returns>
		/// <param name="quantity">Quantity.</param>
		public float GetOccupiedSpace(int quantity)
		{
			// A missing item counts as occupying no space.
			if(this.Setting != null)
			{
				if(this.Setting.inventorySpacePerStack)
				{
					int s = this.Setting.StackLimit;
					// A stack limit of 0 or less, or a quantity that fits in one stack, costs
					// exactly one stack's space. That holds even for a quantity of 0.
					if(s > 0 && quantity > s)
					{
						// Partial stacks are rounded up to a whole stack. Example: quantity 25
						// with limit 10 gives 2 full stacks plus a remainder of 5, so 3 times
						// inventorySpace.
						int stacks = quantity / s;
						quantity -= s * stacks;
						return (quantity > 0 ? stacks + 1 : stacks) * this.Setting.inventorySpace;
					}
					return this.Setting.inventorySpace;
				}
				else
				{
					// Without per-stack space, each single item costs inventorySpace. Example: 4
					// items at 0.5 each take 2.
					return quantity * this.Setting.inventorySpace;
				}
			}
			return 0;
		}
		/// <summary>
		/// Gets the item quantity for the specified available space.
		/// </summary>
		/// <returns>The quantity for space.</returns>
		/// <param name="availableSpace">Available space.</param>
		public int GetQuantityForSpace(float availableSpace)
		{
			// -1 signals that space places no limit: either no item was found or inventorySpace is
			// 0 or less, which also avoids dividing by zero.
			if(this.Setting != null && this.Setting.inventorySpace > 0)
			{
				if(this.Setting.inventorySpacePerStack)
				{
					// Only whole stacks that fit are counted, each at full stack size. Example:
					// space 7 at 2 per stack with limit 10 gives 3 times 10, so 30. A stack limit
					// of 0 or less makes the result 0 or less here.
					return (int)(availableSpace / this.Setting.inventorySpace) * this.Setting.StackLimit;
				}
				else
				{
					// The division is truncated. Example: space 7 at 2 per item gives 3.
					return (int)(availableSpace / this.Setting.inventorySpace);
				}
			}
			return -1;
		}
		/// <summary>
		/// Gets the stack limit set in the item's settings.
		/// </summary>
		/// <value>The stack limit.</value>
		public int StackLimit
		{
			get
			{
				return this.Setting != null ? this.Setting.StackLimit : 0;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the item can be stolen with skills.
		/// </summary>
		/// <value><c>true</c> if the item is stealable; otherwise, <c>false</c>.</value>
		public bool Stealable
		{
			get
			{
				return this.Setting != null ? this.Setting.stealable : false;
			}
		}
		/// <summary>
		/// Gets a value indicating whether the item can be sold in shop.
		/// </summary>
		/// <value><c>true</c> if the item is sellable; otherwise, <c>false</c>.</value>
		public bool Sellable
		{
			get
			{
				return this.Setting != null ? this.Setting.price.sellable : false;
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
		#region IKeyEventStarter
		
		/// <summary>
		/// Starts a key start event.
		/// </summary>
		/// <param name="eventKey">The event key.</param>
		/// <param name="eventObject">The event object.</param>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="localVariables">The local variable handler.</param>
		/// <param name="finishedCallback">The finished callback.</param>
		public void StartKeyEvent(string eventKey, object eventObject, object startingObject, VariableHandler localVariables, Notify finishedCallback)
		{
			KeyEventSetting ee = this.Setting.GetCustomEvent(eventKey);
			// When the item has no custom event for this key, the callback still runs at once, so
			// the caller's flow is never left waiting.
			if(ee != null)
			{
				ee.StartEvent(eventObject, startingObject, this.GetSelectedData(), localVariables, finishedCallback);
			}
			else if(finishedCallback != null)
			{
				finishedCallback();
			}
		}
		#endregion
		#region ICastTime
		
		/// <summary>
		/// Gets the cast time settings.
		/// </summary>
		/// <value>The cast time.</value>
		public CastTimeSettings CastTimeSettings
		{
			get
			{
				// The item's own cast settings replace the battle-wide item cast time only when
				// ownCastTime is set.
				return this.Setting.ownCastTime ? this.Setting.castTime : ORK.Battle.Settings.itemCastTime;
			}
		}
		/// <summary>
		/// Gets the calculated cast time.
		/// </summary>
		/// <returns>The cast time.</returns>
		/// <param name="user">User.</param>
		public float GetCastTime(Combatant user)
		{
			if(this.CastTimeSettings.useCastTime)
			{
				// The user is passed as both user and target when the cast time value is
				// evaluated.
				return this.CastTimeSettings.castTimeValue.GetValue(user, user, null, this.GetSelectedData());
			}
			return 0;
		}
		/// <summary>
		/// Plays the cast audio.
		/// </summary>
		/// <param name="user">User.</param>
		public void PlayCastAudio(Combatant user)
		{
			if(this.CastTimeSettings.useCastTime && this.CastTimeSettings.castPlaySound)
			{
				this.CastTimeSettings.castAudioSettings.Play(user);
			}
		}
		/// <summary>
		/// Is casting cancelable?
		/// </summary>
		/// <returns><c>true</c> if the cast can be canceled, <c>false</c> otherwise.</returns>
		public bool CanCancelCasting()
		{
			if(this.CastTimeSettings.useCastTime)
			{
				return this.CastTimeSettings.cancelable;
			}
			return false;
		}
		/// <summary>
		/// Can the combatant continue moving while casting?
		/// </summary>
		/// <returns><c>true</c> if the combatant can move, <c>false</c> otherwise.</returns>
		public bool CanCastMove()
		{
			if(this.CastTimeSettings.useCastTime)
			{
				return this.CastTimeSettings.castMove;
			}
			return false;
		}
		/// <summary>
		/// Shows the casting console text.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Targets.</param>
		/// <param name="statusChangesTarget">Status change per target.</param>
		public void ShowCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			if(this.Setting.ownConsoleCast)
			{
				this.Setting.consoleCast.Print(user, target, statusChangesTarget, this);
			}
			else
			{
				ORK.ConsoleSettings.actionCast.Print(user, target, statusChangesTarget, this);
			}
		}
		/// <summary>
		/// Shows the text on canceled casting.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="target">Targets.</param>
		/// <param name="statusChangesTarget">Status change per target.</param>
		public void ShowCancelCastingConsoleText(Combatant user, List<Combatant> target, Dictionary<Combatant, StatusChangeInformation> statusChangesTarget)
		{
			if(this.Setting.ownConsoleCastCancel)
			{
				this.Setting.consoleCastCancel.Print(user, target, statusChangesTarget, this);
			}
			else
			{
				ORK.ConsoleSettings.actionCastCancel.Print(user, target, statusChangesTarget, this);
			}
		}
		#endregion
		#region IVariableSource
		
		/// <summary>
		/// Has variable source variables?
		/// </summary>
		/// <value><c>true</c> if it has own variables; otherwise, <c>false</c>.</value>
		public bool HasVariables
		{
			get
			{
				return this.variableHandler != null;
			}
		}
		/// <summary>
		/// Gets the variables of the variable source.
		/// </summary>
		/// <value>The variable handler of this item.</value>
		public VariableHandler Variables
		{
			get
			{
				// Reading Variables creates an empty handler if there is none. Because of this,
				// reading it turns HasVariables true; use HasVariables to check without creating
				// one.
				if(this.variableHandler == null)
				{
					this.variableHandler = new VariableHandler(false);
				}
				return this.variableHandler;
			}
		}
		/// <summary>
		/// Inits the variables.
		/// </summary>
		public void InitVariables()
		{
			// Both the initial changes and the update changes are applied once here. Setting a
			// variable this way creates the handler through Variables.
			if(this.Setting.variableSettings.variableChanges.HasChanges)
			{
				this.Setting.variableSettings.variableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
			}
			if(this.Setting.variableSettings.HasUpdateChanges)
			{
				this.Setting.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
			}
		}
		/// <summary>
		/// Registers the update variables.
		/// </summary>
		private void RegisterUpdateVariables()
		{
			if(this.Setting.variableSettings.HasUpdateChanges)
			{
				// This adds a listener on every call. Calling it twice on the same handler runs
				// UpdateVariableChanges twice for each change.
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}
		/// <summary>
		/// Update variable changes.
		/// </summary>
		public void UpdateVariableChanges()
		{
			if(this.Setting.variableSettings.HasUpdateChanges)
			{
				// The listener is taken off while the update changes are applied, so the variable
				// changes they cause do not re-enter this method. It is put back on afterwards.
				this.Variables.Changed -= this.UpdateVariableChanges;
				this.Setting.variableSettings.updateVariableChanges.SetVariables(this.Variables, null, this.GetSelectedData());
				this.Variables.Changed += this.UpdateVariableChanges;
			}
		}
		#endregion
		#region ITargetRange
		
		/// <summary>
		/// Has at least one possible target from this list.
		/// </summary>
		/// <returns><c>true</c> if it has possible targets, <c>false</c> otherwise</returns>
		/// <param name="user">User.</param>
		/// <param name="available">Available.</param>
		public bool HasPossibleTargets(Combatant user, List<Combatant> available)
		{
			return this.Setting.targetSettings.HasPossibleTargets(user, available, this);
		}
		/// <summary>
		/// Gets all possible targets of this item commited by the user.
		/// </summary>
		/// <returns>All possible targets.</returns>
		/// <param name="user">The user which commited this shortcut.</param>
		/// <param name="available">All combatants the user considers as available, if null its all standard combatants.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return this.Setting.targetSettings.GetPossibleTargets(user, available, this);
		}
		/// <summary>
		/// Determines whether this shortcut can target the specified user and target.
		/// </summary>
		/// <returns><c>true</c> if this instance can target the specified user and target; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return this.Setting.targetSettings.CanTarget(user, target);
		}
		/// <summary>
		/// Determines whether this shortcut's target settings would result in NoneTarget.
		/// </summary>
		/// <returns><c>true</c> if it is none target; otherwise, <c>false</c>.</returns>
		public virtual bool IsNoneTarget()
		{
			return this.Setting.targetSettings.IsNoneTarget();
		}
		/// <summary>
		/// Determines whether this shortcut's target settings deals with non combatant grid cells.
		/// </summary>
		/// <returns><c>true</c> if it targets terrain; otherwise, <c>false</c>.</returns>
		public bool IsNoneTargetSelection()
		{
			return this.Setting.targetSettings.IsNoneTarget()
				&& ((ORK.Battle.Grid != null
					&& this.Setting.targetSettings.noneSelectGridCell)
				|| (this.Setting.targetSettings.targetRaycast != null
					&& this.Setting.targetSettings.targetRaycast.NeedInteraction()));
		}
		/// <summary>
		/// Determines whether this shortcut's target settings mean setting one target only.
		/// </summary>
		/// <returns><c>true</c> if it should target one target only; otherwise, <c>false</c>.</returns>
		public virtual bool IsSingleTarget()
		{
			// When the item allows toggling and the toggle is on, single and group targeting swap
			// roles.
			if(this.Setting.targetSettings.targetRangeToggle && this.targetRangeToggle)
			{
				return this.Setting.targetSettings.IsGroupTarget();
			}
			return this.Setting.targetSettings.IsSingleTarget();
		}
		/// <summary>
		/// Determines whether this shortcut's target settings mean setting more than one target.
		/// </summary>
		/// <returns><c>true</c>, if it targets more than one target, <c>false</c> otherwise.</returns>
		public virtual bool IsGroupTarget()
		{
			if(this.Setting.targetSettings.targetRangeToggle && this.targetRangeToggle)
			{
				return this.Setting.targetSettings.IsSingleTarget();
			}
			return this.Setting.targetSettings.IsGroupTarget();
		}
		/// <summary>
		/// Toggles the target range.
		/// </summary>
		/// <returns><c>true</c>, if target range was toggled, <c>false</c> otherwise.</returns>
		public virtual bool ToggleTargetRange()
		{
			// A target that is none cannot be toggled. The toggle is kept per shortcut, not per
			// item.
			if(!this.Setting.targetSettings.IsNoneTarget() && this.Setting.targetSettings.targetRangeToggle)
			{
				this.targetRangeToggle = !this.targetRangeToggle;
				return true;
			}
			return false;
		}
		/// <summary>
		/// Determines whether the user can use this item against the specified target.
		/// </summary>
		/// <returns><c>true</c>, if the item can be commited against this target, <c>false</c> otherwise</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool InRange(Combatant user, Combatant target)
		{
			// An item that can be used nowhere is never in range, whatever the target settings
			// say.
			return UseableIn.None != this.Setting.useableIn
				&& this.Setting.targetSettings.InUseRange(user, target, this);
		}
		#endregion
		#region IUsable
		
		/// <summary>
		/// Determines whether this item can be used in the specified UseableIn.
		/// </summary>
		/// <param name="useIn">UseableIn.</param>
		/// <returns><c>true</c> if this item is useable in the specified useIn; otherwise, <c>false</c>.</returns>
		public bool IsUseable(UseableIn useIn)
		{
			return this.Setting.IsUseable(useIn);
		}
		/// <summary>
		/// Gets the user's exact action cost using the current battle system.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="user">The user using this item.</param>
		public float GetActionCost(Combatant user)
		{
			// Outside a running battle system the action cost is 0.
			if(ORK.Battle.System != null)
			{
				return this.GetActionCost(user, ORK.Battle.Type);
			}
			return 0;
		}
		/// <summary>
		/// Gets the user's exact action cost using the specified battle system type.
		/// </summary>
		/// <returns>The action cost.</returns>
		/// <param name="user">The user using this item.</param>
		/// <param name="type">Battle System Type.</param>
		public float GetActionCost(Combatant user, BattleSystemType type)
		{
			switch(type)
			{
				case BattleSystemType.ActiveTime:
					// In active time, an item that ends the turn costs the whole action border.
					// Otherwise it costs the configured timebar use.
					if(ORK.Battle.SystemSettings.activeTime.itemEndTurn)
					{ 
						return ORK.Battle.SystemSettings.activeTime.actionBorder;
					}
					else
					{
						return ORK.Battle.SystemSettings.activeTime.itemTimebarUse;
					}
				case BattleSystemType.TurnBased:
					// The cost is chosen in this order: the item's own cost, then the default
					// ability cost if that option is set, then the default action cost. The same
					// order is used for the phase system below.
					if(this.Setting.ownTurnActionCost)
					{
						return this.Setting.turnActionCostSetting.GetCost(user, null, this.GetSelectedData());
					}
					else if(ORK.Battle.SystemSettings.turnBased.actionsPerTurn.ownAbilityCost)
					{
						return ORK.Battle.SystemSettings.turnBased.actionsPerTurn.defaultAbilityCostSetting.GetCost(user,
							null, this.GetSelectedData());
					}
					else
					{
						return ORK.Battle.SystemSettings.turnBased.actionsPerTurn.defaultActionCostSetting.GetCost(
							user, null, this.GetSelectedData());
					}
				case BattleSystemType.Phase:
					if(this.Setting.ownPhaseActionCost)
					{
						return this.Setting.phaseActionCostSetting.GetCost(user, null, this.GetSelectedData());
					}
					else if(ORK.Battle.SystemSettings.phase.actionsPerTurn.ownAbilityCost)
					{
						return ORK.Battle.SystemSettings.phase.actionsPerTurn.defaultAbilityCostSetting.GetCost(user, 
							null, this.GetSelectedData());
					}
					else
					{
						return ORK.Battle.SystemSettings.phase.actionsPerTurn.defaultActionCostSetting.GetCost(
							user, null, this.GetSelectedData());
					}
			}
			// Battle system types not listed above cost nothing.
			return 0;
		}
		/// <summary>
		/// Determines whether this item can be used by the combatant using blockers and its use condition.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="checkTime">Check timers?</param>
		/// <param name="checkUseCosts">Check use costs?</param>
		/// <returns><c>true</c> if the use of this item is allowed, <c>false</c> otherwise</returns>
		public bool CanUse(Combatant user, bool checkTime, bool checkUseCosts)
		{
			return this.Setting.CanUse(user, checkTime, checkUseCosts, this, null, this.GetSelectedData());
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
		/// Gets a value indicating whether to use the primary user for the combatant selection.
		/// </summary>
		/// <value><c>true</c> if use screen combatant is toggled; otherwise, <c>false</c>.</value>
		public bool OnScreenCombatant
		{
			get
			{
				return this.Setting.ownSelection && this.Setting.useScreenCombatant;
			}
		}
		/// <summary>
		/// Calls the combatant selection.
		/// </summary>
		/// <param name="parent">Parent menu part.</param>
		/// <param name="useAction">Use action.</param>
		public void CallCombatantSelection(MivoDor.Menu.Parts.BaseMenuPart parent, bool useAction)
		{
			if(this.Setting.ownSelection)
			{
				ORK.CombatantSelections.Get(this.Setting.selectionID).ShowUse(this, parent, useAction,
				     									this.Setting.selectionKeepOpen);
			}
			else
			{
				ORK.CombatantSelections.Get(ORK.GUI.Settings.comItemID).ShowUse(this, parent, useAction,
				       								this.Setting.selectionKeepOpen);
			}
		}
		/// <summary>
		/// Use the item with the specified user and targets.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">Use in battle action collection?</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			if(this.CanUse(user, true, true))
			{
				// CheckTargets may change the list, including emptying it. An empty result makes
				// the use fail and return false, even though CanUse passed.
				this.Setting.targetSettings.CheckTargets(user, ref targets, this);
				if(targets.Count > 0)
				{
					// With useAction the item is queued as a battle action with its targets.
					// Otherwise it is used right away.
					if(useAction)
					{
						ItemAction action = new ItemAction(user, this);
						this.Setting.targetSettings.SetTargets(action, user, targets);
						
						user.Actions.AddAccess(action, false);
					}
					else
					{
						this.Setting.UseAccess(this, user, targets, null, false, true, true, 1, 1, 
							null, this.GetSelectedData(), null, null);
					}
					return true;
				}
			}
			
			return false;
		}
		/// <summary>
		/// Uses the item with using the item targeting rule.
		/// </summary>
		/// <returns><c>true</c>, if the item was used, <c>false</c> otherwise.</returns>
		/// <param name="user">The user using this item.</param>
		public bool AutoUse(Combatant user)
		{
			if(this.CanUse(user, true, true) && this.HasPossibleTargets(user, null))
			{
				ItemAction action = new ItemAction(user, this);
				List<Combatant> targets = new List<Combatant>();
				List<Combatant> actualTargets = new List<Combatant>();
				// All battle-range combatants are collected as candidates. AutoTarget then picks
				// from them following the item's targeting rule.
				ORK.Game.Combatants.Get(ref targets, ref actualTargets, user,
									true, Range.Battle, Consider.Ignore, Consider.Ignore, null);
				action.AutoTarget(null, targets, actualTargets);
				
				user.Actions.AddAccess(action, false);
				return true;
			}
			return false;
		}
		#endregion
		
		#region IReuseTime

		/// <summary>
		/// Is this item reusing?
		/// </summary>
		/// <param name="type">EndAfterType.</param>
		/// <returns><c>true</c> if this is reusing; otherwise, <c>false</c>.</returns>
		public bool IsReuseTime(EndAfter type)
		{
			// Items that can be used nowhere never report a reuse time.
			return !this.Setting.IsUseable(UseableIn.None) && this.Setting.reuseType == type;
		}
		/// <summary>
		/// Gets timer text.
		/// </summary>
		/// <returns>The text of the timer.</returns>
		/// <param name="user">User.</param>
		/// <param name="decimals">Decimals.</param>
		public string GetReuseTimeText(Combatant user, int decimals)
		{
			// Reuse timers are kept on the user and keyed by item id, so every shortcut of the
			// same item shares one timer.
			return user.Battle.GetReuseTimeText(UseBlockType.Item, this.id, decimals);
		}
		/// <summary>
		/// Gets the reusing time of the combatant of this item.
		/// </summary>
		/// <returns>Reuse Time.</returns>
		/// <param name="user">User.</param>
		public float GetReuseTime(Combatant user)
		{
			return user.Battle.GetReuseTime(UseBlockType.Item, this.id);
		}
		/// <summary>
		/// Gets the maximum reuse time of this item.
		/// </summary>
		/// <param name="user">User.</param>
		/// <returns>Maximum Reuse Time.</returns>
		public float GetMaxReuseTime(Combatant user)
		{
			// Without a reuse type or a reuse value, the maximum reuse time is 0.
			if(this.Setting.reuseType != EndAfter.None && this.Setting.reuseAfter != null)
			{
				return this.Setting.reuseAfter.GetValue(user, user, null, this.GetSelectedData());
			}
			return 0;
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
			return ORK.ItemTypes.Get(this.Setting.itemType);
		}
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// An empty override falls back to the item's name.
			if(string.IsNullOrEmpty(this.name))
			{
				return this.Setting.GetName();
			}
			else
			{
				return this.name;
			}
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
		/// Gets or sets the renameable name.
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
				// "%n" is replaced with the name shown before the change. If a name is already
				// set, that old name is embedded, not the item's name.
				this.name = value.Replace("%n", this.GetName());
			}
		}
		/// <summary>
		/// Gets or sets the renameable description.
		/// </summary>
		/// <value>The description of the renameable.</value>
		public string RenameableDescription
		{
			get
			{
				return this.description;
			}
			set
			{
				// "%d" is replaced with the current description, including the existing override
				// and any variable replacement.
				this.description = value.Replace("%d", this.GetDescription());
			}
		}
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			string s = "";
			if(string.IsNullOrEmpty(this.description))
			{
				// The description is read from the language entry for the current game language.
				s = this.Setting.languageInfo[ORK.Game.Language].GetDescription();
			}
			else
			{
				s = this.description;
			}
			// Variable replacement reads Variables, which creates an empty handler if none exists
			// yet.
			if(this.Setting.variableSettings.useVariableDescription)
			{
				TextHelper.ReplaceVariables(ref s, this.Variables);
			}
			return s;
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
			GUIContent content = this.Setting.GetContent();
			// Only the text is overridden with the own name. Icon and tooltip stay the item's.
			if(!string.IsNullOrEmpty(this.name))
			{
				content.text = this.name;
			}
			return content;
		}
		
		/// <summary>
		/// Gets the information.
		/// </summary>
		/// <returns>The information.</returns>
		/// <param name="combatant">Combatant.</param>
		public string GetInfo(Combatant combatant)
		{
			return ORK.InventorySettings.quantityText.GetItemText(this);
		}
		
		/// <summary>
		/// Gets the use cost text.
		/// </summary>
		/// <returns>The use cost text.</returns>
		public string GetUseCostText(Combatant user)
		{
			// Outside battle, the battle type set for use cost display decides which action cost
			// is shown.
			BattleSystemType type = ORK.Battle.System != null ? ORK.Battle.Type
				: ORK.TextDisplaySettings.useCostDisplay.actionCostBattleType;
			return this.Setting.useCost.GetCostText(user, this, 
				this.GetActionCost(user, type), null, this.GetSelectedData());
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
			return this.Setting.GetPortrait(this, typeID);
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
		/// </summary>
		/// <value><c>true</c> if this shortcut is a new entry; otherwise, <c>false</c>.</value>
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
		/// Determines whether to mark this shortcut as new content on first add to inventory.
		/// </summary>
		/// <returns><c>true</c>, if first add is allowed, <c>false</c> otherwise.</returns>
		public bool MarkFirstAdd()
		{
			return MarkNewContent.Item.MarkFirstAdd(this);
		}
		/// <summary>
		/// Determines whether to mark this shortcut as new content on each add to inventory.
		/// </summary>
		/// <returns><c>true</c>, if each add is allowed, <c>false</c> otherwise.</returns>
		public bool MarkEachAdd()
		{
			return MarkNewContent.Item.MarkEachAdd(this);
		}
		/// <summary>
		/// Determines whether to mark this shortcut as new content on shortcut change.
		/// </summary>
		/// <returns><c>true</c>, if each change is allowed, <c>false</c> otherwise.</returns>
		public bool MarkEachChange()
		{
			return MarkNewContent.Item.MarkEachChange(this);
		}
		
		/// <summary>
		/// Unmark a shortcut in the inventory view context.
		/// </summary>
		/// <returns><c>true</c>, if a single ID gets unmarked or the shortcut as flag got removed, <c>false</c> otherwise.</returns>
		/// <param name="owner">Owner of the inventory.</param>
		/// <param name="unmarkID">Unmark identifier.</param>
		public bool UnmarkView(Combatant owner, int unmarkID)
		{
			if(MarkNewContent.Item.UnmarkView(this, unmarkID))
			{
				owner.Inventory.Items.MarkDataChanged(false);
				return true;
			}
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
			if(MarkNewContent.Item.UnmarkSelection(this, unmarkID))
			{
				owner.Inventory.Items.MarkDataChanged(true);
				return true;
			}
			return false;
		}
		#endregion
		#region IPreviewable
		
		/// <summary>
		/// Gets the preview.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">The combatant to preview on.</param>
		/// <param name="selectedPreview">the selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			StatusPreview preview = null;
			// A combatant gets target changes only if it is among the preview's targets and the
			// item can target it from the preview's user.
			bool customTarget = selectedPreview.ContainsTarget(combatant) 
				&& this.CanTarget(selectedPreview.User, combatant);
			if(selectedPreview.User == combatant || customTarget)
			{
				preview = new StatusPreview(combatant, selectedPreview);
				SelectedDataHandler selectedData = SelectedDataHelper.CreateSelectedData(
					SelectedDataHelper.Action, this);
				// Use costs, action cost and user changes are added only to the user's own
				// preview.
				if(combatant == selectedPreview.User)
				{
					if(ORK.GUI.Settings.preview.itemUseCosts)
					{
						this.Setting.useCost.GetChangeInfo(preview.statusValue, selectedPreview.User,
							selectedPreview.User, null, selectedData);
					}
					if(ORK.GUI.Settings.preview.itemActionCost)
					{
						preview.usedActionBar += this.GetActionCost(selectedPreview.User);
					}
					if(ORK.GUI.Settings.preview.itemUserChanges)
					{
						this.Setting.userChange.GetChangeInfo(preview.statusValue, selectedPreview.User,
							selectedPreview.User, null, selectedData);
					}
				}
				if(ORK.GUI.Settings.preview.itemTargetChanges && customTarget)
				{
					for(int i=0; i<this.Setting.targetChange.Length; i++)
					{
						if(this.Setting.targetChange[i].CanUse(selectedPreview.User, combatant))
						{
							this.Setting.targetChange[i].GetChangeInfo(
								preview.statusValue, selectedPreview.User, combatant, null, selectedData);
						}
					}
					// Turn order changes are previewed only for targets that are actually
					// selected, not for every possible target.
					if(selectedPreview.IsSelectedTarget(combatant))
					{
						this.Setting.turnBasedOrderChanges.Preview(preview, selectedPreview.User, combatant,
																	null, selectedData);
					}
				}
				combatant.Status.PreviewCombinedStatusValues(preview);
				preview.statusValue.CheckValues();
			}
			else if(selectedPreview.User == combatant && selectedPreview.UserValues != null)
			{
				preview = new StatusPreview(combatant, selectedPreview);
				combatant.Status.PreviewCombinedStatusValues(preview);
				preview.statusValue.CheckValues();
			}
			return preview;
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
			data.Set("isNewContent", this.isNewContent);
			
			data.Set("name", this.name);
			data.Set("description", this.description);
			
			data.Set("timestamp", this.timestamp);
			
			// The type name is stored so the data can be turned back into the right shortcut
			// class.
			data.Set(DataSerializer.TYPE, this.GetType().Name);
			
			// Variables are saved only when variableSave is on and a handler exists.
			if(this.Setting.variableSettings.variableSave && this.variableHandler != null)
			{
				data.Set("variables", this.variableHandler.SaveGame());
			}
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
				
				// id is read before any use of Setting below, so the cached item is looked up by
				// the loaded id, as long as Setting was not read before this call.
				data.Get ("id", ref this.id);
				data.Get("quantity", ref this.quantity);
				data.Get("isNewContent", ref this.isNewContent);
				
				data.Get("name", ref this.name);
				data.Get("description", ref this.description);
				
				data.Get("timestamp", ref this.timestamp);
				
				// With saved variables, the initial changes are applied again only if
				// variableUseWhenLoading is set. Without saved variables, the initial values are
				// always applied.
				if(this.Setting.variableSettings.variableSave)
				{
					DataObject variables = data.GetFile("variables");
					if(variables != null)
					{
						this.variableHandler = new VariableHandler(false);
						this.variableHandler.LoadGame(variables);
						if(this.Setting.variableSettings.variableUseWhenLoading)
						{
							this.InitVariables();
						}
					}
					else
					{
						this.InitVariables();
					}
				}
				else
				{
					this.InitVariables();
				}
				// This registers the listener again on every load. Loading into a shortcut that
				// already has it registered adds a second listener.
				this.RegisterUpdateVariables();
			}
		}
		#endregion
	}
}
