using System;
using System.Security.Cryptography;
using System.Text;

[Serializable]
public class Md5
{
	public Md5(){}
	/// <summary>
	/// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex digits.
	/// </summary>
	public static string GetHash(string strToEncrypt)
	{
		UTF8Encoding uTF8Encoding = new UTF8Encoding();
		byte[] bytes = uTF8Encoding.GetBytes(strToEncrypt);
		MD5CryptoServiceProvider mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
		byte[] array = mD5CryptoServiceProvider.ComputeHash(bytes);
		string text = string.Empty;
		for (int i = 0; i < array.Length; i++)
		{
			// Padding each byte keeps two digits; 0x0A becomes "0a".
			text += Convert.ToString(array[i], 16).PadLeft(2, '0');
		}
		return text.PadLeft(32, '0');
	}
}
