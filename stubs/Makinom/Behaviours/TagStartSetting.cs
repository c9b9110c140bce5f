// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom.Behaviours
{
	/// <summary>
	/// The tags that start a tagged machine.
	/// </summary>
	public class TagStartSetting
	{
		/// <summary>
		/// The tags of the machine.
		/// </summary>
		public string[] tags = new string[0];

		/// <summary>
		/// True if all (or at least one) of the tags are the machine's tags.
		/// </summary>
		/// <param name="tags">The tags.</param>
		/// <param name="needed">Whether all or one of the tags must match.</param>
		public bool CheckTags(string[] tags, Needed needed)
		{
			int found = 0;
			for(int i = 0; i < tags.Length; i++)
			{
				if(System.Array.IndexOf(this.tags, tags[i]) >= 0)
				{
					found++;
				}
			}
			return Needed.All == needed ? found == tags.Length : found > 0;
		}
	}
}
