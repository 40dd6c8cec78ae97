/*
 * Encrypts strings to AES ciphertext bytes and back, using the Aes defaults for mode and padding.
 * GetEncryptedText and GetPlainText take the key and IV from SystemConstants as UTF-8 bytes, so
 * both directions must use the same constant pair. The lower-level methods accept any key and IV
 * the caller supplies.
 */
using bravivan.mobile;
using System.Security.Cryptography;
using System.Text;

public class EncryptionHelper
{
    public static byte[] EncryptStringToBytes_Aes(string plainText, byte[] key, byte[] iv)
    {
        // An empty string is rejected the same way as null, with ArgumentNullException, so empty
        // text cannot be encrypted.
        if (plainText == null || plainText.Length <= 0)
        {
            throw new ArgumentNullException("plainText");
        }
        if (key == null || key.Length == 0)
        {
            throw new ArgumentNullException("key");
        }
        if (iv == null || iv.Length == 0)
        {
            throw new ArgumentNullException("iv");
        }
        byte[] encrypted;
        using (Aes aesAlg = Aes.Create())
        {
            // The Aes setters check sizes: the key must be 16, 24 or 32 bytes and the IV 16 bytes,
            // otherwise a CryptographicException is thrown. For example, a 32-byte key selects
            // AES-256.
            aesAlg.Key = key;
            aesAlg.IV = iv;
            ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);
            using (var msEncrypt = new MemoryStream())
            {
                // The writer and CryptoStream are disposed before ToArray runs, which flushes the
                // final padded block into the memory stream. Reading the array inside this inner
                // using would miss that block.
                using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                using (var swEncrypt = new StreamWriter(csEncrypt))
                {
                    swEncrypt.Write(plainText);
                }
                encrypted = msEncrypt.ToArray();
            }
        }
        return encrypted;
    }

    public static string DecryptStringFromBytes_Aes(byte[] cipherText, byte[] key, byte[] iv)
    {
        // Empty ciphertext is rejected up front; with the default padding, any valid output is at
        // least one block long.
        if (cipherText == null || cipherText.Length == 0)
        {
            throw new ArgumentNullException("cipherText");
        }
        if (key == null || key.Length == 0)
        {
            throw new ArgumentNullException("key");
        }
        if (iv == null || iv.Length == 0)
        {
            throw new ArgumentNullException("iv");
        }
        string plaintext = null;
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.Key = key;
            aesAlg.IV = iv;
            ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);
            using (var msDecrypt = new MemoryStream(cipherText))
            using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
            using (var srDecrypt = new StreamReader(csDecrypt))
            {
                // StreamReader decodes as UTF-8 by default, matching the StreamWriter default on
                // the encrypt side. A wrong key usually makes padding removal throw a
                // CryptographicException here.
                plaintext = srDecrypt.ReadToEnd();
            }
        }
        return plaintext;
    }
    public static byte[] GetKey()
    {
        // The key is the UTF-8 encoding of the constant, so each non-ASCII character adds more
        // than one byte to the key length.
        return Encoding.UTF8.GetBytes(SystemConstants.EncryptionKey);
    }

    public static byte[] GetIv()
    {
        return Encoding.UTF8.GetBytes(SystemConstants.Iv);

    }
    public static string GetPlainText(byte[] encryptedText)
    {
        byte[] key = GetKey();
        byte[] iv = GetIv();
        return DecryptStringFromBytes_Aes(encryptedText, key, iv);
    }
    public static byte[] GetEncryptedText(string plainText)
    {
        byte[] key = GetKey();
        byte[] iv = GetIv();
        return EncryptStringToBytes_Aes(plainText, key, iv);
    }
}
