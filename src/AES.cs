using System;
using System.Security.Cryptography;
using System.Text;
public class AES
{
    public static string AESKey = "5283047196403817";

    public static string Encrypt(string toEncrypt)
    {
        if (toEncrypt == null)
        {
            return string.Empty;
        }
        byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(AESKey);
        byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateEncryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        cTransform.Dispose();
        rDel.Clear();

        return Convert.ToBase64String(resultArray, 0, resultArray.Length);
    }

    public static string Decrypt(string toDecrypt)
    {
        if (toDecrypt == null)
        {
            return string.Empty;
        }

        byte[] keyArray = System.Text.Encoding.UTF8.GetBytes(AESKey);
        byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rDel.CreateDecryptor();
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        cTransform.Dispose();
        rDel.Clear();

        return System.Text.Encoding.UTF8.GetString(resultArray);
    }
}
