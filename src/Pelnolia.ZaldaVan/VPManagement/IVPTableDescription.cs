/*
 * Description table row with a default text, a tag with its numeric id, a Guid and an int id, and
 * a long last-modified stamp.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableDescription : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        string default_text { get; set; }

        string description_tag { get; set; }

        int description_tag_id { get; set; }

        Guid guid { get; set; }

        int id { get; set; }

        /// <summary>
        /// Modification is stored as a long, not a DateTime.
        /// </summary>
        long tLastModified { get; set; }
    }
}
