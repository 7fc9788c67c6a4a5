/*
 * Reads and writes the rows of a PostgreSQL database for a data binding. The constructor turns the
 * binding's host, port, database, user and password attributes into connection settings, and one
 * lazily opened connection serves every command. Select, Insert, Update and Delete build
 * parameterized SQL from the row mapping of the row type, and the child queries build their
 * conditions with ChildConditions and run them through Select. Database calls go through Execute,
 * which holds the data source's lock and turns database, socket and invalid-operation errors into
 * a ZaldaVanException that is also stored as BindingException. BeginTransaction opens at most one
 * transaction, and NewCommand attaches it to every later command until commit, rollback or Dispose
 * ends it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Npgsql;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement
{
    /// <summary>
    /// Die Datenquelle einer Datenbank-Bindung (Katalog, Projekte, Benutzer, Sperren) auf PostgreSQL.
    /// Der Bindungsknoten nennt host, port, database, user und password.
    /// </summary>
    [ComVisible(false)]
    public class VPDataProvider : VPDataProviderBase
    {
        #region Member

        /// <summary>
        /// Built once in the constructor; Connection reads its connection string and HostName reads
        /// its host.
        /// </summary>
        private readonly NpgsqlConnectionStringBuilder _settings;
        /// <summary>
        /// One connection shared by all commands of this provider; null until Connection first runs
        /// and again after Dispose.
        /// </summary>
        private NpgsqlConnection _connection;
        /// <summary>
        /// The one open transaction, or null; while set, NewCommand puts it on every command so all
        /// writes join it.
        /// </summary>
        private NpgsqlTransaction _transaction;

        #endregion

        #region Ctor

        public VPDataProvider(IVPConfigurationNode binding, EVPBindingType bindingType) : base(binding, bindingType)
        {
            // The port must be an integer in invariant form, otherwise int.Parse throws here. No
            // connection is opened yet; that happens on first use.
            _settings = new NpgsqlConnectionStringBuilder
            {
                Host = binding.GetAttributByName("host"),
                Port = int.Parse(binding.GetAttributByName("port"), CultureInfo.InvariantCulture),
                Database = binding.GetAttributByName("database"),
                Username = binding.GetAttributByName("user"),
                Password = binding.GetAttributByName("password"),
            };
        }

        #endregion

        #region Properties

        public override string HostName => _settings.Host;

        /// <summary>
        /// Gibt an, ob die Datenbank erreichbar ist.
        /// </summary>
        public override bool ExistsStorage
        {
            get
            {
                try
                {
                    // Passing the method group makes Execute open the connection under the lock. A
                    // database, socket or invalid-operation failure arrives as ZaldaVanException,
                    // which also sets BindingException as a side effect. Any other exception is
                    // not caught here.
                    Execute("::ExistsStorage", Connection);
                    return true;
                }
                catch (ZaldaVanException)
                {
                    return false;
                }
            }
        }

        #endregion

        #region Transactions

        public override bool IsTransactionUsed()
        {
            return _transaction != null;
        }

        public override bool BeginTransaction()
        {
            // Nesting is not supported: a second call while a transaction is open returns false
            // and leaves the first one unchanged.
            return Execute("::BeginTransaction", () =>
            {
                if (_transaction != null)
                    return false;
                _transaction = Connection().BeginTransaction();
                return true;
            });
        }

        public override bool CommitTransaction()
        {
            return EndTransaction("::CommitTransaction", transaction => transaction.Commit());
        }

        public override bool RollbackTransaction()
        {
            return EndTransaction("::RollbackTransaction", transaction => transaction.Rollback());
        }

        /// <summary>
        /// Shared by commit and rollback. Returns false when no transaction is open.
        /// </summary>
        private bool EndTransaction(string func, Action<NpgsqlTransaction> end)
        {
            return Execute(func, () =>
            {
                if (_transaction == null)
                    return false;
                try
                {
                    end(_transaction);
                }
                finally
                {
                    // Runs in finally so a commit or rollback that throws still clears the field;
                    // otherwise NewCommand would keep attaching a dead transaction and
                    // BeginTransaction would keep returning false.
                    _transaction.Dispose();
                    _transaction = null;
                }
                return true;
            });
        }

        #endregion

        #region Child selection

        /// <summary>
        /// Die Kinder im Kontext: Items eines Eltern-Items (parentId, sonst ownerLink), Elemente eines Eltern-Elements
        /// (parentId; ohne parentId die obersten Elemente des Besitzers), Geräte und Komponenten ihres Besitzers.
        /// </summary>
        public override List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null)
        {
            // A null dataContext becomes 0 before the cast to uint.
            var context = GetBaseContext((uint)dataContext.GetValueOrDefault());
            var conditions = ChildConditions(context, ownerLink, parentId, dataTemplateLink);
            // For element contexts a missing or non-positive parentId means top-level elements
            // only, so parent = 0 is added; ChildConditions itself adds no parent condition in
            // that case.
            if (VPDataTables.IsElement(context) && !(parentId > 0))
                conditions.Add(Condition("parent", 0));
            return SelectChildren(context, conditions, tag).Cast<IVPResultChildSelection>().ToList();
        }

        /// <summary>
        /// Die Elemente des Besitzers; mit ownerDevice nur die, die unmittelbar am Gerät hängen.
        /// </summary>
        public override List<IVPResultChildSelection> SelectObjectChilds(int? dataContext, int? ownerLink, bool? ownerDevice, object tag = null)
        {
            var context = GetBaseContext((uint)dataContext.GetValueOrDefault());
            var conditions = ChildConditions(context, ownerLink, null, null);
            // Without this only owner_link restricts the elements, so all elements of the owner at
            // every depth are returned.
            if (ownerDevice == true)
                conditions.Add(Condition("parent", 0));
            return SelectChildren(context, conditions, tag).Cast<IVPResultChildSelection>().ToList();
        }

        /// <summary>
        /// Die Kinder mit ihrer Stellung im Baum: mit parentId die Kinder des Eltern-Elements,
        /// ohne parentId (0 oder -1) alle Elemente des Besitzers, Eltern vor ihren Kindern.
        /// </summary>
        public override List<IVPResultTreeChildSelection> SelectTreeObjectChilds(int? dataContext, int? ownerLink, int? parentId, int? dataTemplateLink, object tag = null)
        {
            var context = GetBaseContext((uint)dataContext.GetValueOrDefault());
            // Unlike the first overload, no parent = 0 condition is added, so a non-positive
            // parentId yields every element of the owner, and SelectChildren puts parents before
            // their children.
            return SelectChildren(context, ChildConditions(context, ownerLink, parentId, dataTemplateLink), tag).Cast<IVPResultTreeChildSelection>().ToList();
        }

        public override List<IVPResultChildSelection> SelectItem(Guid objectId)
        {
            // Looks up the id in three tables. The result is empty when no row matches, and it has
            // more than one entry when several tables hold the id.
            return new[] { typeof(VPDataElement), typeof(VPDataComponent), typeof(VPDataTemplate) }
                .SelectMany(rowType => Select(rowType, new List<KeyValuePair<string, object>> { Condition("id", objectId) }))
                .Cast<VPDataContent>()
                .Select(row => (IVPResultChildSelection)new VPResultChildSelection { Link = row.DataLink, Id = row.Id })
                .ToList();
        }

        /// <summary>
        /// Every query is limited to the context's family, and to the item type when the context
        /// has one. Link and template arguments that are null, zero or negative add no condition,
        /// except the item parent rule below.
        /// </summary>
        private static List<KeyValuePair<string, object>> ChildConditions(EVPDataSourceBaseContext context, int? ownerLink, int? parentId, int? dataTemplateLink)
        {
            var conditions = new List<KeyValuePair<string, object>> { Condition("context", VPDataTables.Family(context)) };
            var itemType = VPDataTables.ItemType(context);
            if (itemType != null)
                conditions.Add(Condition("type", itemType));

            // Items always get a parent condition: parentId when positive, otherwise ownerLink or
            // 0. Example: parentId null and ownerLink 7 give parent = 7.
            if (VPDataTables.IsItem(context))
                conditions.Add(Condition("parent", parentId > 0 ? parentId.Value : ownerLink.GetValueOrDefault()));
            else
            {
                if (ownerLink > 0)
                    conditions.Add(Condition("owner_link", ownerLink.Value));
                if (parentId > 0)
                    conditions.Add(Condition("parent", parentId.Value));
            }

            if (dataTemplateLink > 0)
                conditions.Add(Condition("data_template_link", dataTemplateLink.Value));
            return conditions;
        }

        /// <summary>
        /// An iterator, so the queries run only when the caller enumerates; the public callers do
        /// so at once with ToList.
        /// </summary>
        private IEnumerable<VPResultTreeChildSelection> SelectChildren(EVPDataSourceBaseContext context, List<KeyValuePair<string, object>> conditions, object tag)
        {
            var rowType = VPDataTables.ContentRow(context);
            var rows = Select(rowType, conditions).Cast<VPDataContent>().ToList();
            // Ebene für Ebene, Eltern vor ihren Kindern: die Datenobjekte hängen ein Kind ohne Eltern-Id an ihr letztes Eltern-Element.
            rows = rows.OrderBy(row => Depth(row, rows)).ThenBy(row => row.DataLink).ToList();
            // Maps each loaded row's DataLink to its Id. ToDictionary throws on a duplicate
            // DataLink, so links must be unique within the result.
            var ids = rows.ToDictionary(row => row.DataLink, row => row.Id);

            foreach (var row in rows)
            {
                var element = row as VPDataElement;
                var component = row as VPDataComponent;
                var baseInfo = (IVPDataBaseInfo)row;
                var parentLink = element?.Parent ?? 0;
                // A parent outside the loaded rows is fetched by its link once and cached in ids.
                // If no row has that link, FirstOrDefault gives Guid.Empty as ParentId.
                if (parentLink > 0 && !ids.ContainsKey(parentLink))
                    ids[parentLink] = Select(rowType, new List<KeyValuePair<string, object>> { Condition("link", parentLink) }).Cast<VPDataContent>().Select(parent => parent.Id).FirstOrDefault();

                // OrderNumber is set only for components. The template link and guid come from the
                // element, or from the component when the row is not an element.
                yield return new VPResultTreeChildSelection
                {
                    Link = row.DataLink,
                    Id = row.Id,
                    ParentLink = parentLink,
                    ParentId = parentLink > 0 ? ids[parentLink] : Guid.Empty,
                    Name = row.Name,
                    OrderNumber = component?.Order,
                    Class = baseInfo.Class,
                    BaseType = baseInfo.Basetype,
                    Type = baseInfo.Type,
                    Category = baseInfo.Category,
                    Group = baseInfo.Group,
                    Sort = baseInfo.Sort,
                    DataTemplateLink = element?.DataTemplateLink ?? component.DataTemplateLink,
                    DataTemplateGuid = element?.DataTemplateGuid ?? component.DataTemplateGuid,
                    Tag = tag,
                };
            }
        }

        /// <summary>
        /// Counts the parent steps that can be followed inside the loaded rows. Example: a row with
        /// parent 0 has depth 0; a row whose parent A is loaded and has parent 0 has depth 1; a row
        /// whose parent is not loaded also has depth 1, because the lookup gives null and the walk
        /// ends.
        /// </summary>
        private static int Depth(VPDataContent row, List<VPDataContent> rows)
        {
            var depth = 0;
            for (var parent = (row as VPDataElement)?.Parent ?? 0; parent > 0; depth++)
                parent = (rows.FirstOrDefault(other => other.DataLink == parent) as VPDataElement)?.Parent ?? 0;
            return depth;
        }

        private static KeyValuePair<string, object> Condition(string column, object value)
        {
            return new KeyValuePair<string, object>(column, value);
        }

        #endregion

        #region Rows

        /// <summary>
        /// Die Zeilen der Tabelle, deren Spalte den Wert hat.
        /// </summary>
        internal List<TRow> Select<TRow>(string column, object value) where TRow : VPDataRow, new()
        {
            // Shortcut for a single equality condition; the rows are cast to TRow.
            return Select(typeof(TRow), new List<KeyValuePair<string, object>> { Condition(column, value) }).Cast<TRow>().ToList();
        }

        /// <summary>
        /// Die Zeilen der Tabelle, die alle Bedingungen erfüllen (ein Feld als Wert: die Spalte hat einen seiner Werte), nach Schlüssel geordnet.
        /// </summary>
        internal List<VPDataRow> Select(Type rowType, IEnumerable<KeyValuePair<string, object>> conditions)
        {
            // The table, column and key names come from the mapping and are quoted into the SQL,
            // while all condition values go in as parameters.
            var mapping = VPDataRowMapping.Of(rowType);
            return Execute("::Select", () =>
            {
                var rows = new List<VPDataRow>();
                using (var command = NewCommand())
                {
                    // The lambda adds parameter p{index} as a side effect, and ToList makes it run
                    // once for each condition before the command text is built. Example: context 3
                    // and parent [1, 2] give "context" = @p0 AND "parent" = ANY(@p1).
                    var where = conditions.Select((condition, index) =>
                    {
                        command.Parameters.AddWithValue("p" + index, condition.Value);
                        return condition.Value is Array ? $"\"{condition.Key}\" = ANY(@p{index})" : $"\"{condition.Key}\" = @p{index}";
                    }).ToList();
                    // With no conditions the WHERE is left out and the whole table is read. The
                    // rows are always ordered by the key column.
                    command.CommandText = $"SELECT {string.Join(", ", mapping.Columns.Select(column => $"\"{column}\""))} FROM \"{mapping.Table}\""
                                          + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "")
                                          + $" ORDER BY \"{mapping.KeyColumn}\"";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The row type needs a public parameterless constructor. Each reader
                            // column is written into the row by its name through the mapping.
                            var row = (VPDataRow)Activator.CreateInstance(rowType);
                            for (var index = 0; index < reader.FieldCount; index++)
                                mapping.SetValue(row, reader.GetName(index), reader.GetValue(index));
                            // Marks the row as belonging to this provider, as Insert does for new
                            // rows.
                            row.Source = this;
                            rows.Add(row);
                        }
                    }
                }
                return rows;
            });
        }

        /// <summary>
        /// Fügt die Zeile ein; die Datenbank vergibt den Schlüssel.
        /// </summary>
        internal void Insert(VPDataRow row)
        {
            var mapping = VPDataRowMapping.Of(row.GetType());
            // The key column is left out of the insert so the database assigns it.
            var columns = mapping.Columns.Where(column => column != mapping.KeyColumn).ToList();
            Execute("::Insert", () =>
            {
                using (var command = NewCommand())
                {
                    for (var index = 0; index < columns.Count; index++)
                        command.Parameters.AddWithValue("p" + index, mapping.GetValue(row, columns[index]));
                    command.CommandText = $"INSERT INTO \"{mapping.Table}\" ({string.Join(", ", columns.Select(column => $"\"{column}\""))}) "
                                          + $"VALUES ({string.Join(", ", columns.Select((column, index) => "@p" + index))}) RETURNING \"{mapping.KeyColumn}\"";
                    // The key returned by RETURNING is written back into the row, so after Insert
                    // the row can be passed to Update or Delete.
                    mapping.SetValue(row, mapping.KeyColumn, command.ExecuteScalar());
                }
                row.Source = this;
                return true;
            });
        }

        /// <summary>
        /// Schreibt die Spalten der Zeile mit ihrem Schlüssel.
        /// </summary>
        /// <returns>Die Anzahl der geschriebenen Zeilen.</returns>
        internal int Update(VPDataRow row)
        {
            var mapping = VPDataRowMapping.Of(row.GetType());
            var columns = mapping.Columns.Where(column => column != mapping.KeyColumn).ToList();
            // The key goes in as parameter key, which cannot clash with p0..pn. The result is 0
            // when no row has that key.
            return Execute("::Update", () =>
            {
                using (var command = NewCommand())
                {
                    for (var index = 0; index < columns.Count; index++)
                        command.Parameters.AddWithValue("p" + index, mapping.GetValue(row, columns[index]));
                    command.Parameters.AddWithValue("key", mapping.GetValue(row, mapping.KeyColumn));
                    command.CommandText = $"UPDATE \"{mapping.Table}\" SET {string.Join(", ", columns.Select((column, index) => $"\"{column}\" = @p{index}"))} "
                                          + $"WHERE \"{mapping.KeyColumn}\" = @key";
                    return command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Löscht die Zeile mit ihrem Schlüssel.
        /// </summary>
        /// <returns>Die Anzahl der gelöschten Zeilen.</returns>
        internal int Delete(VPDataRow row)
        {
            var mapping = VPDataRowMapping.Of(row.GetType());
            // Returns the number of deleted rows, so 0 means no row had the row's key.
            return Execute("::Delete", () =>
            {
                using (var command = NewCommand())
                {
                    command.Parameters.AddWithValue("key", mapping.GetValue(row, mapping.KeyColumn));
                    command.CommandText = $"DELETE FROM \"{mapping.Table}\" WHERE \"{mapping.KeyColumn}\" = @key";
                    return command.ExecuteNonQuery();
                }
            });
        }

        #endregion

        #region Accessor

        public override IVPDataAccessor CreateAccessor(EVPDataSourceBaseContext dataInterfacecontext)
        {
            // The accessor gets this provider, so its reads and writes use the same connection,
            // lock and transaction.
            return new VPDatabaseAccessor(this, dataInterfacecontext);
        }

        #endregion

        #region Connection

        private NpgsqlConnection Connection()
        {
            if (_connection == null)
                _connection = new NpgsqlConnection(_settings.ConnectionString);
            // Also reopens a connection that exists but is not open, so a later call can work
            // again after the connection was closed.
            if (_connection.State != System.Data.ConnectionState.Open)
                _connection.Open();
            return _connection;
        }

        private NpgsqlCommand NewCommand()
        {
            // Transaction is null when none is open, and the command then runs on its own.
            return new NpgsqlCommand { Connection = Connection(), Transaction = _transaction };
        }

        /// <summary>
        /// Führt die Aktion unter der Sperre der Datenquelle aus; ein Fehler der Datenbank wird zur ZaldaVanException (BindingException).
        /// </summary>
        private TResult Execute<TResult>(string func, Func<TResult> action)
        {
            // One lock per data source serializes all database use, because the connection and the
            // transaction field are shared.
            lock (TaskSyncObject)
            {
                try
                {
                    return action();
                }
                catch (Exception ex) when (ex is NpgsqlException || ex is SocketException || ex is InvalidOperationException)
                {
                    // func names the calling operation, such as ::Select, in the wrapped
                    // exception.
                    var exception = new ZaldaVanException(this, func, ex.Message, ex);
                    BindingException = exception;
                    throw exception;
                }
            }
        }

        public override void Dispose()
        {
            // Takes the same lock as Execute, so a running command finishes before the connection
            // goes away. An open transaction is disposed without a commit. A later call opens a
            // new connection.
            lock (TaskSyncObject)
            {
                _transaction?.Dispose();
                _transaction = null;
                _connection?.Dispose();
                _connection = null;
            }
        }

        #endregion
    }
}
