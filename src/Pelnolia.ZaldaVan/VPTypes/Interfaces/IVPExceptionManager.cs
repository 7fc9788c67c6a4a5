/*
 * Contract that turns either a communication return code or an Exception into display text through
 * two GetText overloads.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;

    [ComVisibleAttribute(false)]
    public interface IVPExceptionManager
    {
        string GetText(EVPCommunicationReturnCodes returnCode);

        string GetText(Exception ex);
    }
    
}
