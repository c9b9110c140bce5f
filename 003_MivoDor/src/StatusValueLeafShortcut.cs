using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Status value leaf shortcut.
	/// </summary>
	public class StatusValueLeafShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, ILevelUpCostText
	{
		/// <summary>
		/// The setting.
		/// </summary>
		private StatusValueLeaf setting;
		/// <summary>
		/// The status value.
		/// </summary>
		private StatusValue value;
		/// <summary>
		/// The upgrade type.
		/// </summary>
		private UpgradeDisplayType displayType;
		
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MivoDor.StatusValueLeafShortcut"/> class.
		/// </summary>
		public StatusValueLeafShortcut()
		{
		}
		/// <summary>
		/// Initializes a new instance of the 
		/// <see cref="MivoDor.StatusValueLeafShortcut"/> class.
		/// </summary>
		/// <param name="setting">The setting.</param>
		/// <param name="value">The status value.</param>
		/// <param name="displayType">The display type.</param>
		public StatusValueLeafShortcut(StatusValueLeaf setting, StatusValue value, UpgradeDisplayType displayType)
		{
			this.setting = setting;
			this.value = value;
			this.displayType = displayType;
		}
		
		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The setting.</value>
		public StatusValueLeaf Setting
		{
			get
			{
				return this.setting;
			}
		}
		/// <summary>
		/// Gets the value.
		/// </summary>
		/// <value>The status value.</value>
		public StatusValue StatusValue
		{
			get
			{
				return this.value;
			}
		}
		
		#region IShortcut members
		/// <summary>
		/// Gets the shortcut copy.
		/// </summary>
		/// <returns>The shortcut copy.</returns>
		/// <param name="quantity">The quantity.</param>
		public IShortcut GetCopy(int quantity)
		{
			// The quantity is ignored; a copy always shares the same leaf setting and status
			// value.
			return new StatusValueLeafShortcut(this.setting, this.value, this.displayType);
		}
		/// <summary>
		/// Checks if a shortcut is equal to this instance.
		/// </summary>
		/// <returns><c>true</c>, if equal, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public bool IsEqual(IShortcut shortcut)
		{
			if (shortcut is StatusValueLeafShortcut)
			{
				var ls = shortcut as StatusValueLeafShortcut;
				// Equality is by reference on both the setting and the status value, not by their
				// IDs.
				return (ls.setting == this.setting && ls.value == this.value);
			}
			return false;
		}
		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int ID
		{
			get
			{
				// The ID is the status value's real ID, so shortcuts for different leaves of the
				// same value share an ID.
				return this.value.RealID;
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
				// There is no type category here, so -1 is returned and GetTypeContent gives a
				// dummy.
				return -1;
			}
		}
		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return new DummyContentSimple();
		}
		/// <summary>
		/// Gets the quantity.
		/// </summary>
		/// <value>The quantity.</value>
		public int Quantity
		{
			get
			{
				// Quantity is always 0 and setting it does nothing; the formatted quantity
				// therefore always shows 0.
				return 0;
			}
			set
			{
			}
		}
		/// <summary>
		/// Gets the quantity formatted.
		/// </summary>
		/// <value>The quantity formatted.</value>
		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity (this.Quantity);
			}
		}
		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="quantity">Quantity.</param>
		public string FormatQuantity(int quantity)
		{
			return quantity.ToString (ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}
		/// <summary>
		/// Gets the buy price.
		/// </summary>
		/// <returns>The buy price.</returns>
		/// <param name="user">User.</param>
		public int BuyPrice(Combatant user)
		{
			return 0;
		}
		/// <summary>
		/// Gets the sell price.
		/// </summary>
		/// <returns>The sell price.</returns>
		/// <param name="user">User.</param>
		public int SellPrice(Combatant user)
		{
			return 0;
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Without a setting, or when the setting has no name of its own, the status value's
			// name is used.
			if (this.setting != null && this.setting.ownName)
			{
				return this.setting.name[ORK.Game.Language];
			}
			else
			{
				return this.value.Setting.GetName();
			}
		}
		/// <summary>
		/// Gets the name of the short.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			if (this.setting != null && this.setting.ownShortName)
			{
				// An empty own short name falls back to GetName, which may still be the setting's
				// own long name.
				return this.setting.shortName[ORK.Game.Language] == "" ? this.GetName() : this.setting.shortName[ORK.Game.Language];
			}
			else
			{
				return this.value.Setting.GetShortName();
			}
		}
		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			if (this.setting != null)
			{
				// The cost failure text comes first, then the requirement failure text, then the
				// own description; the status value's description is only the last fallback.
				if (UpgradeDisplayType.CostsFail == this.displayType && this.setting.ownCostDescription)
				{
					return this.setting.costDescription[ORK.Game.Language];
				}
                if (UpgradeDisplayType.RequirementsFail == this.displayType && this.setting.ownReqDescription)
                {
                    return this.setting.reqDescription[ORK.Game.Language];
                }
				if (this.setting.ownDescription)
				{
					return this.setting.description[ORK.Game.Language];
				}
			}
			return this.value.Setting.GetDescription();
		}
		/// <summary>
		/// Gets the icon text.
		/// </summary>
		/// <returns>The icon text.</returns>
		public string GetIconTextCode()
		{
			return this.value.Setting.GetIconTextCode();
		}
		/// <summary>
		/// Gets the icon.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.value.Setting.GetIcon();
		}
		/// <summary>
		/// Gets the content with name, icon and description.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			if (this.setting != null && this.setting.ownName)
			{
				// The status value's content supplies the icon and description; only the text is
				// swapped for the leaf's own name.
				var content = this.value.Setting.GetContent();
				content.text = this.setting.name[ORK.Game.Language];
				return content;
			}
			else
			{
				return this.value.Setting.GetContent();
			}
		}
		/// <summary>
		/// Gets the info.
		/// </summary>
		/// <returns>The info.</returns>
		public string GetInfo(Combatant combatant)
		{
			// The info shows the status value's current value, not the value after the upgrade.
			return this.value.Setting.FormatValue(this.value.GetValue());
		}
		/// <summary>
		/// Gets a list with the shortcuts drag target.
		/// </summary>
		/// <returns>The drag.</returns>
		/// <param name="user">User.</param>
		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return new ShortcutHUDWrapper(this, user);
		}
		/// <summary>
		/// Get the cost text.
		/// </summary>
		/// <returns>The cost text.</returns>
		/// <param name="combatant">Combatant.</param>
		public string GetLevelUpCostString(Combatant combatant)
		{
			if (this.setting != null)
			{
				return this.setting.GetCostString(combatant);
			}
			return "";
		}
		/// <summary>
		/// Checks if the shortcut is useable.
		/// </summary>
		/// <returns><c>true</c>, if useable, <c>false</c> otherwise.</returns>
		/// <param name="useIn">Use in.</param>
		public bool IsUseable(UseableIn useIn)
		{
			// These shortcuts are only shown and previewed: never usable, targetable, droppable or
			// priced.
			return false;
		}
		/// <summary>
		/// Check if the combatant can use the shortcut.
		/// </summary>
		/// <returns><c>true</c> if the the combatant can use the shortcut, <c>false</c> otherwise.</returns>
		/// <param name="c">Consumer.</param>
		/// <param name="checkTime">If set to <c>true</c> check time.</param>
		/// <param name="checkUseCosts">If set to <c>true</c> check use costs.</param>
		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}
		/// <summary>
		/// Checks if the shortcut can be dropped.
		/// </summary>
		/// <returns><c>true</c>, if dropable, <c>false</c> otherwise.</returns>
		public bool IsDropable()
		{
			return false;
		}
		/// <summary>
		/// Use the specified shortcut.
		/// </summary>
		/// <returns><c>true</c>, if the shortcut was used, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="targets">Targets.</param>
		/// <param name="useAction">If set to <c>true</c> use action.</param>
		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}
		/// <summary>
		/// Get a list with possible targets for that shortcut.
		/// </summary>
		/// <returns>The possible targets.</returns>
		/// <param name="user">User.</param>
		/// <param name="available">The available combatants.</param>
		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant> ();
		}
		/// <summary>
		/// Check if the shortcut can target the specified combatant.
		/// </summary>
		/// <returns><c>true</c>, if target is valid, <c>false</c> otherwise.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}
		/// <summary>
		/// Get the IPortrait.
		/// </summary>
		/// <returns>The portrait.</returns>
		public IPortrait GetPortrait(int typeID)
		{
			return null;
		}
		/// <summary>
		/// Get a preview of how this shortcut changes the combatants values upon using it.
		/// </summary>
		/// <returns>The preview.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="selectedPreview">Selected preview.</param>
		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			StatusPreview preview = null;
			// A preview is only built when the combatant is the selected user; for anyone else the
			// result is null.
			if (this.setting != null && selectedPreview.User == combatant)
			{
				preview = new StatusPreview(combatant, selectedPreview);
				// Min and max both rise by the leaf's change, so the preview shows a single
				// upgraded value, not a range.
				preview.statusValue.minValue[this.setting.statusID] += this.setting.change;
				preview.statusValue.maxValue[this.setting.statusID] += this.setting.change;
				// costs
				this.setting.GetCostPreview(combatant, preview);
				combatant.Status.PreviewCombinedStatusValues(preview);
				// Values are checked last, after every change, so limits apply to the final
				// preview.
				preview.statusValue.CheckValues();
			}
			else if (selectedPreview.User == combatant && selectedPreview.UserValues != null)
			{
				preview = new StatusPreview(combatant, selectedPreview);
				combatant.Status.PreviewCombinedStatusValues(preview);
				preview.statusValue.CheckValues();
			}
			return preview;
		}
		
		/// <summary>
		/// Return a DataObject with the save game data.
		/// Overwrite this method to handle saving of own data.
		/// </summary>
		/// <returns>The game.</returns>
		public DataObject SaveGame()
		{
			// Nothing is saved; an instance rebuilt from save data has no setting and no status
			// value.
			return new DataObject ();
		}
		/// <summary>
		/// Overwrite this method to load your saved data.
		/// Or leave empty if no data to load is available.
		/// </summary>
		/// <param name="data">The data.</param>
		public void LoadGame(DataObject data)
		{
		}
		#endregion
	}
}
