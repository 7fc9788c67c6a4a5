/*
 * Wraps the VPCryptoWorks cipher for a stored connection password. Each call builds a new
 * VPCryptoWorks with the same fixed PublicKey and encrypts or decrypts one string. Both methods
 * swallow every exception and return their input unchanged instead, so a caller cannot tell a
 * failed conversion from a successful one.
 */
namespace PasswordCrypter
{ 
    using System.Xml.Serialization;
    using System;
    public class VPConfigurationConnectionNode
    {
        #region methods

        public string DecryptPassword(string sourcePwd)
        {
            // Starts as the input, so null or empty input comes back as it was without the cipher
            // being created.
            string targetPwd = sourcePwd;
            try
            {
                if (!String.IsNullOrEmpty(sourcePwd))
                {
                    Pelnolia.ZaldaVan.VPCryptography.VPCryptoWorks crypto = new Pelnolia.ZaldaVan.VPCryptography.VPCryptoWorks { PublicKey = "<crypto-public-key>" };
                    targetPwd = crypto.Decrypt(sourcePwd);
                }
            }
            catch (Exception)
            {
                targetPwd = sourcePwd;
            }
            return targetPwd;
        }

        public string EncryptPassword(string source)
        {
            // Unlike DecryptPassword, null or empty input yields string.Empty here rather than the
            // input itself.
            string result = string.Empty;
            try
            {
                if (!String.IsNullOrEmpty(source))
                {
                    Pelnolia.ZaldaVan.VPCryptography.VPCryptoWorks crypto = new Pelnolia.ZaldaVan.VPCryptography.VPCryptoWorks { PublicKey = "<crypto-public-key>" };
                    result = crypto.Encrypt(source);
                }

            }
            catch (Exception)
            {
                result = source;
            }
            return result;
        }
        #endregion

    }
}
