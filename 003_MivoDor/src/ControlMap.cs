namespace MivoDor
{
	/// <summary>
	/// A control map: input keys that let the player's combatant use actions directly
	/// (e.g. attacking in real time battles).
	/// </summary>
	public class ControlMap : BaseIndexData
	{
		/// <summary>
		/// The name of the control map.
		/// </summary>
		[ORKEditorHelp("Name", "The name of the control map.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this control map.", "",
			expandWidth = true, endFoldout = true)]
		public string name = "";

		/// <summary>
		/// The keys of the control map.
		/// </summary>
		[ORKEditorArray(false, "Add Control Key", "Adds a control key.", "",
			"Remove", "Removes this control key.", "", isCopy = true, isMove = true,
			foldout = true, foldoutText = new string[] {"Control Key", "Define the input key and the action it uses.", ""})]
		public ControlMapKey[] key = new ControlMapKey[0];


		// in-game
		private bool blocked = false;


		/// <summary>
		/// Creates a control map.
		/// </summary>
		public ControlMap()
		{
		}

		/// <summary>
		/// Creates a control map with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public ControlMap(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets or sets if the control map is blocked.
		/// </summary>
		public bool Blocked
		{
			get { return this.blocked; }
			set { this.blocked = value; }
		}

		/// <summary>
		/// Uses the first action whose input key was pressed (if not blocked).
		/// </summary>
		/// <param name="combatant">The combatant using the actions.</param>
		public void Tick(Combatant combatant)
		{
			if(!this.blocked)
			{
				for(int i = 0; i < this.key.Length; i++)
				{
					if(this.key[i].Tick(combatant))
					{
						break;
					}
				}
			}
		}
	}
}
