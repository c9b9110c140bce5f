/*
 * Wraps a quest ID as an inventory-style shortcut so quests can be shown, priced and saved like
 * other shortcut content. Display data, price, type and requirement checks are forwarded to the
 * quest setting, which the Setting property looks up from ORK.Quests on first access and then
 * caches. Use, drop, targeting and preview always refuse or return empty results, and the sell
 * price is always 0. SaveGame and LoadGame store only the quest ID and quantity, and GetCopy
 * reuses that pair.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
    public class QuestShortcut : IShortcut, IContent, IContentSimple, ISaveData, CoreIShortcut, IPreviewable, IPortraitContent
    {
        /// <summary>
        /// Cache for the quest looked up by questID; stays null until Setting is first read.
        /// </summary>
        private QuestSetting setting = null;

        private int questID = 0;
        /// <summary>
        /// When true, CheckRequirements returns true without consulting the quest setting.
        /// </summary>
        private bool ignoreRequirements = false;
        private int quantity = 0;

        public QuestShortcut()
        {
        }

        public QuestShortcut(int questID, bool ignoreRequirements, int quantity)
        {
            this.questID = questID;
            this.ignoreRequirements = ignoreRequirements;
            this.quantity = quantity;
        }

        /// <summary>
        /// The copy is built through a save/load round trip, so the requirement flag, which SaveGame
        /// does not write, is copied over.
        /// </summary>
        public IShortcut GetCopy(int quantity)
        {
            QuestShortcut copy = new QuestShortcut();
            copy.LoadGame(this.SaveGame());
            copy.ignoreRequirements = this.ignoreRequirements;
            // A negative quantity keeps the quantity loaded from this shortcut, e.g. GetCopy(-1)
            // on a shortcut with quantity 3 gives a copy with quantity 3.
            if (quantity >= 0)
            {
                copy.quantity = quantity;
            }
            return copy;
        }

        public bool IsEqual(IShortcut shortcut)
        {
            if (shortcut is QuestShortcut)
            {
                // Only the quest ID is compared, so shortcuts with different quantities or
                // requirement flags count as equal.
                return ((QuestShortcut) shortcut).questID == this.questID;
            }
            return false;
        }

        //content
        public QuestSetting Setting
        {
            get
            {
                if(setting == null)
                {
                    // The lookup happens once; later reads return the cached setting without
                    // querying ORK.Quests again.
                    this.setting = ORK.Quests.Get(questID);
                }
                return this.setting;
            }
        }

        public int Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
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
            return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
        }

        public int BuyPrice(Combatant user)
        {
            // The price comes from the quest setting for the given user, with both extra arguments
            // passed as null.
            return this.Setting.GetBuyPrice(user, null, null);
        }

        public int SellPrice(Combatant user)
        {
            return 0;
        }

        public bool IsUseable(UseableIn useIn)
        {
            return false;
        }

        public bool CheckRequirements(Combatant combatant)
        {
            // The flag is checked first, so with ignoreRequirements set the quest setting is not
            // loaded by this check.
            return this.ignoreRequirements || this.Setting.CheckRequirements(combatant);
        }

        public bool IgnoreRequirements
        {
            get
            {
                return ignoreRequirements;
            }
        }

        //implements
        public int ID
        {
            get
            {
                // Reads the ID from the loaded setting rather than the stored questID, so reading
                // it triggers the lookup.
                return this.Setting.ID;
            }
        }

        public int TypeID
        {
            get
            {
                return this.Setting.TypeID;
            }
        }

        public IContentSimple GetTypeContent()
        {
            // Resolves the quest type through ORK.QuestTypes using the setting's TypeID.
            return ORK.QuestTypes.Get(this.Setting.TypeID);
        }

        public string GetName()
        {
            return this.Setting.GetName();
        }

        public string GetShortName()
        {
            return this.Setting.GetShortName();
        }

        public string GetDescription()
        {
            return this.Setting.GetDescription();
        }

        public string GetIconTextCode()
        {
            return this.Setting.GetIconTextCode();
        }

        public Texture GetIcon()
        {
            return this.Setting.GetIcon();
        }

        public GUIContent GetContent()
        {
            return this.Setting.GetContent();
        }

        public string GetInfo(Combatant c)
        {
            return this.Setting.GetInfo(c);
        }

        public ShortcutHUDWrapper GetDrag(Combatant user)
        {
            return new ShortcutHUDWrapper(this, user);
        }

        public bool IsDropable()
        {
            return false;
        }
        public bool CanUse(Combatant c, bool checkTime, bool checkUseCosts)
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

        //IAdvPreview
        public StatusPreview GetPreview(Combatant combatant, PreviewSelection selectedPreview)
        {
            return null;
        }

        //PortraitContent

        /// <summary>
        /// Gets the portrait.
        /// </summary>
        /// <returns>The portrait.</returns>
        /// <param name="typeID">Type ID.</param>
        public IPortrait GetPortrait(int typeID)
        {
            return Setting.GetPortrait(typeID);
        }

        //save
        public DataObject SaveGame()
        {
            DataObject data = new DataObject();
            data.Set("questID",this.questID);
            data.Set("quantity", this.quantity);
            // Stores the runtime class name under the serializer's type key alongside the two
            // values.
            data.Set(DataSerializer.TYPE, this.GetType().Name);
            return data;
        }

        public void LoadGame(DataObject data)
        {
            // A null data object leaves the current questID and quantity unchanged.
            if (data != null)
            {
                data.Get("questID", ref this.questID);
                data.Get("quantity", ref this.quantity);
            }
        }
    }
}
