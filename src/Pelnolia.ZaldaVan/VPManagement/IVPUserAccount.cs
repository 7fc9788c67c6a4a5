/*
 * Declares a user account that is a creatable, readable and writable data source object. It is
 * identified by id and name and holds a list of rules, which is also exposed split into function
 * and security subsets.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement
{
    #region Interfaces

    // Interfaces for managing a user account

    [ComVisibleAttribute(false)]
    public interface IVPUserAccount : IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region Properties

        EVPUserAccountType AccountType { get; set; }

        IVPDescriptionInfo Description { get; set; }

        Guid Id { get; set; }

        uint Level { get; set; }

        int Link { get; set; }

        string Name { get; set; }

        /// <summary>
        /// The property is get-only but returns a mutable List, so callers change the rules through
        /// it rather than replacing the list.
        /// </summary>
        List<IVPUserRule> Rules { get; }

        // Module specific functions

        IEnumerable<IVPUserRule> FunctionRules { get; }

        IEnumerable<IVPUserRule> SecurityRules { get; }

        #endregion
    }

    #endregion
}
