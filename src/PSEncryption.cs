using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Security.Cryptography;

/// <summary>
/// Rijndael in CBC mode with a key derived from a passphrase. Ciphertext is passed around as
/// Base64.
/// </summary>
public class PSEncryption {
    /// <summary>
    /// The two-argument overloads use these. Changing either value makes existing ciphertext
    /// undecryptable.
    /// </summary>
    static string sDefaultSalt = "SALT_PLACEHOLDER";
    /// <summary>
    /// The IV is taken as ASCII bytes and must be 16 characters to match the default 128-bit block,
    /// or CreateEncryptor throws.
    /// </summary>
    static string sDefaultInit = "IV_PLACEHOLDER16";

    public static string Encrypt(string sData, string sKey) {
        // SHA1, 2 iterations and a 256-bit key. Decrypt must use exactly the same values.
        return Encrypt(sData, sKey, sDefaultSalt, "SHA1", 2, sDefaultInit, 256);
    }

    public static string Decrypt(string sData, string sKey) {
        return Decrypt(sData, sKey, sDefaultSalt, "SHA1", 2, sDefaultInit, 256);
    }

    public static string Encrypt(string plainText,
                                    string passPhrase,
                                    string saltValue,
                                    string hashAlgorithm,
                                    int passwordIterations,
                                    string initVector,
                                    int keySize) {
        // Convert strings into byte arrays.
        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
        // Text is encoded as UTF-8 but salt and IV as ASCII, so non-ASCII characters in those
        // become '?'.
        byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

        // Generate the key from the key string.
        PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,
            saltValueBytes, hashAlgorithm, passwordIterations);
        // 256 / 8 gives 32 key bytes. Rijndael accepts only 128, 192 or 256.
        byte[] keyBytes = password.GetBytes(keySize / 8);

        // Create uninitialized Rijndael encryption object.
        RijndaelManaged symmetricKey = new RijndaelManaged();

        // Set encryption mode to Cipher Block Chaining (CBC).
        symmetricKey.Mode = CipherMode.CBC;

        // Generate encryptor from the existing key bytes and initialization vector.
        ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

        // Define cipher stream for encryption.
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream,
            encryptor, CryptoStreamMode.Write);

        // Encrypt data.
        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
        // Writes the padded last block. Without this, ToArray misses the trailing bytes. With
        // default PKCS7 padding, 5 input bytes become 16 bytes (24 Base64 characters), and 16
        // input bytes become 32.
        cryptoStream.FlushFinalBlock();

        // Retrieve encrypted data.
        byte[] cipherTextBytes = memoryStream.ToArray();

        // Release resources.
        memoryStream.Close();
        cryptoStream.Close();

        // Convert encrypted data into a base64-encoded string.
        string cipherText = Convert.ToBase64String(cipherTextBytes);

        return cipherText;
    }

    public static string Decrypt(string cipherText,
                                    string passPhrase,
                                    string saltValue,
                                    string hashAlgorithm,
                                    int passwordIterations,
                                    string initVector,
                                    int keySize) {
        // Convert strings defining encryption key characteristics into byte arrays.
        byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
        byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);

        // Convert our ciphertext into a byte array.
        byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

        // First, we must create a password, from which the key will be generated.
        PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase,
            saltValueBytes, hashAlgorithm, passwordIterations);

        // Use the password to generate pseudo-random bytes for the encryption key.
        byte[] keyBytes = password.GetBytes(keySize / 8);

        // Create uninitialized Rijndael encryption object.
        RijndaelManaged symmetricKey = new RijndaelManaged();

        // It is reasonable to set encryption mode 
        // to Cipher Block Chaining (CBC).
        symmetricKey.Mode = CipherMode.CBC;

        // Generate decryptor from the existing key bytes and initialization vector.
        ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

        // Define memory stream which will be used to hold encrypted data.
        MemoryStream memoryStream = new MemoryStream(cipherTextBytes);

        // Define cipher stream for decryption.
        CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

        // Since we do not know how large the ciphertext will be ahead of time, we create a
        // byte array that is the same length as the ciphertext (often a bit larger).
        byte[] plainTextBytes = new byte[cipherTextBytes.Length];

        // Decrypt our data: Read may return less than all of it at a time.
        int decryptedByteCount = 0;
        int readByteCount;
        // Reads until Read returns 0. A buffer the size of the ciphertext is enough because
        // padding makes the plaintext strictly shorter. A wrong key or IV usually throws
        // CryptographicException at the final block.
        while ((readByteCount = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
            decryptedByteCount += readByteCount;

        // Release resources.
        memoryStream.Close();
        cryptoStream.Close();

        // Convert decrypted data into a string.
        string plainText = Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);

        return plainText;
    }
}
