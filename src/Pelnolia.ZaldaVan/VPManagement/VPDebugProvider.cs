/*
 * Offers static debug-output and failure hooks whose bodies are all empty, so every call,
 * including the exception reports sent from VPDynamicEventManager, returns without writing or
 * raising anything.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public static class VPDebugProvider
    {
        #region WriteLine
        public static void WriteLine(string debugMsg, string category = null)
        {
            //DO NOTHING
        }

        public static void ForceWriteLine(string debugMsg, string category = null)
        {
        }
        #endregion

        #region Fail
        public static void Fail(string debugMsg, string detailMsg = null)
        {
        }
        #endregion
    }
}
