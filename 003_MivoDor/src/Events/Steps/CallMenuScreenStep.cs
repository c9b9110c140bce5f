using UnityEngine;
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor.Behaviours;
using MivoDor.Menu;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Calls a menu screen.
	/// </summary>
	[ORKEditorHelp("Call Menu Screen", "Calls a menu screen.\nThe event continues after the menu is closed.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo(
		"UI/Menu",
		"Game/Menu")]
	public class CallMenuScreenStep : BaseEventStep
	{
		/// <summary>
		/// The id of the called menu screen.
		/// </summary>
		[ORKEditorHelp("Menu Screen", "Select the menu screen that will be called.", "")]
		[ORKEditorInfo(dataType = ORKDataType.MenuScreens)]
		public int screenID = 0;
		
		/// <summary>
		/// If true, the event will wait until the menu is closed before it continues.
		/// </summary>
		[ORKEditorHelp("Wait", "Wait for the menu screen to be closed before this event continues.\nIf disabled, the event will continue immediately.", "")]
		public bool wait = true;

		/// <summary>
		/// Enable to use a menu screen as 'inventory exchange'.
		/// </summary>
		[ORKEditorHelp("Inventory Exchange", "The selected menu screen contains an 'Inventory Exchange' menu part to allow exchanging items between 2 sources, e.g. 2 combatants, a combatant and an item box, etc.\nIf enabled, you need to define the 2 inventory sources.\nThe next node will be executed if the used menu screen doesn't contain an 'Inventory Exchange' menu part or one of the inventory sources isn't available.", "")]
		public bool isInventoryExchange = false;
		
		/// <summary>
		/// The user of the menu screen.
		/// </summary>
		[ORKEditorHelp("Set User", "Use a defined combatant as the user of the menu screen.", "")]
		[ORKEditorInfo(labelText="Menu Screen User (Combatant)", separator=true)]
		public bool setUser = false;
		/// <summary>
		/// True to select a combatant before using the user (player selection).
		/// </summary>
		[ORKEditorHelp("Select Combatant", "Calls the combatant selection menu before calling the menu screen.\nIf disabled, a defined combatant will be used.", "")]
		[ORKEditorLayout("setUser", true)]
		public bool selectCombatant = false;
		/// <summary>
		/// True if the selection can be canceled.
		/// </summary>
		[ORKEditorHelp("Can Cancel", "The combatant selection can be canceled.", "")]
		[ORKEditorLayout("selectCombatant", true)]
		public bool canCancelSelection = true;
		/// <summary>
		/// The user object used if no combatant is selected by the player.
		/// </summary>
		[ORKEditorLayout(autoInit=true, endCheckGroup=true)]
		public EventObjectSetting userObject;
		
		/// <summary>
		/// True if a custom combatant selection is defined.
		/// </summary>
		[ORKEditorHelp("Own Com. Selection", "Define a combatant selection that will be used.\nIf disabled, the default combatant selection (menu user) will be used.", "")]
		[ORKEditorLayout(setDefault=true, defaultValue=false)]
		public bool ownSelection = false;
		/// <summary>
		/// The id of the combatant selection.
		/// </summary>
		[ORKEditorHelp("Combatant Selection", "Select the combatant selection that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.CombatantSelections)]
		[ORKEditorLayout("ownSelection", true, endCheckGroup=true, endGroups=2)]
		public int selectionID = 0;
		
		/// <summary>
		/// The source of the first inventory.
		/// </summary>
		[ORKEditorHelp("Inventory Source", "Select the source for the 1st inventory:\n- User: The menu screen's user.\n- Object: A defined object.\n- Item Box: An item box (via 'Box ID').", "")]
		[ORKEditorInfo(separator=true, labelText="Inventory Source 1")]
		[ORKEditorLayout("isInventoryExchange", true)]
		public CallMenuExchangeSource inventorySource = CallMenuExchangeSource.User;
		[ORKEditorLayout("inventorySource", CallMenuExchangeSource.Object, endCheckGroup=true, autoInit=true)]
		public EventObjectSetting inventoryObject;
		[ORKEditorInfo(labelText="Box ID")]
		[ORKEditorLayout("inventorySource", CallMenuExchangeSource.ItemBox, autoInit=true)]
		public EventString boxID;
		[ORKEditorHelp("Content Information", "Select a scene object that's used as content information (e.g. name) of the item box.", "")]
		[ORKEditorInfo(dataType = ORKDataType.SceneObject)]
		[ORKEditorLayout(endCheckGroup=true)]
		public int sceneObjectID = 0;

		/// <summary>
		/// The source of the second inventory.
		/// </summary>
		[ORKEditorHelp("Inventory Source", "Select the source for the 2nd inventory:\n- User: The menu screen's user.\n- Object: A defined object.\n- Item Box: An item box (via 'Box ID').", "")]
		[ORKEditorInfo(separator=true, labelText="Inventory Source 2")]
		public CallMenuExchangeSource inventorySource2 = CallMenuExchangeSource.Object;
		[ORKEditorLayout("inventorySource2", CallMenuExchangeSource.Object, endCheckGroup=true, autoInit=true)]
		public EventObjectSetting inventoryObject2;
		[ORKEditorInfo(labelText="Box ID")]
		[ORKEditorLayout("inventorySource2", CallMenuExchangeSource.ItemBox, autoInit=true)]
		public EventString boxID2;
		[ORKEditorHelp("Content Information", "Select a scene object that's used as content information (e.g. name) of the item box.", "")]
		[ORKEditorInfo(dataType = ORKDataType.SceneObject)]
		[ORKEditorLayout(endCheckGroup=true, endGroups=2)]
		public int sceneObjectID2 = 0;

		/// <summary>
		/// Set only on the selection path, where the callback has no other way to reach the event.
		/// </summary>
		private BaseEvent baseEvent;

		/// <summary>
		/// Initializes a new instance of the <see cref="CallMenuScreenStep"/> class.
		/// </summary>
		public CallMenuScreenStep()
		{

		}

		/// <summary>
		/// Sets the data directly.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Loads the fields first, so isInventoryExchange below already holds the saved value.
			base.SetData(data);
			
			//transform old exchange definition
			if (this.isInventoryExchange)
			{
				// Older saved data stored the sources as the bools "inventoryIsUser" and
				// "inventoryIsUser2". They are only converted when the first key exists, and true
				// maps to User, false to Object.
				if (data.Contains<bool>("inventoryIsUser"))
				{
					bool useuser = true;
					data.Get("inventoryIsUser", ref useuser);
					this.inventorySource = useuser ? CallMenuExchangeSource.User : CallMenuExchangeSource.Object;
					
					// Reset to true so a missing second key yields User instead of reusing the
					// first key's value.
					useuser = true;
					data.Get("inventoryIsUser2", ref useuser);
					this.inventorySource2 = useuser ? CallMenuExchangeSource.User : CallMenuExchangeSource.Object;
				}
			}
		}
		
		/// <summary>
		/// Execute the specified baseEvent.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// The selection menu runs first and the screen is only opened from CombatantSelected,
			// so the event reference is kept for that callback. Only the first non-null combatant
			// found is used as the selecting combatant.
			if (this.setUser && this.selectCombatant)
			{
				//select a combatant
				this.baseEvent = baseEvent;
				List<Combatant> users = this.userObject.GetCombatant(baseEvent);
				for (int i = 0; i < users.Count; ++i)
				{
					if (users[i] != null)
					{
						if (this.ownSelection)
						{
							ORK.CombatantSelections.Get(this.selectionID).ShowSelect(users[i],
								new NotifyCombatant(this.CombatantSelected), this.canCancelSelection);
						}
						else
						{
							ORK.CombatantSelections.Get(ORK.GUI.Settings.comUserID).ShowSelect(users[i],
								new NotifyCombatant(this.CombatantSelected), this.canCancelSelection);
						}
						break;
					}
				}
				// Without waiting, the event moves on at once while the selection and the later
				// menu screen are still pending.
				if (!this.wait)
				{
					baseEvent.StepFinished(this.next);
				}
			}
			else
			{
				MenuScreen mscreen = ORK.MenuScreens.Get(this.screenID);
				if (this.setUser)
				{
					List<Combatant> users = this.userObject.GetCombatant(baseEvent);
					for (int i = 0; i < users.Count; ++i)
					{
						// Screens flagged aliveUser skip dead combatants. If no combatant
						// qualifies, the screen keeps whatever Combatant it already had.
						if (users[i] != null && (!mscreen.aliveUser || !users[i].Status.IsDead))
						{
							mscreen.Combatant = users[i];
							break;
						}
					}
				}
				this.CallMenuScreen(baseEvent, mscreen);
			}
		}
		
		/// <summary>
		/// combatant selection notification.
		/// </summary>
		/// <param name="combatant">selected combatant</param>
		private void CombatantSelected(Combatant combatant)
		{
			if (this.baseEvent != null)
			{
				// A null combatant means the selection ended without a choice. The event is only
				// resumed here when waiting, because without waiting it already moved on in
				// Execute.
				if (combatant == null)
				{
					if (this.wait)
					{
						this.baseEvent.StepFinished(this.next);
					}
					return ;
				}
				
				MenuScreen mscreen = ORK.MenuScreens.Get(this.screenID);
				mscreen.Combatant = combatant;
				
				this.CallMenuScreen(this.baseEvent, mscreen);
			}
		}

		/// <summary>
		/// Calls the menu screen.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="screen">Screen.</param>
		private void CallMenuScreen(BaseEvent baseEvent, MenuScreen screen)
		{
			if (this.isInventoryExchange)
			{
				IInventoryExchange inventory = this.GetInventory(baseEvent, screen,
					this.inventorySource, this.inventoryObject, this.boxID, this.sceneObjectID);
				IInventoryExchange inventory2 = this.GetInventory(baseEvent, screen,
					this.inventorySource2, this.inventoryObject2, this.boxID2, this.sceneObjectID2);

				// Both inventories are resolved before the wait branch, so User sources see the
				// Combatant already set on the screen.
				if (this.wait)
				{
					// The next step is set before the screen gets the event as its starter, so the
					// event knows where to continue when it resumes on close.
					baseEvent.SetNextStep(this.next);
					screen.ShowInventoryExchange(baseEvent, inventory, inventory2);
				}
				else
				{
					//dont wait
					screen.ShowInventoryExchange(null, inventory, inventory2);
					if (!this.setUser || !this.selectCombatant)
					{
						baseEvent.StepFinished(this.next);
					}
				}
			}
			else if (this.wait)
			{
				baseEvent.SetNextStep(this.next);
				screen.Show(baseEvent);
			}
			else
			{
				//dont wait
				screen.Show(null);
				if (!this.setUser || !this.selectCombatant)
				{
					baseEvent.StepFinished(this.next);
				}
			}
		}

		/// <summary>
		/// Gets the inventory.
		/// </summary>
		/// <returns>The inventory.</returns>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="screen">Screen.</param>
		/// <param name="source">Source.</param>
		/// <param name="useObject">Use object.</param>
		/// <param name="boxID">Box ID</param>
		/// <param name="sceneObjectID">Scene object ID</param>
		private IInventoryExchange GetInventory(BaseEvent baseEvent, MenuScreen screen,
		                                                  CallMenuExchangeSource source, EventObjectSetting useObject,
		                                                  EventString boxID, int sceneObjectID)
		{
			// A User source falls back to the active group's leader when the screen has no
			// combatant. If neither exists, it ends in the null return below.
			if (source == CallMenuExchangeSource.User)
			{
				if (screen.Combatant != null)
				{
					return screen.Combatant.Inventory;
				}
				if (ORK.Game.ActiveGroup.Leader != null)
				{
					return ORK.Game.ActiveGroup.Leader.Inventory;
				}
			}
			else if (CallMenuExchangeSource.Object == source)
			{
				// A combatant on the object takes priority. Otherwise the first object whose
				// children hold an ItemCollector of type Box is used, and collectors of other
				// types are passed over.
				Combatant combatant = useObject.GetFirstCombatant(baseEvent);
				if (combatant != null)
				{
					return combatant.Inventory;
				}
				List<GameObject> objs = useObject.GetObject(baseEvent);
				for (int i = 0; i < objs.Count; ++i)
				{
					if (objs[i] != null)
					{
						ItemCollector col
							= objs[i].GetComponentInChildren<ItemCollector>();
						if (col != null)
						{
							if (CollectionType.Box == col.collectionType)
							{
								return new ItemBoxCollectorInventory(col, false).Inventory;
							}
						}
					}
				}
			}
			else if (CallMenuExchangeSource.ItemBox == source)
			{
				// A box ID with no data still gets a fresh empty box, and a missing item list is
				// replaced with an empty one, so this source always returns an inventory.
				ItemBoxData idata = ORK.Game.Scene.SetItemBox(boxID.GetValue(baseEvent));
				if (idata == null)
				{
					idata = new ItemBoxData();
				}
				if (idata.Items == null)
				{
					idata.Items = new List<IShortcut>();
				}
				
				return new ItemBoxInventory(idata, ORK.SceneObjects.Get(sceneObjectID)).Inventory;
			}
			
			// Reached when a User or Object source has no inventory. The null is passed on to
			// ShowInventoryExchange unchanged.
			return null;
		}

		/// <summary>
		/// Return the details of this node.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// For example, a screen named "Inventory" with wait enabled shows as "Inventory
			// (wait)".
			return ORK.MenuScreens.GetName(this.screenID) + (this.wait ? " (wait)" :"");
		}
	}
}
