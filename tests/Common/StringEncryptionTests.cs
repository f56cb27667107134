using System;
using System.Text;
using Osprey.Common;
using Xunit;

namespace Osprey.Tests.Common
{
    public class StringEncryptionTests
    {
        [Fact]
        public void EncryptedStringDecryptsToItsTextAndTamperingIsRejected()
        {
            var cipher = StringEncryption.EncryptString("s3cret-pässword");

            Assert.True(StringEncryption.DecryptString(cipher, out var plain));
            Assert.Equal("s3cret-pässword", Encoding.UTF8.GetString(plain));
            // Encrypting the same text twice gives different ciphertexts.
            Assert.NotEqual(cipher, StringEncryption.EncryptString("s3cret-pässword"));

            var bytes = Convert.FromBase64String(cipher);
            // Flipping one bit must make decryption report failure and yield null, not altered
            // text.
            bytes[0] ^= 1;
            Assert.False(StringEncryption.DecryptString(Convert.ToBase64String(bytes), out plain));
            Assert.Null(plain);
        }
    }
}
