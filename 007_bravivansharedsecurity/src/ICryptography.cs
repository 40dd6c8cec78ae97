/*
 * Contract for passphrase-based string encryption and decryption, implemented by AES.
 */
namespace bravivan.shared.security;

public interface ICryptography
{
    string Encrypt(string plainText, string passPhrase);
    string Decrypt(string cipherText, string passPhrase);
}
