namespace MivoDor
{
	/// <summary>
	/// The sympathy the factions have for each other at the start of a new game.
	/// </summary>
	public class FactionSympathySettings : BaseSettings
	{
		/// <summary>
		/// The sympathy of each faction for the other factions (index is the faction ID).
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public FactionSympathy[] data = new FactionSympathy[0];

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.FactionSympathySettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public FactionSympathySettings(ORKProjectAsset project)
		{
			this.LoadProject(project);
			this.CheckMatrix();
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "factionSympathy";
			}
		}

		/// <summary>
		/// Sizes the matrix to the number of factions, keeps it symmetric and the sympathy of a
		/// faction for itself at 0.
		/// </summary>
		public void CheckMatrix()
		{
			int count = ORK.Factions.Count;
			if(this.data.Length != count)
			{
				FactionSympathy[] tmp = new FactionSympathy[count];
				for(int i = 0; i < count; i++)
				{
					tmp[i] = i < this.data.Length ? this.data[i] : new FactionSympathy();
				}
				this.data = tmp;
			}
			for(int x = 0; x < count; x++)
			{
				if(this.data[x].sympathy.Length != count)
				{
					float[] sympathy = new float[count];
					for(int y = 0; y < count && y < this.data[x].sympathy.Length; y++)
					{
						sympathy[y] = this.data[x].sympathy[y];
					}
					this.data[x].sympathy = sympathy;
				}
			}
			for(int x = 0; x < count; x++)
			{
				this.data[x].sympathy[x] = 0;
				for(int y = x + 1; y < count; y++)
				{
					this.data[y].sympathy[x] = this.data[x].sympathy[y];
				}
			}
		}
	}
}
