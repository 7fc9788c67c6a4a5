/*
 * Description record with a Guid id, an int link, a text tag with its numeric tag id, and the
 * text. Unlike the table interfaces, which use long stamps, the modification time here is a
 * DateTime.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPDescriptionInfo : IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        Guid InfoId { get; set; }

        int InfoLink { get; set; }

        string InfoTag { get; set; }

        int InfoTagId { get; set; }

        string InfoText { get; set; }

        DateTime InfoModification { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
