namespace MivoDor
{
	/// <summary>
	/// Blocks the use of an ability or item (or all of its type) for a time or a number of turns.
	/// </summary>
	public class UseBlock
	{
		private UseBlockType type;

		private UseBlockScope scope;

		private int id;

		private float time;

		private EndAfter endAfter;

		/// <summary>
		/// Creates a use block.
		/// </summary>
		/// <param name="type">Blocks abilities or items.</param>
		/// <param name="scope">Blocks the ability/item, its type, its root type or all.</param>
		/// <param name="id">The ability or item.</param>
		/// <param name="time">The time in seconds or the number of turns.</param>
		/// <param name="endAfter">The block ends after a time or turns.</param>
		public UseBlock(UseBlockType type, UseBlockScope scope, int id, float time, EndAfter endAfter)
		{
			this.type = type;
			this.scope = scope;
			this.id = id;
			this.time = time;
			this.endAfter = endAfter;
		}

		/// <summary>
		/// Blocks abilities or items.
		/// </summary>
		public UseBlockType Type
		{
			get { return this.type; }
		}

		/// <summary>
		/// The block ends after a time or turns.
		/// </summary>
		public EndAfter EndAfter
		{
			get { return this.endAfter; }
		}

		/// <summary>
		/// The remaining time in seconds or turns.
		/// </summary>
		public float Time
		{
			get { return this.time; }
		}

		/// <summary>
		/// Reduces the remaining time or turns.
		/// </summary>
		/// <returns><c>true</c> if the block ended.</returns>
		/// <param name="value">The time in seconds or turns.</param>
		public bool Reduce(float value)
		{
			this.time -= value;
			return this.time <= 0;
		}

		/// <summary>
		/// Checks if the block blocks an ability or item.
		/// </summary>
		/// <param name="type">Ability or item.</param>
		/// <param name="id">The ability or item.</param>
		public bool Blocks(UseBlockType type, int id)
		{
			if(this.type != type)
			{
				return false;
			}
			if(UseBlockScope.All == this.scope || id == this.id)
			{
				return true;
			}
			if(UseBlockScope.Single == this.scope)
			{
				return false;
			}
			int blockType = this.GetTypeID(this.id);
			int checkType = this.GetTypeID(id);
			if(UseBlockScope.Type == this.scope)
			{
				return blockType == checkType;
			}
			return UseBlockType.Item == this.type ?
				ORK.ItemTypes.Get(blockType).RootType == ORK.ItemTypes.Get(checkType).RootType :
				ORK.AbilityTypes.Get(blockType).RootType == ORK.AbilityTypes.Get(checkType).RootType;
		}

		private int GetTypeID(int id)
		{
			return UseBlockType.Item == this.type ? ORK.Items.Get(id).itemType : ORK.Abilities.Get(id).abilityType;
		}
	}
}
