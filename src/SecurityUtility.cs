/*
 * Encrypts and decrypts text with Rijndael in CBC mode, with PKCS7 padding and a 256-bit key and
 * block, carried as Base64. There are three key and IV pairs. decrypt reads server responses in
 * LoadWWWUtility.loadWWWwithForm, the IMG pair opens DLC images and documents, and the DAT pair
 * seals the save file that SaveAndLoadUtility writes. Encryption runs UTF-8 text through the
 * cipher to Base64. Decryption reverses this, and DecryptIMG feeds the plain bytes to
 * Texture2D.LoadImage.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

public static class SecurityUtility
{
	/// <summary>
	/// Each key and IV string must encode to 32 UTF-8 bytes to match the 256-bit key and block
	/// sizes.
	/// </summary>
	private static string KEY="KEY_PLACEHOLDER_0123456789ABCDEF";
	
	private static string IV="IV_PLACEHOLDER__0123456789ABCDEF";
	
	private static string KEY_IMG="IMG_KEY_PLACEHOLDER_0123456789AB";
	
	private static string IV_IMG="IMG_IV_PLACEHOLDER__0123456789AB";

	private static string KEY_DAT="IMG_KEY_PLACEHOLDER_0123456789AB";
	
	private static string IV_DAT="IMG_IV_PLACEHOLDER__0123456789AB";

    public static string encrypt(string clearText)
    {
        return EncryptRJ256(KEY, IV, clearText);
    }

    public static string decrypt(string encryptText)
    {
        return DecryptText(KEY, IV, encryptText);
    }

    public static string encryptInternalDat(string clearText)
    {
        return EncryptRJ256(KEY_DAT, IV_DAT, clearText);
    }

    public static string decryptInternalDat(string encryptText)
    {
        return DecryptText(KEY_DAT, IV_DAT, encryptText);
    }
	
    public static Texture2D decryptDlcImg(string encryptText)
	{
        return DecryptIMG(KEY_IMG, IV_IMG, encryptText);
	}

    public static string decryptDlcDoc(string encryptText)
    {
        return DecryptText(KEY_IMG, IV_IMG, encryptText);
    }
	
    public static string EncryptRJ256(string pkey, string piv, string clearText)
    {
		RijndaelManaged rj = new RijndaelManaged();		
		rj.Padding = PaddingMode.PKCS7;		
		rj.Mode = CipherMode.CBC;
		rj.KeySize = 256;
		// A 256-bit block makes this Rijndael rather than AES, so the other side must use the same
		// block size.
		rj.BlockSize = 256;
		byte[] key = Encoding.UTF8.GetBytes(pkey);
		byte[] iv = Encoding.UTF8.GetBytes(piv);
		ICryptoTransform E = rj.CreateEncryptor(key, iv);
		
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, E, CryptoStreamMode.Write);
		byte[] cleanBytes = Encoding.UTF8.GetBytes(clearText);
		
		cs.Write(cleanBytes, 0, cleanBytes.Length);
			
		// FlushFinalBlock writes the padded last block; without it the output would be cut short.
		cs.FlushFinalBlock();
		byte[] encryptedBytes = ms.ToArray();
		return Convert.ToBase64String(encryptedBytes);
	}

	public static string DecryptText(string pkey, string piv, string encryptedText)
	{
        return Encoding.UTF8.GetString(DecryptRJ256(pkey, piv, encryptedText));
	}
	
    public static Texture2D DecryptIMG(string pkey, string piv, string encryptedText)
    {
        Texture2D tex = new Texture2D(0, 0, TextureFormat.ARGB32, false);
        tex.LoadImage(DecryptRJ256(pkey, piv, encryptedText));
		return tex;
    }
	
    private static byte[] DecryptRJ256(string pkey, string piv, string encryptedText)
	{
        RijndaelManaged rj = new RijndaelManaged();
        rj.Padding = PaddingMode.PKCS7;
        rj.Mode = CipherMode.CBC;
        rj.KeySize = 256;
        rj.BlockSize = 256;
        byte[] key = Encoding.UTF8.GetBytes(pkey);
        byte[] iv = Encoding.UTF8.GetBytes(piv);
        ICryptoTransform D = rj.CreateDecryptor(key, iv);
        // Bad Base64 or a wrong key usually throws here or during CopyTo, when the PKCS7 padding
        // check fails.
        byte[] encBytes = Convert.FromBase64String(encryptedText);
        MemoryStream plainStream = new MemoryStream();
        MemoryStream ms = new MemoryStream(encBytes);
        CryptoStream cs = new CryptoStream(ms, D, CryptoStreamMode.Read);
        cs.CopyTo(plainStream);
        return plainStream.ToArray();
	}
}
