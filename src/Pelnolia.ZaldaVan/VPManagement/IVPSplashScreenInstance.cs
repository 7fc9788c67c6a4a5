namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;    

    /// <summary>
    /// Interface for windows-splashscreen in VPFramework.
    /// </summary>
    [ComVisible(false)]
    public interface IVPSplashScreenInstance
    {
        /// <summary>
        /// Sends message to splashscreen to update the status message.
        /// </summary>
        /// <param name="msg">Message to display</param>
        void UpdateStatusMessage(string msg);

        /// <summary>
        /// The signature matches WPF's UIElement.Focus, so a WPF window satisfies it without extra
        /// code.
        /// </summary>
        bool Focus();
    }
}
