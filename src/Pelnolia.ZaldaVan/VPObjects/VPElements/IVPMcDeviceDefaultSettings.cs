using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Load takes one XElement entry. Every member is also settable, so values can change after
    /// loading.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcDeviceDefaultSettings
    {
        /// <summary>
        /// Revolution resolution.<br/>
        /// specifies the max. increment value for the encoder position in the CPU.
        /// </summary>
        int MaximumIncrementsOfRevolution { get; set; }

        int MaxVelocityApplication { get; set; }
        int MaxAccelerationApplication { get; set; }
        int MaxDecelerationApplication { get; set; }
        int MaxJerkApplication { get; set; }
        int MaxTorqueApplication { get; set; }

        int MaxVelocitySystem { get; set; }
        int MaxAccelerationSystem { get; set; }
        int MaxDecelerationSystem { get; set; }
        int MaxJerkSystem { get; set; }
        int MaxTorqueSystem { get; set; }

        ushort InternResolutionSingle { get; set; }

        ushort InternResolutionMulti { get; set; }

        ushort ExternResolutionSingle { get; set; }

        ushort ExternResolutionMulti { get; set; }

        /// <summary>
        /// Paired with ShiftDirection below. As a ushort it stays within 0 to 65535, like the four
        /// resolution values above.
        /// </summary>
        ushort ShiftFactor { get; set; }
        /// <summary>
        /// true: add to internal res.<br/>
        /// false: divide ExternRes by shiftFactor
        /// </summary>
        bool ShiftDirection { get; set; }

        void Load(XElement xEntry);
    }
}
