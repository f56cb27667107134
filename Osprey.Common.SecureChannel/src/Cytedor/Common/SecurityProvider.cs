using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace Osprey.Common
{
	/// <summary>
	/// Credential encoding/decoding and session encoding/decoding for Osprey Communications Gateway. Also provides message authentication.
	/// </summary>
	public class SecurityProvider
	{
		/// <summary>
		/// Challenge random number generator
		/// </summary>
		private static readonly RandomNumberGenerator _random = RandomNumberGenerator.Create();

		/// <summary>
		/// The AES block size.
		/// </summary>
		public const int BlockSize = 16;

		/// <summary>
		/// The AES key size.
		/// </summary>
		public const int KeySize = 32;

		/// <summary>  
		/// The number of iterations for the key derivation routine
		/// </summary>
		private const int KeyDerivationIterationCount = 4096;

		public enum Role
		{
			Meter,
			Service
		}

		/// <summary>
		/// Current session key.
		/// </summary>
		private byte[] _sessionKey;

		private Role _role;

		/// <summary>
		/// Crypto algoritm (AES) used.
		/// </summary>
		private static readonly Aes _cryptoAlgorithm;

		/// <summary>
		/// Password salt used.
		/// </summary>
		private static readonly byte[] _passwordSalt;

		/// <summary>
		/// The initialization vector used.
		/// </summary>
		private static readonly byte[] _initializationVector;

		public SecurityProvider()
		{
		}

		static SecurityProvider()
		{
			// Password salt
			_passwordSalt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
			_initializationVector = new byte[SecurityProvider.BlockSize];

			// Crypto algorithm
			_cryptoAlgorithm = Aes.Create();
			_cryptoAlgorithm.Padding = PaddingMode.PKCS7;
			_cryptoAlgorithm.Mode = CipherMode.CBC;
		}

		public SecurityProvider(byte[] encKey, byte[] keyPart1, byte[] keyPart2, Role role)
		{
			byte[] bytes = new byte[SecurityProvider.KeySize];
			keyPart1.CopyTo(bytes, 0);
			keyPart2.CopyTo(bytes, SecurityProvider.BlockSize);

			_sessionKey = new byte[SecurityProvider.KeySize];
			Array.Copy(CreateEncryptor(encKey, _initializationVector).TransformFinalBlock(bytes, 0, bytes.Length), _sessionKey, SecurityProvider.KeySize);
			_role = role;
		}


		/// <summary>
		/// Create credential challenge request.
		/// </summary>
		/// <param name="meterPassKey">Meter password key.</param>
		/// <param name="meterSerialNumber">Meter serial number.</param>
		public byte[] CreateCredentialChallenge(byte[] meterPassKey, string meterSerialNumber)
		{
			using (BinaryWriter bw = new BinaryWriter(new MemoryStream()))
			{
				if (_role == SecurityProvider.Role.Meter)
				{
					bw.Write((Int16)meterPassKey.Length);
					bw.Write(meterPassKey); // Password key
					bw.Write((Int16)Encoding.ASCII.GetByteCount(meterSerialNumber)); // Serial number length
					bw.Write(Encoding.ASCII.GetBytes(meterSerialNumber)); // Serial number
				}
				else
				{
					bw.Write((Int16)Encoding.ASCII.GetByteCount(meterSerialNumber)); // Serial number length
					bw.Write(Encoding.ASCII.GetBytes(meterSerialNumber)); // Serial number
					bw.Write((Int16)meterPassKey.Length);
					bw.Write(meterPassKey); // Password key
				}

				bw.Flush();

				byte[] bytes = ((MemoryStream)bw.BaseStream).ToArray();
				return CreateEncryptor(_sessionKey, _initializationVector).TransformFinalBlock(bytes, 0, bytes.Length);
			}
		}

		public static byte[] EncodeSerialnumber(string SerialNumber, byte[] challange, byte[] fleetPassword)
		{
			using (BinaryWriter bw = new BinaryWriter(new MemoryStream()))
			{
				bw.Write(SerialNumber);
				bw.Flush();

				bw.Write(challange); // Challange

				byte[] bytes = ((MemoryStream)bw.BaseStream).ToArray();
				return CreateEncryptor(fleetPassword, _initializationVector).TransformFinalBlock(bytes, 0, bytes.Length);
			}
		}

		public static void DecodeSerialNumber(byte[] snHat, byte[] fleetPassword, out string serialNumber, out byte[] challange)
		{
			using (BinaryReader br = new BinaryReader(new MemoryStream(CreateDecryptor(fleetPassword, _initializationVector).TransformFinalBlock(snHat, 0, snHat.Length))))
			{
				serialNumber = br.ReadString();
				challange = br.ReadBytes((int)(br.BaseStream.Length - br.BaseStream.Position));
			}
		}
		/// <summary>
		/// Recover password and serial number.
		/// </summary>
		/// <param name="credentialChallenge">Credential challenge.</param>
		public Tuple<byte[], string> RecoverCredentials(byte[] credentialChallenge)
		{
			ICryptoTransform decryptor = CreateDecryptor(_sessionKey, _initializationVector);
			byte[] decryptedChallenge;
			try
			{
				decryptedChallenge = decryptor.TransformFinalBlock(credentialChallenge, 0, credentialChallenge.Length);
			}
			catch
			{
				throw new System.Exception("The domain credentials are invalid");
			}

			using (BinaryReader br = new BinaryReader(new MemoryStream(decryptedChallenge)))
			{
				byte[] meterPasskey = null;
				string meterSerialNumber = string.Empty;
				if (_role == SecurityProvider.Role.Meter)
				{
					meterSerialNumber = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt16()));
					meterPasskey = br.ReadBytes(br.ReadInt16());
				}
				else
				{
					meterPasskey = br.ReadBytes(br.ReadInt16());
					meterSerialNumber = Encoding.ASCII.GetString(br.ReadBytes(br.ReadInt16()));
				}

				return new Tuple<byte[], string>(meterPasskey, meterSerialNumber);
			}
		}


		/// <summary>
		/// Create encryptor for key.
		/// </summary>
		public ICryptoTransform CreateEncryptor()
		{
			return CreateEncryptor(_sessionKey, _initializationVector);
		}

		/// <summary>
		/// Encrypt data using a particular key 
		/// </summary>
		/// <param name="key">Current key</param>
		/// <param name="clearText">Clear text data to encrypt.</param>
		/// <returns>Encrypted data</returns>
		public static int Encrypt(byte[] key, byte[] clearText, int length, byte[] outputBuffer, int outputOffset)
		{
			SecurityProvider sp = new SecurityProvider();
			sp._sessionKey = key;
			return sp.Encrypt(clearText, 0, length, outputBuffer, outputOffset);
		}

		/// <summary>
		/// Encrypt data.
		/// </summary>
		/// <param name="clearText">Clear text data to encrypt.</param>
		/// <returns>
		/// Encrypted data
		/// </returns>
		public int Encrypt(byte[] clearText, int offset, int length, byte[] outputBuffer, int outputOffset)
		{
			ICryptoTransform encryptor = CreateEncryptor(_sessionKey, _initializationVector);
			int totalCryptoTransformedBytes = 0;
			int cryptoTransformedBytes;

			for (int inputIndex = 0; inputIndex < length; )
			{
				if (inputIndex + SecurityProvider.BlockSize >= length)
				{
					byte[] tempOutputBuffer = encryptor.TransformFinalBlock(clearText, offset + inputIndex, length - inputIndex);
					cryptoTransformedBytes = tempOutputBuffer.Length;

					Array.Copy(tempOutputBuffer, 0, outputBuffer, inputIndex + outputOffset, cryptoTransformedBytes);
				}
				else
				{
					cryptoTransformedBytes = encryptor.TransformBlock(clearText, offset + inputIndex, SecurityProvider.BlockSize, outputBuffer, inputIndex + outputOffset);
				}

				inputIndex += cryptoTransformedBytes;
				totalCryptoTransformedBytes += cryptoTransformedBytes;
			}

			return totalCryptoTransformedBytes;
		}

		/// <summary>
		/// Encrypt data.
		/// </summary>
		/// <param name="clearText">Clear text data to encrypt.</param>
		/// <returns>
		/// Encrypted data
		/// </returns>
		public byte[] Encrypt(byte[] clearText, int offset, int length)
		{
			return CreateEncryptor(_sessionKey, _initializationVector).TransformFinalBlock(clearText, offset, length);
		}

		/// <summary>
		/// Encrypt data.
		/// </summary>
		/// <param name="clearText">Clear text data to encrypt.</param>
		/// <returns>
		/// Encrypted data
		/// </returns>
		public byte[] Encrypt(byte[] clearText)
		{
			return this.Encrypt(clearText, 0, clearText.Length);
		}

		/// <summary>
		/// Create decryptor for algorithm
		/// </summary>
		public ICryptoTransform CreateDecryptor()
		{
			return CreateDecryptor(_sessionKey, _initializationVector);
		}

		/// <summary>
		/// Decrypt data usign a particular key
		/// </summary>
		/// <param name="key">Encryption Key</param>
		/// <param name="cipherText">Cipher text data to decrypt.</param>
		/// <returns>Decrypted data</returns>
		public static int Decrypt(byte[] key, byte[] cipherText, int offset, int length, byte[] outputBuffer, int outputOffset)
		{
			SecurityProvider sp = new SecurityProvider();
			sp._sessionKey = key;
			return sp.Decrypt(cipherText, offset, length, outputBuffer, outputOffset);
		}

		/// <summary>
		/// Decrypt data.
		/// </summary>
		/// <param name="cipherText">Cipher text data to decrypt.</param>
		/// <returns>
		/// Decrypted data
		/// </returns>
		public int Decrypt(byte[] cipherText, int offset, int length, byte[] outputBuffer, int outputOffset)
		{
			ICryptoTransform decryptor = CreateDecryptor(_sessionKey, _initializationVector);
			int totalCryptoTransformedBytes = 0;
			int cryptoTransformedBytes;

			for (int inputIndex = 0, outputIndex = 0; inputIndex < length; )
			{
				if (inputIndex + SecurityProvider.BlockSize >= length)
				{
					byte[] tempOutputBuffer = decryptor.TransformFinalBlock(cipherText, offset + inputIndex, length - inputIndex);
					cryptoTransformedBytes = tempOutputBuffer.Length;

					Array.Copy(tempOutputBuffer, 0, outputBuffer, outputIndex + outputOffset, cryptoTransformedBytes);
				}
				else
				{
					cryptoTransformedBytes = decryptor.TransformBlock(cipherText, offset + inputIndex, SecurityProvider.BlockSize, outputBuffer, outputIndex + outputOffset);
				}

				inputIndex += SecurityProvider.BlockSize;
				outputIndex += cryptoTransformedBytes;
				totalCryptoTransformedBytes += cryptoTransformedBytes;
			}

			return totalCryptoTransformedBytes;
		}

		/// <summary>
		/// Decrypt data.
		/// </summary>
		/// <param name="cipherText">Cipher text data to decrypt.</param>
		/// <returns>Decrypted data</returns>
		public byte[] Decrypt(byte[] cipherText, int offset, int length)
		{
			return CreateDecryptor(_sessionKey, _initializationVector).TransformFinalBlock(cipherText, offset, length);
		}

		/// <summary>
		/// Decrypt data.
		/// </summary>
		/// <param name="cipherText">Cipher text data to decrypt.</param>
		/// <returns>Decrypted data</returns>
		public byte[] Decrypt(byte[] cipherText)
		{
			return this.Decrypt(cipherText, 0, cipherText.Length);
		}


		/// <summary>
		/// Derive a 256 bit encryption key from a password
		/// </summary>
		public static byte[] DeriveKey(string password)
		{
			return new Rfc2898DeriveBytes(password, _passwordSalt, SecurityProvider.KeyDerivationIterationCount).GetBytes(SecurityProvider.KeySize);
		}

		/// <summary>
		/// Gets a random challange.
		/// </summary>
		public static byte[] GetChallenge()
		{
			byte[] bytes = new byte[SecurityProvider.BlockSize];
			_random.GetBytes(bytes);
			return bytes;
		}

		/// <summary>
		/// Creates the encryptor for this algorithm
		/// </summary>
		private static ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
		{
			return _cryptoAlgorithm.CreateEncryptor(key, iv);
		}

		/// <summary>
		/// Creates the decryptor for this algorithm
		/// </summary>
		private static ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
		{
			return _cryptoAlgorithm.CreateDecryptor(key, iv);
		}

		/// <summary>
		/// Validates the challange.
		/// </summary>
		/// <param name="challange">The challange.</param>
		/// <param name="recoveredChallange">The recovered challange.</param>
		public bool ValidateChallange(byte[] challange, byte[] recoveredChallange)
		{
			byte[] decrypted;
			try
			{
				decrypted = this.Decrypt(recoveredChallange);
			}
			catch (CryptographicException)
			{
				return false;
			}

			return challange.SequenceEqual(decrypted);
		}
	}
}
