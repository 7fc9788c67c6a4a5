/*
 * Contract exposing one read-only flag, IsProjectChildren, which IVPObject inherits.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public interface IVPGlobalEventCacheOwner
    {
        bool IsProjectChildren{get;}
    }
}
