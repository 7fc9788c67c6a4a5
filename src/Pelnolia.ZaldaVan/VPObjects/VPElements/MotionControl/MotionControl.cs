using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl
{
    /// <summary>
    /// Enumeration of built in functions of the PLC-Program
    /// Administrative-Functions
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum EVPMcAdministrationFunctions
    {
        /// <summary>
        /// Make axis run
        /// </summary>
        Power = 0,
        /// <summary>
        /// Reset error on axis
        /// </summary>
        Reset = 1,
        /// <summary>
        /// Read the status of the axis
        /// </summary>
        ReadStatus = 2,
        /// <summary>
        /// Read the axis error
        /// </summary>
        ReadAxisError = 3,
        /// <summary>
        /// Read a specific parameter
        /// </summary>
        ReadParameter = 4,
        /// <summary>
        /// write a specific parameter
        /// </summary>
        WriteParameter = 5,
        /// <summary>
        /// Read the actual PLC Position
        /// </summary>
        ReadActualPosition = 6,
        /// <summary>
        /// Read the actual PLC Velocity
        /// </summary>
        ReadActualVelocity = 7,
        /// <summary>
        /// Read the axis info
        /// </summary>
        ReadAxisInfo = 8,
        /// <summary>
        /// Read the actuall motion state
        /// </summary>
        ReadMotionState = 9,
        /// <summary>
        /// Select a Cam-Table
        /// </summary>
        CamTableSelect = 10,
    }

    /// <summary>
    /// Enumeration of built in functions of the PLC-Program
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum EVPMcMovingFunctions
    {
        /// <summary>
        /// Stops the movement
        /// </summary>
        Stop = 0,
        /// <summary>
        /// Halts the movement
        /// </summary>
        Halt = 1,
        /// <summary>
        /// move in relative position (to current position)
        /// </summary>
        MoveRelative = 2,
        /// <summary>
        /// move in to absolut position
        /// </summary>
        MoveAbsolute = 3,
        /// <summary>
        /// move in speed-circulation
        /// </summary>
        MoveVelocity = 4,
        /// <summary>
        /// start cam-movement
        /// </summary>
        CamIn = 5,
        /// <summary>
        /// start gear-travel
        /// </summary>
        GearIn = 6,
        /// <summary>
        /// home
        /// </summary>
        Home = 7,
        /// <summary>
        /// end cam-movement
        /// </summary>
        CamOut = 8,
        /// <summary>
        /// end gear-travel
        /// </summary>
        GearOut = 9,
    }

    /// <summary>
    /// configuration flags (main)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPAxisConfiguration
    {
        /// <summary>
        /// refernece to owning axis
        /// </summary>
        IVPMcAxis OwnerAxis { get; set; }

        /// <summary>
        /// gets / sets <see cref="EVPMcAxisAppType"/>
        /// </summary>
        EVPMcAxisAppType AxisAppType { get; set; }

        /// <summary>
        /// gets / sets <see cref="EVPMcAxisHwType"/>
        /// </summary>
        EVPMcAxisHwType AxisHwType { get; set; } 

        #region Properties

        /// <summary>
        /// gets / sets <see cref="IVPSupportedFunctions"/>
        /// </summary>
        IVPSupportedFunctions SupportedFunctions { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPEncoderConfiguration"/>
        /// </summary>
        IVPEncoderConfiguration EncoderConfiguration { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPUserUnits"/>
        /// </summary>
        IVPUserUnits UserUnits { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPDynamicLimits"/>
        /// </summary>
        IVPDynamicLimits DynamicLimits { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPPositionLimits"/>
        /// </summary>
        IVPPositionLimits PositionLimits { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPHomingConfiguration"/>
        /// </summary>
        IVPHomingConfiguration HomingConfiguration { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPPositionMonitoring"/>
        /// </summary>
        IVPPositionMonitoring PositionMonitoring { get; set; }

        /// <summary>
        /// gets / sets <see cref="IVPVelocityMonitoring"/>
        /// </summary>
        IVPVelocityMonitoring VelocityMonitoring { get; set; }

        #endregion


        /// <summary>
        /// Reads the axis configuration from the given XML element. Save writes the same element
        /// kind, so a field added to one must be added to the other or it will not round-trip.
        /// </summary>
        void Load(System.Xml.Linq.XElement dataObject);

        /// <summary>
        /// Writes into the element the caller supplies rather than returning a new one. The caller
        /// decides where that element sits in the document.
        /// </summary>
        void Save(System.Xml.Linq.XElement dataObject);
    }

    /// <summary>
    /// Comconfiguration Flags
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPComConfiguration
    {
        /// <summary>
        /// Load
        /// </summary>
        /// <param name="dataObject">xel</param>
        void Load(System.Xml.Linq.XElement dataObject);

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="dataObject">xel</param>
        void Save(System.Xml.Linq.XElement dataObject);

        /// <summary>
        /// Owning axis
        /// </summary>
        IVPMcAxis OwnerAxis { get; set; }

        /// <summary>
        /// gets / sets <see cref="EVPMotionBusType"/>
        /// </summary>
        EVPMotionBusType BusType { get; set; }

        /// <summary>
        /// gets / sets <see cref="EVPMotionMappingType"/>
        /// </summary>
        EVPMotionMappingType MotionMappingType { get; set; }

        /// <summary>
        /// gets / sets Version of Profile
        /// </summary>
        uint ProfileVersion { get; set; }

        /// <summary>
        /// refernece to cyclic ComConfiguration
        /// </summary>
        IVPCyclicComConfiguration CyclicComConfiguration { get; set; }

        /// <summary>
        /// refernece to acyclic ComConfiguration
        /// </summary>
        IVPAcyclicComConfiguration AcyclicComConfiguration { get; set; }
    }

    /// <summary>
    /// ConfigurationValues on CyclicComsConfiguration
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPCyclicComConfiguration
    {
        /// <summary>
        /// Collection of input data elements
        /// </summary>
        Collection<IVPCyclicComEntry> InputComEntries { get; set; }

        /// <summary>
        /// Collection of output data elements
        /// </summary>
        Collection<IVPCyclicComEntry> OutputComEntries { get; set; }
        
        /// <summary>
        /// Clear the configuration
        /// </summary>
        void Clear();
    }

    /// <summary>
    /// Configuration provider for cyclic ComConfiguration
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPCyclicComEntry
    {
        /// <summary>
        /// Current Index
        /// </summary>
        uint Index { get; set; }

        /// <summary>
        /// Current S7Address
        /// </summary>
        uint S7Address { get; set; }
    }

    /// <summary>
    /// Values representing dynamic limits
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPDynamicLimits
    {
        /// <summary>
        /// Maximum velocity.(internal Devicespecification)
        /// </summary>
        int MaxVelocitySystem { get; set; }

        /// <summary>
        /// Maximum velocity.(Application-Specific)
        /// </summary>
        int MaxVelocityApplication { get; set; }

        /// <summary>
        /// Maximum acceleration.(internal Devicespecification)
        /// </summary>
        int MaxAccelerationSystem { get; set; }

        /// <summary>
        /// Maximum acceleration.(Application-Specific)
        /// </summary>
        int MaxAccelerationApplication { get; set; }

        /// <summary>
        /// Maximum deceleration.(internal Devicespecification)
        /// </summary>
        int MaxDecelerationSystem { get; set; }

        /// <summary>
        /// Maximum deceleration.(Application-Specific)
        /// </summary>
        int MaxDecelerationApplication { get; set; }

        /// <summary>
        /// Maximum jerk.(internal Devicespecification)
        /// </summary>
        int MaxJerkSystem { get; set; }

        /// <summary>
        /// Maximum jerk.(Application-Specific)
        /// </summary>
        int MaxJerkApplication { get; set; }

        /// <summary>
        /// Maximum torque.(internal Devicespecification)
        /// </summary>
        int MaxTorqueSystem { get; set; }

        /// <summary>
        /// Maximum torque.(Application-Specific)
        /// </summary>
        int MaxTorqueApplication { get; set; }

        /// <summary>
        /// Emergency Deceleration<br/>
        /// specifies the deceleration rate for emergency stop function.
        /// </summary>
        int EmergencyDeceleration { get; set; }

        /// <summary>
        /// Load setting from Devicedefinition
        /// </summary>
        void LoadDefault(IVPMcDeviceDefinition deviceDefinition);
    }

    /// <summary>
    /// DTO for encoder setting (NC-Specific)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPEncoderConfiguration
    {
        /// <summary>
        /// Single turn encoder resolution.<br/>
        /// specifies the max. increment value for the encoder position in the CPU (internal)
        /// </summary>
        ushort InternResolutionSingle { get; set; }

        /// <summary>
        /// multi turn encoder resolution.<br/>
        /// specifies the max. revolution value for the encoder position in the CPU (internal)
        /// </summary>
        ushort InternResolutionMulti { get; set; }

        /// <summary>
        /// single turn encoder resolution.<br/>
        /// specifies the max. increment value for the encoder position in the CM (external)
        /// </summary>
        ushort ExternResolutionSingle { get; set; }

        /// <summary>
        /// multi turn encoder resolution.<br/>
        /// specifies the max. revolution value for the encoder position in the CM (external)
        /// </summary>
        ushort ExternResolutionMulti { get; set; }

        /// <summary>
        /// number of steps, to wich a single turn encoder should return in a multi-turn application.<br/>
        /// specified external
        /// </summary>
        uint ExternMask { get; set; }

        /// <summary>
        /// add or divide the external resolution.<br/>
        /// E.g. we have CM-resolution 13Bit / CPU-Resolution 12 => ShiftFactor = 1 (13-12)
        /// </summary>
        ushort ShiftFactor { get; set; }

        /// <summary>
        /// true: add to internal res.<br/>
        /// false: divide ExternRes by shiftFactor
        /// </summary>
        bool ShiftDirection { get; set; }




        /// <summary>
        /// minimum value for the single turn encoder resolution to be specified (internal+external)
        /// </summary>
        ushort ExternResolutionSingleMinimum { get; set; }

        /// <summary>
        /// maximum value for the single turn encoder resolution to be specified (internal+external)
        /// </summary>
        ushort ExternResolutionSingleMaximum { get; set; }

        /// <summary>
        /// minimum value for the multi turn encoder resolution to be specified (internal+external)
        /// </summary>
        ushort ExternResolutionMultiMinimum { get; set; }

        /// <summary>
        /// maxmimum value for the multi turn encoder resolution to be specified (internal+external)
        /// </summary>
        ushort ExternResolutionMultiMaximum { get; set; }

        /// <summary>
        /// Flag indicating if user is allowed to is edit externMask, to be false
        /// </summary>
        bool IsConfigurationEditable { get; set; }

        /// <summary>
        /// load from devicedifinition
        /// </summary>
        void LoadDefault(IVPMcDeviceDefinition deviceDefinition);

        /// <summary>
        /// Check if object was correct initilaized with default (shouldnt be used when concret loaded from xComponent
        /// </summary>
        bool IsEmpty();
    }

    /// <summary>
    /// Homing data
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHomingConfiguration
    {
        /// <summary>
        /// homing mode.   value 8: passive homing
        /// </summary>
        ushort HomingMode { get; set; }

        /// <summary>
        /// repeat homing if unsuccessfull
        /// </summary>
        bool AutoReversal { get; set; }

        /// <summary>
        /// presence switch normally open= true ; closed=true
        /// </summary>
        bool ApproachDirection { get; set; }

        /// <summary>
        /// velocity until reference switch is found.   Max. value: 2000000 Usr
        /// </summary>
        float ApproachVelocity { get; set; }

        /// <summary>
        /// velocity for reference mark search after reference switch.   Max. value: 2000000 Usr
        /// </summary>
        float ReferencingVelocity { get; set; }

        /// <summary>
        /// Position to be set in RPOS  after reference switch has been approached (if HomePosition  = 1).    Value range: -999999.9... 999999.9 Usr
        /// </summary>
        float HomePosition { get; set; }

    }

    /// <summary>
    /// DTO for Axis with reference to major facts
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcAxis
    {
        /// <summary>
        /// ProfileVersion major
        /// </summary>
        ushort MajorVersion { get; set; }

        /// <summary>
        /// ProfileVersion minor
        /// </summary>
        ushort MinorVersion { get; set; }

        /// <summary>
        /// axis name and project tree reference
        /// </summary>
        string AxisName { get; set; }

        /// <summary>
        /// unique axis Guid
        /// </summary>
        Guid AxisId { get; set; }

        /// <summary>
        /// instance name within WQS Block
        /// </summary>
        uint DbInstanceNumber { get; set; }

        /// <summary>
        /// reference to Axis Configuration
        /// </summary>
        IVPAxisConfiguration AxisConfiguration  { get; set; }

        /// <summary>
        /// reference to COM Configuration
        /// </summary>
        IVPComConfiguration ComConfiguration { get; set; }

        /// <summary>
        /// Instance Number from Pelnolia.DCS.MCPCF.Profile.[TE-Component]
        /// </summary>
        uint UdtInstanceNumber { get; set; }

        /// <summary>
        /// Fills the axis from its device definition. The sub-configurations each offer
        /// LoadDefault(IVPMcDeviceDefinition) for the same source. IVPEncoderConfiguration.IsEmpty
        /// is meant for objects set up from defaults this way, not for ones loaded from a
        /// component.
        /// </summary>
        void InitializeFromDeviceDefinition();

        /// <summary>
        /// Write all values for axis to MC-Set
        /// </summary>
        void WriteAxisRefValues(IVPElemS7MotionControlSetup mcSetup, bool isRecompile = false);

        /// <summary>
        /// Reference to actual used Te-Component
        /// </summary>
        IVPPhysicalMotionControlAxis PhysicalAxis { get; set; }

        /// <summary>
        /// Read-only back reference to the axes configuration holding this axis. Its ExistAxisName
        /// and GetNewAxisDefaultName work across all axes of the setup, so name checks belong there
        /// rather than on a single axis.
        /// </summary>
        IVPS7McAxesConfiguration OwnerAxisConfiguration { get; }

        /// <summary>
        /// withQuestion selects whether the user is asked before the axis is deleted. Check the
        /// bool result rather than assuming the axis is gone afterwards.
        /// </summary>
        bool DeleteAxis(bool withQuestion);
    }

    /// <summary>
    /// Holds a set of enabled functions in one uint. The function argument is an
    /// EVPMcMovingFunctions or EVPMcAdministrationFunctions value cast to uint. Both enums use the
    /// numbers 0 to 9 (administration goes on to 10), so a value only has meaning together with the
    /// instance it is passed to. For example, 2 is MoveRelative on
    /// IVPSupportedFunctions.MovingFunctions but ReadStatus on AdministrativeFunctions. Never pass
    /// a value of one enum to the other instance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMotionControlFunctions
    {
        /// <summary>
        /// gets or sets Supported-Functions
        /// </summary>
        uint SupportedFunctions { get; set; }

        /// <summary>
        /// set supported functions to default
        /// </summary>
        uint SetToDefault();

        /// <summary>
        /// Enable a specific function of the supported function
        /// <param name="function"><see cref="EVPMcMovingFunctions"/> / <see cref="EVPMcAdministrationFunctions"/></param>
        /// </summary>
        uint EnableFunction(uint function);

        /// <summary>
        /// Disable a specific functions of the supported functions
        /// <param name="function"><see cref="EVPMcAdministrationFunctions"/> / <see cref="EVPMcMovingFunctions"/></param>
        /// </summary>
        uint DisableFunction(uint function);

        /// <summary>
        /// Check for a specific function
        /// <param name="function"><see cref="EVPMcAdministrationFunctions"/> / <see cref="EVPMcMovingFunctions"/></param>
        /// </summary>
        bool IsFunctionEnabled(uint function);
    }

    /// <summary>
    /// Values representing position limits
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPPositionLimits
    {
        /// <summary>
        /// gets / sets EnableMinPos
        /// </summary>
        bool EnableMinPos { get; set; }
        /// <summary>
        /// gets / sets EnableMaxPos
        /// </summary>
        bool EnableMaxPos { get; set; }

        /// <summary>
        /// gets / sets MinPosition [IncUnits]
        /// </summary>
        int MinPosition { get; set; }
        /// <summary>
        /// gets / sets MaxPosition  [IncUnits]
        /// </summary>
        int MaxPosition { get; set; }

        /// <summary>
        /// gets / sets MinPositionUserUnit
        /// </summary>
        int MinPositionUserUnit { get; set; }
        /// <summary>
        /// gets / sets MaxPositionUserUnit
        /// </summary>
        int MaxPositionUserUnit { get; set; }
    }

    /// <summary>
    /// Values representing position monitoring
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPPositionMonitoring
    {
        /// <summary>
        /// tolerance time.  Max. value 3000 ms
        /// </summary>
        uint ToleranceTime { get; set; }

        /// <summary>
        /// min. dwelling time
        /// </summary>
        uint MinDwellTime { get; set; }

        /// <summary>
        /// \symbol{53} P-32
        /// </summary>
        uint Window { get; set; }
    }

    /// <summary>
    /// Values representing velocity monitoring
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPVelocityMonitoring
    {
        /// <summary>
        /// velocity threshold.
        /// </summary>
        float VelocityThreshold { get; set; }

        /// <summary>
        /// min dwelling time
        /// </summary>
        float MinDwellTime { get; set; }
    }

    /// <summary>
    /// DTO for complete axis configuration for MC Setup
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7McAxesConfiguration
    {
        /// <summary>
        /// Axes for setup
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPMcAxis> GetAxis();

        /// <summary>
        /// Reference to MC setup item
        /// </summary>
        IVPElemS7MotionControlSetup MotionControlSetup { get; set; }

        /// <summary>
        /// number of allowed axes
        /// </summary>
        byte NumberOfAxesAllowed { get; set; }

        /// <summary>
        /// Return all posible axis
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPPhysicalMotionControlAxis> GetAllPhysicalAxis();

        /// <summary>
        /// Check axisname for existence
        /// </summary>
        /// <param name="axisName">axisname to check</param>
        /// <returns>TRUE => exist</returns>
        bool ExistAxisName(string axisName);

        /// <summary>
        /// Proposes a name for a new axis. ExistAxisName checks a name against the axes held here,
        /// so a name entered by the user should go through it.
        /// </summary>
        string GetNewAxisDefaultName();
    }

    /// <summary>
    /// DTO for setting up inclusion of modules
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPSupportedFunctions
    {
        /// <summary>
        /// gets / sets reference to MovingFunctions
        /// </summary>
        IVPMotionControlFunctions MovingFunctions { get; set; }

        /// <summary>
        /// gets / sets reference to AdministrativeFunctions
        /// </summary>
        IVPMotionControlFunctions AdministrativeFunctions { get; set; }

        /// <summary>
        /// gets / sets SupportedFunctions3
        /// </summary>
        uint SupportedFunctions3 { get; set; }
    }

    /// <summary>
    /// DTO for userunits
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPUserUnits
    {
        /// <summary>
        /// FactorAcceleration
        /// </summary>
        double FactorAcceleration { get; set; }

        /// <summary>
        /// Acceleration offset.Value range: -999999.9... 999999.9
        /// </summary>
        float OffsetAcceleration { get; set; }

        /// <summary>
        /// velocity factor
        /// </summary>
        double FactorVelocity { get; set; }

        /// <summary>
        /// Acceleration offset.Value range: -999999.9... 999999.9
        /// </summary>
        float OffsetVelocity { get; set; }

        /// <summary>
        /// position factor.   Value range: 0.0000... 999999.9
        /// </summary>
        double FactorPosition { get; set; }

        /// <summary>
        /// position offset.   Value range: -999999.9... 999999.9 Usr
        /// </summary>
        float OffsetPosition { get; set; }

        /// <summary>
        /// jerk factor.   Value range: 0.0000... 999999.9
        /// </summary>
        double FactorJerk { get; set; }

        /// <summary>
        /// jerk offset.   Value range: -999999.9... 999999.9
        /// </summary>
        float OffsetJerk { get; set; }

        /// <summary>
        /// min. value for the axis Value-Range from -2147483648... 2147483646 Inc.  depends on MaximumAxis and UnitIndex
        /// </summary>
        int MinimumAxis { get; set; }

        /// <summary>
        /// max.value for the axis Value-Range from -2147483647...  2147483645 Inc.  depends on MinimumAxis and UnitIndex
        /// </summary>
        int MaximumAxis { get; set; }

        /// <summary>
        /// encoder revolution.   Max. value: the "Revolution Resolution"
        /// </summary>
        uint AxisRevolution { get; set; }

        /// <summary>
        /// max. increments of one axis revolution.   Value range: 360... 2147483645 Inc.
        /// </summary>
        uint AxisMaximumIncrementsOfRevolution { get; set; }

        /// <summary>
        /// unit
        /// </summary>
        uint AxisUnitIndex { get; set; }

        /// <summary>
        /// unit text
        /// </summary>
        string AxisUnitText{ get; }

        /// <summary>
        /// distance per encoder revolution.   Value range: TBD (double)
        /// </summary>
        float PathPerRevolution { get; set; }

        /// <summary>
        /// type of software limit switch  = 0.
        /// </summary>
        int AbsolutePath { get; set; }

        /// <summary>
        /// Encoder resolution, i.e.  CM-resolution (axis hardware) / 2 ^ ShiftFactor.
        /// </summary>
        float IncrementsPerRevolution { get; set; }

        /// <summary>
        /// cycle time at which the MC "Motion Control" technology object will be   commanded.
        /// </summary>
        uint CycleTime { get; set; }

        /// <summary>
        /// Load Devicedefaults
        /// </summary>
        void LoadDefault(IVPMcDeviceDefinition deviceDefinition);

        /// <summary>
        /// Calculate from current setting
        /// </summary>
        void CalcValues(EVPMcAxisPhysicalType axisType = EVPMcAxisPhysicalType.RevolutionalAxis);
    }
}
