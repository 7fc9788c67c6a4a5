/*
 * Contract for an object that exposes its content as one read-write byte array.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public interface IVPBinaryContentOwner
    {
        byte[] Stream
        {
            get;
            set;
        }
    }
}
