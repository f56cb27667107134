/*
 * Encrypts strings with AES-GCM under a key derived from a built-in password, and decrypts them
 * back to bytes. EncryptString appends a fixed padding block and encrypts with a fresh random
 * 12-byte nonce and a 16-byte tag. It returns the ciphertext, tag and nonce, in that order, as
 * Base64. DecryptString splits that same layout, verifies and decrypts it, then drops the padding.
 * Both paths build a new cryptor per call through GetAesGcmCryptor, which stretches the shared
 * password to a 32-byte key.
 */
using System;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;

using static GSF.StringExtensions;

namespace Osprey.Common;

public class StringEncryption
{
    #region [ Static ]

    #region [ Properties ]

    #endregion

    #region [ Methods ]

    /// <summary>
    /// For an N-byte UTF-8 input and P padding bytes, the result is N+P+28 bytes before Base64, so
    /// a 5-byte input gives 33+P bytes.
    /// </summary>
    public static string EncryptString(string updatedPassword)
    {
        byte[] updatedPasswordBytes = Encoding.UTF8.GetBytes(updatedPassword);
        byte[] paddedPasswordBytes = new byte[updatedPasswordBytes.Length + _padding.Length];

        for (int i = 0; i < updatedPasswordBytes.Length; i++)
        {
            paddedPasswordBytes[i] = updatedPasswordBytes[i];
        }

        for (int i = 0; i < _padding.Length; i++)
        {
            paddedPasswordBytes[updatedPasswordBytes.Length + i] = _padding[i];
        }

        byte[] ciphertext = new byte[updatedPasswordBytes.Length + _padding.Length];
        byte[] combinedCiphertext = new byte[updatedPasswordBytes.Length + _padding.Length + AesGcm.TagByteSizes.MaxSize + AesGcm.NonceByteSizes.MaxSize];
        byte[] nonce = new byte[AesGcm.NonceByteSizes.MaxSize];
        byte[] tag = new byte[AesGcm.TagByteSizes.MaxSize];

        // A new random nonce on each call means the same input encrypts to a different string
        // every time.
        RandomNumberGenerator.Create().GetBytes(nonce);
        GetAesGcmCryptor().Encrypt(nonce, paddedPasswordBytes, ciphertext, tag, associatedData: null);

        for (int i = 0; i < ciphertext.Length; i++)
            combinedCiphertext[i] = ciphertext[i];

        for (int i = 0; i < tag.Length; i++)
            combinedCiphertext[ciphertext.Length + i] = tag[i];

        for (int i = 0; i < nonce.Length; i++)
            combinedCiphertext[ciphertext.Length + AesGcm.TagByteSizes.MaxSize + i] = nonce[i];

        return Convert.ToBase64String(combinedCiphertext);
    }

    /// <summary>
    /// Returns false with null plaintext on null input or when tag verification fails, and the
    /// layout must match EncryptString exactly.
    /// </summary>
    public static bool DecryptString(string base64CipherWithPaddingTagNonce, out byte[] plaintext)
    {
        if (base64CipherWithPaddingTagNonce is null)
        {
            plaintext = null;
            return false;
        }

        // Malformed Base64 throws here, outside the try, rather than returning false.
        byte[] combinedCiphertext = Convert.FromBase64String(base64CipherWithPaddingTagNonce);
        byte[] paddedPasswordBytes = new byte[combinedCiphertext.Length - AesGcm.TagByteSizes.MaxSize - AesGcm.NonceByteSizes.MaxSize];
        byte[] ciphertext = new byte[combinedCiphertext.Length - AesGcm.TagByteSizes.MaxSize - AesGcm.NonceByteSizes.MaxSize];
        byte[] nonce = new byte[AesGcm.NonceByteSizes.MaxSize];
        byte[] tag = new byte[AesGcm.TagByteSizes.MaxSize];

        for (int i = 0; i < ciphertext.Length; i++)
        {
            ciphertext[i] = combinedCiphertext[i];
        }

        for (int i = 0; i < tag.Length; i++)
        {
            tag[i] = combinedCiphertext[ciphertext.Length + i];
        }

        for (int i = 0; i < nonce.Length; i++)
        {
            nonce[i] = combinedCiphertext[ciphertext.Length + AesGcm.TagByteSizes.MaxSize + i];
        }

        try
        {
            // Decrypt throws when the tag does not match the key, nonce and ciphertext, and the
            // catch turns that into a false result.
            GetAesGcmCryptor().Decrypt(nonce, ciphertext, tag, paddedPasswordBytes);

            // The trailing padding bytes are dropped by length only, and their content is not
            // compared.
            plaintext = new byte[paddedPasswordBytes.Length - _padding.Length];

            for (int i = 0; i < plaintext.Length; i++)
                plaintext[i] = paddedPasswordBytes[i];

            return true;
        }
        catch
        {
            plaintext = null;
            return false;
        }
    }

    /// <summary>
    /// Repeats the UTF-8 bytes of the password cyclically to fill 32 bytes, so a 10-byte password
    /// gives finalKey[31] = keyBytes[1], while an empty password would divide by zero.
    /// </summary>
    private static byte[] GetKey(SecureString initialKey)
    {
        int keySize = 32;
        byte[] keyBytes = Encoding.UTF8.GetBytes(initialKey.ToUnsecureString());
        byte[] finalKey = new byte[keySize];

        for (int i = 0; i < keySize; i++)
        {
            finalKey[i] = keyBytes[i % keyBytes.Length];
        }
        return finalKey;
    }

    private static AesGcm GetAesGcmCryptor()
    {
        return new AesGcm(GetKey(_internalPass), AesGcm.TagByteSizes.MaxSize);
    }

    private static AesCcm GetAesCcmCryptor()
    {
        return new AesCcm(GetKey(_internalPass));
    }

    private static SecureString _internalPass = new NetworkCredential("", "<internal-password>").SecurePassword;
    private static byte[] _padding = Org.BouncyCastle.Utilities.Encoders.Hex.Decode("bd3272649d1b448bb9cce133479e5448");

    #endregion

    #endregion

    #region [ Instance ]


    #region [ Constructors ]

    #endregion

    #region [ Destructors ]

    #endregion

    #region [ Operators ]

    #endregion

    #region [ Properties ]

    #endregion
    
    #region [ Methods ]

    #endregion

    #endregion
}
