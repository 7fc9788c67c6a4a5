/*
 * Operand areas with explicit values: most run from Output = 0x100 to ProcessInput = 0x106, while
 * DataBrick = 0x0A lies apart below them; no member is zero.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System;
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPOperants
    {        
        Output = 0x100,
        
        Input = 0x101,
        
        DataBrick = 0x0A,
        
        Memory = 0x102,
        
        Counter = 0x103,
        
        Timer = 0x104,
        
        ProcessOutput = 0x105,
        
        ProcessInput = 0x106,
    }
}
