/*
 * A solution holding projects: the project list, a settable active project, the version it was
 * created on, and Init and CloseSolution.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public interface IVPProjectSolution : IVPItem, IVPGlobalEventCacheOwner, IVPExchangeable {
        #region Properties
        IVPProject ActiveProject { get; set; }
        IEnumerable<IVPProject> Projects { get; }
        string CreatedOnVersion { get; } 
        #endregion
        #region Public Methods
        void Init();
        void CloseSolution();
        #endregion
    }
}
