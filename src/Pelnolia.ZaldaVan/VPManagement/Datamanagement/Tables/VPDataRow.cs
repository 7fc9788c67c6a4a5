using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Basis der Tabellenzeilen: die Spalten tragen ein ColumnAttribute, die Tabelle ein TableAttribute.
    /// Verknüpfte Zeilen werden beim ersten Zugriff aus der Datenquelle gelesen, aus der die Zeile stammt.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPDataRow
    {
        #region Properties

        /// <summary>
        /// Die Datenquelle, aus der die Zeile gelesen wurde; null für neue Zeilen.
        /// </summary>
        internal VPDataProvider Source { get; set; }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Die verknüpften Zeilen, deren Spalte den Wert hat.
        /// </summary>
        protected IList<TValue> Related<TRow, TValue>(ref IList<TValue> rows, string column, object value) where TRow : VPDataRow, TValue, new()
        {
            return rows ?? (rows = Source == null ? new List<TValue>() : Source.Select<TRow>(column, value).Cast<TValue>().ToList());
        }

        /// <summary>
        /// Die verknüpfte Zeile, deren Schlüssel der Wert ist; null ohne Schlüssel.
        /// </summary>
        protected TValue RelatedOne<TRow, TValue>(ref TValue row, int key) where TRow : VPDataRow, TValue, new() where TValue : class
        {
            if (row == null && Source != null && key > 0)
                row = Source.Select<TRow>(VPDataRowMapping.Of(typeof(TRow)).KeyColumn, key).FirstOrDefault();
            return row;
        }

        #endregion
    }
}
