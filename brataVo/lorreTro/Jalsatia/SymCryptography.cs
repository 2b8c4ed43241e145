using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jalsatia
{
	/// <summary>
	/// Symmetric (AES) encryption of short texts such as the database passwords kept in the
	/// backup file: text in, Base64 text out, keyed by Key.
	/// </summary>
	public class SymCryptography
	{
		public string Key { get; set; }

		private Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (SHA256 sha = SHA256.Create())
				aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(Key));
			return aes;
		}

		/// <summary>Returns the random IV followed by the cipher text, as Base64.</summary>
		public string Encrypt(string psText)
		{
			using (Aes aes = CreateAes())
			using (MemoryStream ms = new MemoryStream())
			{
				ms.Write(aes.IV, 0, aes.IV.Length);
				using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] bText = Encoding.UTF8.GetBytes(psText);
					cs.Write(bText, 0, bText.Length);
				}
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		public string Decrypt(string psCipher)
		{
			byte[] bCipher = Convert.FromBase64String(psCipher);
			using (Aes aes = CreateAes())
			{
				byte[] bIV = new byte[aes.BlockSize / 8];
				Array.Copy(bCipher, bIV, bIV.Length);
				aes.IV = bIV;
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] bText = decryptor.TransformFinalBlock(bCipher, bIV.Length, bCipher.Length - bIV.Length);
					return Encoding.UTF8.GetString(bText);
				}
			}
		}
	}
}
