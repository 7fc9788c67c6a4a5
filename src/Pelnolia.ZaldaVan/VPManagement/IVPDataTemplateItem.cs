/*
 * A mapping row made of four int links: its own DataLink plus links to a template, a component and
 * an element. It has no Guid or name of its own.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The VP data item interface.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataTemplateItem : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        int DataLink { get; set; }

        int TemplateDataLink { get; set; }

        int ComponentDataLink { get; set; }

        int ElementDataLink { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
