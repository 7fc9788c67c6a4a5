/*
 * Describes a port of an element by slot and port captions, a read-only uint diagnostic address
 * and a settable flag that marks it as virtual.
 */
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPElementPort
    {
        /// <summary>
        /// Settable apart from PortCaption, and the interface does not tie the two together.
        /// </summary>
        string SlotCaption { get; set; }

        string PortCaption { get; set; }

        /// <summary>
        /// Generate(Slot and Port) as Diagnostic Address
        /// </summary>
        uint DiagnosticAddress { get;  }

        bool IsVirtualPort { get; set; }
    }
}
