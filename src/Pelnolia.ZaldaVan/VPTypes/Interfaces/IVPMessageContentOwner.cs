/*
 * Contract for the content of a user message: main and detail text, icon, header, help link,
 * buttons, severity, a free context object and window flags. Every member is read-write, so
 * whoever builds the message fills it in piece by piece.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Interfaces
{
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public interface IVPMessageContentOwner
    {
        string Message
        {
            get;
            set;
        }
        
        string MessageDetail
        {
            get;
            set;
        }
        
        string IconSource
        {
            get;
            set;
        }
        
        string HeaderCaption
        {
            get;
            set;
        }

        /// <summary>
        /// Buttons takes EVPMessageButtons flags, so one value can hold combinations such as
        /// OkCancelButton = 0x03.
        /// </summary>
        EVPMessageButtons Buttons
        {
            get;
            set;
        }
        
        string HelpLink
        {
            get;
            set;
        }
        
        bool IsTopMost
        {
            get;
            set;
        }   
            
        /// <summary>
        /// Type takes an EVPErrorTypes severity, whose unset value is Error.
        /// </summary>
        EVPErrorTypes Type
        {
            get;
            set;
        }
        
        object Context
        {
            get;
            set;
        }

        /// <summary>
        /// If dialogs should not be shown again a user could chose this in the Dialog ui
        /// </summary>
        bool DontShowNextTimes
        {
            get;
            set;
        }
    }
}
