/*
 * Holds the display state of one UI item: its communication status, its busy, compare, error,
 * warning, consistency and protect flags, an image path for each, and child info objects for
 * compare, error, warning and consistency details. Every status, flag and image-path setter goes
 * through Set, which raises a property change only when the value really differs. Because IsOnline
 * is derived from CommunicationStatus, that setter raises a change for IsOnline too. The
 * constructor creates the child info objects with this instance as parent, and disposal releases
 * them before dropping the owner.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Status eines Oberflächenelements: online, beschäftigt, verglichen, Fehler, Warnung, Konsistenz, Schutz.
    /// </summary>
    [ComVisible(false)]
    public class VPItemUIInfo : VPObject, IVPItemUIInfo
    {
        #region Variables
        private EVPComStatus _communicationStatus;
        private bool _isBusy, _isCompared, _isError, _isWarning, _isProtect, _isConsistencyError, _isConsistencyWarning;
        private EVPItemStatus _busyStatus;
        private string _compareImageSource, _errorImageSource, _busyImageSource, _onlineImageSource, _warningImageSource,
            _consistencyWarningImageSource, _consistencyErrorImageSource, _protectImageSource;
        #endregion

        #region Constructors
        /// <summary>
        /// Warning and both consistency details use four separate instances of the error-info
        /// class, each parented to this object.
        /// </summary>
        public VPItemUIInfo(IVPItemUI owner)
        {
            Owner = owner;
            CompareInfo = new VPItemUIBlockCompareInfo(this);
            ErrorInfo = new VPItemUIErrorInfo(this);
            WarningInfo = new VPItemUIErrorInfo(this);
            ConsistencyErrorInfo = new VPItemUIErrorInfo(this);
            ConsistencyWarningInfo = new VPItemUIErrorInfo(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// A plain property with no change notification; OnDispose sets it to null.
        /// </summary>
        public IVPItemUI Owner { get; set; }

        /// <summary>
        /// Has no backing field; its change is raised only from the CommunicationStatus setter.
        /// </summary>
        public bool IsOnline => CommunicationStatus == EVPComStatus.Online;

        public EVPComStatus CommunicationStatus
        {
            get { return _communicationStatus; }
            // For example, Offline to Online raises CommunicationStatus and then IsOnline, while
            // Online to Online raises nothing.
            set { if (Set(ref _communicationStatus, value, nameof(CommunicationStatus))) OnPropertyChanged(nameof(IsOnline)); }
        }

        public bool IsBusy { get { return _isBusy; } set { Set(ref _isBusy, value, nameof(IsBusy)); } }

        public EVPItemStatus BusyStatus { get { return _busyStatus; } set { Set(ref _busyStatus, value, nameof(BusyStatus)); } }

        public bool IsCompared { get { return _isCompared; } set { Set(ref _isCompared, value, nameof(IsCompared)); } }

        /// <summary>
        /// Setting this or the other info objects raises no notification; OnDispose disposes
        /// whatever object is held at that moment.
        /// </summary>
        public IVPItemUIBlockCompareInfo CompareInfo { get; set; }

        public bool IsError { get { return _isError; } set { Set(ref _isError, value, nameof(IsError)); } }

        public IVPItemUIErrorInfo ErrorInfo { get; set; }

        public bool IsWarning { get { return _isWarning; } set { Set(ref _isWarning, value, nameof(IsWarning)); } }

        public bool IsProtect { get { return _isProtect; } set { Set(ref _isProtect, value, nameof(IsProtect)); } }

        public IVPItemUIErrorInfo WarningInfo { get; set; }

        public IVPItemUIErrorInfo ConsistencyErrorInfo { get; set; }

        public bool IsConsistencyError { get { return _isConsistencyError; } set { Set(ref _isConsistencyError, value, nameof(IsConsistencyError)); } }

        public IVPItemUIErrorInfo ConsistencyWarningInfo { get; set; }

        public bool IsConsistencyWarning { get { return _isConsistencyWarning; } set { Set(ref _isConsistencyWarning, value, nameof(IsConsistencyWarning)); } }

        public string CompareImageSource { get { return _compareImageSource; } set { Set(ref _compareImageSource, value, nameof(CompareImageSource)); } }

        public string ErrorImageSource { get { return _errorImageSource; } set { Set(ref _errorImageSource, value, nameof(ErrorImageSource)); } }

        public string BusyImageSource { get { return _busyImageSource; } set { Set(ref _busyImageSource, value, nameof(BusyImageSource)); } }

        public string OnlineImageSource { get { return _onlineImageSource; } set { Set(ref _onlineImageSource, value, nameof(OnlineImageSource)); } }

        public string WarningImageSource { get { return _warningImageSource; } set { Set(ref _warningImageSource, value, nameof(WarningImageSource)); } }

        public string ConsistencyWarningImageSource { get { return _consistencyWarningImageSource; } set { Set(ref _consistencyWarningImageSource, value, nameof(ConsistencyWarningImageSource)); } }

        public string ConsistencyErrorImageSource { get { return _consistencyErrorImageSource; } set { Set(ref _consistencyErrorImageSource, value, nameof(ConsistencyErrorImageSource)); } }

        public string ProtectImageSource { get { return _protectImageSource; } set { Set(ref _protectImageSource, value, nameof(ProtectImageSource)); } }
        #endregion

        #region Methods
        /// <summary>
        /// Compares with the default equality comparer, so equal strings or null to null raise no
        /// event. Returns whether the field changed, which lets callers raise dependent
        /// notifications.
        /// </summary>
        private bool Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        void IVPItemUIInfo.OnDispose()
        {
            // Routes the interface call to the base Dispose.
            Dispose();
        }

        /// <summary>
        /// Only children that derive from VPObject are disposed. The owner is cleared after them,
        /// and base cleanup runs last.
        /// </summary>
        protected override void OnDispose()
        {
            (CompareInfo as VPObject)?.Dispose();
            (ErrorInfo as VPObject)?.Dispose();
            (WarningInfo as VPObject)?.Dispose();
            (ConsistencyErrorInfo as VPObject)?.Dispose();
            (ConsistencyWarningInfo as VPObject)?.Dispose();
            Owner = null;
            base.OnDispose();
        }
        #endregion
    }
}
