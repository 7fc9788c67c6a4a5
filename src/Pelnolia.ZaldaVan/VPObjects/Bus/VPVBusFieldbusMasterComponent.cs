/*
 * Exposes, as a component on the CP bus base, the sub-items that implement the fieldbus master
 * element interface. Its constructor is protected, so only derived classes or code inside this
 * class can create it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    [ComVisible(false)]
    public class VPVBusFieldbusMasterComponent : VPComponents.VPComponentCp, ICmpFieldbusMaster
    {
        #region Properties

        public IEnumerable<IVPIElemFieldbusMaster> MasterElements
        {
            // The Where keeps only items of the interface type, so the cast in Select never yields
            // null; the sequence is lazy and reflects SubItems at the time it is enumerated.
            get { return SubItems.Where(item => item is IVPIElemFieldbusMaster).Select(item => item as IVPIElemFieldbusMaster); }
        }

        #endregion

        protected VPVBusFieldbusMasterComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {
        }
    }
}
