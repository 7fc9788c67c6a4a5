using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface der UI-Informationen eines Items.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemUIInfo
    {
        /// <summary>
        /// Gets or sets the owner of the <see cref="IVPItemUIInfo"/>.
        /// </summary>
        IVPItemUI Owner { get; set; }

        /// <summary>
        /// Aktueller Online Status.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the online/offline status.
        /// </summary>
        EVPComStatus CommunicationStatus { get; set; }

        /// <summary>
        /// Gets or sets the busy.
        /// </summary>
        bool IsBusy { get; set; }

        /// <summary>
        /// Gets or sets the busy status.
        /// </summary>
        EVPItemStatus BusyStatus { get; set; }

        /// <summary>
        /// Gets or sets the is compared  Property (if found mismatches within block comparison).
        /// </summary>
        bool IsCompared { get; set; }

        /// <summary>
        /// Gets or sets the Compare info.
        /// </summary>
        IVPItemUIBlockCompareInfo CompareInfo { get; set; }

        /// <summary>
        /// Property wird gesetzt, wenn das Objekt einen Fehler hat.
        /// </summary>
        bool IsError { get; set; }

        /// <summary>
        /// Fehler-Info des Ausgabe Eintrag.
        /// </summary>
        IVPItemUIErrorInfo ErrorInfo { get; set; }

        /// <summary>
        /// Getter und Setter of the IsWarning status.
        /// </summary>
        bool IsWarning { get; set; }

        /// <summary>
        /// Getter and setter of the is protect property.
        /// </summary>
        bool IsProtect { get; set; }

        /// <summary>
        /// Warnungs-Info des Ausgabe Eintrag.
        /// </summary>
        IVPItemUIErrorInfo WarningInfo { get; set; }

        /// <summary>
        /// Konsistenzfehler-Info des Ausgabe Eintrag.
        /// </summary>
        IVPItemUIErrorInfo ConsistencyErrorInfo { get; set; }

        /// <summary>
        /// Property wird gesetzt, wenn das Objekt einen Konsistenzfehler hat.
        /// </summary>
        bool IsConsistencyError { get; set; }

        /// <summary>
        /// Konsistenzwarnungs-Info des Ausgabe Eintrag.
        /// </summary>
        IVPItemUIErrorInfo ConsistencyWarningInfo { get; set; }

        /// <summary>
        /// Property wird gesetzt, wenn das Objekt eine Konsistenzwarnung hat.
        /// </summary>
        bool IsConsistencyWarning { get; set; }

        /// <summary>
        /// Vergleich Image-Source.
        /// </summary>
        string CompareImageSource { get; set; }

        /// <summary>
        /// Fehler Image-Source des Ausgabe Eintrag.
        /// </summary>
        string ErrorImageSource { get; set; }

        /// <summary>
        /// Busy Image-Source.
        /// </summary>
        string BusyImageSource { get; set; }

        /// <summary>
        /// Online Image-Source.
        /// </summary>
        string OnlineImageSource { get; set; }

        /// <summary>
        /// Warnings Image-Source des Ausgabe Eintrag.
        /// </summary>
        string WarningImageSource { get; set; }

        /// <summary>
        /// Warning for consistency errors.
        /// </summary>
        string ConsistencyWarningImageSource { get; set; }

        /// <summary>
        /// Error for consistency errors.
        /// </summary>
        string ConsistencyErrorImageSource { get; set; }


        /// <summary>
        /// Raise the IPopertyChange for the given property name.
        /// </summary>
        /// <param name="propertyName"></param>
        void OnPropertyChanged(string propertyName);

        /// <summary>
        /// Getter for the ProtectImageSource property.
        /// </summary>
        string ProtectImageSource { get; }

        /// <summary>
        /// Dispose all firing events, and releasing unmanaged resources.
        /// </summary>
        void OnDispose();
    }
}
