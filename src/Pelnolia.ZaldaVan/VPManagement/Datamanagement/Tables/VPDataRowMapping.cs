/*
 * Builds, once per row class, the link between that class and its table by reflecting over its
 * TableAttribute and the ColumnAttribute of each public property, and caches the result in a
 * static dictionary. Of is the entry point. The resulting instance converts property values to and
 * from database values, turns read arguments into column/value conditions, and tests in memory
 * whether a row meets those conditions. Column names, not property names, are the keys throughout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Die Abbildung einer Zeilenklasse auf ihre Tabelle: Tabellenname, Schlüssel und Spalten.
    /// </summary>
    internal sealed class VPDataRowMapping
    {
        #region Member

        /// <summary>
        /// Shared by all threads. GetOrAdd may run the constructor twice for one type under a race,
        /// but only one mapping is kept, and the constructor only reads attributes.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, VPDataRowMapping> Mappings = new ConcurrentDictionary<Type, VPDataRowMapping>();
        /// <summary>
        /// Candidate names for the global id column, tried in this order. The first one that exists
        /// as a Guid property is chosen.
        /// </summary>
        private static readonly string[] GuidColumns = { "id", "guid", "obj_guid" };

        /// <summary>
        /// Maps each column name to its property. It is filled only in the constructor and is only
        /// read afterwards.
        /// </summary>
        private readonly Dictionary<string, PropertyInfo> _columns;

        #endregion

        #region Ctor

        private VPDataRowMapping(Type rowType)
        {
            RowType = rowType;
            // A row type without TableAttribute makes GetCustomAttribute return null, and this
            // line then throws NullReferenceException. So only classes marked [Table] can be
            // mapped; VPTableUserMgmAccount has no such attribute and is mapped through its
            // subclasses.
            Table = rowType.GetCustomAttribute<TableAttribute>().Name;
            _columns = new Dictionary<string, PropertyInfo>();
            // GetProperties also returns inherited public properties. So columns declared on a
            // base class, such as VPTableUserMgmAccount, are mapped for VPTableUserMgmProfile as
            // well.
            foreach (var property in rowType.GetProperties())
            {
                var column = property.GetCustomAttribute<ColumnAttribute>();
                if (column == null)
                    continue;
                // This is an indexer assignment, so when two properties carry the same column
                // name, the later one replaces the earlier.
                _columns[column.Name] = property;
                // With several primary-key columns the last one wins. With none, KeyColumn stays
                // null, and Conditions then skips the key condition.
                if (column.IsPrimaryKey)
                    KeyColumn = column.Name;
            }
            // Example: VPTableLockList has id (int) and obj_guid (Guid). id fails the type check
            // and guid is absent, so GuidColumn becomes obj_guid. For VPTableDescription it
            // becomes guid.
            GuidColumn = GuidColumns.FirstOrDefault(name => _columns.ContainsKey(name) && _columns[name].PropertyType == typeof(Guid));
        }

        #endregion

        #region Properties

        public Type RowType { get; }

        public string Table { get; }

        /// <summary>
        /// Der Primärschlüssel (int, von der Datenbank vergeben).
        /// </summary>
        public string KeyColumn { get; }

        /// <summary>
        /// Die Spalte mit der globalen Id der Zeile; null, wenn die Zeile keine hat.
        /// </summary>
        public string GuidColumn { get; }

        public IEnumerable<string> Columns => _columns.Keys;

        #endregion

        #region Methods

        public static VPDataRowMapping Of(Type rowType)
        {
            // The first call for a type reflects and caches the mapping; later calls return the
            // cached one.
            return Mappings.GetOrAdd(rowType, type => new VPDataRowMapping(type));
        }

        public bool HasColumn(string column)
        {
            return _columns.ContainsKey(column);
        }

        /// <summary>
        /// Der Spaltenwert der Zeile, wie er in die Datenbank geschrieben wird.
        /// </summary>
        public object GetValue(object row, string column)
        {
            // Throws KeyNotFoundException for a column that the row type does not map.
            var value = _columns[column].GetValue(row);
            switch (value)
            {
                // A null reference becomes DBNull.Value, so the column is sent as SQL NULL.
                case null:
                    return DBNull.Value;
                case Binary binary:
                    return binary.ToArray();
                // XML is stored as unindented text, which SetValue parses back.
                case XElement element:
                    return element.ToString(SaveOptions.DisableFormatting);
                // Enums and bytes are widened to Int16; for example, a byte 200 becomes short 200.
                // An enum value outside the Int16 range makes Convert.ToInt16 throw
                // OverflowException.
                case Enum _:
                    return Convert.ToInt16(value);
                case byte _:
                    return Convert.ToInt16(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Setzt die Spalte der Zeile auf den aus der Datenbank gelesenen Wert.
        /// </summary>
        public void SetValue(object row, string column, object value)
        {
            var property = _columns[column];
            var type = property.PropertyType;
            // Null or DBNull becomes the default of the property type: 0, false, Guid.Empty or the
            // zero enum value for value types, and null for reference types.
            if (value == null || value is DBNull)
                value = type.IsValueType ? Activator.CreateInstance(type) : null;
            else if (type == typeof(Binary))
                value = new Binary((byte[])value);
            else if (type == typeof(XElement))
                value = string.IsNullOrEmpty((string)value) ? null : XElement.Parse((string)value);
            else if (type.IsEnum)
                value = Enum.ToObject(type, Convert.ChangeType(value, Enum.GetUnderlyingType(type)));
            else if (value.GetType() != type)
                value = Convert.ChangeType(value, type);
            property.SetValue(row, value);
        }

        /// <summary>
        /// Die Bedingungen (Spalte, Wert), die die Leseargumente an die Zeilen der Tabelle stellen:
        /// jedes gesetzte Argument, zu dem die Tabelle eine Spalte hat.
        /// </summary>
        public List<KeyValuePair<string, object>> Conditions(VPDataAccessorReadArguments arg)
        {
            var conditions = new List<KeyValuePair<string, object>>();

            // Add drops a condition when the column name is null (no key or guid column), when the
            // value is null (argument unset), or when the table lacks the column. This lets one
            // argument set filter tables of different shapes.
            void Add(string column, object value)
            {
                if (column != null && value != null && HasColumn(column))
                    conditions.Add(new KeyValuePair<string, object>(column, value));
            }

            // Text and Link turn the unset values of strings (null or "") and of links (0) into
            // null, which Add then skips. A negative link stays a condition.
            string Text(string value) => string.IsNullOrEmpty(value) ? null : value;
            int? Link(int value) => value == 0 ? (int?)null : value;

            // arg.Id is used as it is; null means the id is unset.
            Add(GuidColumn, arg.Id);
            Add(KeyColumn, Link(arg.Link));
            Add("owner_link", Link(arg.OwnerLink));
            Add("parent", Link(arg.ParentLink));
            // Some tables name the template link data_template_link and others template_data_link
            // (VPDataTemplate uses the latter). This test picks the name that this table has.
            Add(HasColumn("data_template_link") ? "data_template_link" : "template_data_link", Link(arg.DataTemplateLink));
            Add("data_template_guid", arg.DataTemplateId);
            Add("name", Text(arg.Name));
            Add("class", Text(arg.Class));
            Add("base_type", Text(arg.Basetype));
            Add("type", Text(arg.Type));
            Add("category", Text(arg.Category));
            Add("group", Text(arg.Group));
            Add("sort", Text(arg.Sort));
            Add("computer", Text(arg.Computer));
            Add("session", Text(arg.Session));

            // The sub-context adds at most one more filter. Parameters are split into definitions
            // and configurations by their context column, and attributes by their parent_context.
            // UnKnown and any other value add nothing.
            switch (arg.SubContext)
            {
                case VPAccessorDataContext.EVPDataSourceSubContext.Definition:
                case VPAccessorDataContext.EVPDataSourceSubContext.Configuration:
                    // Only the parameter table is filtered by context. Reading another table with
                    // Definition or Configuration adds no context condition.
                    if (RowType == typeof(VPDataParameter))
                        Add("context", (int)arg.SubContext);
                    break;
                case VPAccessorDataContext.EVPDataSourceSubContext.ContentAttribut:
                    Add("parent_context", (int)VPObjects.VPData.VPItemDataAttribut.EVPAttributContext.Content);
                    break;
                case VPAccessorDataContext.EVPDataSourceSubContext.DefinitionAttribut:
                    Add("parent_context", (int)VPObjects.VPData.VPItemDataAttribut.EVPAttributContext.Definition);
                    break;
                case VPAccessorDataContext.EVPDataSourceSubContext.ConfigurationAttribut:
                    Add("parent_context", (int)VPObjects.VPData.VPItemDataAttribut.EVPAttributContext.Config);
                    break;
            }
            return conditions;
        }

        /// <summary>
        /// Gibt an, ob die Zeile alle Bedingungen erfüllt.
        /// </summary>
        public bool Matches(object row, IEnumerable<KeyValuePair<string, object>> conditions)
        {
            // Equals compares boxed values, so the types must match exactly; an int column against
            // a long 5 condition gives false. Every condition built by Conditions has passed
            // HasColumn, so the lookup finds its column.
            return conditions.All(condition => Equals(_columns[condition.Key].GetValue(row), condition.Value));
        }

        #endregion
    }
}
