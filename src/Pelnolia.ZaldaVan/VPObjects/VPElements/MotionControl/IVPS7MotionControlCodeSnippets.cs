/*
 * Describes code tied to one block by number and type, with ASCII text and a Version for before
 * and after the call.
 */
using System;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7MotionControlCodeSnippets
    {
        /// <summary>
        /// Declared as ushort, so block numbers range from 0 to 65535.
        /// </summary>
        ushort BlockNumber { get; set; }

        EVPBlockTypes BlockType { get; set; }

        string PreCallAscii { get; set; }

        string PostCallAscii { get; set; }

        /// <remarks>should always have Version!</remarks>
        Version PreCallVersion { get; set; }

        /// <remarks> should always have Version!</remarks>
        Version PostCallVersion { get; set; }
    }
}
