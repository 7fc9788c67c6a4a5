/*
 * Message severities numbered implicitly from Error = 0 to None = 4, so an unset value means
 * Error.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPErrorTypes
    {
        Error,

        Warning,

        Info,

        Success,

        None,
    }
}
