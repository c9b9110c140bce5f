namespace MivoDor
{
	/// <summary>
	/// The sort options of a list and the keys changing between them.
	/// </summary>
	public class SortOptionSettings : BaseData
	{
		[ORKEditorHelp("Use Change Keys", "Input keys change the sort option.", "")]
		public bool useKeys = false;

		[ORKEditorHelp("Previous Key", "The input key changing to the previous sort option.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useKeys", true)]
		public int prevKeyID = 0;

		[ORKEditorHelp("Next Key", "The input key changing to the next sort option.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout(endCheckGroup = true)]
		public int nextKeyID = 0;

		[ORKEditorArray(false, "Add Sort Option", "Adds a sort option.", "",
			"Remove", "Removes this sort option.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"Sort Option", "A sorting of the list.", ""})]
		public SortOption[] sortOption = new SortOption[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SortOptionSettings"/> class.
		/// </summary>
		public SortOptionSettings()
		{
		}

		/// <summary>
		/// Changes the current sort option with the change keys, wrapping around at the ends.
		/// </summary>
		/// <returns><c>true</c> if the sort option changed.</returns>
		/// <param name="current">The current sort option.</param>
		public bool ChangeSorting(ref int current)
		{
			if(this.useKeys && this.sortOption.Length > 1)
			{
				int change = 0;
				if(ORK.InputKeys.Get(this.prevKeyID).GetButton())
				{
					change = -1;
				}
				else if(ORK.InputKeys.Get(this.nextKeyID).GetButton())
				{
					change = 1;
				}
				if(change != 0)
				{
					current += change;
					if(current < 0)
					{
						current = this.sortOption.Length - 1;
					}
					else if(current >= this.sortOption.Length)
					{
						current = 0;
					}
					return true;
				}
			}
			return false;
		}
	}
}
