using System;
using System.IO;
using System.Net.Mime;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPCryptography;

// ReSharper disable once CheckNamespace
namespace Pelnolia.ZaldaVan.VPCryptography
{
    [ComVisible(false)]
    public class VPCryptoWorks
    {
        private readonly VPCryptoProvider _cryptoProvider;

        private IVPLanguageManager _languageManager => ZaldaVanLanguageManager.Instance;

        /// <summary>
        /// The default constructor of the crypto works class will create an initial instance of an
        /// crypto provider. The provider can be configured later.
        /// </summary>
        public VPCryptoWorks()
        {
            _cryptoProvider = new VPCryptoProvider();
        }

        /// <summary>
        /// Explicitly for a special provider. The provider can be configured later.
        /// </summary>
        /// <param name="encryptionType">The explicit provider type.</param>
        public VPCryptoWorks(VPCryptoProvider.EVPEncryptionType encryptionType)
        {
            _cryptoProvider = new VPCryptoProvider(encryptionType);
        }

        /// <summary>
        /// Explicitly for a special provider and the decrypted input value is set.
        /// </summary>
        /// <param name="encryptionType">The explicit provider type.</param>
        /// <param name="decryptedValue">The decrypted value for the encryption.</param>
        public VPCryptoWorks(VPCryptoProvider.EVPEncryptionType encryptionType, string decryptedValue)
        {
            _cryptoProvider = new VPCryptoProvider(encryptionType, decryptedValue);
        }
        
        /// <summary>
        /// Get or set the encryption type.
        /// </summary>
        public VPCryptoProvider.EVPEncryptionType EncryptionType
        {
            get { return _cryptoProvider.EncryptionType; }
            set { _cryptoProvider.EncryptionType = value; }
        }

        /// <summary>
        /// Get or set the decrypted string.
        /// </summary>
        /// <remarks>This is the string this task will encrypted.</remarks>
        public string DecryptedString
        {
            get { return _cryptoProvider.DecryptedString; }
            set { _cryptoProvider.DecryptedString = value; }
        }

        /// <summary>
        /// Get or set the encrypted value.
        /// </summary>
        /// <remarks>This is the encrypted string.</remarks>
        public string EncryptedString
        {
            get { return _cryptoProvider.EncryptedString; }
            set { _cryptoProvider.EncryptedString = value; }
        }

        /// <summary>
        /// The public key.
        /// </summary>
        /// <remarks>This key is needed for the RSA encryption provider in this environment.</remarks>
        public string PublicKey
        {
            get { return _cryptoProvider.PublicKey; }
            set { _cryptoProvider.PublicKey = value; }
        }

        /// <summary>
        /// Encrypt a string.
        /// </summary>
        /// <remarks>Before you encrypt a string you have to set the decrypted value.</remarks>
        /// <exception cref="ZaldaVanException">If the decrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Encrypt()
        {
            try
            {
                return _cryptoProvider.Encrypt();
            }
            catch (ArgumentNullException ex)
            {
                throw new ZaldaVanException(this, $"::Encrypt", ex.Message)
                {
                    MessageDetail = _languageManager.GetText(5000011)
                };
            }
            catch (EncoderFallbackException ex)
            {
                throw new ZaldaVanException(this, $"::Encrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000012)}\n{string.Format((string)_languageManager.GetText(5000013), _cryptoProvider.DecryptedString)}"
                };
            }
        }

        /// <summary>
        /// Encrypt the input memory stream. The output memory stream is direct read.
        /// </summary>
        /// <remarks>Use this method when the stream length is large.</remarks>
        /// <exception cref="ZaldaVanException">If the decrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public MemoryStream EncryptDirect(MemoryStream sourceStream)
        {
            try
            {
                return _cryptoProvider.EncryptDirect(sourceStream);
            }
            catch (ArgumentNullException ex)
            {
                throw new ZaldaVanException(this, $"::Encrypt", ex.Message)
                {
                    MessageDetail = _languageManager.GetText(5000011)
                };
            }
            catch (EncoderFallbackException ex)
            {
                throw new ZaldaVanException(this, $"::Encrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000012)}\n{string.Format((string)_languageManager.GetText(5000013), _cryptoProvider.DecryptedString)}"
                };
            }
        }

        /// <summary>
        /// Encrypt the decrypted value with the default encryption settings.
        /// </summary>
        /// <param name="decryptedValue">The decrypted value.</param>
        /// <returns>The encrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the decrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Encrypt(string decryptedValue)
        {
            _cryptoProvider.DecryptedString = decryptedValue;

            return Encrypt();
        }

