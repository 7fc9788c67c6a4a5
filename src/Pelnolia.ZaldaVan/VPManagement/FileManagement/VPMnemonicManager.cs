/*
 * Stores the chosen mnemonic set as one of two locale ids and keeps it as a single line in a
 * settings file under the public files path. The getter reads the file once and caches the id in a
 * static field, which later calls return. The setter writes the file, then updates the cache.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.FileManagement
{
    /// <summary>
    /// Describing the Mnemonic Manager for the Common Components
    /// </summary>
    [ComVisible(false)]
    public static class VPMnemonicManager
    {
        const string MnemonicSettingsFile = "MnemonicSettings.txt";
        const string MnemonicInternational = "MnemonicInternatioal";
        const string MnemonicGerman = "MnemonicGerman";
        const int MnemonicIdGerman = 1031;
        const int MnemonicIdInternational = 1033;

        private static int _activeMnemonicId = -1;

        /// <summary>
        /// Active Mnemonic Id
        /// </summary>
        public static int ActiveMnemonicId
        {
            get
            {
                // -1 means nothing is cached yet. Every read or set stores 1031 or 1033 here.
                if (-1 < _activeMnemonicId)
                    return _activeMnemonicId;

                var file = Path.Combine(VPFileManager.Instance.BasePathToPublicFiles, MnemonicSettingsFile);

                string mnemonic = null;

                // read file to string
                if (File.Exists(file))
                {
                    TextReader tr = File.OpenText(file);
                    mnemonic = tr.ReadLine();
                    tr.Close();
                }

                // A missing file or an empty first line falls back to the default, which is the
                // German id 1031.
                if (string.IsNullOrEmpty(mnemonic))
                {
                    _activeMnemonicId = DefaultMnemonicId;
                }
                else
                {
                    // Any text other than the German mnemonic string maps to the international id
                    // 1033, including unknown values.
                    _activeMnemonicId = mnemonic.Equals(MnemonicGerman) ? MnemonicIdGerman : MnemonicIdInternational;
                }

                return _activeMnemonicId;
            }
            set
            {
                var mnemonic = string.Empty;

                switch (value)
                {
                    case MnemonicIdGerman:
                        mnemonic = MnemonicGerman;
                        break;
                    case MnemonicIdInternational:
                        mnemonic = MnemonicInternational;
                        break;
                    default:
                        // Only 1031 and 1033 are accepted. Any other value throws before the file
                        // is written or the cache changes.
                        throw new NotSupportedException("invalid mnemonic");
                }

                // A StreamWriter opened with just a path overwrites the file, so the file holds
                // only the new mnemonic line.
                var tw = new StreamWriter(Path.Combine(VPFileManager.Instance.BasePathToPublicFiles, MnemonicSettingsFile));
                tw.WriteLine(mnemonic);
                tw.Close();
                _activeMnemonicId = value;
            }
        }


        /// <summary>
        /// Default Mnemonic Id
        /// </summary>
        public static int DefaultMnemonicId => MnemonicIdGerman;

    }

}
