using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encrypts the licence fields that the application stores and exchanges with the licence
/// service: TripleDES keyed by a hash of the GUIDKey setting, as Base64 text.
/// </summary>
public class clsEncryptionDecryption : IDisposable
{
    private static TripleDESCryptoServiceProvider CreateProvider()
    {
        TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
        byte[] hash = new SHA256Managed().ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["GUIDKey"] ?? ""));
        byte[] key = new byte[24];
        byte[] iv = new byte[8];
        Array.Copy(hash, key, 24);
        Array.Copy(hash, 24, iv, 0, 8);
        des.Key = key;
        des.IV = iv;
        return des;
    }

    public string GetEncrypt(string plainText)
    {
        if (string.IsNullOrEmpty(plainText))
        {
            return string.Empty;
        }
        using (TripleDESCryptoServiceProvider des = CreateProvider())
        {
            byte[] bytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
        }
    }

    /// <summary>Empty text, or text that is not this class's encryption, gives an empty string.</summary>
    public string GetDecrypt(string encryptedText)
    {
        if (string.IsNullOrEmpty(encryptedText))
        {
            return string.Empty;
        }
        try
        {
            using (TripleDESCryptoServiceProvider des = CreateProvider())
            {
                byte[] bytes = Convert.FromBase64String(encryptedText);
                return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
        catch (FormatException)
        {
            return string.Empty;
        }
        catch (CryptographicException)
        {
            return string.Empty;
        }
    }

    public void Dispose()
    {
    }
}
