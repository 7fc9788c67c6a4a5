namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A single refresh call; the message source is left to the implementer.
    /// </summary>
    [ComVisible(false)]
    public interface IVPStatusBarExtension
    {
        /// <summary>
        /// Refreshes a status message which is displayed at the bottom line of an 
        /// application View in a looking glass form.
        /// </summary>
        void RefreshStatusMessage();
    }
}
