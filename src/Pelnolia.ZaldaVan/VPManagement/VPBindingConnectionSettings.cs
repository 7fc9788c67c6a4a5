/*
 * Holds the parts of a SQL Server connection (server, database, user, password) and builds a
 * connection string from them. Constructors take either a database name directly or an EVPDatabase
 * value mapped to a fixed database name. Connection chooses SQL login, Windows integrated security
 * or a built-in default, depending on which parts are filled in, and IsValid reports whether both
 * server and database are set.
 */
using System;
using System.Data.Linq;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Extension;
using Pelnolia.ZaldaVan.VPManagement.Language;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPBindingConnectionSettings
    {
        #region Enums
        /// <summary>
        ///     Database Loader.
        /// </summary>
        public enum EVPDatabase
        {
            Catalog,
            Project,
            User,
            Lock,
            Version
        }
        #endregion Enums

        #region Variables
        private string _dataSource;

        private string _dataBase;

        /// <summary>
        /// Used by Connection only when both User and the data source are empty; it names the local
        /// SQLEXPRESS instance, the project database and Windows authentication.
        /// </summary>
        private readonly string _defaultCon = "Data Source=.\\SQLEXPRESS;"
                                              + "Initial Catalog=dbPelnoliaProject;Integrated Security=True";
        #endregion Variables

        /// <summary>
        /// Empty strings rather than null keep the Length checks in Connection and IsValid from
        /// failing; an instance built this way has IsValid false and yields the default connection.
        /// </summary>
        public VPBindingConnectionSettings()
        {
            _dataSource = "";
            _dataBase = "";
            User = "";
            Password = "";
        }
        public VPBindingConnectionSettings(string dataSource, string dataBase)
        {
            _dataSource = dataSource;
            _dataBase = dataBase;
            User = "";
            Password = "";
        }
        /// <summary>
        /// User must not be null here, because Connection reads User.Length.
        /// </summary>
        public VPBindingConnectionSettings(string dataSource, string dataBase, string user, string pwd)
        {
            _dataSource = dataSource;
            _dataBase = dataBase;
            User = user;
            Password = pwd;
        }
        public VPBindingConnectionSettings(string dataSource, EVPDatabase dataBase)
        {
            _dataSource = dataSource;
            User = "";
            Password = "";

            // Catalog and Version get their own databases, while Project, User and Lock all share
            // the project database; a value outside the five cases leaves the database name null.
            switch (dataBase)
            {
                case EVPDatabase.Catalog:
                    _dataBase = "dbPelnoliaCatalog";
                    break;

                case EVPDatabase.Project:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.User:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.Lock:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.Version:
                    _dataBase = "dbPelnoliaVersion";
                    break;
            }
        }
        /// <summary>
        /// Same enum-to-database mapping as the constructor above, with SQL login credentials
        /// added.
        /// </summary>
        public VPBindingConnectionSettings(string dataSource, EVPDatabase dataBase, string user, string pwd)
        {
            _dataSource = dataSource;
            User = user;
            Password = pwd;

            switch (dataBase)
            {
                case EVPDatabase.Catalog:
                    _dataBase = "dbPelnoliaCatalog";
                    break;

                case EVPDatabase.Project:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.User:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.Lock:
                    _dataBase = "dbPelnoliaProject";
                    break;

                case EVPDatabase.Version:
                    _dataBase = "dbPelnoliaVersion";
                    break;
            }
        }

        #region Properties

        /// <summary>
        ///     The name of the data source.
        /// </summary>
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        ///     Name of the database.
        /// </summary>
        public string Database
        {
            get { return _dataBase; }
            set { _dataBase = value; }
        }

        /// <summary>
        ///     User name.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        ///     User password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///     The database connection string.
        /// </summary>
        public string Connection
        {
            get
            {
                string conString;

                // User is checked first, so a non-empty user name always selects SQL login, even
                // when DataSource is empty. Example: DataSource "srv", Database "db", User ""
                // gives "Data Source=srv;Initial Catalog=db;Integrated
                // Security=True;MultipleActiveResultSets=True".
                if (User.Length > 0)
                {
                    conString = $"Data Source={DataSource};Initial Catalog={Database}; Persist Security Info=True;MultipleActiveResultSets=True;User ID={User};Password={Password}";
                }
                else if (_dataSource.Length > 0)
                {
                    conString = $"Data Source={DataSource};Initial Catalog={Database};Integrated Security=True;MultipleActiveResultSets=True";
                }
                else
                {
                    // Reached when both User and DataSource are empty; any Database value set
                    // earlier is ignored here.
                    conString = _defaultCon;
                }

                return conString;
            }
        }

        /// <summary>
        ///     Is the database settings valid.
        /// </summary>
        public bool IsValid => _dataSource.Length > 0 && _dataBase.Length > 0;
        #endregion Properties

    }
}
