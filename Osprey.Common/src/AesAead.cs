using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace Osprey.Common
{
	/// <summary>
	/// net48 has no AesGcm class: AES-GCM through BouncyCastle, with the members StringEncryption calls
	/// (ciphertext, tag and nonce kept apart as in System.Security.Cryptography.AesGcm).
	/// </summary>
	internal sealed class AesGcm
	{
		public static KeySizes NonceByteSizes { get; } = new KeySizes(12, 12, 1);
		public static KeySizes TagByteSizes { get; } = new KeySizes(12, 16, 1);

		private readonly byte[] _key;
		private readonly int _tagSizeInBytes;

		public AesGcm(byte[] key, int tagSizeInBytes)
		{
			// Copy the key so changes the caller later makes to its array don't reach this
			// instance.
			_key = (byte[])key.Clone();
			_tagSizeInBytes = tagSizeInBytes;
		}

		public void Encrypt(byte[] nonce, byte[] plaintext, byte[] ciphertext, byte[] tag, byte[] associatedData = null)
		{
			var cipher = new GcmBlockCipher(new AesEngine());
			cipher.Init(true, new AeadParameters(new KeyParameter(_key), _tagSizeInBytes * 8, nonce, associatedData));
			var output = new byte[cipher.GetOutputSize(plaintext.Length)];
			var length = cipher.ProcessBytes(plaintext, 0, plaintext.Length, output, 0);
			cipher.DoFinal(output, length);
			// BouncyCastle writes the tag right after the ciphertext: a 20-byte plaintext with a
			// 16-byte tag gives 36 bytes, 0-19 ciphertext and 20-35 tag.
			Buffer.BlockCopy(output, 0, ciphertext, 0, plaintext.Length);
			Buffer.BlockCopy(output, plaintext.Length, tag, 0, _tagSizeInBytes);
		}

		public void Decrypt(byte[] nonce, byte[] ciphertext, byte[] tag, byte[] plaintext, byte[] associatedData = null)
		{
			var cipher = new GcmBlockCipher(new AesEngine());
			// Tag length comes from the tag passed in, not the size given to the constructor.
			cipher.Init(false, new AeadParameters(new KeyParameter(_key), tag.Length * 8, nonce, associatedData));
			// BouncyCastle reads ciphertext and tag as one input with the tag last, so rejoin
			// them.
			var input = new byte[ciphertext.Length + tag.Length];
			Buffer.BlockCopy(ciphertext, 0, input, 0, ciphertext.Length);
			Buffer.BlockCopy(tag, 0, input, ciphertext.Length, tag.Length);
			var output = new byte[cipher.GetOutputSize(input.Length)];
			try
			{
				var length = cipher.ProcessBytes(input, 0, input.Length, output, 0);
				cipher.DoFinal(output, length);
			}
			catch (InvalidCipherTextException ex)
			{
				throw new CryptographicException("The computed authentication tag did not match the input authentication tag.", ex);
			}
			Buffer.BlockCopy(output, 0, plaintext, 0, plaintext.Length);
		}
	}

	/// <summary>
	/// net48 has no AesCcm class: the keyed AES-CCM cipher of BouncyCastle (StringEncryption only constructs it).
	/// </summary>
	internal sealed class AesCcm
	{
		private readonly KeyParameter _key;

		public AesCcm(byte[] key)
		{
			_key = new KeyParameter(key);
		}
	}
}
