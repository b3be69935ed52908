/*
 * Converts strings to and from Base64 text with TripleDES in ECB mode and PKCS7 padding. The key
 * is the 16-byte MD5 hash of a fixed string, so Decrypt reverses Encrypt only when both hash the
 * same string.
 */
using System.Security.Cryptography;
using System.Text;

public class Crypto 
{
	public static string Encrypt(string toEncrypt) 
	{
		// Get the bytes of the string
		byte[] bytesToBeEncrypted = Encoding.UTF8.GetBytes(toEncrypt);

		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] passwordBytes =
		md5.ComputeHash(Encoding.UTF8.GetBytes("CRYPTO_KEY_PLACEHOLDER"));
		md5.Clear();
		
		TripleDESCryptoServiceProvider provider;
		using (provider = new TripleDESCryptoServiceProvider())
		{
			provider.Key = passwordBytes;
			provider.Mode = CipherMode.ECB;
			provider.Padding = PaddingMode.PKCS7;

			ICryptoTransform transformer = provider.CreateEncryptor();
			// Pads and encrypts the whole input in one call; an empty string still yields one
			// padded block.
			byte[] bytesEncrypted = transformer.TransformFinalBlock(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
			provider.Clear();
			
			return System.Convert.ToBase64String(bytesEncrypted, 0, bytesEncrypted.Length);
		}
	}


	public static string Decrypt(string cipherString) {
		// Get the bytes of the string
		byte[] bytesToBeDecrypted = System.Convert.FromBase64String(cipherString);
		
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] passwordBytes =
		md5.ComputeHash(Encoding.UTF8.GetBytes("CRYPTO_KEY_PLACEHOLDER"));
		md5.Clear();

		TripleDESCryptoServiceProvider provider;
		using (provider = new TripleDESCryptoServiceProvider())
		{
			provider.Key = passwordBytes;
			provider.Mode = CipherMode.ECB;
			provider.Padding = PaddingMode.PKCS7;

			ICryptoTransform transformer = provider.CreateDecryptor();
			// Throws CryptographicException when the padding does not check out, for example with
			// text made under another key.
			byte[] bytesDecrypted = transformer.TransformFinalBlock(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
			provider.Clear();

			return Encoding.UTF8.GetString(bytesDecrypted);
		}
	}
}
