/*
 * Declares the user-management entry point. It holds observable accounts and users, logs a user in
 * by object or by name with a password, and looks users up by name or Guid. It also answers
 * permission checks by right identifier and creates data source objects of a requested type.
 */
#region Imports

using System;
using System.Collections.ObjectModel;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement
{
    #region Interfaces

    // Interface that allows functions in the user management
    [ComVisibleAttribute(false)]
    public interface IVPUserManagement
    {
        #region Properties

        ObservableCollection<IVPUserAccount> Accounts { get; }

        IVPUser CurrentUser { get; }

        ObservableCollection<IVPUser> Users { get; }

        // Module specific functions

        IEnumerable<IVPUserAccount> FunctionAccounts { get; }

        IEnumerable<IVPUserAccount> SecurityAccounts { get; }

        #endregion

        #region Functions

        bool Init();

        bool Init(Guid connectorId);

        bool Login(IVPUser user, string password);

        bool Login(string user, string password);

        IVPUser GetUser(string username);

        IVPUser GetUser(Guid userid);

        void AddUser(IVPUser user);

        bool CheckPermission(EVPUserRightPermissionIdents right);

        /// <summary>
        /// The constraint is IVPCreatableDataSourceObject, which IVPUserAccount and IVPUserRule
        /// both extend, so either type can be requested.
        /// </summary>
        TObject CreateObjectInstance<TObject>() where TObject : IVPCreatableDataSourceObject;

        #endregion
    }

    #endregion
}
