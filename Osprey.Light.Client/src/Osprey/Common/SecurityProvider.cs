/*
 * Provides AES-CBC encryption with PKCS7 padding for a meter/service handshake and for the data
 * exchanged after it. The constructor turns an encryption key and two key parts into a 32-byte
 * session key and fixes the IV. Protocol versions above 3 and versions 3 and below take different
 * paths for both. Instance methods then use that session key and IV to build and read credential
 * challenges and to encrypt or decrypt buffers, while the static methods take an explicit key and
 * IV. All instances share one static Aes object, which is configured once and used only as a
 * factory for transforms. Both peers must construct with the same inputs and the same IV, read
 * through InitializationVector, to arrive at the same session key.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common
{
    public class SecurityProvider : IDisposable
    {
        /// <summary>
        /// The role decides the field order in credential challenges: a Meter reads the order a
        /// Service writes, and the other way round.
        /// </summary>
        public enum Role { Meter, Service }

        /// <summary>
        /// AES block size in bytes. It also serves as the IV length and as the key length for
        /// protocol versions 3 and below.
        /// </summary>
        public const int BlockSize = 16;
        /// <summary>
        /// AES-256 key length in bytes, and the length of every session key.
        /// </summary>
        public const int KeySize = 32;

        /// <summary>
        /// PBKDF2 iteration count, used by both the SHA256 and SHA1 branches of DeriveKey.
        /// </summary>
        private const int KeyDerivationIterationCount = 4096;
        
        private readonly byte[] _sessionKey;
        private readonly byte[] _initializationVector;
        private readonly Role _role;

        private static readonly Aes _cryptoAlgorithm;
        private static readonly byte[] _passwordSalt;
        private static readonly byte[] _oldInitializationVector;
         
        public SecurityProvider( byte[] encKey, byte[] keyPart1, byte[] keyPart2, Role role, int protocolVersion, byte[] initializationVector = null )
        {
            // if we don't have an initialization vector provided, let's create some
            if ( initializationVector is null )
            {
                // Versions above 3 get a fresh random IV for each instance, while older versions
                // share the static IV built in the static constructor.
                if ( protocolVersion > 3 )
                {
                    initializationVector = new byte[ BlockSize ];
                    RandomNumberGenerator.Create().GetBytes( initializationVector );
                }
                else
                {
                    initializationVector = _oldInitializationVector;
                }
            }

            // This must be set before the key derivation below, because the instance Encrypt
            // overload called there reads _initializationVector.
            _initializationVector = initializationVector;

            // workaround for pre A2_3033 protocols, where the key part lengths are incorrect
            // the initializaiton vector query has been adjusted to use the BlockSize's property which returns 16 not 32
            // so the key parts need to be resized up to 32
            if ( protocolVersion > 3 )
            {
                // A 16-byte first part is widened to 32 bytes by writing it twice, into bytes 0-15
                // and again into bytes 16-31.
                if ( keyPart1.Length == BlockSize )
                {
                    // key parts should always be 16 bytes, but in pre A2_3033 protocols
                    // they are 32, so we have to resize them from 16 to 32 here...

                    var resized = new byte[ KeySize ];

                    Array.Copy( keyPart1, resized, BlockSize );
                    Array.Copy( keyPart1, 0, resized, BlockSize, BlockSize );

                    keyPart1 = resized;
                }
            }

            // otherwise, we just need to pretend they are 32 bytes
            var keyParts = new byte[ keyPart1.Length + keyPart2.Length ];
            // The parts are concatenated as part 1 followed by part 2; for example 32 + 16 bytes
            // gives 48 bytes.
            keyPart1.CopyTo( keyParts, 0 );
            keyPart2.CopyTo( keyParts, keyPart1.Length );

            _sessionKey = new byte[ SecurityProvider.KeySize ];

            if ( protocolVersion > 3 )
            {
                // PKCS7 always adds 1 to 16 bytes, so the buffer gets one extra block; 48 bytes of
                // key parts encrypt to 64 bytes.
                var keypartsEncrypted = new byte[ keyParts.Length + SecurityProvider.BlockSize ];

                // use the chainIV over and over to be sure everytime we end up with the same encrypted data
                this.Encrypt( keyParts, 0, keyParts.Length, keypartsEncrypted, 0, encKey );

                // above encryption can actually add up to an extra block... need to take into account the fact that we
                // we might have an extra 16 bytes...
                for ( int i = 0, j = 0;  i < KeySize; i++, j += 2 )
                {
                    // Each session key byte is the XOR of one adjacent pair of ciphertext bytes,
                    // so byte 0 = c[0]^c[1] and byte 31 = c[62]^c[63]. The ciphertext therefore
                    // needs at least 64 bytes, which means at least 48 bytes of key parts.
                    _sessionKey[ i ] = (byte)( keypartsEncrypted[ j ] ^ keypartsEncrypted[ j + 1 ] );
                }
            }
            else
            {
                // encKey is used directly as the AES key, so it must have a valid AES key length.
                using ( var encryptor = _cryptoAlgorithm.CreateEncryptor( encKey, _initializationVector ) )
                {
                    // Only the first 32 ciphertext bytes are kept. Key parts of 16 bytes encrypt
                    // to exactly 32, and fewer would make the copy fail.
                    Array.Copy( encryptor.TransformFinalBlock( keyParts, 0, keyParts.Length ), _sessionKey, KeySize );
                }
            }

            _role = role;
        }

        /// <summary>
        /// Encryptors and decryptors are always created with an explicit key and IV, so the shared
        /// Aes object's own Key and IV are never used.
        /// </summary>
        static SecurityProvider()
        {
            _passwordSalt = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };  // salt for password generation using Rfc2898DeriveBytes
            _oldInitializationVector = new byte[SecurityProvider.BlockSize];

            _cryptoAlgorithm = Aes.Create();
            _cryptoAlgorithm.Padding = PaddingMode.PKCS7;
            _cryptoAlgorithm.Mode = CipherMode.CBC;
        }

        public byte[] InitializationVector => _initializationVector;

        #region Authentication helper methods

        /// <summary>
        /// Writes two fields, each with an Int16 length prefix, and encrypts them under the session
        /// key. RecoverCredentials on a peer with the opposite role reads them back.
        /// </summary>
        public byte[] CreateCredentialChallenge( byte[] meterPassKey, string meterSerialNumber )
        {
            using ( var bw = new BinaryWriter( new MemoryStream() ) )
            {
                if ( _role is Role.Meter )
                {
                    bw.Write( (short)meterPassKey.Length );
                    bw.Write( meterPassKey );
                    // The ASCII byte count equals the character count, so the prefix matches the
                    // bytes written on the next line.
                    bw.Write( (short)Encoding.ASCII.GetByteCount( meterSerialNumber ) );
                    bw.Write( Encoding.ASCII.GetBytes( meterSerialNumber ) );
                }
                else
                {
                    bw.Write( (short)Encoding.ASCII.GetByteCount( meterSerialNumber ) );
                    bw.Write( Encoding.ASCII.GetBytes( meterSerialNumber ) );
                    bw.Write( (short)meterPassKey.Length );
                    bw.Write( meterPassKey );
                }

                bw.Flush();

                var clearBytes = ((MemoryStream)bw.BaseStream).ToArray();
                using ( var encryptor = _cryptoAlgorithm.CreateEncryptor( _sessionKey, _initializationVector ) )
                {
                    return encryptor.TransformFinalBlock( clearBytes, 0, clearBytes.Length );
                }
            }
        }

        /// <summary>
        /// The fleet password is the AES key here, so it must be a valid key length, such as the 16
        /// or 32 bytes DeriveKey returns.
        /// </summary>
        public byte[] EncodeSerialNumber( string serialNumber, byte[] challenge, byte[] fleetPassword )
        {
            using ( var encryptor = _cryptoAlgorithm.CreateEncryptor( fleetPassword, _initializationVector ) )
            {
                using ( var bw = new BinaryWriter( new MemoryStream() ) )
                {
                    // serial no
                    bw.Write( serialNumber );  // BinaryWriter always writes length, then string...
                    bw.Flush();
                    // The challenge has no length prefix; DecodeSerialNumber treats every byte
                    // after the string as the challenge.
                    bw.Write( challenge );
                    var clearBytes = ((MemoryStream)bw.BaseStream).ToArray();
                    return encryptor.TransformFinalBlock( clearBytes, 0, clearBytes.Length );
                }
            }
        }

        /// <summary>
        /// The default IV is a new block-sized array, not this instance's IV, so callers must pass
        /// the IV that EncodeSerialNumber used.
        /// </summary>
        public static void DecodeSerialNumber( byte[] snHat, byte[] fleetPassword, out string serialNumber, out byte[] challenge, byte[] initializationVector = null )
        {
            using ( var decryptor = _cryptoAlgorithm.CreateDecryptor( fleetPassword, initializationVector ?? new byte[ BlockSize ] ) )
            {
                var decryptedBytes = decryptor.TransformFinalBlock( snHat, 0, snHat.Length );
                using ( var br = new BinaryReader( new MemoryStream( decryptedBytes ) ) )
                {
                    // ReadString reads the length prefix that BinaryWriter.Write(string) produced,
                    // then the string itself.
                    serialNumber = br.ReadString();
                    challenge = br.ReadBytes( (int)( br.BaseStream.Length - br.BaseStream.Position ) );
                }
            }
        }

        /// <summary>
        /// Returns the pass key as Item1 and the serial number as Item2, whatever order the role
        /// required for reading.
        /// </summary>
        public Tuple<byte[], string> RecoverCredentials( byte[] credentialChallenge )
        {
            using ( var decryptor = _cryptoAlgorithm.CreateDecryptor( _sessionKey, _initializationVector ) )
            {
                byte[] decryptedBytes;
                try
                {
                    decryptedBytes = decryptor.TransformFinalBlock( credentialChallenge, 0, credentialChallenge.Length );
                }
                catch
                {
                    // A wrong key or IV usually shows up as a padding error here. Every failure
                    // becomes this single message, and the original exception is discarded.
                    throw new Exception( "The domain credentials are invalid" );
                }

                using ( var br = new BinaryReader( new MemoryStream( decryptedBytes ) ) )
                {
                    byte[] pass = null;
                    var serial = string.Empty;
                    if ( _role is Role.Meter )
                    {
                        serial = Encoding.ASCII.GetString( br.ReadBytes( br.ReadInt16() ) );
                        pass = br.ReadBytes( br.ReadInt16() );
                    }
                    else
                    {
                        pass = br.ReadBytes( br.ReadInt16() );
                        serial = Encoding.ASCII.GetString( br.ReadBytes( br.ReadInt16() ) );
                    }

                    return new Tuple<byte[], string>( pass, serial );
                }
            }

        }

        #endregion

        #region Encryption Methods
        /// <summary>
        /// Returns a transform bound to the session key and IV; the caller owns and disposes it.
        /// </summary>
        public ICryptoTransform CreateEncryptor()
        {
            return _cryptoAlgorithm.CreateEncryptor( _sessionKey, _initializationVector );
        }

        public static int Encrypt( byte[] clearText, int offset, int length, byte[] outputBuffer, int outputOffset, byte[] key, byte[] initializationVector = null )
        {
            // A single transform is kept for the whole loop, so CBC chaining carries across the
            // TransformBlock calls.
            using ( var cryptoTransform = _cryptoAlgorithm.CreateEncryptor(key ?? key, initializationVector ?? new byte[BlockSize]) )
            {
                int encryptedBytes = 0;
                int blockSize;

                // Blocks go through TransformBlock while more than KeySize bytes remain after i.
                // The rest, padding included, goes through TransformFinalBlock; for example, 40
                // bytes give one 16-byte block and then a final call on 24 bytes. The return value
                // is the total number of bytes written.
                for ( int i = 0; i < length; encryptedBytes += blockSize, i += blockSize )
                {
                    //here we are trying to know if the block to the end is going to be a whole 16 bytes block
                    //so we could use TransformFinalBlock
                    if ( i + KeySize < length )
                    {
                        blockSize = cryptoTransform.TransformBlock( clearText, offset + i, BlockSize, outputBuffer, i + outputOffset );
                    }
                    else
                    {
                        //this is the final block
                        var encryptedBlock = cryptoTransform.TransformFinalBlock( clearText, offset + i, length - i );
                        blockSize = encryptedBlock.Length;
                        Array.Copy( encryptedBlock, 0, outputBuffer, i + outputOffset, blockSize );
                    }
                }

                return encryptedBytes;
            }
        }

        public int Encrypt( byte[] clearText, int offset, int length, byte[] outputBuffer, int outputOffset, byte[] key = null )
        {
            // Unlike the static overload, this one defaults the key to the session key and always
            // uses the instance IV.
            return Encrypt( clearText, offset, length, outputBuffer, outputOffset, key ?? _sessionKey, _initializationVector );
        }

        public byte[] EncryptChallenge( byte[] clearText )
        {
            // Pairs with ValidateChallenge, which decrypts with the same session key and IV.
            return EncryptShortArray( clearText, _sessionKey, _initializationVector );
        }

        public static byte[] EncryptShortArray( byte[] clearText, byte[] key, byte[] initializationVector = null )
        {
            using ( var cryptoTransform = _cryptoAlgorithm.CreateEncryptor( key, initializationVector ?? new byte[ BlockSize ] ) )
            {
                return cryptoTransform.TransformFinalBlock( clearText, 0, clearText.Length );
            }
        }
        #endregion Encryption Methods

        #region Decryption Methods
        public ICryptoTransform CreateDecryptor()
        {
            return _cryptoAlgorithm.CreateDecryptor( _sessionKey, _initializationVector );
        }

        public static int Decrypt( byte[] cipherText, int offset, int length, byte[] outputBuffer, int outputOffset, byte[] key, byte[] initializationVector = null )
        {
            using ( var cryptoTransform = _cryptoAlgorithm.CreateDecryptor( key, initializationVector ?? new byte[ BlockSize ] ) )
            {
                int decryptedBytes = 0;
                int blockSize;

                // Output is written at totalDecypted, the running count of bytes actually
                // returned, rather than at i, because a decrypting transform can return fewer
                // bytes than it consumed.
                for ( int i = 0, totalDecypted = 0; i < length; i += BlockSize, totalDecypted += blockSize, decryptedBytes += blockSize )
                {
                    if ( i + BlockSize < length )
                    {
                        blockSize = cryptoTransform.TransformBlock( cipherText, offset + i, BlockSize, outputBuffer, totalDecypted + outputOffset );
                    }
                    else
                    {
                        var block = cryptoTransform.TransformFinalBlock( cipherText, offset + i, length - i );
                        blockSize = block.Length;
                        Array.Copy( block, 0, outputBuffer, totalDecypted + outputOffset, blockSize );
                    }
                }

                return decryptedBytes;
            }
        }

        public int Decrypt( byte[] cipherText, int offset, int length, byte[] outputBuffer, int outputOffset, byte[] key = null )
        {
            return Decrypt( cipherText, offset, length, outputBuffer, outputOffset, key ?? _sessionKey, _initializationVector );
        }
        #endregion Decryption Methods

        /// <summary>
        /// Versions above 3 without useSha1 get a 32-byte PBKDF2-SHA256 key. Otherwise SHA1 is used
        /// with GetKeySize, so version 3 gives 16 bytes and version 4 with useSha1 gives 32.
        /// </summary>
        public static byte[] DeriveKey( string password, int protocolVersion = 4, bool useSha1 = false )
        {
            if ( protocolVersion > 3 && !useSha1 )
            {
                return new Rfc2898DeriveBytes( password, _passwordSalt, KeyDerivationIterationCount, HashAlgorithmName.SHA256 ).GetBytes( KeySize );
            }
            return new Rfc2898DeriveBytes( password, _passwordSalt, KeyDerivationIterationCount, HashAlgorithmName.SHA1 ).GetBytes( GetKeySize( protocolVersion ) );
        }

        /// <summary>
        /// Returns false when decryption throws CryptographicException, for example on bad padding,
        /// or when the bytes differ; other exceptions propagate.
        /// </summary>
        public bool ValidateChallenge( byte[] challenge, byte[] recoveredChallenge )
        {
            try
            {
                using ( var decryptor = _cryptoAlgorithm.CreateDecryptor( _sessionKey, _initializationVector ) )
                {
                    var recoveredBytes = decryptor.TransformFinalBlock( recoveredChallenge, 0, recoveredChallenge.Length );
                    return challenge.SequenceEqual( recoveredBytes );
                }
            }
            catch ( CryptographicException )
            {
                return false;
            }
        }

        [Obsolete]
        public static byte[] GetChallenge()
        {
            // 512 bytes from the system random number generator.
            var challenge = new byte[ 512 ];
            using ( var random = RandomNumberGenerator.Create() )
            {
                random.GetBytes( challenge );
            }

            return challenge;
        }

        /// <summary>
        /// Instances hold no disposable resources; the only Aes object is static and shared.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Gives the derived key length for the SHA1 branch of DeriveKey: 32 bytes above version 3,
        /// 16 otherwise.
        /// </summary>
        public static int GetKeySize( int protocolVersion )
        {
            return protocolVersion > 3 ? KeySize : BlockSize;
        }
    }
}
