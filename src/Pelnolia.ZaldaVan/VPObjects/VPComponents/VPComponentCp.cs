/*
 * Represents any CP component on the bus base. It registers a creator with the component factory,
 * and that creator accepts data by class and group only.
 */
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponentCp : Bus.VPBusComponent
    {
        #region Other

        /// <summary>
        /// Passes a new creator to the shared factory and returns its registration result.
        /// </summary>
        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPCmpCpCreator());
        }
        #endregion


        #region Construction and Initialization

        protected VPComponentCp(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
        }
        #endregion

        #region Private Classes

        private class VPCmpCpCreator : VPComponentFactoryCreator
        {
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }
                // Category and type are not checked, so every component whose group is "CP"
                // becomes a VPComponentCp.
                if ((data.ItemClass.Value == "component") && (data.ItemGroup.Value == "CP"))
                {
                    return new VPComponentCp(owner, data, ownerProject);
                }
                return null;
            }
        }
        #endregion
    }
}
