/*
 * Logon results numbered implicitly, with UnKnown = 0 as the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPLogOnStatus
    {
        UnKnown,

        Succsess,

        Failed,
    }
}
