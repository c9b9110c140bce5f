using System;
using System.Collections.Generic;

namespace MivoDor
{
    /// <summary>
    /// The crafting handler.
    /// </summary>
    public class CraftingHandler : ISaveData
    {
        #region Variables

        #region Public
        #endregion

        #region Private

        /// <summary>
        /// The inventory.
        /// </summary>
        private Inventory inventory;

        /// <summary>
        /// The crafting list changed event.
        /// </summary>
        private Notify craftingListChangedHandler;

        #endregion

        #region Property

        /// <summary>
        /// Adds or removes a crafting list changed handler.
        /// </summary>
        public event Notify CraftingListChanged
        {
            add
            {
                this.craftingListChangedHandler += value;
            }
            remove
            {
                this.craftingListChangedHandler -= value;
            }
        }

        /// <summary>
        /// The crafting recipes.
        /// </summary>
        private List<CraftingRecipeShortcut> craftingRecipes
            = new List<CraftingRecipeShortcut>();

        /// <summary>
        /// The data changed flag.
        /// </summary>
        private bool dataChanged = false;

        #region Lists

        /// <summary>
        /// The list of added recipes.
        /// Will be used to check if the recipe was added for the first time.
        /// </summary>
        private List<int> addedRecipes = new List<int>();

        /// <summary>
        /// The list of crafting types.
        /// </summary>
        private List<int> craftigType = new List<int>();

        /// <summary>
        /// The new list of crafting types.
        /// </summary>
        private List<int> newCraftigType = new List<int>();

        #endregion

        #region CraftingList

        /// <summary>
        /// The item list.
        /// </summary>
        private List<IShortcut> itemList = new List<IShortcut>();

        #endregion

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CraftingHandler"/> class.
        /// </summary>
        /// <param name="inventory">Inventory.</param>
        public CraftingHandler(Inventory inventory)
        {
            // The inventory is where placed ingredients return when the crafting list is cleared
            // or an item is removed, and it is told to fire change events.
            this.inventory = inventory;
        }

        #region General

        /// <summary>
        /// Clear this instance.
        /// </summary>
        public void Clear()
        {
            // Clear marks the data changed and fires at once, so type lists are rebuilt lazily on
            // the next query rather than here.
            this.craftingRecipes.Clear();
            this.itemList.Clear();
            this.addedRecipes.Clear();
            this.craftigType.Clear();
            this.newCraftigType.Clear();
            this.MarkDataChanged(true);
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CraftingHandler"/> is empty.
        /// </summary>
        /// <value><c>true</c> if is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty { get { return this.craftingRecipes.Count == 0; } }

        /// <summary>
        /// Checks the data changed.
        /// </summary>
        public void CheckDataChanged()
        {
            // Only forwards a pending change; the dataChanged flag stays set until UpdateLists
            // rebuilds the type lists.
            if (this.dataChanged)
            {
                this.inventory.MarkFireChanged();
            }
        }

        /// <summary>
        /// Marks the data changed.
        /// </summary>
        /// <param name="fireChanged">If set to <c>true</c> fire changed.</param>
        public void MarkDataChanged(bool fireChanged)
        {
            // The flag is always set, even when firing is skipped, so the next type query still
            // rebuilds the cached lists.
            this.dataChanged = true;
            if (fireChanged)
            {
                this.inventory.MarkFireChanged();
            }
        }

        /// <summary>
        /// Updates the lists.
        /// </summary>
        private void UpdateLists()
        {
            // Both type caches are rebuilt from scratch from the known recipes, so a type
            // disappears once its last recipe is forgotten.
            this.craftigType.Clear();
            this.newCraftigType.Clear();
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (!this.craftigType.Contains(this.craftingRecipes[i].TypeID))
                {
                    this.craftigType.Add(this.craftingRecipes[i].TypeID);
                }

                // A type counts as new when any one of its recipes is new content; duplicates are
                // skipped, so each type id appears once.
                if (this.craftingRecipes[i].IsNewContent
                    && !this.newCraftigType.Contains(this.craftingRecipes[i].TypeID))
                {
                    this.newCraftigType.Add(this.craftingRecipes[i].TypeID);
                }
            }
            // Resetting the flag here is what keeps HasType, HasNewTypes and GetTypes from
            // rebuilding on every call.
            this.dataChanged = false;
        }

