/*
 * Serializes one- and two-dimensional int and string arrays into comma-separated text, and turns
 * strings into Base64 TripleDES ciphertext and back. Encrypt and Decrypt each derive the key from
 * the private hash field in the same way, so text round-trips only while that field stays the same
 * between the two calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class Crypt : MonoBehaviour
{
	//CSV Method
    public static string ArrayToCSVint(int[] source)
    {
        // Commas go only between elements, so {1,2,3} gives "1,2,3" and an empty array gives an
        // empty string.
        StringBuilder sb = new StringBuilder();
        string delimiter = ",";
        for (int i = 0; i < source.Length; i++)
        {
            sb.Append(source[i]);
            if (i < source.Length - 1)
                sb.Append(delimiter);
        }

        return sb.ToString();
    }
	public static string ArrayToCSVstring(string[] source)
    {
        StringBuilder sb = new StringBuilder();
        string delimiter = ",";
        for (int i = 0; i < source.Length; i++)
        {
            sb.Append(source[i]);
            if (i < source.Length - 1)
                sb.Append(delimiter);
        }
		// Writes the joined text to the Unity console before returning it; otherwise this works
		// the same as ArrayToCSVint.
		Debug.Log(sb);
        return sb.ToString();
    }
	
	//獲取二位數組,把一位的行數轉成字符串
    public static string ArrayToCSVint2(int[,] source)
    {
        // Rows are joined by ';' and the cells of a row by ','. The ';' is appended only after a
        // row's last cell, so {{1,2},{3,4}} yields "1,2;3,4", and a row with zero columns adds no
        // separator at all.
        StringBuilder sb = new StringBuilder();
        string delimiterA = ",";
        string delimiterB = ";";
        for (int i = 0; i < source.GetLength(0); i++)
        {
            for (int j = 0; j < source.GetLength(1); j++)
            {
                sb.Append(source[i, j]);
                if (j < source.GetLength(1) - 1)
                    sb.Append(delimiterA);
                else if(i < source.GetLength(0) - 1)
                    sb.Append(delimiterB);
            }
        }

        return sb.ToString();
    }

    public static string ArrayToCSVstring2(string[,] source)
    {
        // Uses the same row and cell layout as ArrayToCSVint2, and appends string cells without
        // quoting or escaping.
        StringBuilder sb = new StringBuilder();
        string delimiterA = ",";
        string delimiterB = ";";
        for (int i = 0; i < source.GetLength(0); i++)
        {
            for (int j = 0; j < source.GetLength(1); j++)
            {
                sb.Append(source[i, j]);
                if (j < source.GetLength(1) - 1)
                    sb.Append(delimiterA);
                else if(i < source.GetLength(0) - 1)
                    sb.Append(delimiterB);
            }
        }

        return sb.ToString();
    }
	
	//Crypt Method
	public static string Encrypt(string _eInput)
    {
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(_eInput);
        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
        // The MD5 digest of the hash string is 16 bytes, which TripleDES accepts as a two-part
        // key; Decrypt derives its key in the same way.
        byte[] keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash));
        hashmd5.Clear();

        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        tdes.Key = keyArray;
        // ECB needs no IV, so only the key has to match in Decrypt. PKCS7 pads the input to the
        // 8-byte block size.
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;

        using (tdes)
        {
            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resArray, 0, resArray.Length);
        }
    }

    public static string Decrypt(string _dInput)
    {
        // Throws FormatException on text that is not valid Base64. A wrong key or altered
        // ciphertext usually fails at TransformFinalBlock with a padding error.
        byte[] toDecryptArray = Convert.FromBase64String(_dInput);
        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
        byte[] keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(hash));
        hashmd5.Clear();

        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
        tdes.Key = keyArray;
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;

        using (tdes)
        {
            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
            return UTF8Encoding.UTF8.GetString(resArray);
        }
    }

    private static string hash = "YOUR_ENCRYPTION_KEY";

}