        /// <summary>
        /// Encrypt the decrypted value.
        /// </summary>
        /// <param name="decryptedValue">The decrypted value.</param>
        /// <param name="encryptionType">The encryption procedure.</param>
        /// <returns>The encrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the decrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Encrypt(string decryptedValue, VPCryptoProvider.EVPEncryptionType encryptionType)
        {
            _cryptoProvider.DecryptedString = decryptedValue;
            _cryptoProvider.EncryptionType = encryptionType;

            return Encrypt();
        }

        /// <summary>
        /// Encrypt the decrypted value.
        /// </summary>
        /// <param name="decryptedValue">The decrypted value.</param>
        /// <param name="encryptionType">The encryption procedure.</param>
        /// <param name="publicKey">When the encryption procedure is RSA, then the public key is needed.</param>
        /// <returns>The encrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the decrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Encrypt(string decryptedValue, VPCryptoProvider.EVPEncryptionType encryptionType, string publicKey)
        {
            _cryptoProvider.DecryptedString = decryptedValue;
            _cryptoProvider.EncryptionType = encryptionType;
            PublicKey = publicKey;

            return Encrypt();
        }

        /// <summary>
        /// Decrypt a string.
        /// </summary>
        /// <remarks>Before you can decrypt a string, you have to set the encrypted string.</remarks>
        /// <exception cref="ZaldaVanException">If the encrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Decrypt()
        {
            _cryptoProvider.DecryptedString = string.Empty;

            try
            {
                return _cryptoProvider.Decrypt();
            }
            catch (ArgumentNullException ex)
            {
                throw new ZaldaVanException(this, $"::Decrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000014)}\n{string.Format((string)_languageManager.GetText(5000015), _cryptoProvider.DecryptedString)}"
                };
            }
            catch (FormatException ex)
            {
                throw new ZaldaVanException(this, $"::Decrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000016)}\n{string.Format(_languageManager.GetText(5000017,  _cryptoProvider.DecryptedString))}"
                };
            }
        }

        /// <summary>
        /// Decrypt the input memory stream. The output memory stream is direct read.
        /// </summary>
        /// <remarks>Use this method when the stream length is large.</remarks>
        /// <exception cref="ZaldaVanException">If the encrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public MemoryStream DecryptDirect(MemoryStream sourceStream)
        {
            try
            {
                return _cryptoProvider.DecryptDirect(sourceStream);
            }
            catch (ArgumentNullException ex)
            {
                throw new ZaldaVanException(this, $"::Decrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000014)}\n{string.Format((string)_languageManager.GetText(5000015), _cryptoProvider.DecryptedString)}"
                };
            }
            catch (FormatException ex)
            {
                throw new ZaldaVanException(this, $"::Decrypt", ex.Message)
                {
                    MessageDetail = $"{_languageManager.GetText(5000016)}\n{string.Format(_languageManager.GetText(5000017, _cryptoProvider.DecryptedString))}"
                };
            }
        }

        /// <summary>
        /// Decrypt the encrypted value with the default encryption settings.
        /// </summary>
        /// <param name="encryptedValue">The encrypted value.</param>
        /// <returns>The decrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the encrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Decrypt(string encryptedValue)
        {
            _cryptoProvider.EncryptedString = encryptedValue;

            return Decrypt();
        }

        /// <summary>
        /// Decrypt the encrypted value.
        /// </summary>
        /// <param name="encryptedValue">The encrypted value.</param>
        /// <param name="encryptionType">The encryption procedure.</param>
        /// <returns>The decrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the encrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Decrypt(string encryptedValue, VPCryptoProvider.EVPEncryptionType encryptionType)
        {
            _cryptoProvider.EncryptedString = encryptedValue;
            _cryptoProvider.EncryptionType = encryptionType;

            return Decrypt();
        }

        /// <summary>
        /// Decrypt the encrypted value.
        /// </summary>
        /// <param name="encryptedValue">The encrypted value.</param>
        /// <param name="encryptionType">The encryption procedure.</param>
        /// <param name="publicKey">When the encryption procedure is RSA, then the public key is needed.</param>
        /// <returns>The decrypted value.</returns>
        /// <exception cref="ZaldaVanException">If the encrypted value isn't set, then this method throw a ZaldaVanException</exception>
        public string Decrypt(string encryptedValue, VPCryptoProvider.EVPEncryptionType encryptionType, string publicKey)
        {
            _cryptoProvider.EncryptedString = encryptedValue;
            _cryptoProvider.EncryptionType = encryptionType;
            PublicKey = publicKey;

            return Decrypt();
        }

        /// <summary>
        /// Generate a public key for decryption. This key is need for an extern RSA decryption.
        /// </summary>
        /// <returns>The public key.</returns>
        public string GeneratePublicKey()
        {
            return _cryptoProvider.GeneratePublicKey();
        }

        /// <summary>
        /// Generate the private key for decryption.
        /// </summary>
        /// <returns>The private key.</returns>
        public string GeneratePrivateKey()
        {
            return _cryptoProvider.GeneratePrivateKey();
        }
    }
}
