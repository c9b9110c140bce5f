// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System;
using System.Text;

namespace Makinom
{
	/// <summary>
	/// Encodes save game data for storing and decodes it for loading.
	/// </summary>
	public class SecurityHandler
	{
		/// <summary>
		/// Encodes the save game data.
		/// </summary>
		/// <returns>The encoded data.</returns>
		/// <param name="data">The plain data.</param>
		public string SaveGame(string data)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
		}

		/// <summary>
		/// Decodes the save game data.
		/// </summary>
		/// <returns>The plain data.</returns>
		/// <param name="data">The encoded data.</param>
		public string LoadGame(string data)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(data));
		}
	}
}
