using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    /// <summary>
    /// List of the registered consistency engines.
    /// </summary>
    [ComVisible(false)]
    public interface IVPConsistencyEngineList : IEnumerable<IVPConsistencyEngine>
    {
        #region Methods

        /// <summary>
        /// Adds an engine.
        /// </summary>
        void Add(IVPConsistencyEngine engine);

        /// <summary>
        /// Removes an engine.
        /// </summary>
        /// <returns>true, if the engine was in the list</returns>
        bool Remove(IVPConsistencyEngine engine);

        /// <summary>
        /// Checks whether the engine is in the list.
        /// </summary>
        bool Contains(IVPConsistencyEngine engine);

        /// <summary>
        /// Removes the entries of engines that no longer exist.
        /// </summary>
        void PurgeList();

        #endregion
    }
}
