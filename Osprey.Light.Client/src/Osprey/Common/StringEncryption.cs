/*
 * Encrypts strings into Base64 tokens and back with BouncyCastle AES-GCM under one built-in
 * password. EncryptString appends a fixed padding block to the UTF-8 bytes and picks a random
 * 12-byte nonce. PerformEncrypt then returns the ciphertext and a 16-byte tag, and the token is
 * laid out as ciphertext, tag, nonce. DecryptString splits a token the same way, and
 * PerformDecrypt rejoins ciphertext and tag so the tag can be checked. Both directions get the
 * same 32-byte key from GetKey.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace Osprey.Common {
public class StringEncryption {
	private const int AesGcmNonceByteSizesMaxSize = 12;
	private const int AesGcmTagByteSizesMaxSize = 16;

	/// <summary>
	/// Parses two characters at a time as base 16, because the constant passed here is 16, so
	/// "bd32" gives 0xBD, 0x32. An odd-length string throws on its last single character.
	/// </summary>
	public static byte[] StringToByteArray(string hex) {
		return Enumerable.Range(0, hex.Length).Where(x => x % 2 == 0).Select(x => Convert.ToByte(hex.Substring(x, 2), AesGcmTagByteSizesMaxSize)).ToArray();
	}

	private static readonly SecureString _internalPass = new NetworkCredential("", @"REPLACE_WITH_INTERNAL_PASSWORD").SecurePassword;

	private static readonly byte[] _padding = StringToByteArray("bd3272649d1b448bb9cce133479e5448");

	public static string EncryptString(string updatedPassword) {
		var passwordData = Encoding.UTF8.GetBytes(updatedPassword);
		var updatedPasswordWithPadding = new byte[passwordData.Length + _padding.Length];
		for(var passIndex = 0; passIndex < passwordData.Length; passIndex++) {
			updatedPasswordWithPadding[passIndex] = passwordData[passIndex];
		}
		for(var paddingIndex = 0; paddingIndex < _padding.Length; paddingIndex++) {
			updatedPasswordWithPadding[passwordData.Length + paddingIndex] = _padding[paddingIndex];
		}

		// Example size: a 5-byte input plus 16 padding bytes gives 21 ciphertext bytes, so
		// totalData is 21 + 16 tag + 12 nonce = 49 bytes.
		var totalData = new byte[passwordData.Length + _padding.Length + AesGcmTagByteSizesMaxSize + AesGcmNonceByteSizesMaxSize];
		var nonce = new byte[AesGcmNonceByteSizesMaxSize];
		// A new random nonce on each call makes the same input encrypt to a different token each
		// time.
		RandomNumberGenerator.Create().GetBytes(nonce);

		var aesGcmCryptor = GetAesGcmCryptor();
		PerformEncrypt(aesGcmCryptor, nonce, updatedPasswordWithPadding, out var ciphertext, out var tag);
		for(var cipherIndex = 0; cipherIndex < ciphertext.Length; cipherIndex++) {
			totalData[cipherIndex] = ciphertext[cipherIndex];
		}
		for(var tagIndex = 0; tagIndex < tag.Length; tagIndex++) {
			totalData[ciphertext.Length + tagIndex] = tag[tagIndex];
		}
		for(var nonceIndex = 0; nonceIndex < nonce.Length; nonceIndex++) {
			totalData[ciphertext.Length + AesGcmTagByteSizesMaxSize + nonceIndex] = nonce[nonceIndex];
		}

		return Convert.ToBase64String(totalData);
	}

	/// <summary>
	/// Returns false with null plaintext for null or empty input and for any exception, such as
	/// invalid Base64, a token under 28 bytes (negative array size) or a tag mismatch. On success
	/// the output is raw bytes, not a string.
	/// </summary>
	public static bool DecryptString(string base64CipherWithPaddingTagNonce, out byte[] plaintext) {
		if(string.IsNullOrEmpty(base64CipherWithPaddingTagNonce)) {
			plaintext = null;
			return false;
		}

		try {
			var totalData = Convert.FromBase64String(base64CipherWithPaddingTagNonce);
			var ciphertext = new byte[totalData.Length - AesGcmTagByteSizesMaxSize - AesGcmNonceByteSizesMaxSize];
			var nonce = new byte[AesGcmNonceByteSizesMaxSize];
			var tag = new byte[AesGcmTagByteSizesMaxSize];

			for(var cipherIndex = 0; cipherIndex < ciphertext.Length; cipherIndex++) {
				ciphertext[cipherIndex] = totalData[cipherIndex];
			}

			for(var tagIndex = 0; tagIndex < tag.Length; tagIndex++) {
				tag[tagIndex] = totalData[ciphertext.Length + tagIndex];
			}

			for(var nonceIndex = 0; nonceIndex < nonce.Length; nonceIndex++) {
				nonce[nonceIndex] = totalData[ciphertext.Length + AesGcmTagByteSizesMaxSize + nonceIndex];
			}

			var aesGcmCryptor = GetAesGcmCryptor();
			PerformDecrypt(aesGcmCryptor, nonce, ciphertext, tag, out var deciphertextWithPadding);

			// Drops the trailing 16 bytes that EncryptString appended.
			plaintext = new byte[deciphertextWithPadding.Length - _padding.Length];
			for(var index = 0; index < plaintext.Length; index++) {
				plaintext[index] = deciphertextWithPadding[index];
			}
			return true;
		} catch {
			plaintext = null;
			return false;
		}
	}

	private static byte[] GetKey(SecureString initialKey) {
		const int keySize = 32;

		// Repeats the password's UTF-8 bytes cyclically to fill 32 bytes, so a 10-byte password
		// gives bytes 0-9 three times, then 0-1. An empty password makes the modulo divide by
		// zero.
		var keyAsBytes = new UTF8Encoding(false).GetBytes(new NetworkCredential("", initialKey).Password);
		var keyExtended = new byte[keySize];
		for(var index = 0; index < keySize; index++) {
			keyExtended[index] = keyAsBytes[index % keyAsBytes.Length];
		}
		return keyExtended;
	}

	private static void PerformDecrypt(GcmBlockCipher cipher, byte[] nonce, byte[] ciphertextWithPadding, byte[] tag, out byte[] plaintextWithPadding) {
		try {
			var key = GetKey(_internalPass);

			cipher.Init(false, new AeadParameters(new KeyParameter(key), AesGcmTagByteSizesMaxSize * 8, nonce));
			// BouncyCastle GCM decryption expects the tag directly after the ciphertext.
			var ciphertextWithPaddingAndTag = new byte[ciphertextWithPadding.Length + tag.Length];
			for(var cipherIndex = 0; cipherIndex < ciphertextWithPadding.Length; cipherIndex++) {
				ciphertextWithPaddingAndTag[cipherIndex] = ciphertextWithPadding[cipherIndex];
			}
			for(var tagIndex = 0; tagIndex < AesGcmTagByteSizesMaxSize; tagIndex++) {
				ciphertextWithPaddingAndTag[ciphertextWithPadding.Length + tagIndex] = tag[tagIndex];
			}

			plaintextWithPadding = new byte[cipher.GetOutputSize(ciphertextWithPaddingAndTag.Length)];
			var decryptLength = cipher.ProcessBytes(ciphertextWithPaddingAndTag, 0, ciphertextWithPaddingAndTag.Length, plaintextWithPadding, 0);
			// DoFinal checks the tag and throws on any mismatch of key, nonce or data. The catch
			// rethrows this as a plain Exception, which DecryptString turns into false.
			cipher.DoFinal(plaintextWithPadding, decryptLength);
		} catch(Exception e) {
			throw new Exception($"Failed to decrypt {e}");
		}
	}

	private static void PerformEncrypt(GcmBlockCipher cipher, byte[] nonce, byte[] plaintextWithPadding, out byte[] ciphertextWithPadding, out byte[] tag) {
		var key = GetKey(_internalPass);
		tag = new byte[AesGcmTagByteSizesMaxSize];
		RandomNumberGenerator.Create().GetBytes(tag);

		cipher.Init(true, new AeadParameters(new KeyParameter(key), AesGcmTagByteSizesMaxSize * 8, nonce));
		ciphertextWithPadding = new byte[plaintextWithPadding.Length];
		// When encrypting, GetOutputSize includes the 16-byte tag, so tempData holds the
		// ciphertext and then the tag. Only the plaintext-length prefix is copied out below.
		var tempData = new byte[cipher.GetOutputSize(plaintextWithPadding.Length)];
		var encryptLength = cipher.ProcessBytes(plaintextWithPadding, 0, plaintextWithPadding.Length, tempData, 0);
		cipher.DoFinal(tempData, encryptLength);

		// GetMac returns the tag computed by DoFinal, the same bytes that end tempData.
		tag = cipher.GetMac();
		for(var cipherIndex = 0; cipherIndex < ciphertextWithPadding.Length; cipherIndex++) {
			ciphertextWithPadding[cipherIndex] = tempData[cipherIndex];
		}
	}

	private static GcmBlockCipher GetAesGcmCryptor() {
		var cipher = new GcmBlockCipher(new AesEngine());
		return cipher;
	}
}
}
