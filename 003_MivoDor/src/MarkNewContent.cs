namespace MivoDor
{
	/// <summary>
	/// When content is marked as new (first add, each add, each change) and when the mark is
	/// removed (viewing or selecting it in a menu).
	/// </summary>
	public class MarkNewContent : BaseData
	{
		[ORKEditorHelp("Mark Type", "Select when content is marked as new:\n" +
			"- None: Content isn't marked.\n- First Add: When it's added for the first time.\n" +
			"- Each Add: Each time it's added.\n- Each Change: Each time it's added or changes.", "")]
		public MarkNewContentType markType = MarkNewContentType.FirstAdd;

		[ORKEditorHelp("Unmark Type", "Select when the mark is removed:\n" +
			"- None: The mark isn't removed in menus.\n- View: When the content is displayed in a menu.\n" +
			"- Selection: When the content is selected in a menu.", "")]
		public UnmarkNewContentType unmarkType = UnmarkNewContentType.Selection;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MarkNewContent"/> class.
		/// </summary>
		public MarkNewContent()
		{
		}

		/// <summary>
		/// Gets the settings of items.
		/// </summary>
		public static MarkNewContent Item
		{
			get
			{
				return ORK.MenuSettings.newItem;
			}
		}

		/// <summary>
		/// Gets the settings of weapons.
		/// </summary>
		public static MarkNewContent Weapon
		{
			get
			{
				return ORK.MenuSettings.newWeapon;
			}
		}

		/// <summary>
		/// Gets the settings of armors.
		/// </summary>
		public static MarkNewContent Armor
		{
			get
			{
				return ORK.MenuSettings.newArmor;
			}
		}

		/// <summary>
		/// Gets the settings of AI behaviours.
		/// </summary>
		public static MarkNewContent AIBehaviour
		{
			get
			{
				return ORK.MenuSettings.newAIBehaviour;
			}
		}

		/// <summary>
		/// Gets the settings of AI rulesets.
		/// </summary>
		public static MarkNewContent AIRuleset
		{
			get
			{
				return ORK.MenuSettings.newAIRuleset;
			}
		}

		/// <summary>
		/// Gets the settings of crafting recipes.
		/// </summary>
		public static MarkNewContent CraftingRecipe
		{
			get
			{
				return ORK.MenuSettings.newCraftingRecipe;
			}
		}

		/// <summary>
		/// Gets the settings of shop items.
		/// </summary>
		public static MarkNewContent Shop
		{
			get
			{
				return ORK.MenuSettings.newShop;
			}
		}

		/// <summary>
		/// Gets the settings of ability trees.
		/// </summary>
		public static MarkNewContent AbilityTree
		{
			get
			{
				return ORK.MenuSettings.newAbilityTree;
			}
		}

		/// <summary>
		/// Gets the settings of research trees.
		/// </summary>
		public static MarkNewContent ResearchTree
		{
			get
			{
				return ORK.MenuSettings.newResearchTree;
			}
		}

		/// <summary>
		/// Gets the settings of bestiary entries.
		/// </summary>
		public static MarkNewContent Bestiary
		{
			get
			{
				return ORK.MenuSettings.newBestiary;
			}
		}

		/// <summary>
		/// Gets the settings of quests.
		/// </summary>
		public static MarkNewContent Quests
		{
			get
			{
				return ORK.MenuSettings.newQuests;
			}
		}

		/// <summary>
		/// Gets the settings of logs.
		/// </summary>
		public static MarkNewContent Logs
		{
			get
			{
				return ORK.MenuSettings.newLogs;
			}
		}

		/// <summary>
		/// Gets whether viewing content removes its mark.
		/// </summary>
		public bool IsUnmarkView
		{
			get
			{
				return UnmarkNewContentType.View == this.unmarkType;
			}
		}

		/// <summary>
		/// Gets whether selecting content removes its mark.
		/// </summary>
		public bool IsUnmarkSelection
		{
			get
			{
				return UnmarkNewContentType.Selection == this.unmarkType;
			}
		}

		/// <summary>
		/// Marks content added for the first time.
		/// </summary>
		/// <returns><c>true</c> if the content was marked.</returns>
		/// <param name="content">The content.</param>
		public bool MarkFirstAdd(IMarkNewContent content)
		{
			return this.Mark(content, MarkNewContentType.None != this.markType);
		}

		/// <summary>
		/// Marks content added again.
		/// </summary>
		/// <returns><c>true</c> if the content was marked.</returns>
		/// <param name="content">The content.</param>
		public bool MarkEachAdd(IMarkNewContent content)
		{
			return this.Mark(content, MarkNewContentType.EachAdd == this.markType ||
				MarkNewContentType.EachChange == this.markType);
		}

		/// <summary>
		/// Marks changed content.
		/// </summary>
		/// <returns><c>true</c> if the content was marked.</returns>
		/// <param name="content">The content.</param>
		public bool MarkEachChange(IMarkNewContent content)
		{
			return this.Mark(content, MarkNewContentType.EachChange == this.markType);
		}

		private bool Mark(IMarkNewContent content, bool mark)
		{
			if(mark && !content.IsNewContent)
			{
				content.IsNewContent = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes the mark of content displayed in a menu.
		/// </summary>
		/// <returns><c>true</c> if the mark or a mark ID was removed.</returns>
		/// <param name="content">The content.</param>
		/// <param name="unmarkID">A single mark ID to remove, -1 removes the mark.</param>
		public bool UnmarkView(IMarkNewContent content, int unmarkID)
		{
			return this.Unmark(content, unmarkID, this.IsUnmarkView);
		}

		/// <summary>
		/// Removes the mark of content selected in a menu.
		/// </summary>
		/// <returns><c>true</c> if the mark or a mark ID was removed.</returns>
		/// <param name="content">The content.</param>
		/// <param name="unmarkID">A single mark ID to remove, -1 removes the mark.</param>
		public bool UnmarkSelection(IMarkNewContent content, int unmarkID)
		{
			return this.Unmark(content, unmarkID, this.IsUnmarkSelection);
		}

		private bool Unmark(IMarkNewContent content, int unmarkID, bool unmark)
		{
			if(unmark && content.IsNewContent)
			{
				if(unmarkID >= 0)
				{
					content.UnmarkID(unmarkID);
				}
				else
				{
					content.IsNewContent = false;
				}
				return true;
			}
			return false;
		}
	}
}
