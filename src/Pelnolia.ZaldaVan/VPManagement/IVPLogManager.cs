/*
 * Three Write overloads accept a sender and a message, with optional severity and exception. A
 * settable flag turns debug output on.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPLogManager
    {
        void Write(object sender, string message, Exception ex, VPLogCategory severity);

        void Write(object sender, string message, VPLogCategory severity);

        /// <summary>
        /// The shortest overload takes no severity, so the level is left to the implementer.
        /// </summary>
        void Write(object sender, string message);

        bool IsDebugEnabled { get; set; }
    }
}
