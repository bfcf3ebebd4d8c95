using System;
using System.Security.Cryptography;
using System.Text;

/**
 * AES (CBC, PKCS7 padding) with the IV and key given as text: their UTF-8 bytes are used as they
 * are, so the IV must be 16 bytes and the key 16, 24 or 32. Cipher text is Base64. A wrong IV or
 * key size or input that is no Base64 throws; decrypting with another key throws as a rule (its
 * padding does not check out).
 */
public static class Encryption
{
	public static string Encrypt(string text, string iv, string key)
	{
		return Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(text), iv, key, true));
	}

	public static string Decrypt(string text, string iv, string key)
	{
		return Encoding.UTF8.GetString(Transform(Convert.FromBase64String(text), iv, key, false));
	}

	private static byte[] Transform(byte[] data, string iv, string key, bool encrypt)
	{
		using (Aes aes = Aes.Create())
		{
			aes.IV = Encoding.UTF8.GetBytes(iv);
			aes.Key = Encoding.UTF8.GetBytes(key);
			using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
			{
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}
}
