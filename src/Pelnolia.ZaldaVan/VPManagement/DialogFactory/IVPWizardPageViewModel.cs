using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// View model of a wizard page.
    /// </summary>
    [ComVisible(false)]
    public interface IVPWizardPageViewModel
    {
        #region Properties

        /// <summary>
        /// Content shown for the page.
        /// </summary>
        IVPDialogContent Page { get; set; }

        /// <summary>
        /// Shows whether the wizard may return to the previous page.
        /// </summary>
        bool CanReturn { get; }

        /// <summary>
        /// Shows whether the wizard may proceed to the next page.
        /// </summary>
        bool CanProceed { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Called before the wizard proceeds; false keeps the page.
        /// </summary>
        bool OnProceeding();

        /// <summary>
        /// Called before the wizard returns; false keeps the page.
        /// </summary>
        bool OnReturning();

        /// <summary>
        /// Cancels the running action of the page.
        /// </summary>
        void CancelCurrentPageAction();

        /// <summary>
        /// Opens the page, reached in <paramref name="direction"/>.
        /// </summary>
        void OpenPage(EVPDialogWizardNavigationDirection direction);

        #endregion
    }
}
