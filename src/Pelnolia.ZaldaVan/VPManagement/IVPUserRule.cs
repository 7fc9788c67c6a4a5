/*
 * Declares one user rule, a creatable, readable and writable data source object; its RuleType uses
 * the same EVPUserAccountType as an account's AccountType.
 */
#region Imports

using System;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement
{
    #region Interfaces

    // Interface for implementing one user rule either function or security
    [ComVisibleAttribute(false)]
    public interface IVPUserRule : IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region Properties

        IVPDescriptionInfo Description { get; set; }

        Guid Id { get; set; }

        int Link { get; set; }

        String Name { get; set; }

        EVPUserAccountType RuleType { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// A class's public ToString override implements this member implicitly.
        /// </summary>
        new String ToString();

        #endregion
    }

    #endregion
}
