using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Knows the folders of the program's files (below the "Data" folder of the program folder)
    /// and reads and writes files in them.
    /// </summary>
    [ComVisible(false)]
    public sealed class VPFileManager
    {
        #region Static

        /// <summary>
        /// The file manager of the program
        /// </summary>
        public static readonly VPFileManager Instance = new VPFileManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"));

        #endregion

        #region Ctor

        private VPFileManager(string basePath)
        {
            BasePathToLanguageFiles = Path.Combine(basePath, "Language");
            BasePathToLogDir = Path.Combine(basePath, "Log");
            BasePathToPublicFiles = Path.Combine(basePath, "Public");

            Directory.CreateDirectory(BasePathToLogDir);
            Directory.CreateDirectory(BasePathToPublicFiles);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Folder of the language files (Languages.xml and one folder per language id)
        /// </summary>
        public string BasePathToLanguageFiles { get; private set; }

        /// <summary>
        /// Folder of the log files
        /// </summary>
        public string BasePathToLogDir { get; private set; }

        /// <summary>
        /// Folder of the settings files the user may change
        /// </summary>
        public string BasePathToPublicFiles { get; private set; }

        /// <summary>
        /// Language id (LCID) of the user interface culture of the system
        /// </summary>
        public uint DefaultLanguageId
        {
            get { return (uint)CultureInfo.CurrentUICulture.LCID; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads an XML document
        /// </summary>
        /// <param name="path">path of the file</param>
        /// <returns>the document, or null if the file does not exist</returns>
        public XDocument LoadXDocument(string path)
        {
            return File.Exists(path) ? XDocument.Load(path) : null;
        }

        /// <summary>
        /// Appends ASCII text to a file, creating the folder and the file if needed
        /// </summary>
        /// <returns>true, if the text was written; false, if the file could not be written (e.g. locked)</returns>
        public bool AppendAscii(string directory, string fileName, string text)
        {
            try
            {
                Directory.CreateDirectory(directory);
                File.AppendAllText(Path.Combine(directory, fileName), text, Encoding.ASCII);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves a file that has grown beyond the given size to the backup file "&lt;fileName&gt;.bak"
        /// (replacing an older backup), so that writing starts a new file
        /// </summary>
        /// <param name="directory">folder of the file</param>
        /// <param name="fileName">name of the file</param>
        /// <param name="maxSizeInMb">size in MB above which the file is backed up</param>
        public void CheckFileSizeAndBackup(string directory, string fileName, int maxSizeInMb)
        {
            var file = new FileInfo(Path.Combine(directory, fileName));
            if (!file.Exists || file.Length <= (long)maxSizeInMb * 1024 * 1024)
                return;

            var backup = file.FullName + ".bak";
            if (File.Exists(backup))
                File.Delete(backup);
            file.MoveTo(backup);
        }

        #endregion
    }
}
