using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Der Accessor einer Datenbank-Bindung. Er liest und schreibt die Zeilen seines Kontexts: Items (Lösung, Projekt),
    /// Geräte, Komponenten, Elemente, Vorlagen mit ihren Definitionen, Konfigurationen und Attributen, sowie Benutzer und Sperren.
    /// Die Aufrufer setzen den Kontext eines Accessors um (GetAccessor, dann Context = ...); darum dient ein Accessor allen Kontexten.
    /// </summary>
    [ComVisible(false)]
    public class VPDatabaseAccessor : VPDataAccessor
    {
        #region Ctor

        public VPDatabaseAccessor(VPDataProvider source, EVPDataSourceBaseContext accessorContext) : base(source, accessorContext)
        {
        }

        #endregion

        #region Properties

        private VPDataProvider Provider => (VPDataProvider)DataSource;

        #endregion

        #region IVPAccessorDataFactory

        /// <summary>
        /// Liest die Zeilen der angefragten Schnittstelle, die zu den Argumenten passen; Inhaltszeilen nur die der Kontextfamilie.
        /// </summary>
        public override void ReadData<TResult>(Action<TResult> callback, VPDataAccessorReadArguments arg)
        {
            var rows = Run("::ReadData", () =>
            {
                var rowType = VPDataTables.RowType(typeof(TResult), Context);
                var conditions = VPDataRowMapping.Of(rowType).Conditions(arg ?? new VPDataAccessorReadArguments());
                if (rowType == VPDataTables.ContentRow(Context))
                {
                    conditions.Add(new KeyValuePair<string, object>("context", VPDataTables.Family(Context)));
                    var itemType = VPDataTables.ItemType(Context);
                    if (itemType != null)
                        conditions.Add(new KeyValuePair<string, object>("type", itemType));
                }
                return Provider.Select(rowType, conditions);
            });

            foreach (var row in rows)
                callback((TResult)(object)row);
        }

        /// <summary>
        /// Fügt eine neue Zeile (ohne Schlüssel) ein oder schreibt eine vorhandene; eine Inhaltszeile ohne Kontext erhält den des Accessors.
        /// </summary>
        public override TData WriteData<TData>(TData data)
        {
            var row = (VPDataRow)(object)data;
            Run("::WriteData", () =>
            {
                switch (row)
                {
                    case VPDataElement element when element.Context == 0:
                        element.Context = (int)Context;
                        break;
                    case VPDataComponent component when component.Context == 0:
                        component.Context = (int)Context;
                        break;
                }

                var mapping = VPDataRowMapping.Of(row.GetType());
                var key = (int)mapping.GetValue(row, mapping.KeyColumn);
                if (key <= 0)
                    Provider.Insert(row);
                else if (Provider.Update(row) == 0)
                    throw new ZaldaVanException(this, "::WriteData", $"{mapping.Table} {key} does not exist.");
                return row;
            });
            return data;
        }

        public override TResult WriteData<TData, TResult>(TData data, params object[] args)
        {
            return (TResult)(object)Result(WriteData(data), true);
        }

        public override bool DeleteData<TData>(TData data)
        {
            var row = (VPDataRow)(object)data;
            return Run("::DeleteData", () => Provider.Delete(row) > 0);
        }

        public override bool DeleteData<TData>(IList<TData> data)
        {
            return data.Count(DeleteData) == data.Count;
        }

        public override TResult DeleteData<TData, TResult>(TData data)
        {
            return (TResult)(object)Result(data, DeleteData(data));
        }

        #endregion

        #region Private Methods

        private static VPDataUpdateInfo Result(object row, bool done)
        {
            var mapping = VPDataRowMapping.Of(row.GetType());
            return new VPDataUpdateInfo
            {
                ReturnId = (int)mapping.GetValue(row, mapping.KeyColumn),
                ReturnGuid = mapping.GuidColumn == null ? Guid.Empty : (Guid)mapping.GetValue(row, mapping.GuidColumn),
                ReturnCode = done ? 0 : 1,
                ReturnMessage = done ? string.Empty : $"{mapping.Table}: no row",
            };
        }

        /// <summary>
        /// Führt den Zugriff aus; ein Fehler wird als AccessorException gemerkt und als ZaldaVanException weitergegeben.
        /// </summary>
        private TResult Run<TResult>(string func, Func<TResult> access)
        {
            try
            {
                return access();
            }
            catch (ZaldaVanException ex)
            {
                AccessorException = ex;
                throw;
            }
            catch (ArgumentException ex)
            {
                var exception = new ZaldaVanException(this, func, ex.Message, ex);
                AccessorException = exception;
                throw exception;
            }
        }

        #endregion
    }
}
