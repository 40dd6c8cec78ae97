/*
 * Encrypts strings with AES into Base64 and decrypts them back, deriving both the key and the IV
 * from the passphrase with PBKDF2, so the same passphrase on both sides produces a matching
 * cipher. Text is converted to and from UTF-16 bytes. Any exception in either direction returns an
 * empty string instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace bravivan.shared.security;

public class AES : ICryptography
{
    public string Encrypt(string plainText, string passPhrase)
    {
        try
        {
            var plainTextBytes = Encoding.Unicode.GetBytes(plainText);

            using var aesAlg = Aes.Create();
            // One derivation object supplies the 32-byte key and then the next 16 bytes as the IV,
            // so Decrypt must request them in this same order and sizes.
            var key = new Rfc2898DeriveBytes(passPhrase, [0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00]);
            aesAlg.Key = key.GetBytes(32);
            aesAlg.IV = key.GetBytes(16);
            using var encryptor = aesAlg.CreateEncryptor();
            
            using var ms = new MemoryStream();
            using (Stream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
            {
                cs.Write(plainTextBytes, 0, plainTextBytes.Length);
                // Closing flushes the final padded block into ms, which must happen before ToArray
                // is read.
                cs.Close();
            }
            plainText = Convert.ToBase64String(ms.ToArray());
        }
        catch (Exception)
        {
            return string.Empty;
        }
        return plainText;
    }

    public string Decrypt(string cipherText, string passPhrase)
    {
        try
        { 
            // Base64 never contains spaces, so any space is turned back into '+' before decoding.
            cipherText = cipherText.Replace(" ", "+");
            var cipherTextBytes = Convert.FromBase64String(cipherText);

            using var aesAlg = Aes.Create();
            var key = new Rfc2898DeriveBytes(passPhrase, [0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00]);
            aesAlg.Key = key.GetBytes(32);
            aesAlg.IV = key.GetBytes(16);
            using var decryptor = aesAlg.CreateDecryptor();
            
            using var ms = new MemoryStream();
            using (Stream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
            {
                cs.Write(cipherTextBytes, 0, cipherTextBytes.Length);
                cs.Close();
            }
            cipherText = Encoding.Unicode.GetString(ms.ToArray());
        }
        catch (Exception)
        {
            return string.Empty;
        }
        return cipherText;
    }
}
