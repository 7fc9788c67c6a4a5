using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects
{
    /// <summary>
    /// Message interface for all objects.
    /// </summary>
    [ComVisible(false)]
    public interface IVPMessages
    {
        /// <summary>
        /// Sends the message to all subitems.
        /// </summary>
        /// <param name="messageId"></param>
        void SendMessageToAllSubItems(uint messageId);

        /// <summary>
        /// Sends the message to the owner.
        /// </summary>
        /// <param name="messageId"></param>
        void SendMessageToOwner(uint messageId);
    }
}
