/*
 * Observable entry for import and export results. Each entry carries a message, a detail text, an
 * index and error and warning flags, and SubMessages nests child entries to form a tree. Every
 * setter raises a change notification, even when the value is unchanged. The constructors that
 * take a flag go through Initialize, which sets the properties and maps the flag to IsError or
 * IsWarning.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    [ComVisible(false)]
    public class VPImExportOutput : VPObjects.VPObject
    {
        public enum EVPImExportOutputFlag
        {
            None = 0,
            Error = 1,
            Warning = 2
        }

        #region Memebr

        private bool _isError;
        private string _message;
        private bool _isWarning;
        private string _messageDetail;
        private int _index;

        #endregion

        #region Public Properties

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                this.RaisePropertyChanged(p => p.Message);
            }
        }

        public string MessageDetail
        {
            get { return _messageDetail; }
            set
            {
                _messageDetail = value;
                this.RaisePropertyChanged(p => p.MessageDetail);
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                this.RaisePropertyChanged(p => p.IsError);
            }
        }

        public bool IsWarning
        {
            get { return _isWarning; }
            set
            {
                _isWarning = value;
                this.RaisePropertyChanged(p => p.IsWarning);
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                _index = value;
                this.RaisePropertyChanged(p => p.Index);
            }
        }

        /// <summary>
        /// Every constructor creates this list, so it is non-null unless a caller replaces it.
        /// </summary>
        public ObservableCollection<VPImExportOutput> SubMessages { get; set; }

        #endregion
        #region Ctor

        public VPImExportOutput()
        {
            // Leaves the message and detail null, both flags false and the index at 0.
            SubMessages = new ObservableCollection<VPImExportOutput>();
        }

        public VPImExportOutput(string message, string messageDetail, EVPImExportOutputFlag flags)
        {
            // Same as the indexed overload with an index of 0.
            Initialize(message, messageDetail, flags, 0);
        }

        public VPImExportOutput(string message, string messageDetail, EVPImExportOutputFlag flags, int index)
        {
            Initialize(message, messageDetail, flags, index);
        }

        #endregion

        private void Initialize(string message, string messageDetail, EVPImExportOutputFlag flags, int index)
        {
            SubMessages = new ObservableCollection<VPImExportOutput>();

            Message = message;
            MessageDetail = messageDetail;
            Index = index;

            // Only an exact match sets a flag. None leaves both false, and a combined value such
            // as (EVPImExportOutputFlag)3 matches no case and sets neither.
            switch (flags)
            {
                case EVPImExportOutputFlag.Error:
                    IsError = true;
                    break;
                case EVPImExportOutputFlag.Warning:
                    IsWarning = true;
                    break;
            }
        }
    }
}