        /// <summary>
        /// Checks the type.
        /// </summary>
        /// <returns><c>true</c>, if type was checked, <c>false</c> otherwise.</returns>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="typeID">Type I.</param>
        /// <param name="list">List.</param>
        private bool CheckType(bool checkParent, int typeID, List<int> list)
        {
            // list of checked parent ids
            List<int> parents = new List<int>();
            // check if our list contains the id
            for (int i = 0; i < list.Count; i++)
            {
                // A typeID of -1 matches anything, but only when the list has at least one entry;
                // an empty list returns false even for -1.
                if (typeID == -1 || list[i] == typeID)
                {
                    // we found a match
                    return true;
                }
                else if (checkParent)
                {
                    // check this id
                    if (!parents.Contains(list[i]))
                    {
                        // check if the current one is a valid sub type
                        if (ORK.CraftingTypes.Get(list[i]).IsSubTypeOf(typeID))
                        {
                            // one is valid, we consider the parent as valid to
                            return true;
                        }
                        // add the parent to the list
                        // to check if we have already checked it
                        parents.Add(list[i]);
                    }
                }
            }
            // No entry in the list equals the type or, with checkParent, is a sub type of it.
            return false;
        }

        /// <summary>
        /// Checks if the inventory has new recipes.
        /// </summary>
        /// <returns><c>true</c>, if new types was hased, <c>false</c> otherwise.</returns>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="types">The list of types.</param>
        public bool HasNewTypes(bool checkParent, List<int> types)
        {
            // update the list, if neccesary.
            if (this.dataChanged)
            {
                // The new-type cache must be current before its count is tested, or a stale empty
                // list would hide new recipes.
                this.UpdateLists();
            }
            // first, check if we have any new contents.
            if (this.newCraftigType.Count > 0)
            {
                // Negative ids in the list are skipped, so -1 here never acts as the
                // match-anything value that CheckType accepts.
                for (int i = 0; i < types.Count; i++)
                {
                    // check each id.
                    if (types[i] >= 0
                        && this.HasType(checkParent, types[i], true))
                    {
                        // we have found a match!
                        return true;
                    }
                }
            }
            // With no new types at all the loop is skipped and the answer is false for every list.
            return false;
        }

        /// <summary>
        /// Checks if the inventory has the specified type.
        /// </summary>
        /// <returns><c>true</c>, if type was hased, <c>false</c> otherwise.</returns>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="typeID">The id of the type.</param>
        /// <param name="checkNewContent">If set to <c>true</c> check new content.</param>
        public bool HasType(bool checkParent, int typeID, bool checkNewContent)
        {
            // update the list, if neccesary.
            if (this.dataChanged)
            {
                // Rebuild first so the lookup reflects the latest learned and forgotten recipes.
                this.UpdateLists();
            }
            // checkNewContent selects the cache of types that have new recipes instead of all
            // known types.
            return this.CheckType(checkParent, typeID,
                (checkNewContent ? this.newCraftigType : this.craftigType));
        }

        #endregion

        #region Crafting Types

        /// <summary>
        /// Gets all crafting types of the craftingTypes.
        /// </summary>
        /// <returns>The crafting types.</returns>
        /// <param name="parentType">Parent type.</param>
        public List<int> GetTypes(int parentType)
        {
            // update lists if neccesary
            if (this.dataChanged)
            {
                // The known-type cache drives the result, so it has to be rebuilt after any
                // change.
                this.UpdateLists();
            }
            List<int> list = new List<int>();
            for (int i = 0; i < this.craftigType.Count; i++)
            {
                // Each known type adds whatever it contributes under the given parent; the list is
                // passed by reference and filled across all types.
                ORK.CraftingTypes.Get(this.craftigType[i]).AddTypeToList(parentType,
                    ref list);
            }
            return list;
        }

        #endregion

        #region Recipes

