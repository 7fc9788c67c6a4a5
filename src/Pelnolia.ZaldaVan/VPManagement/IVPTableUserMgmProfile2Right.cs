/*
 * Link row joining a profile and a right through int keys, with both related rows read-only.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmProfile2Right : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        int id { get; set; }

        int profile_link { get; set; }

        int right_link { get; set; }

        long tLastModified { get; set; }
        
        /// <summary>
        /// Read-only related rows for the two int keys above.
        /// </summary>
        IVPTableUserMgmProfile tblPelnoliaUserMgmProfile { get; }

        IVPTableUserMgmRight tblPelnoliaUserMgmRight { get; }
    }
}
