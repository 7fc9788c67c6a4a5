/*
 * Progress source that raises a plain EventHandler. It carries a context string, an active flag, a
 * count and a current value, an item data object as info, and a read-only text.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPObjects.VPData;

    [ComVisible(false)]
    public interface IVPProgressExtension
    {
        event EventHandler ProgressChanged;

        /// <summary>
        /// Public method with a doubled On prefix, exposed so callers can raise ProgressChanged.
        /// </summary>
        void OnOnProgressChanged();

        string Context { get; set; }

        bool Active { get; set; }

        int ProgressCount { get; set; }

        int ProgressValue { get; set; }

        IVPItemDataObject ProgressInfo { get; set; }

        string ProgressText { get; }

        /// <summary>
        /// Settable directly or through SetIntervalOfNotification, which takes a count of data.
        /// </summary>
        int IntervalOfProgressValueNotification { get; set; }

        void IncrementProgressValue();

        void SetIntervalOfNotification(int countOfData);
    }
}