        /// <summary>
        /// Adds all recipes by the specified type.
        /// </summary>
        /// <param name="typeID">Type I.</param>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public void AddCraftingType(int typeID, bool checkParent,
            int quantity, bool showNotification, bool showConsole)
        {
            // Recipe ids are their index in ORK.CraftingRecipes, so the loop index is passed as
            // the id.
            for (int i = 0; i < ORK.CraftingRecipes.Count; i++)
            {
                CraftingRecipe recipe = ORK.CraftingRecipes.Get(i);
                // With checkParent, recipes of any sub type of typeID are learned as well as those
                // of the exact type.
                if (recipe.typeID == typeID
                    || (checkParent
                        && ORK.CraftingTypes.Get(recipe.typeID).IsSubTypeOf(
                        typeID)))
                {
                    // add recipe
                    this.AddRecipe(i, quantity,
                        showNotification, showConsole);
                }
            }
        }

        /// <summary>
        /// Adds the new recipe.
        /// </summary>
        /// <param name="recipeID">Recipe I.</param>
        /// <param name="quantity">Quantity.</param>
        private void AddNewRecipe(int recipeID, int quantity)
        {
            // Every call appends a new entry; callers check for an existing entry first so a
            // recipe id is held only once.
            CraftingRecipeShortcut recipe = new CraftingRecipeShortcut(recipeID,
                quantity);
            // The entry is added before new-content marking so it is the instance that receives
            // the mark.
            this.craftingRecipes.Add(recipe);
            // new content handling
            if (this.addedRecipes.Contains(recipeID))
            {
                // new copy of existing
                MarkNewContent.CraftingRecipe.MarkEachAdd(recipe);
            }
            else
            {
                // first copy added, added to the list
                this.addedRecipes.Add(recipeID);
                // addedRecipes remembers ids ever learned, even after forgetting, so only the very
                // first learn gets the first-add mark.
                MarkNewContent.CraftingRecipe.MarkFirstAdd(recipe);
            }
        }

