#region Imports

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement
{
    #region Definitions

    /// <summary>
    /// String constants of classes or unique names to distinguish them and containers in the binding cache
    /// </summary>
    [ComVisibleAttribute(false)]
    public static class VPBindingClasses
    {
        #region Fields

        /// <summary>
        /// Each value names one class or container in the binding cache, so the values must stay
        /// distinct. Changing a string changes the name under which entries are stored and looked
        /// up.
        /// </summary>
        public const String CATALOG = "VPBINDINGCATALOG";
        public const String PROJECT = "VPBINDINGPROJECT";
        public const String USER = "VPBINDINGUSERMANAGEMENT";
        public const String LOCKING = "VPBINDINGLOCKMANAGEMENT";
        public const String VERSION = "VPBINDINGVERSION";
        /// <summary>
        /// UNKNOWN is the only value without the VPBINDING prefix.
        /// </summary>
        public const String UNKNOWN = "UNKNOWN";

        #endregion
    }

    /// <summary>
    /// Logger categories
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum VPLogCategory
    {
        /// <summary>
        /// No category present
        /// </summary>
        None,

        /// <summary>
        /// Category is an error
        /// </summary>
        Error,

        /// <summary>
        /// Category is a warning
        /// </summary>
        Warn,

        /// <summary>
        /// Category is informative
        /// </summary>
        Info,

        /// <summary>
        /// Category is a debug message
        /// </summary>
        Debug,

        /// <summary>
        /// Category output is a trace
        /// </summary>
        Trace,

        /// <summary>
        /// Category output is a protocol entry
        /// </summary>
        ProjectLog
    }

    #endregion
}
