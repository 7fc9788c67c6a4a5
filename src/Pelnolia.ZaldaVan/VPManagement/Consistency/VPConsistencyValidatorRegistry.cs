/*
 * Creates a new validator of the requested type on each call through Activator, which needs a
 * public parameterless constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyValidatorRegistry : IVPConsistencyValidatorRegistry
    {
        IVPConsistencyValidator IVPConsistencyValidatorRegistry.GetConsistencyValidator<T>()
        {
            return (IVPConsistencyValidator)Activator.CreateInstance<T>();
        }
    }
}
