namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Die Kennung eines Datensatzes: Id, Link, Name, Besitzer und Zeitstempel.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataContent
    {
        #region    -----  Data Source properties  -----

        Guid Id { get; set; }

        int DataLink { get; set; }

        string Name { get; set; }

        int OwnerLink { get; set; }

        long Timestamp { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
