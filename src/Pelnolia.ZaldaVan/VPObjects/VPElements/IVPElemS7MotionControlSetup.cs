using System.Collections.ObjectModel;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// EventHandlerdelegate for <see cref="IVPMcAxis"/>
    /// </summary>
    /// <param name="mcAxis"></param>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void VPAxisChangeDelegate(IVPMcAxis mcAxis);

    /// <summary>
    /// Elementinterface for MC-Setup
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPElemS7MotionControlSetup
    {
        /// <summary>
        /// Event triggered when Axis was removed from MC Setup
        /// </summary>
        event VPAxisChangeDelegate McAxisRemoving;

        /// <summary>
        /// Event triggered when Axis was added to MC Setup
        /// </summary>
        event VPAxisChangeDelegate McAxisAdding;

        /// <summary>
        /// <see cref="IVPS7McCodeUnitWriter"/>
        /// </summary>
        IVPS7McCodeUnitWriter McCodeUnitWriter { get; set; }

        /// <summary>
        /// reference to <see cref="IElemS7Project"/>
        /// </summary>
        IElemS7Project Step7Program { get; set; }

        /// <summary>
        /// reference to <see cref="IVPIElemS7HardwareConfiguration"/>
        /// </summary>
        IVPIElemS7HardwareConfiguration HardwareConfiguration { get; set; }

        /// <summary>
        /// reference to <see cref="IVPMcCamConfiguration"/>
        /// </summary>
        IVPMcCamConfiguration CamConfiguration { get; set; }

        /// <summary>
        /// Reference to <see cref="IVPS7MotionControlCodeDefinition"/>
        /// </summary>
        IVPS7MotionControlCodeDefinition CodeDefinition { get; set; }

        /// <summary>
        /// creating new cam-codeunit
        /// </summary>
        /// <param name="curveName"><see cref="IVPMcAxis"/></param>
        /// <returns>created <see cref="IVPS7CodeUnit"/> </returns>
        object CreateCamCodeUnit(string curveName);

        /// <summary>
        /// Create block
        /// </summary>
        /// <param name="blockNumber">Iudentifier for block</param>
        /// <param name="blockType"><see cref="EVPBlockTypes"/></param>
        /// <returns><see cref="S7ProjecthBlock"/></returns>
        object GetBlock(ushort blockNumber, EVPBlockTypes blockType);


        /// <summary>
        /// Create block
        /// </summary>
        /// <param name="blockName">identifier for block</param>
        /// <returns><see cref="S7ProjecthBlock"/></returns>
        object GetBlock(string blockName);

        /// <summary>
        /// Get default profile template
        /// </summary>
        XElement GetMcCamProfileTemplate();

        /// <summary>
        /// create new axis-refcodeunit
        /// </summary>
        /// <param name="axisName"><see cref="IVPMcAxis"/></param>
        object CreateAxisRefCodeUnit(string axisName);

        /// <summary>
        /// Gets or sets <see cref="IVPMcDeviceDefinition"/>
        /// </summary>
        Collection<IVPMcDeviceDefinition> DeviceDefinitions { get; set; }

        /// <summary>
        /// Is Mc-Motionapplication active
        /// </summary>
        bool IsMotionApplicationActive { get; }

        /// <summary>
        /// cycletime for Mc
        /// </summary>
        uint CycleTime { get; }

        /// <summary>
        /// reference to <see cref="IVPS7McAxesConfiguration"/>
        /// </summary>
        IVPS7McAxesConfiguration AxesConfiguration { get; }

        /// <summary>
        /// Returns a single IVPMcAxisConfigurationProperty and takes no axis argument. CycleTime,
        /// IsMotionApplicationActive and AxesConfiguration are likewise read-only, so
        /// implementations supply those values and callers only query them.
        /// </summary>
        IVPMcAxisConfigurationProperty GetAxisConfiguration();

        /// <summary>
        /// Returns object, as CreateCamCodeUnit, CreateAxisRefCodeUnit and both GetBlock overloads
        /// do, so the compiler checks nothing about the result. Callers cast to the type they
        /// expect. A wrong guess fails only at run time: a cast throws InvalidCastException, and
        /// the as operator yields null.
        /// </summary>
        object GetMcGlobalParameterDefinition();
    }
}
