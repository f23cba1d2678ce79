/*
 * Pins EncryptAlgorism's behaviour: an exact cipher for one short word, round trips for a
 * 100-character string and for characters above 255, and the exact output for an empty string.
 */
using Xunit;

namespace ZENDARIX.Encrypt.Tests
{
    public class EncryptAlgorismTests
    {
        [Fact]
        public void EncryptPadsToFourCharactersAndDecryptGivesTheTextBack()
        {
            EncryptAlgorism algorism = new EncryptAlgorism();

            // The exact expected string fixes the algorithm, so changing it fails this test even
            // when round trips still work.
            Assert.Equal("355bdcdee05ca14105", algorism.Encrypt("Hello"));
            Assert.Equal("Hello", algorism.Decrypt("355bdcdee05ca14105"));
        }

        [Fact]
        public void DecryptGivesBackTextsOfAHundredCharactersOrMoreAndCharactersAbove255()
        {
            EncryptAlgorism algorism = new EncryptAlgorism();
            string longText = new string('a', 100);

            Assert.Equal(longText, algorism.Decrypt(algorism.Encrypt(longText)));
            Assert.Equal("加密", algorism.Decrypt(algorism.Encrypt("加密")));
        }

        [Fact]
        public void EmptyStringIsOnlyItsLength()
        {
            EncryptAlgorism algorism = new EncryptAlgorism();

            // An empty input still gives a non-empty cipher, and that cipher decrypts back to
            // empty.
            Assert.Equal("00", algorism.Encrypt(""));
            Assert.Equal("", algorism.Decrypt("00"));
        }
    }
}
