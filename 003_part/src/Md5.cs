/*
 * Returns the MD5 of a string's UTF-8 bytes as 32 lowercase hex characters; each byte is padded to
 * two digits, so 0x0a becomes "0a" rather than "a".
 */
using System;
using System.Security.Cryptography;
using System.Text;

[Serializable]
public class Md5
{
	public Md5(){}
	public static string GetHash(string strToEncrypt)
	{
		UTF8Encoding uTF8Encoding = new UTF8Encoding();
		byte[] bytes = uTF8Encoding.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
		byte[] hashBytes = mD5CryptoServiceProvider.ComputeHash(bytes);
		string hex = string.Empty;
		for (int i = 0; i < hashBytes.Length; i++)
		{
			hex += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		return hex.PadLeft(32, '0');
	}
}
