/*
 * Extension methods that store XNode trees as gzip-compressed XmlSerializer files (Save and Load),
 * turn XML text into gzip streams and back (ZipObjectData and UnzipObjectData), and encrypt or
 * decrypt strings and streams through VPCryptoWorks. The crypto overloads without a key argument
 * use ScrambleKey, which is built once from the machine and user name. The file and stream methods
 * report failures to VPDebugProvider.Fail and return null or false. The crypto methods throw
 * ZaldaVanException instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Pelnolia.ZaldaVan.VPCryptography;
using Pelnolia.ZaldaVan.VPException;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize
{
  [ComVisible(false)]
  public static class VPDataObjectXmlSerializerExtension
  {
    /// <summary>
    /// Set once in the static constructor as machine name, a slash, then user name. For example,
    /// machine WS1 and user admin give "WS1/admin", so the key differs for each machine and user
    /// pair.
    /// </summary>
    public static string ScrambleKey { get; private set; }
    static VPDataObjectXmlSerializerExtension()
    {
      var domainName = Environment.MachineName;
      var userName = Environment.UserName;
      ScrambleKey = String.Format("{0}/{1}", domainName, userName);
    }


    /// <summary>
    /// Reads the format that Save writes. A null path or a missing file gives null. Open,
    /// decompress and deserialize errors go to VPDebugProvider.Fail and also give null, so a
    /// missing file and an unreadable one look the same to callers.
    /// </summary>
    public static T Load<T>(this string path) where T : XNode
    {
      try
      {
        if (path != null && File.Exists(path))
        {
          using (var fs = new FileStream(path, FileMode.Open))
          using (var gzip = new GZipStream(fs, CompressionMode.Decompress))
          {
            var serializer = new XmlSerializer(typeof(T));
             return (T)serializer.Deserialize(gzip);
          }
        }
        return default(T);
      }
      catch (Exception ex)
      {
        VPDebugProvider.Fail(ex.Message, null);
        return default(T);
      }
    }
    /// <summary>
    /// Returns false without writing when obj is null or the target directory does not exist; the
    /// directory is never created. Exceptions are passed to VPDebugProvider.Fail and also give
    /// false.
    /// </summary>
    public static bool Save<T>(this T obj, string path) where T : XNode
    {
      try
      {
        var fileInfo = new FileInfo(path);
        var dirInfo = fileInfo.Directory;
        if (dirInfo != null && obj != null && dirInfo.Exists)
        {
          if (!File.Exists(path))
          {
            File.Create(path).Dispose();
          }

          // FileMode.Create truncates the file, so no old bytes remain behind shorter new output.
          using (var fs = File.Open(path, FileMode.Create))
          {
            using (var gzip = new GZipStream(fs, CompressionMode.Compress))
            {
              var serializer = new XmlSerializer(typeof(T));
              serializer.Serialize(gzip, obj);
            }
          }
          return true;
        }
      }
      catch (Exception ex)
      {
        VPDebugProvider.Fail(ex.Message, null);
      }
      return false;
    }
    /// <summary>
    /// Accepts only element and document nodes; null and other node types give null. The node's
    /// ToString text is encoded as UTF-8 and gzipped, and the result comes back as a new stream at
    /// position 0.
    /// </summary>
    public static MemoryStream ZipObjectData(this XNode xSource)
    {
      if (xSource == null)
      {
        return null;
      }
      if (xSource.NodeType != XmlNodeType.Element && xSource.NodeType != XmlNodeType.Document)
      {
        return null;
      }

      MemoryStream zipStream;

      try
      {
        byte[] zipBuffer;
        using (var stream = new MemoryStream())
        {
          using (var gzip = new GZipStream(stream, CompressionMode.Compress))
          {
            using (var source = new MemoryStream(Encoding.UTF8.GetBytes(xSource.ToString())))
            {
              source.CopyTo(gzip);
            }
          }
          // The bytes are read only after the GZipStream is disposed, so the gzip data is
          // complete. That disposal also closes the stream, which is why the bytes are copied into
          // a fresh, readable MemoryStream.
          zipBuffer = stream.ToArray();
        }
        zipStream = new MemoryStream(zipBuffer);
        return zipStream;
      }
      catch (Exception ex)
      {
        VPDebugProvider.Fail(ex.Message, null);
      }
      return null;
    }
    /// <summary>
    /// Inverse of ZipObjectData. It reads from the stream's current position and disposes the
    /// stream, so callers must not use that stream afterwards. Null, empty or undecodable input
    /// gives null.
    /// </summary>
    public static XElement UnzipObjectData(this MemoryStream stream)
    {
      if (stream == null)
      {
        return null;
      }
      if (stream.Length == 0)
      {
        return null;
      }

      try
      {

        string str;

        using (var source = stream)
        {
          using (var gzip = new GZipStream(source, CompressionMode.Decompress))
          {
            using (var destination = new MemoryStream())
            {
              gzip.CopyTo(destination);
              str = Encoding.UTF8.GetString(destination.ToArray());
            }
          }
        }
        return XElement.Parse(str);
      }
      catch (Exception ex)
      {
        VPDebugProvider.Fail(ex.Message, null);
      }

      return null;
    }
    /// <summary>
    /// The compressed output goes to zipFileName in the directory of path, joined with a backslash.
    /// Both files are opened with FileMode.Open, so the zip file must already exist or the call
    /// ends in VPDebugProvider.Fail and returns false.
    /// </summary>
    [Obsolete("Nicht unterstützt...")]
    public static bool Save<T>(this T obj, string path, string zipFileName) where T : XNode
    {
      try
      {
        var fileInfo = new FileInfo(path);
        var dirInfo = fileInfo.Directory;
        if (dirInfo != null && obj != null && dirInfo.Exists)
        {
          if (!File.Exists(path))
          {
            File.Create(path).Dispose();
          }

          using (var fs = File.Open(path, FileMode.Open))
          {
            using (var zfs = new FileStream(String.Format("{0}\\{1}", Path.GetDirectoryName(path), zipFileName), FileMode.Open))
            {
              using (var gzip = new GZipStream(zfs, CompressionMode.Compress))
              {
                var serializer = new XmlSerializer(typeof(T));
                serializer.Serialize(gzip, obj);
                zfs.CopyTo(fs);
              }
            }
          }
          return true;
        }
      }
      catch (Exception ex)
      {
        VPDebugProvider.Fail(ex.Message, null);
      }
      return false;
    }


    public static Boolean IsSourceEncrypted(this String source)
    {
      return source.IsSourceEncrypted(ScrambleKey);
    }
    /// <summary>
    /// Tests only whether the trimmed text is shaped like Base64. Its length must be a multiple of
    /// 4, and it may contain only letters, digits, '+' and '/', followed by at most three '='. For
    /// example, "QUJD" gives true and "abc" gives false; null or whitespace-only text gives false.
    /// </summary>
    public static Boolean IsSourceEncrypted(this String source, String publicKey)
    {
      if (String.IsNullOrWhiteSpace(source))
      {
        return false;
      }

      try
      {
        source = source.Trim();
        var condition = (source.Length % 4 == 0) && System.Text.RegularExpressions.Regex.IsMatch(source, @"^[a-zA-Z0-9\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None);
        return condition;
      }
      catch { }
      return false;
    }


    public static String Decrypt(this String source)
    {
      return source.Decrypt(ScrambleKey);
    }
    public static String Encrypt(this String source)
    {
      return source.Encrypt(ScrambleKey);
    }

    /// <summary>
    /// Null or empty source returns String.Empty without calling VPCryptoWorks. A ZaldaVanException
    /// passes through unchanged; any other exception is wrapped in a ZaldaVanException that holds
    /// the source, the operation name and the original as inner exception.
    /// </summary>
    public static String Decrypt(this String source, String publicKey)
    {
      String destination = String.Empty;
      try
      {
        if (!String.IsNullOrEmpty(source))
        {
          var cryptoWork = new VPCryptoWorks() { PublicKey = publicKey };
          destination = cryptoWork.Decrypt(source);
        }
      }
      catch (ZaldaVanException)
      {
        throw;
      }
      catch (Exception ex)
      {
        var vpException = new ZaldaVanException(source, "::Decrypt", "@Unknown exception: lookup to inner exception.", ex);
        throw vpException;
      }
      return destination;
    }
    public static String Encrypt(this String source, String publicKey)
    {
      String destination = String.Empty;
      try
      {
        if (!String.IsNullOrEmpty(source))
        {
          var cryptoWork = new VPCryptoWorks() { PublicKey = publicKey };
          destination = cryptoWork.Encrypt(source);
        }
      }
      catch (ZaldaVanException)
      {
        throw;
      }
      catch (Exception ex)
      {
        var vpException = new ZaldaVanException(source, "::Encrypt", "@Unknown exception: lookup to inner exception.", ex);
        throw vpException;
      }
      return destination;
    }

    /// <summary>
    /// Null source gives null. Otherwise the EncryptDirect result is returned, with the same
    /// exception wrapping as the string overloads.
    /// </summary>
    public static MemoryStream Encrypt(this MemoryStream source, String publicKey)
    {
      try
      {
        if (source != null)
        {
          var cryptoWork = new VPCryptoWorks() { PublicKey = publicKey };
          return cryptoWork.EncryptDirect(source);
        }
      }
      catch (ZaldaVanException)
      {
        throw;
      }
      catch (Exception ex)
      {
        var vpException = new ZaldaVanException(source, "::Encrypt", "@Unknown exception: lookup to inner exception.", ex);
        throw vpException;
      }
      return null;
    }
    public static MemoryStream Decrypt(this MemoryStream source, String publicKey)
    {
      try
      {
        if (source != null)
        {
          var cryptoWork = new VPCryptoWorks() { PublicKey = publicKey };
          return cryptoWork.DecryptDirect(source);
        }
      }
      catch (ZaldaVanException)
      {
        throw;
      }
      catch (Exception ex)
      {
        var vpException = new ZaldaVanException(source, "::Decrypt", "@Unknown exception: lookup to inner exception.", ex);
        throw vpException;
      }
      return null;
    }
  }
}
