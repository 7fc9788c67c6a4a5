using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Pelnolia.ZaldaVan.VPCryptography
{
    /// <summary>
    /// Encrypts and decrypts strings and memory streams. The key is the <see cref="PublicKey"/>:
    /// a pass phrase for AES, the XML key of an RSA key pair for RSA.
    /// </summary>
    [ComVisible(false)]
    public class VPCryptoProvider
    {
        #region Enumeration

        /// <summary>
        /// The encryption procedures.
        /// </summary>
        public enum EVPEncryptionType
        {
            /// <summary>AES, the key is derived from the pass phrase in PublicKey.</summary>
            Aes,
            /// <summary>RSA, PublicKey holds the RSA key (XML); for decryption it must hold the private key.</summary>
            Rsa
        }

        #endregion

        #region Member

        private const int SaltLength = 16;
        private const int KeyIterations = 10000;

        // Strict UTF-8: an invalid string throws an EncoderFallbackException.
        private static readonly Encoding TextEncoding = new UTF8Encoding(false, true);

        private string _keyPair;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates a provider with the default encryption type (AES).
        /// </summary>
        public VPCryptoProvider()
            : this(EVPEncryptionType.Aes)
        { }

        /// <summary>
        /// Creates a provider for the given encryption type.
        /// </summary>
        /// <param name="encryptionType">The encryption type.</param>
        public VPCryptoProvider(EVPEncryptionType encryptionType)
        {
            EncryptionType = encryptionType;
        }

        /// <summary>
        /// Creates a provider for the given encryption type and sets the value to encrypt.
        /// </summary>
        /// <param name="encryptionType">The encryption type.</param>
        /// <param name="decryptedValue">The decrypted value.</param>
        public VPCryptoProvider(EVPEncryptionType encryptionType, string decryptedValue)
            : this(encryptionType)
        {
            DecryptedString = decryptedValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the encryption type.
        /// </summary>
        public EVPEncryptionType EncryptionType { get; set; }

        /// <summary>
        /// Get or set the decrypted string (input of <see cref="Encrypt"/>, result of <see cref="Decrypt"/>).
        /// </summary>
        public string DecryptedString { get; set; }

        /// <summary>
        /// Get or set the encrypted string, Base64 (input of <see cref="Decrypt"/>, result of <see cref="Encrypt"/>).
        /// </summary>
        public string EncryptedString { get; set; }

        /// <summary>
        /// Get or set the key: the pass phrase for AES, the RSA key as XML for RSA.
        /// </summary>
        public string PublicKey { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Encrypts <see cref="DecryptedString"/> into <see cref="EncryptedString"/> (Base64).
        /// </summary>
        /// <returns>The encrypted string.</returns>
        /// <exception cref="ArgumentNullException">The decrypted string isn't set.</exception>
        /// <exception cref="EncoderFallbackException">The decrypted string isn't valid text.</exception>
        public string Encrypt()
        {
            EncryptedString = Convert.ToBase64String(EncryptBytes(TextEncoding.GetBytes(DecryptedString)));
            return EncryptedString;
        }

        /// <summary>
        /// Decrypts <see cref="EncryptedString"/> (Base64) into <see cref="DecryptedString"/>.
        /// </summary>
        /// <returns>The decrypted string.</returns>
        /// <exception cref="ArgumentNullException">The encrypted string isn't set.</exception>
        /// <exception cref="FormatException">The encrypted string isn't Base64.</exception>
        public string Decrypt()
        {
            DecryptedString = TextEncoding.GetString(DecryptBytes(Convert.FromBase64String(EncryptedString)));
            return DecryptedString;
        }

        /// <summary>
        /// Encrypts the content of the source stream.
        /// </summary>
        /// <param name="sourceStream">The stream to encrypt.</param>
        /// <returns>A new stream with the encrypted bytes, positioned at the start.</returns>
        public MemoryStream EncryptDirect(MemoryStream sourceStream)
        {
            if (sourceStream == null)
                throw new ArgumentNullException(nameof(sourceStream));

            return new MemoryStream(EncryptBytes(sourceStream.ToArray()));
        }

        /// <summary>
        /// Decrypts the content of the source stream.
        /// </summary>
        /// <param name="sourceStream">The stream with the encrypted bytes.</param>
        /// <returns>A new stream with the decrypted bytes, positioned at the start.</returns>
        public MemoryStream DecryptDirect(MemoryStream sourceStream)
        {
            if (sourceStream == null)
                throw new ArgumentNullException(nameof(sourceStream));

            return new MemoryStream(DecryptBytes(sourceStream.ToArray()));
        }

        /// <summary>
        /// The public key (XML) of this provider's RSA key pair, to encrypt for this provider.
        /// </summary>
        /// <returns>The public key.</returns>
        public string GeneratePublicKey()
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(KeyPair);
                return rsa.ToXmlString(false);
            }
        }

        /// <summary>
        /// The private key (XML) of this provider's RSA key pair, to decrypt what was encrypted with the public key.
        /// </summary>
        /// <returns>The private key.</returns>
        public string GeneratePrivateKey()
        {
            return KeyPair;
        }

        #endregion

        #region Helper

        /// <summary>
        /// The RSA key pair (XML with private parameters), created on first use.
        /// </summary>
        private string KeyPair
        {
            get
            {
                if (_keyPair == null)
                {
                    using (var rsa = new RSACryptoServiceProvider(2048))
                        _keyPair = rsa.ToXmlString(true);
                }
                return _keyPair;
            }
        }

        /// <summary>
        /// AES encryption. Result: key block | IV | cipher text. The key block is the salt of the
        /// pass phrase (AES) or the AES key encrypted with the RSA key (RSA).
        /// </summary>
        private byte[] EncryptBytes(byte[] plain)
        {
            using (var aes = Aes.Create())
            using (var output = new MemoryStream())
            {
                byte[] keyBlock;
                if (EncryptionType == EVPEncryptionType.Rsa)
                {
                    using (var rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(PublicKey);
                        aes.GenerateKey();
                        keyBlock = rsa.Encrypt(aes.Key, true);
                    }
                }
                else
                {
                    keyBlock = new byte[SaltLength];
                    using (var random = RandomNumberGenerator.Create())
                        random.GetBytes(keyBlock);
                    aes.Key = DeriveKey(keyBlock, aes.KeySize / 8);
                }
                aes.GenerateIV();

                output.Write(keyBlock, 0, keyBlock.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var encryptor = aes.CreateEncryptor())
                {
                    var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    output.Write(cipher, 0, cipher.Length);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Reverses <see cref="EncryptBytes"/>.
        /// </summary>
        private byte[] DecryptBytes(byte[] encrypted)
        {
            using (var aes = Aes.Create())
            {
                int offset;
                if (EncryptionType == EVPEncryptionType.Rsa)
                {
                    using (var rsa = new RSACryptoServiceProvider())
                    {
                        rsa.FromXmlString(PublicKey);
                        offset = rsa.KeySize / 8;
                        aes.Key = rsa.Decrypt(Slice(encrypted, 0, offset), true);
                    }
                }
                else
                {
                    offset = SaltLength;
                    aes.Key = DeriveKey(Slice(encrypted, 0, offset), aes.KeySize / 8);
                }
                var ivLength = aes.BlockSize / 8;
                aes.IV = Slice(encrypted, offset, ivLength);
                offset += ivLength;

                using (var decryptor = aes.CreateDecryptor())
                    return decryptor.TransformFinalBlock(encrypted, offset, encrypted.Length - offset);
            }
        }

        private byte[] DeriveKey(byte[] salt, int length)
        {
            using (var derive = new Rfc2898DeriveBytes(PublicKey, salt, KeyIterations))
                return derive.GetBytes(length);
        }

        private static byte[] Slice(byte[] source, int offset, int length)
        {
            var part = new byte[length];
            Buffer.BlockCopy(source, offset, part, 0, length);
            return part;
        }

        #endregion
    }
}
