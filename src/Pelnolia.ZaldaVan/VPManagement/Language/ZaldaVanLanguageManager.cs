/*
 * Lazily created singleton language manager for this assembly. Through
 * VPNotificateLanguageManager, creating it subscribes to global language changes and loads a
 * document named after its assembly. Parent returns the global VPLanguageManager, linking this
 * manager beneath it in the hierarchy.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Language
{
    [ComVisible(false)]
    public class ZaldaVanLanguageManager : VPNotificateLanguageManager
    {
        #region Member

        private static readonly object Objectlock = new object();
        /// <summary>
        /// volatile, so the double-checked lock below publishes only a fully constructed instance.
        /// </summary>
        private static volatile ZaldaVanLanguageManager _instance;

        #endregion

        #region Static

        public static ZaldaVanLanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (Objectlock)
                    {
                        if (_instance == null)

                            _instance = new ZaldaVanLanguageManager();
                    }
                }
                return _instance;
            }
        }

        protected override IVPLanguageManager Parent
        {
            get { return VPLanguageManager.Instance; }
        }

        #endregion
    }
}
