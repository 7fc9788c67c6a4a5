namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Die Einordnung eines Datensatzes: Basistyp, Typ, Kategorie, Klasse, Gruppe und Sortierung.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataBaseInfo
    {
        #region    -----  Data Source properties  -----

        string Basetype { get; set; }

        string Type { get; set; }

        string Category { get; set; }

        string Class { get; set; }

        string Group { get; set; }

        string Sort { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
