/*
 * Round-trip tests of the crypto helper for AES and RSA on strings and streams, of the form of a
 * generated RSA key pair, and of password encryption in the connection node. Keys picks the key
 * for each direction: RSA uses the public and private key of one generated pair, AES the same pass
 * phrase both ways.
 */
using System.IO;
using System.Linq;
using PasswordCrypter;
using Pelnolia.ZaldaVan.VPCryptography;
using Xunit;
using static Pelnolia.ZaldaVan.VPCryptography.VPCryptoProvider;

namespace Pelnolia.ZaldaVan.Tests
{
    public class CryptoTests
    {
        private const string PassPhrase = "MACHINE/user";

        // RSA encrypts with the public key and decrypts with the private key of the pair.
        private static (string Encrypt, string Decrypt) Keys(VPCryptoWorks works, EVPEncryptionType type) =>
            type == EVPEncryptionType.Rsa ? (works.GeneratePublicKey(), works.GeneratePrivateKey()) : (PassPhrase, PassPhrase);

        [Theory]
        [InlineData(EVPEncryptionType.Aes)]
        [InlineData(EVPEncryptionType.Rsa)]
        public void String_RoundTrips(EVPEncryptionType type)
        {
            var works = new VPCryptoWorks(type);
            var keys = Keys(works, type);

            var encrypted = works.Encrypt("Geheim: äöü ß", type, keys.Encrypt);

            Assert.DoesNotContain("Geheim", encrypted);
            // A new, separate instance decrypts, so only the key, not state of the encrypting
            // instance, is needed.
            Assert.Equal("Geheim: äöü ß", new VPCryptoWorks().Decrypt(encrypted, type, keys.Decrypt));

            // For RSA a private key from another generated pair, for AES another pass phrase; any
            // exception type passes.
            var wrongKey = type == EVPEncryptionType.Rsa ? new VPCryptoWorks().GeneratePrivateKey() : "OTHER/user";
            Assert.ThrowsAny<System.Exception>(() => new VPCryptoWorks().Decrypt(encrypted, type, wrongKey));
        }

        [Theory]
        [InlineData(EVPEncryptionType.Aes)]
        [InlineData(EVPEncryptionType.Rsa)]
        public void Stream_RoundTrips(EVPEncryptionType type)
        {
            var works = new VPCryptoWorks(type);
            var keys = Keys(works, type);
            // 100000 bytes; the byte cast makes the values run 0 to 255 and repeat.
            var data = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();

            works.PublicKey = keys.Encrypt;
            var encrypted = works.EncryptDirect(new MemoryStream(data));
            // Both directions take their key from the same property, so the decrypt key must be
            // set before DecryptDirect.
            works.PublicKey = keys.Decrypt;

            Assert.NotEqual(data, encrypted.ToArray());
            Assert.Equal(data, works.DecryptDirect(encrypted).ToArray());
        }

        [Fact]
        public void GeneratedKeys_AreOnePairAndOnlyThePrivateKeyHoldsThePrivatePart()
        {
            var works = new VPCryptoWorks(EVPEncryptionType.Rsa);
            var publicKey = works.GeneratePublicKey();
            var privateKey = works.GeneratePrivateKey();

            // In the XML key format, D is the private exponent, so only the private key may
            // contain it.
            Assert.DoesNotContain("<D>", publicKey);
            Assert.Contains("<D>", privateKey);
            // The public key without its closing tag is a prefix of the private key, so both hold
            // the same modulus and exponent, which makes them one pair.
            Assert.StartsWith(publicKey.Replace("</RSAKeyValue>", ""), privateKey);
        }

        [Fact]
        public void ConnectionNode_PasswordRoundTrips_AndPlainTextStaysPlain()
        {
            var node = new VPConfigurationConnectionNode();

            var encrypted = node.EncryptPassword("s3cret");

            Assert.NotEqual("s3cret", encrypted);
            Assert.Equal("s3cret", node.DecryptPassword(encrypted));
            // Text that is not a cipher text comes back unchanged.
            Assert.Equal("kein Passwort!", node.DecryptPassword("kein Passwort!"));
        }
    }
}
