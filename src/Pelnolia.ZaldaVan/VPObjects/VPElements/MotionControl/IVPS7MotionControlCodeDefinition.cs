/*
 * Holds a replaceable collection of motion control code snippet entries.
 */
using System.Collections.ObjectModel;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7MotionControlCodeDefinition
    {
        Collection<IVPS7MotionControlCodeSnippets> CodeSnippets { get; set; }
    }
}
