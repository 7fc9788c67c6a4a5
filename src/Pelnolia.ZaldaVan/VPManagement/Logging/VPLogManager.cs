using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.FileManagement;

namespace Pelnolia.ZaldaVan.VPManagement.Logging
{
    /// <summary>
    /// Log manager of the program: writes one line per message through a <see cref="VPBufferedFileWriter"/>
    /// into the log folder of <see cref="VPFileManager"/>.
    /// </summary>
    [ComVisible(false)]
    public class VPLogManager : IVPLogManager
    {
        #region Member

        private readonly VPBufferedFileWriter _writer;

        #endregion

        #region Ctor

        /// <summary>
        /// Creates the log manager.
        /// </summary>
        /// <param name="fileName">name of the log file in the log folder</param>
        /// <param name="autoFlushCount">number of buffered lines after which the buffer is written</param>
        /// <param name="fileSizeInMbOnBreak">size in MB above which the log file is backed up and started anew</param>
        public VPLogManager(string fileName, int autoFlushCount, int fileSizeInMbOnBreak)
        {
            _writer = new VPBufferedFileWriter(fileName, autoFlushCount, fileSizeInMbOnBreak);
        }

        #endregion

        #region IVPLogManager

        /// <summary>
        /// Debug messages are written only when this is set.
        /// </summary>
        public bool IsDebugEnabled { get; set; }

        public void Write(object sender, string message, Exception ex, VPLogCategory severity)
        {
            if (severity == VPLogCategory.Debug && !IsDebugEnabled)
                return;

            var line = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}",
                DateTime.Now, severity, sender == null ? string.Empty : sender.GetType().Name, message);
            if (ex != null)
                line += Environment.NewLine + ex;

            _writer.AddFileContent(line);
        }

        public void Write(object sender, string message, VPLogCategory severity)
        {
            Write(sender, message, null, severity);
        }

        public void Write(object sender, string message)
        {
            Write(sender, message, null, VPLogCategory.Info);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the buffered lines into the log file.
        /// </summary>
        public void Flush()
        {
            _writer.Flush();
        }

        #endregion
    }
}
