/*
 * Weak list of consistency engines that exposes its inherited PurgeList through the
 * IVPConsistencyEngineList interface.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyEngineList : VPWeakList<IVPConsistencyEngine>, IVPConsistencyEngineList
    {
        #region Methods (1) 

        // Public Methods (1) 

        void IVPConsistencyEngineList.PurgeList()
        {
            PurgeList();
        }

        #endregion Methods 
    }
}
