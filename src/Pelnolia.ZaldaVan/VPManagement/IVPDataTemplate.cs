/*
 * Merges the component, content, base, description and read/write interfaces into one template
 * shape. It adds the template's own columns: a Guid id, int data link and owner, a name and a long
 * timestamp. It also adds a flattened copy of the description fields as TemplateInfo id, link,
 * tag, tag id and text.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPDataTemplate : IVPDataComponent, IVPDataContent, IVPDataBaseInfo, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        Guid TemplateID { get; set; }

        int TemplateDataLink { get; set; }

        int TemplateOwner { get; set; }

        string TemplateName { get; set; }

        long TemplateTimeStamp { get; set; }

        Guid TemplateInfoId { get; set; }

        int TemplateInfoLink { get; set; }

        string TemplateInfoTag { get; set; }

        int TemplateInfoTagId { get; set; }

        string TemplateInfoText { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
