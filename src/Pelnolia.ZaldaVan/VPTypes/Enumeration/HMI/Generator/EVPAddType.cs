namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.HMI.Generator
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Type during the generation of HMI project, addition.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPAddType
    {
        /// <summary>
        /// Add in the XML definition.
        /// </summary>
        Display,

        /// <summary>
        /// Add to the work directory of DI.
        /// </summary>
        Extension,
    }
}
