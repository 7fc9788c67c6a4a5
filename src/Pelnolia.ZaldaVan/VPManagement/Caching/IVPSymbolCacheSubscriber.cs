/*
 * Declares what a subscriber of the symbol cache exposes: its naming texts, its Guid and a generic
 * lookup of its usages of one symbol.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion 

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // Interface needed for implementing a subscriber of a symbolic cache 
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPSymbolCacheSubscriber
    {
        #region Properties

        // (Alias, FbSymbol in Sdb
        String Name { get; }

        String Title { get; }
        
        String Comment { get; }
     
        // UUID
        Guid Id { get; }

        #endregion

        #region Functions
       
        /// <summary>
        /// TType is constrained to IVPSymbolCacheUsage, so a caller can ask for a more specific
        /// usage type; the symbol is identified by its Guid.
        /// </summary>
        IEnumerable<TType> SymbolicUsage<TType>(Guid symbolId) where TType : IVPSymbolCacheUsage;

        #endregion
    }

    #endregion
}
