/*
 * Kinds of change passed to IVPObject.OnObjectChanged, numbered implicitly from Change = 0 to
 * Format = 7.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPStatusChangeType
    {
        Change,
        
        Adddevice,
        
        Removedevice,
        
        Movedevice,
        
        Error,
        
        Saved,
        
        Value,
        
        Format,
    }
}
