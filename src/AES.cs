/*
 * Encrypts strings with AES under a static key: Encrypt turns UTF-8 text into Base64 ciphertext
 * and Decrypt reverses it. A value round-trips only when both sides use the same AESKey, ECB mode
 * and PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;
public class AES
{
    /// <summary>
    /// Its UTF-8 bytes are used directly as the key, so it must be 16, 24 or 32 bytes long; 16
    /// characters give a 128-bit key.
    /// </summary>
    public static string AESKey = "5283047196403817";

    public static string Encrypt(string toEncrypt)
    {
        if (toEncrypt == null)
        {
            return string.Empty;
        }
        byte[] keyArray = Encoding.UTF8.GetBytes(AESKey);
        byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = keyArray;
        // ECB takes no IV, so the key alone is enough to decrypt.
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        cTransform.Dispose();
        rijndael.Clear();

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string toDecrypt)
    {
        if (toDecrypt == null)
        {
            return string.Empty;
        }

        byte[] keyArray = Encoding.UTF8.GetBytes(AESKey);
        // Throws FormatException when the input is not valid Base64.
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = keyArray;
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
        cTransform.Dispose();
        rijndael.Clear();

        return Encoding.UTF8.GetString(resultArray);
    }
}
