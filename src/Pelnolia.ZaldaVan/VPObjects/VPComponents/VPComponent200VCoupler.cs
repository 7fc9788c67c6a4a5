/*
 * Models the 253-1DP coupler on the 200V bus as a fieldbus slave and IO component. Its IO byte
 * range and maximum number of analog modules come from the catalog definitions in the constructor.
 * The nested creator builds it only for matching class, type, category and order number. Parameter
 * configuration and hardware configuration are delegated to the first element or sub-item of the
 * matching type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Extension;

// ReSharper disable once CheckNamespace
// ReSharper disable once ConvertToLambdaExpression
// ReSharper disable once ConvertClosureToMethodGroup

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public class VPComponent200VCoupler : VPBusComponent, ICmpFieldbusSlave, ICmpIo, IElemParameter
    {
        #region Other

        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPComponent200VCouplerCreator());
        }

        #endregion


        #region Components of own module or rack/slot

        /// <summary>
        /// No variables element is provided; callers receive null.
        /// </summary>
        public IElemVariables ElemVariables
        {
            get { return null; }
        }

        public IElemParameter ElemParameter
        {
            // The component serves as its own parameter element, and ParameterConfiguration below
            // forwards the call to a child element.
            get { return this; }
        }

        #endregion

        #region ICmpIO

        #region Properties

        public bool HasExternalVariablesDefinition
        {
            get { return false; }
        }

        #endregion

        #endregion

        #region IElemParam

        public IElemParameterConfiguration ParameterConfiguration
        {
            get
            {
                // Uses the first element implementing IElemParameter and returns null when none
                // exists.
                var root = Elements.OfType<IElemParameter>().FirstOrDefault();
                return root == null ? null : root.ParameterConfiguration;
            }
            // Assignments are ignored; the value always comes from the child element.
            set
            {
            }
        }

        #endregion

        #region interface ICmpS7HardwareConfigurationProject

        // common interface

        public IVPIElemS7HardwareConfiguration S7HardwareConfigurationProject
        {
            // Returns null when no sub-item implements the hardware configuration interface.
            get { return SubItems.OfType<IVPIElemS7HardwareConfiguration>().FirstOrDefault(); }
        }

        #endregion

        #region Properties

        public IEnumerable<IElemFieldbusSlave> SlaveElements
        {
            get { return Elements.OfType<IElemFieldbusSlave>().Select(element => element); }
        }

        public override string TreeCaption
        {
            // For example, type "CPU" in rack 0 at slot 2 yields "CPU [Rack:0, Slot2]", with no
            // colon after Slot.
            get { return string.Format("{0} [Rack:{1}, Slot{2}]", ItemData.ItemType.Value, RackNumber, SlotNumber); }
        }

        public int IoByteRange
        {
            get { return _ioByteSize; }
        }

        public int ParameterByteRange { get; set; }

        public int MaxNumberAnalogModules
        {
            get { return _maxNumberAnalogModules; }
        }

        #endregion

        #region private members

        /// <summary>
        /// The constructor replaces these initial values with the catalog definitions.
        /// </summary>
        private readonly int _ioByteSize = 244;
        private readonly int _maxNumberAnalogModules = 16;

        #endregion

        #region Construction and Initialization

        ///
        ///<param name="owner">Owner/Parent Element</param>
        ///<param name="data">Datasection from catalog</param>
        ///<param name="ownerProject">Project containing this element</param>
        protected VPComponent200VCoupler(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Read from "maxByteSizeIoRange" and "maxNumberAnalogModules" in the catalog
            // definitions; data is dereferenced here without a null check.
            _ioByteSize = data.Definitions.GetValue<int>("maxByteSizeIoRange", "value");
            _maxNumberAnalogModules = data.Definitions.GetValue<int>("maxNumberAnalogModules", "value");
        }

        #endregion

        #region Events

        /// <summary>
        /// The result is the same as the base result: false when the base fails, true otherwise.
        /// </summary>
        public override bool ExchangeData()
        {
            if (!base.ExchangeData())
            {
                return false;
            }

            return true;
        }

        #endregion

        #region private classes

        private class VPComponent200VCouplerCreator : VPComponentFactoryCreator
        {
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }
                // Class, type and category must all match before the order number is checked.
                if ((data.ItemClass.Value == "component") && (data.ItemType.Value == "componentCoupler") &&
                    (data.ItemCategory.Value == "component200V"))
                {
                    var orderNo = data.Definitions.GetValue("orderNo", "value");
                    // Any order number containing "253-1DP", whatever its prefix or suffix,
                    // selects this component; all other matches return null.
                    if (orderNo.Contains("253-1DP"))
                    {
                        return new VPComponent200VCoupler(owner, data, ownerProject);
                    }
                }
                return null;
            }
        }

        #endregion
    }
}
