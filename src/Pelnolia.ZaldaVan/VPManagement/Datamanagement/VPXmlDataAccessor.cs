/*
 * Reads rows of its context from the provider's in-memory XML document through the provider's
 * parser, keeping only rows whose mapped columns satisfy the read arguments. Every write and
 * delete overload throws NotSupportedException, so this accessor cannot change the storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Der Accessor der Bindung XmlStorage: er liest die Zeilen seines Kontexts aus dem XML-Speicher.
    /// Geschrieben wird XML von VPDataObjectXmlSerializer, nicht über den Accessor.
    /// </summary>
    [ComVisible(false)]
    public class VPXmlDataAccessor : VPDataAccessor
    {
        #region Ctor

        public VPXmlDataAccessor(VPXmlDataProvider source, EVPDataSourceBaseContext accessorContext) : base(source, accessorContext)
        {
        }

        #endregion

        #region IVPAccessorDataFactory

        public override void ReadData<TResult>(Action<TResult> callback, VPDataAccessorReadArguments arg)
        {
            var provider = (VPXmlDataProvider)DataSource;
            // An interface no table holds makes RowType throw ArgumentException, which propagates
            // here without being wrapped.
            var rowType = VPDataTables.RowType(typeof(TResult), Context);
            var mapping = VPDataRowMapping.Of(rowType);
            // A null argument object is replaced by an empty one, so the conditions then come from
            // its defaults.
            var conditions = mapping.Conditions(arg ?? new VPDataAccessorReadArguments());

            // ToList finishes reading and filtering before the first callback, so callbacks run
            // over a fixed snapshot; Context is handed to ReadRows as is, with no family condition
            // added.
            foreach (var row in provider.XmlParser.ReadRows(provider.Storage, rowType, Context).Where(row => mapping.Matches(row, conditions)).ToList())
                callback((TResult)(object)row);
        }

        public override TData WriteData<TData>(TData data)
        {
            // Throws whatever the data, including null.
            throw new NotSupportedException(ReadOnly);
        }

        public override TResult WriteData<TData, TResult>(TData data, params object[] args)
        {
            throw new NotSupportedException(ReadOnly);
        }

        public override bool DeleteData<TData>(TData data)
        {
            throw new NotSupportedException(ReadOnly);
        }

        public override bool DeleteData<TData>(IList<TData> data)
        {
            throw new NotSupportedException(ReadOnly);
        }

        public override TResult DeleteData<TData, TResult>(TData data)
        {
            throw new NotSupportedException(ReadOnly);
        }

        private const string ReadOnly = "The XML storage is read through its accessor; VPDataObjectXmlSerializer writes XML.";

        #endregion
    }
}
