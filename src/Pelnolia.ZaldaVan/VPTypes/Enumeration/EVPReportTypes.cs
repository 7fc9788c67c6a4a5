/*
 * Report kinds numbered implicitly 0 to 2, with Error as the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPReportTypes
    {
        Error, 
        
        Progress, 
        
        Warning,
    }
}
