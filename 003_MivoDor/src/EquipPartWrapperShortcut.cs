/*
 * Wraps an equipment shortcut with a part index so it can be listed and previewed as if fitted to
 * that part. Name, icon, prices, quantity and portrait all forward to the wrapped equip, so the
 * parameterless constructor leaves it null and those calls need equip set first. Use, drop and
 * targeting calls refuse. Nothing is saved or loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	public class EquipPartWrapperShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent, ILevelUpCostText
	{
		private int partID;

		private EquipShortcut equip;

		public EquipPartWrapperShortcut()
		{
		}

		public EquipPartWrapperShortcut(int partID, EquipShortcut equip)
		{
			this.partID = partID;
			this.equip = equip;
		}

		public IShortcut GetCopy(int quantity)
		{
			// The quantity argument is ignored and the copy wraps the same equip reference.
			return new EquipPartWrapperShortcut(this.partID, this.equip);
		}

		public int PartID
		{
			get
			{
				return this.partID;
			}
		}

		public EquipShortcut Equip
		{
			get
			{
				return this.equip;
			}
		}

		public bool IsEqual(IShortcut shortcut)
		{
			// The object casts force a reference comparison, so the shortcuts match only when they
			// wrap the very same equip instance on the same part.
			return shortcut is EquipPartWrapperShortcut
				&& ((EquipPartWrapperShortcut)shortcut).partID == this.partID
				&& (object)((EquipPartWrapperShortcut)shortcut).equip == (object)this.equip;
		}

		public int ID
		{
			get
			{
				return this.equip.ID;
			}
		}

		public int TypeID
		{
			get
			{
				return this.equip.TypeID;
			}
		}

		public IContentSimple GetTypeContent()
		{
			return this.equip.GetTypeContent();
		}

		public int Quantity
		{
			get
			{
				return this.equip.Quantity;
			}
			set
			{
				// Writes through to the wrapped equip, so every wrapper sharing that instance sees
				// the change.
				this.equip.Quantity = value;
			}
		}

		public string QuantityFormatted
		{
			get
			{
				return this.FormatQuantity(this.Quantity);
			}
		}

		public string FormatQuantity(int quantity)
		{
			return this.equip.FormatQuantity(quantity);
		}

		public int BuyPrice(Combatant user)
		{
			return this.equip.BuyPrice(user);
		}

		public int SellPrice(Combatant user)
		{
			return this.equip.SellPrice(user);
		}

		public string GetName()
		{
			return this.equip.GetName();
		}

		public string GetShortName()
		{
			return this.equip.GetShortName();
		}

		public string GetDescription()
		{
			return this.equip.GetDescription();
		}

		public string GetIconTextCode()
		{
			return this.equip.GetIconTextCode();
		}

		public Texture GetIcon()
		{
			return this.equip.GetIcon();
		}

		public GUIContent GetContent()
		{
			return this.equip.GetContent();
		}

		public string GetInfo(Combatant combatant)
		{
			return this.equip.GetInfo(combatant);
		}

		public ShortcutHUDWrapper GetDrag(Combatant user)
		{
			return this.equip.GetDrag(user);
		}

		public string GetLevelUpCostString(Combatant combatant)
		{
			return this.equip.GetLevelUpCostString(combatant);
		}

		public bool IsUseable(UseableIn useIn)
		{
			// Using, dropping and targeting always report false or an empty list.
			return false;
		}

		public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
		{
			return false;
		}

		public bool IsDropable()
		{
			return false;
		}

		public bool Use(Combatant user, List<Combatant> targets, bool useAction)
		{
			return false;
		}

		public List<Combatant> GetPossibleTargets(Combatant user, List<Combatant> available)
		{
			return new List<Combatant>();
		}

		public bool CanTarget(Combatant user, Combatant target)
		{
			return false;
		}

		public IPortrait GetPortrait(int typeID)
		{
			return this.equip.GetPortrait(typeID);
		}

		public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
		{
			// Asks the combatant's equipment for a fake equip of Equip on PartID, then turns the
			// resulting status changes into a preview. selectedPreview is not used.
			return combatant.Status.GetPreviewChanges(
				combatant.Status.GetStatusChanges(
				combatant.Equipment.GetFakeEquip(
				this.PartID, this.Equip)));
		}

		public DataObject SaveGame()
		{
			// An empty DataObject means partID and equip are not stored, and LoadGame restores
			// nothing.
			return new DataObject();
		}

		public void LoadGame(DataObject data)
		{
		}
	}
}
