#region Imports

using System;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion 

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // Interface needed for implementing a usage of a symbol in a subscriber of a symbolic cache 
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPSymbolCacheUsage
    {
        #region Properties

        // (Alias, FbSymbol in Sdb
        String NetworkName { get; }

        /// <summary>
        /// Network title and comment are kept alongside NetworkName.
        /// </summary>
        String NetworkTitle { get; }

        String NetworkComment { get; }
     
        /// <summary>
        /// Held as ushort, so network numbers range from 0 to 65535.
        /// </summary>
        ushort NetworkNumber { get; }

        #endregion

        #region Functions

        // Operandenabarbeitungsfunktion Used by symbols
        Dictionary<int, String> Symbolic(Guid symbolId);

        #endregion
    }

    #endregion
}
