/*
 * Collects text entries in memory and writes them as lines to a named file under the log
 * directory. AddFileContent queues each entry and calls Flush once the buffer passes the
 * auto-flush threshold, and Flush can also be called directly. Entries leave the buffer only after
 * a successful append, so a failed write keeps them for the next flush.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement.FileManagement
{
    [ComVisible(false)]
    public class VPBufferedFileWriter
    {
        readonly VPConcurrentCollection<string> _list = new VPConcurrentCollection<string>();
        private readonly string _fileName;
        private int _fileSizeOnBreak;

        public int AutoFlushCount { get; set; }

        public VPBufferedFileWriter(string fileName, int autoflushCount, int fileSizeInMbOnBreak)
        {
            _fileName = fileName;
            _fileSizeOnBreak = fileSizeInMbOnBreak;
            AutoFlushCount = autoflushCount;
        }

        public void AddFileContent(string content)
        {
            _list.Add(content);
            // Auto-flush is off when AutoFlushCount is zero or negative. With AutoFlushCount 10,
            // the entry that brings the count to 12 triggers the flush, because 12 - 1 > 10.
            if (AutoFlushCount > 0 && _list.Count - 1 > AutoFlushCount)
                Flush();
        }

        public void Flush()
        {
            var sb = new StringBuilder();
            try
            {
                var safeList = _list.ToList(); // due Exception: Collection has been modified!

                foreach (var entry in safeList)
                {
                    sb.AppendLine(entry);
                }

                if (sb.Length > 0)
                {
                    VPFileManager.Instance.CheckFileSizeAndBackup(VPFileManager.Instance.BasePathToLogDir, _fileName, _fileSizeOnBreak);
                    if (VPFileManager.Instance.AppendAscii(VPFileManager.Instance.BasePathToLogDir, _fileName, sb.ToString()))
                    {
                        foreach (var entry in safeList)
                        {
                            // Only the snapshot's entries are removed, so content added during the
                            // write stays for the next flush.
                            _list.TryRemove(entry);
                        }
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // file was deleted
            }
            catch (Exception e)
            {
                VPLoggingFunctions.Error(this, e.Message);
            }
        }
    }
}
