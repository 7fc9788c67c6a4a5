using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Enum specify the automaic/manuel type of the action execution.
    /// </summary>
    [ComVisible(false)]
    public enum EVPActionAutomationType : ushort
    {
        /// <summary>
        /// Manual execution       
        /// </summary>
        Manual,

        /// <summary>
        /// Automatic execution       
        /// </summary>
        Automatic,

        /// <summary>
        /// Semi-automatic execution, ask user, when performing action.       
        /// </summary>
        SemiAutomatic
    }
}
