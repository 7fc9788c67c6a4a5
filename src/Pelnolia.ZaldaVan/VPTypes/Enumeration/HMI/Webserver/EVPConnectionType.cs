/*
 * Invalid = 0 is the unset value; TCP and Serial take 1 and 2 implicitly.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.HMI.Webserver
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Connection types.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPConnectionType
    {
        Invalid = 0,
        
        TCP,

        Serial,
    }
}
