namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPModeSwitchPositions
    {   
        /// <summary>
        /// Cpu is in stop mode, 
        /// </summary>
        Stop = 0x00,
        
        /// <summary>
        /// Cpu is in run mode,
        /// </summary>
        Run = 0x01,
        
        /// <summary>
        /// Cpu is in runp mode,
        /// </summary>
        RunP = 0x02,

        /// <summary>
        /// If mode switch pos is unknown
        /// </summary>
        Unknown = 0xFF
    }
}
