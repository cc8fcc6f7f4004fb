using System;
using System.Security.Cryptography;
using System.Text;

namespace WeldaTo.Common
{
	/// <summary>
	/// Provides the one-way encryption used to sign data such as licences.
	/// </summary>
	public static class BasicEncryption
	{
		/// <summary>
		/// The key of the keyed hash that signs the data.
		/// </summary>
		private static readonly byte[] myKey = Encoding.UTF8.GetBytes("WeldaTo.Common.BasicEncryption");

		/// <summary>
		/// Encrypts the data into a signature: the same data always gives the same signature.
		/// </summary>
		/// <param name="data">The data to encrypt.</param>
		/// <returns>The Base64 text of the keyed SHA-256 hash of the data.</returns>
		public static string EncryptData(string data)
		{
			using (HMACSHA256 hmac = new HMACSHA256(myKey))
			{
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data ?? string.Empty)));
			}
		}
	}
}
