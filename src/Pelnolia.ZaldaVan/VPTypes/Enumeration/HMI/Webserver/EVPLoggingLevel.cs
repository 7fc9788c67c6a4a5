/*
 * Invalid = 0 is the unset value; the levels rise implicitly from Debug = 1 to Error = 4.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.HMI.Webserver
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The log level states.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPLoggingLevel
    {
        Invalid = 0,

        Debug,

        Info,

        Warning,

        Error,
    }
}
