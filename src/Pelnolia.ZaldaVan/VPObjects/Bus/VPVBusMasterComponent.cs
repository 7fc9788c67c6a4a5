/*
 * Defines the VBUS master component and the creator that lets the component factory build it. Once
 * RegisterCreator has run, the factory can hand catalog data to the creator. The creator returns a
 * new component only when the data's class, category and group all match, and null otherwise. The
 * component exposes its fieldbus master sub-items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    [ComVisible(false)]
    public class VPVBusMasterComponent : VPBusComponent, ICmpFieldbusMaster
    {
        #region Other

        /// <summary>
        /// Passes a new creator instance to the shared factory and returns the factory's result
        /// from that registration.
        /// </summary>
        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPVBusMasterComponentCreator());
        }
        #endregion

        public IEnumerable<IVPIElemFieldbusMaster> MasterElements
        {
            // Filters SubItems lazily by type; the cast cannot produce null because non-matching
            // items are removed first.
            get { return SubItems.Where(item => item is IVPIElemFieldbusMaster).Select(item => item as IVPIElemFieldbusMaster); }
        }

        protected VPVBusMasterComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {        
        }

        #region Private Classes

        private sealed class VPVBusMasterComponentCreator : VPComponentFactoryCreator
        {
            /// <summary>
            /// Returns null for null data and for data that does not match, so the factory can go
            /// on to another creator.
            /// </summary>
            public override VPComponents.VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }

                // All three values must match exactly, with case sensitivity; for example a
                // component in group "VBUS" with category "masterComponent" is accepted, but the
                // same item in group "CP" is rejected.
                if ((data.ItemClass.Value == "component") && (data.ItemCategory.Value == "masterComponent") && (data.ItemGroup.Value == "VBUS"))
                {
                    return new VPVBusMasterComponent(owner, data, ownerProject);
                }
                return null;
            }
        }
        #endregion
    }
}