        /// <summary>
        /// Adds the recipe.
        /// </summary>
        /// <param name="recipeID">Recipe I.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public void AddRecipe(int recipeID, int quantity,
            bool showNotification, bool showConsole)
        {
            // Set only when something is actually added, so notifications and change events are
            // skipped for an already known single-copy recipe.
            bool recipeLearned = false;
            CraftingRecipe recipe = ORK.CraftingRecipes.Get(recipeID);
            // Consumable recipes stack by quantity; non-consumable ones are held as a single copy
            // regardless of the quantity passed.
            if (recipe.consume)
            {
                // can has multiple copies of the recipe
                for (int i = 0; i < this.craftingRecipes.Count; i++)
                {
                    // Every matching entry is raised; normally there is just one, since new
                    // entries are only added when none matched.
                    if (this.craftingRecipes[i].ID == recipeID)
                    {
                        // raise quantity
                        this.craftingRecipes[i].Quantity += quantity;
                        // new content handling
                        MarkNewContent.CraftingRecipe.MarkEachChange(
                            this.craftingRecipes[i]);
                        recipeLearned = true;
                    }
                }
                // No existing entry, so a new one is created with the requested quantity.
                if (!recipeLearned)
                {
                    // not yet added, add new
                    this.AddNewRecipe(recipeID, quantity);
                    recipeLearned = true;
                }
            }
            else
            {
                // only one copy allowed
                if (!this.HasRecipe(recipeID, 1))
                {
                    // A non-consumable recipe is always stored with quantity 1.
                    this.AddNewRecipe(recipeID, 1);
                    recipeLearned = true;
                }
            }
            // Notifications and console output still report the requested quantity, even for a
            // non-consumable recipe stored as 1.
            if (recipeLearned)
            {
                if (showNotification)
                {
                    // A recipe with its own notifications uses them instead of the global
                    // inventory ones.
                    if (recipe.ownNotifications)
                    {
                        recipe.learnedNotification.Show(ORK.Game.ActiveGroup.Leader,
                            recipe, quantity);
                    }
                    else
                    {
                        ORK.InventorySettings.notifications.recipeLearned.Show(
                            ORK.Game.ActiveGroup.Leader, recipe, quantity);
                    }
                }
                // Console output needs both the caller's request and the global learning display
                // setting.
                if (showConsole
                    && ORK.ConsoleSettings.displayLearning)
                {
                    if (recipe.ownConsoleLearning)
                    {
                        recipe.consoleLearning.PrintLearnRange(
                            ORK.Game.ActiveGroup.Leader, recipe, quantity);
                    }
                    else
                    {
                        ORK.ConsoleSettings.learnCraftingRecipe.PrintLearnRange(
                            ORK.Game.ActiveGroup.Leader, recipe, quantity);
                    }
                }
                // Flag for lazy type-list rebuild, then fire the inventory change with a positive
                // quantity.
                this.dataChanged = true;
                this.inventory.FireChanged(ItemDropType.CraftingRecipe, recipeID, 0,
                    quantity);
            }
        }

        /// <summary>
        /// Removes the crafting type.
        /// </summary>
        /// <param name="typeID">Type I.</param>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public void RemoveCraftingType(int typeID, bool checkParent,
            int quantity, bool showNotification, bool showConsole)
        {
            // Mirrors AddCraftingType: index is the recipe id and checkParent includes sub types.
            for (int i = 0; i < ORK.CraftingRecipes.Count; i++)
            {
                CraftingRecipe recipe = ORK.CraftingRecipes.Get(i);
                if (recipe.typeID == typeID
                    || (checkParent
                        && ORK.CraftingTypes.Get(recipe.typeID).IsSubTypeOf(
                        typeID)))
                {
                    // remove type
                    this.RemoveRecipe(i, quantity,
                        showNotification, showConsole);
                }
            }
        }

        /// <summary>
        /// Removes the recipe.
        /// </summary>
        /// <param name="recipeID">Recipe I.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="showNotification">If set to <c>true</c> show notification.</param>
        /// <param name="showConsole">If set to <c>true</c> show console.</param>
        public void RemoveRecipe(int recipeID, int quantity,
            bool showNotification, bool showConsole)
        {
            // Only the first entry with this id is changed, because the method returns after
            // handling it.
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                // check each recipe
                if (this.craftingRecipes[i].ID == recipeID)
                {
                    // Removing at least the held amount drops the entry and caps quantity to what
                    // was held; e.g. held 3, remove 5, reports 3.
                    if (this.craftingRecipes[i].Quantity <= quantity)
                    {
                        // not more than we currently have
                        quantity = this.craftingRecipes[i].Quantity;
                        // The entry is removed, but the id stays in addedRecipes so relearning
                        // does not count as a first add.
                        this.craftingRecipes.RemoveAt(i);
                    }
                    else
                    {
                        // Partial removal, e.g. held 5, remove 2, leaves 3.
                        this.craftingRecipes[i].Quantity -= quantity;
                    }
                    // Looked up by id for notifications, since the entry itself may already be
                    // removed from the list.
                    CraftingRecipe recipe = ORK.CraftingRecipes.Get(
                        recipeID);
                    if (showNotification)
                    {
                        if (recipe.ownNotifications)
                        {
                            recipe.forgottenNotification.Show(
                                ORK.Game.ActiveGroup.Leader,
                                recipe, quantity);
                        }
                        else
                        {
                            ORK.InventorySettings.notifications.recipeForgotten.Show(
                                ORK.Game.ActiveGroup.Leader,
                                recipe, quantity);
                        }
                    }
                    // Console output needs both the caller's request and the global forgetting
                    // display setting.
                    if (showConsole
                        && ORK.ConsoleSettings.displayForgetting)
                    {
                        if (recipe.ownConsoleForgetting)
                        {
                            recipe.consoleForgetting.PrintForgetRange(
                                ORK.Game.ActiveGroup.Leader,
                                recipe, quantity);
                        }
                        else
                        {
                            ORK.ConsoleSettings.forgetCraftingRecipe.PrintForgetRange(
                                ORK.Game.ActiveGroup.Leader,
                                recipe, quantity);
                        }
                    }
                    // Change event carries the negative of the amount actually removed.
                    this.dataChanged = true;
                    this.inventory.FireChanged(ItemDropType.CraftingRecipe, recipeID,
                        0, -quantity);
                    // Stop after the first match; a recipe that is not held causes no notification
                    // or event.
                    return;
                }
            }
        }

        /// <summary>
        /// Checks if this crafting handler has a recipe with the specified quantity.
        /// </summary>
        /// <returns><c>true</c>, if recipe was hased, <c>false</c> otherwise.</returns>
        /// <param name="recipeID">Recipe I.</param>
        /// <param name="quantity">Quantity.</param>
        public bool HasRecipe(int recipeID, int quantity)
        {
            // Only the first entry with this id is checked.
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (this.craftingRecipes[i].ID == recipeID)
                {
                    // For a non-consumable recipe holding it is enough; the quantity asked for is
                    // ignored.
                    return (this.craftingRecipes[i].Setting.consume ?
                        this.craftingRecipes[i].Quantity >= quantity : true);
                }
            }
            // An unknown recipe id is reported as not held.
            return false;
        }

        /// <summary>
        /// Gets the recipe with the specified id and quantity.
        /// </summary>
        /// <returns>The recipe.</returns>
        /// <param name="recipeID">Recipe I.</param>
        /// <param name="quantity">Quantity.</param>
        /// <param name="list">List.</param>
        public void GetRecipe(int recipeID, int quantity,
            ref List<IShortcut> list)
        {
            // Appends at most one shortcut to the caller's list; nothing is added if the id is not
            // held.
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (this.craftingRecipes[i].ID == recipeID)
                {
                    // When held quantity is at most the request, the stored entry itself is added,
                    // not a copy, so changes to it affect this handler.
                    if (this.craftingRecipes[i].Quantity <= quantity)
                    {
                        // same quantity, direct add
                        list.Add(this.craftingRecipes[i]);
                    }
                    else if (this.craftingRecipes[i].Quantity > quantity)
                    {
                        // more than we currently need, return new recipe
                        list.Add(this.craftingRecipes[i].GetCopy(quantity));
                    }
                    // Only the first entry with this id is used.
                    break;
                }
            }
        }

        /// <summary>
        /// Gets crafting recipes by type.
        /// </summary>
        /// <returns>The crafting recipes by type.</returns>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="typeID">Type I.</param>
        public List<CraftingRecipeShortcut> GetRecipesByType(bool checkParent, int typeID)
        {
            // Convenience overload that returns a fresh list.
            List<CraftingRecipeShortcut> list = new List<CraftingRecipeShortcut>();
            this.GetRecipesByType(checkParent, typeID, ref list);
            return list;
        }

        /// <summary>
        /// Gets crafting recipes by type.
        /// </summary>
        /// <returns>The crafting recipes by type.</returns>
        /// <param name="checkParent">If set to <c>true</c> check parent.</param>
        /// <param name="typeID">Type I.</param>
        /// <param name="list">List.</param>
        public void GetRecipesByType(bool checkParent, int typeID,
            ref List<CraftingRecipeShortcut> list)
        {
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                // A negative typeID matches every recipe; otherwise exact type or, with
                // checkParent, any sub type.
                if ((typeID < 0 || this.craftingRecipes[i].TypeID == typeID)
                    || (checkParent
                        && ORK.CraftingTypes.Get(
                        this.craftingRecipes[i].TypeID).IsSubTypeOf(typeID)))
                {
                    // The stored entries are added directly, not copies.
                    list.Add(this.craftingRecipes[i]);
                }
            }
        }

        /// <summary>
        /// Gets the recipe quantity
        /// </summary>
        /// <returns>The recipe quantity.</returns>
        /// <param name="recipeID">Recipe I.</param>
        public int GetRecipeQuantity(int recipeID)
        {
            // Only the first entry with this id is counted.
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (this.craftingRecipes[i].ID == recipeID)
                {
                    return this.craftingRecipes[i].Quantity;
                }
            }
            // Unknown recipes report zero.
            return 0;
        }

        #endregion

        #region Crafting List

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="unused">If set to <c>true</c> unused.</param>
        /// <param name="unused2">If set to <c>true</c> unused2.</param>
        /// <param name="unused3">If set to <c>true</c> unused3.</param>
        public bool AddItem(IShortcut item, bool unused, bool unused2, bool unused3)
        {
            // The three flags are ignored; the item is always placed and true is always returned.
            ShortcutHelper.Add(ref this.itemList, item, true);
            this.FireCraftingListChanged();
            return true;
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="item">Item.</param>
        public void RemoveItem(IShortcut item)
        {
            // Only items actually placed are returned to the inventory; anything else is ignored
            // without firing.
            if (this.itemList.Contains(item))
            {
                this.itemList.Remove(item);
                this.inventory.Add(item, false, false, false);
                this.FireCraftingListChanged();
            }
        }

        /// <summary>
        /// Gets the item list.
        /// </summary>
        /// <returns>The item list.</returns>
        public List<IShortcut> GetItemList()
        {
            // A copy is returned so callers cannot change the placed ingredients directly.
            return new List<IShortcut>(this.itemList);
        }

        /// <summary>
        /// Clears the item list.
        /// </summary>
        public void ClearItemList()
        {
            // Placed ingredients go back to the inventory before the list is emptied, so nothing
            // is lost.
            this.inventory.Add(this.itemList, false, false);
            this.itemList.Clear();
            this.FireCraftingListChanged();
        }

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <param name="combatant">Combatant.</param>
        /// <param name="creationType">Creation type.</param>
        /// <param name="consumeUnused">If set to <c>true</c> consume unused.</param>
        /// <param name="onlyKnownRecipes">If set to <c>true</c> only known recipes.</param>
        public void CreateItemList(Combatant combatant,
            CraftingListCreationType creationType, bool consumeUnused,
            bool onlyKnownRecipes)
        {
            // Only recipes already known are tried; otherwise every defined recipe is tried.
            if (onlyKnownRecipes)
            {
                // check all recipes currently known in this inventory
                for (int i = 0; i < this.craftingRecipes.Count; i++)
                {
                    if (this.craftingRecipes[i].Setting.CanCreate(combatant,
                        this.itemList, creationType))
                    {
                        // CreateItem takes itemList by reference and uses up ingredients from it.
                        this.craftingRecipes[i].Setting.CreateItem(combatant, ref
                            this.itemList, creationType);
                        // when creating multiple items, go through the list again
                        if (CraftingListCreationType.Multi == creationType)
                        {
                            // Multi mode restarts at index 0 after each creation, so crafting
                            // repeats while any known recipe can still be made.
                            i = -1;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // check all recipes
                for (int i = 0; i < ORK.CraftingRecipes.Count; i++)
                {
                    // Recipe ids equal their index in ORK.CraftingRecipes, so i is the recipe id.
                    bool learned = this.HasRecipe(i, 1);
                    CraftingRecipe recipe = ORK.CraftingRecipes.Get(i);
                    // A consumable recipe must already be held; a non-consumable one can be used
                    // even if not yet learned.
                    if ((learned || !recipe.consume)
                        && recipe.CanCreate(combatant, this.itemList, creationType))
                    {
                        if (recipe.CreateItem(combatant, ref this.itemList,
                            creationType))
                        {
                            // A successful craft with an unlearned non-consumable recipe teaches
                            // it, showing notification and console output.
                            if (!learned)
                            {
                                this.AddRecipe(i, 1, true, true);
                            }
                        }
                        // when creating multiple items, go through the list again
                        if (CraftingListCreationType.Multi == creationType)
                        {
                            // Restart the scan so a recipe made possible by earlier creations is
                            // tried again.
                            i = -1;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            // check what to do with whatever is left over
            if (consumeUnused)
            {
                // Leftover ingredients are discarded here instead of being returned to the
                // inventory.
                this.itemList.Clear();
                this.FireCraftingListChanged();
            }
            else
            {
                // Leftovers go back to the inventory and the list is cleared.
                this.ClearItemList();
            }
        }

        /// <summary>
        /// Fires the crafting list changed event.
        /// </summary>
        public void FireCraftingListChanged()
        {
            // No event is raised when there are no subscribers.
            if (this.craftingListChangedHandler != null)
            {
                this.craftingListChangedHandler();
            }
        }

        #endregion

        #region Shop

        /// <summary>
        /// Determines whether this instance has any sellable items for the specified types.
        /// </summary>
        /// <returns><c>true</c> if this instance has sellable the specified types; otherwise, <c>false</c>.</returns>
        /// <param name="types">Types.</param>
        public bool HasSellable(List<int> types)
        {
            // A null types list accepts every type; an empty list accepts none.
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (this.craftingRecipes[i].Setting.price.sellable
                    && (types == null || types.Contains(
                    this.craftingRecipes[i].TypeID)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the price of items that the inventory can recive from the shop.
        /// </summary>
        /// <param name="list">List.</param>
        /// <param name="types">Types.</param>
        public void GetSellable(ref List<ShopWrapperShortcut> list,
            List<int> types)
        {
            for (int i = 0; i < this.craftingRecipes.Count; i++)
            {
                if (this.craftingRecipes[i].Setting.price.sellable
                    && (types == null || types.Contains(
                    this.craftingRecipes[i].TypeID)))
                {
                    // The -1 value is passed to the shop wrapper as it stands.
                    list.Add(new ShopWrapperShortcut(this.craftingRecipes[i],
                        -1));
                    // add to list in shop
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves the game.
        /// </summary>
        /// <returns>The game.</returns>
        public DataObject SaveGame()
        {
            // Recipe entries are always saved, even when empty, so loading takes the
            // craftingRecipes path instead of the older recipes path.
            DataObject data = new DataObject();
            // crafting recipe array
            DataObject[] datArray = new DataObject[
                this.craftingRecipes.Count];
            for (int i = 0; i < datArray.Length; i++)
            {
                datArray[i] = this.craftingRecipes[i].SaveGame();
            }
            data.Set<DataObject>("craftingRecipes", datArray);
            // added recipes
            if (this.addedRecipes.Count > 0)
            {
                // addedRecipes is written only when it has entries; loading treats a missing key
                // as empty.
                data.Set<int>("addedRecipes",
                    this.addedRecipes.ToArray());
            }
            return data;
        }

        /// <summary>
        /// Loads the game.
        /// </summary>
        /// <param name="data">Data.</param>
        public void LoadGame(DataObject data)
        {
            // reset
            this.Clear();
            if (data != null)
            {
                // The array is checked for null after Get, so a missing key leaves addedRecipes
                // empty.
                int[] array = null;
                data.Get<int>("addedRecipes", out array);
                if (array != null && array.Length > 0)
                {
                    this.addedRecipes.AddRange(array);
                }
                // load
                if (data.ContainsArray<int>("recipes"))
                {
                    // backwards compatibility
                    int[] add;
                    // The older recipes format holds bare ids; each becomes an entry with quantity
                    // 1.
                    data.Get<int>("recipes", out add);
                    if (add != null)
                    {
                        for (int i = 0; i < add.Length; i++)
                        {
                            // Ids outside the current recipe range are dropped, so saves referring
                            // to removed recipes still load.
                            if (add[i] >= 0
                                && add[i] < ORK.CraftingRecipes.Count)
                            {
                                this.craftingRecipes.Add(
                                    new CraftingRecipeShortcut(add[i], 1));
                                // new recipes
                                if (!this.addedRecipes.Contains(add[i]))
                                {
                                    // Held recipes also count as added, so loading one does not
                                    // later trigger a first-add mark.
                                    this.addedRecipes.Add(add[i]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The current format stores each recipe entry as its own data object.
                    DataObject[] datArray = data.GetFileArray(
                        "craftingRecipes");
                    if (datArray != null)
                    {
                        for (int i = 0; i < datArray.Length; i++)
                        {
                            CraftingRecipeShortcut recipe =
                                new CraftingRecipeShortcut();
                            recipe.LoadGame(datArray[i]);
                            // Entries whose id is out of range after loading are discarded.
                            if (recipe.ID >= 0
                                && recipe.ID < ORK.CraftingRecipes.Count)
                            {
                                this.craftingRecipes.Add(recipe);
                                // new recipes
                                if (!this.addedRecipes.Contains(recipe.ID))
                                {
                                    // Keeps the rule that every held recipe id is also in
                                    // addedRecipes.
                                    this.addedRecipes.Add(recipe.ID);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
