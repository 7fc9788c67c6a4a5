/*
 * Compiler areas; __CountOfAreas___ is implicitly 6, the number of members above it.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public enum EVPCompilerArea {
        Global,
        Hardware,
        Programming,
        Hmi,
        MotionControl,
        Anything,
        __CountOfAreas___
    }
}
