/*
 * I/O-type bus component, built by its creator from data of several component categories and base
 * types. Construction reads a label layout and a current demand from the item definitions and
 * exposes them as properties. The parameter and variables elements are looked up among the
 * component's elements on every access. On dispose, the variables configuration is disposed before
 * the base cleanup runs.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPLabelPrinting;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponentIo : VPBusComponent, ICmpIo, IVPLabelPrintable, IVPComponentPowerConsumption
    {

        #region Memeber

        public IElemParameterConfiguration ParameterConfiguration { get; set; }

        public IElemParameter ElemParameter
        {
            get 
            {
                // Returns the first element that implements IElemParameter, or null. The lookup is
                // repeated on every call.
                return Elements.Cast<VPElement>().FirstOrDefault(item => item is IElemParameter) as IElemParameter;
            }
        }

        public IElemVariables ElemVariables
        {
            get 
            {
                return Elements.Cast<VPElement>().FirstOrDefault(item => item is IElemVariables) as IElemVariables;
            }
        }

        public VPLabelLayoutInfo LabelLayoutInfo { get; private set; }

        public int CurrentDemand { get; private set; }

        public virtual bool HasExternalVariablesDefinition
        {
            get
            {
                return false; 
            }
        }

        #endregion Memeber

        #region Creator / Factory

        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPVComponentIoCreator());
        }

        /// <summary>
        ///     Creatorclass of member
        /// </summary>
        private class VPVComponentIoCreator : VPComponentFactoryCreator
        {
            /// <summary>
            /// Matches any component with category ioComponent, base type componentSM or
            /// componentFM, or a componentCP of category componentSLIO. A componentCP of any other
            /// category returns null.
            /// </summary>
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }

                if (data.ItemClass.Value == "component")
                {
                    if (data.ItemCategory.Value == "ioComponent" ||
                        data.ItemBaseType.Value == "componentSM" ||
                       (data.ItemBaseType.Value == "componentCP" && data.ItemCategory.Value == "componentSLIO")||
                        data.ItemBaseType.Value == "componentFM")
                    {
                        return new VPComponentIo(owner, data, ownerProject);
                    }
                }

                return null;
            }
        }

        #endregion Creator / Factory

        #region Construction

        /// <summary>
        ///     Creates a component and reads xml data
        /// </summary>
        protected VPComponentIo(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {
            // Runs during construction, so LabelLayoutInfo and CurrentDemand are set before the
            // object is handed out.
            Load();             
        }

        /// <summary>
        ///     Load component parameter.
        /// </summary>
        private void Load()
        {
            //Label layout
            var labelLayOutAsString = ItemData.Definitions.GetValue("labelLayout", "x_value");
            // An empty or missing layout string yields a default VPLabelLayoutInfo. A non-empty
            // string must be valid XML, since XElement.Parse throws otherwise.
            LabelLayoutInfo = !string.IsNullOrEmpty(labelLayOutAsString) 
                                  ? VPLabelLayoutInfo.Deserialize(XElement.Parse(labelLayOutAsString)) 
                                  : new VPLabelLayoutInfo();

            //Current demand
            int currentDemand;
            // TryParse sets 0 on failure, so a missing or non-numeric value gives a CurrentDemand
            // of 0. For example, "150" gives 150.
            int.TryParse(ItemData.Definitions.GetValue("currentDemand", "value"), out currentDemand);
            CurrentDemand = currentDemand;
        }

        protected override void OnDispose()
        {            
            // ElemVariables is looked up again on each access. The configuration is disposed only
            // when both the element and its configuration exist.
            if (ElemVariables != null && ElemVariables.VariablesConfiguration != null)
            {
                ElemVariables.VariablesConfiguration.Dispose();
            }

            base.OnDispose();
        }

        #endregion Construction

    }
}
