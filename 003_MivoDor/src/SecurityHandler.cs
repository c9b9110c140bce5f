using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MivoDor
{
	/// <summary>
	/// Encrypts and decrypts save game data.
	/// </summary>
	public class SecurityHandler
	{
		/// <summary>
		/// Marks encrypted data, so that loading accepts encrypted and plain data alike.
		/// </summary>
		public static string PREFIX = "#ORKENC#";

		private byte[] key;

		/// <summary>
		/// Creates the security handler with the default key.
		/// </summary>
		public SecurityHandler() : this("MivoDor save data")
		{
		}

		/// <summary>
		/// Creates the security handler with a key text.
		/// </summary>
		/// <param name="keyText">The text the key is made from.</param>
		public SecurityHandler(string keyText)
		{
			using(SHA256 sha = SHA256.Create())
			{
				this.key = sha.ComputeHash(Encoding.UTF8.GetBytes(keyText));
			}
		}

		/// <summary>
		/// Encrypts the save game data.
		/// </summary>
		/// <returns>The encrypted data.</returns>
		/// <param name="data">The plain data.</param>
		public virtual string SaveGame(string data)
		{
			using(Aes aes = Aes.Create())
			{
				aes.Key = this.key;
				aes.GenerateIV();
				using(MemoryStream stream = new MemoryStream())
				{
					stream.Write(aes.IV, 0, aes.IV.Length);
					using(CryptoStream crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] bytes = Encoding.UTF8.GetBytes(data);
						crypto.Write(bytes, 0, bytes.Length);
					}
					return PREFIX + Convert.ToBase64String(stream.ToArray());
				}
			}
		}

		/// <summary>
		/// Decrypts the save game data; data that isn't encrypted is returned as it is.
		/// </summary>
		/// <returns>The plain data.</returns>
		/// <param name="data">The encrypted or plain data.</param>
		public virtual string LoadGame(string data)
		{
			if(data == null || !data.StartsWith(PREFIX))
			{
				return data;
			}
			byte[] bytes = Convert.FromBase64String(data.Substring(PREFIX.Length));
			using(Aes aes = Aes.Create())
			{
				aes.Key = this.key;
				byte[] iv = new byte[aes.BlockSize / 8];
				Array.Copy(bytes, iv, iv.Length);
				aes.IV = iv;
				using(MemoryStream stream = new MemoryStream(bytes, iv.Length, bytes.Length - iv.Length))
				using(CryptoStream crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using(StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}
	}
}
