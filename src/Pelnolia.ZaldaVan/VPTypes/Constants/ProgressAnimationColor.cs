/*
 * Colors for a progress animation, numbered 0 (Red) to 3 (Orange).
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.Constants {
    [ComVisible(false)]
public enum ProgressAnimationColor {
    Red,
    Green,
    Blue,
    Orange,
}
}
