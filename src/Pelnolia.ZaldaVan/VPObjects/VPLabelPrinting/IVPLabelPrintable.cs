/*
 * Read-only contract that gives label printing code an object's label layout and its element
 * variables.
 */
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPLabelPrinting {
[ComVisible(false)]
    public interface IVPLabelPrintable {
        VPLabelLayoutInfo LabelLayoutInfo { get; }
        IElemVariables ElemVariables { get; }
    }
}
