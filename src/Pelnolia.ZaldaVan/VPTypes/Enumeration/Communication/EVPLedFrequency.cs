namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPLedFrequency
    {    
        /// <summary>
        /// Constant on
        /// </summary>
        Constant = 0x00,
        
        /// <summary>
        /// Flashing every second
        /// </summary>
        Quick = 0x01,
        
        /// <summary>
        /// Flashing every 2 seconds
        /// </summary>
        Slow = 0x02,    

        /// <summary>
        /// Unknown If freq is unknown
        /// </summary>
        Unknown = 0xFF,
    }
}
