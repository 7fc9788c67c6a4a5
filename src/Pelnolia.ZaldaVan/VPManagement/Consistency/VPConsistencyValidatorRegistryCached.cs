/*
 * Caches validators so that each validator type is created once and then shared. Creation is
 * passed on to the uncached registry. The static constructor builds the only instance, and the
 * private constructor keeps others from being made.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyValidatorRegistryCached : IVPConsistencyValidatorRegistry
    {
        #region Members

        private readonly IVPConsistencyValidatorRegistry _consistencyValidatorRegistry;
        private readonly ConcurrentDictionary<Type, IVPConsistencyValidator> _consistencyValidators;

        #endregion

        #region Properties
        public static IVPConsistencyValidatorRegistry Instance { get; private set; }
        #endregion

        #region Constructor
        static VPConsistencyValidatorRegistryCached()
        {
            Instance = new VPConsistencyValidatorRegistryCached(new VPConsistencyValidatorRegistry());
        }

        private VPConsistencyValidatorRegistryCached(IVPConsistencyValidatorRegistry consistencyValidatorRegistry)
        {
            if (consistencyValidatorRegistry == null)
                throw new ArgumentNullException(nameof(consistencyValidatorRegistry));

            _consistencyValidatorRegistry = consistencyValidatorRegistry;
            _consistencyValidators = new ConcurrentDictionary<Type, IVPConsistencyValidator>();
        }
        #endregion

        #region IVPConsistencyValidatorRegistry implementation

        /// <summary>
        /// GetOrAdd is keyed by typeof(T). If two threads race, the factory may run twice, but only
        /// one instance is stored and returned to both.
        /// </summary>
        IVPConsistencyValidator IVPConsistencyValidatorRegistry.GetConsistencyValidator<T>()
        {
            return _consistencyValidators.GetOrAdd(typeof(T),
                                                   type =>
                                                   _consistencyValidatorRegistry.GetConsistencyValidator<T>());
        }
        #endregion
    }
}
