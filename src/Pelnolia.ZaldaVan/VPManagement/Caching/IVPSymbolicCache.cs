#region Imports

using System;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // Symbol cache
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPSymbolicCache : IVPCache 
    {
        #region Properties

        // Indicates that the cache is  initialized and filled.
        bool IsCacheInitialized { get; set; }

        // Sets or gets the last time our cache got updated.
        long LastUpdateCache { get; set; }

        #endregion

        #region Functions

        // Add a VPObject to our cache.
        void Add(IVPObject symbolDefinition);

        // Remove a VPObject from our cache.
        void Remove(IVPObject symbolDefinition);

        // Fetch the id of a symbol by alias Address
        Guid FetchIdByAddress(String address, Guid? scopeId = null);

        // Fetch the id of a symbol by alias Address and ScopeId (DocId)
        Guid FetchIdByAlias(String alias, Guid? scopeId = null);

        // Checks the SymbolTable for existing address
        bool ExistsAddress(String address);

        // Checks the SymbolTable for existing symbol/alias
        bool ExistsSymbol(String symbol);

        // Checks the SymbolTable for existing symbol/alias
        bool ExistsSymbol(String symbol, Guid? scopeId);

        // Fetch a symboltable entry by alias or address.
        IVPSymbolicCacheEntry Fetch(object key);

        // Fetch a cache entry of the symbol cache from a specific document by key.
        IVPSymbolicCacheEntry FetchByScope(object key, Guid? scopeId);

        #endregion
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    #region Interfaces

    // Interface for implementing a cache hashtable that maps entries hashed by two keys
    [ComVisibleAttribute(false)]
    public interface IVPSymbolicCacheEntry : IVPCache
    {
        #region Properties

        /// <summary>
        /// Redeclared with new to add a setter: code holding an IVPCache reference sees only the
        /// inherited getter, while code holding IVPSymbolicCacheEntry can also assign Source. An
        /// implementation that backs both with one field keeps the two views in step.
        /// </summary>
        new object Source { get; set; }

        // Indicator that an alias, address or variable is used multiple times with different attributes. 
        bool HasUsings { get; }

        // Fetch absolute address from manager.
        String Absolute { get; }

        // Fetch symbol alias from manager.
        String Alias { get; }

        #endregion

        #region Functions

        /// <summary>
        /// Registers a subscriber of this symbol without any key or value.
        /// </summary>
        void Add(IVPSymbolCacheSubscriber subscriber);

        /// <summary>
        /// Registers a subscriber together with a key and value; this is an overload next to the
        /// inherited Add(object key, object value), which has no subscriber.
        /// </summary>
        void Add(IVPSymbolCacheSubscriber subscriber, object key, object value);

        // Fetch the absoluet address by using our type IVPSymbolicCacheEntry that represents an independent item of our symboltable
        String FetchAddress();

        // Fetch the alias by using our type IVPSymbolicCacheEntry that represents an independent item of our symboltable
        String FetchAlias();

        #endregion
    }

    #endregion
}
