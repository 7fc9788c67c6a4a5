using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OnlineManagement
{
    /// <summary>
    /// Schnittstelle des Kommunikationsobjektes
    /// </summary>
    [ComVisible(false)]
    public interface IVPCommunicationObject
    {
        #region public properties

        /// <summary>
        /// Gets and sets the ConnectionId.
        /// </summary>
        Guid ConnectionId { get; set; }

        /// <summary>
        /// Gets and sets the Identifier.
        /// </summary>
        byte Identifier { get; set; }

        /// <summary>
        /// Gets and sets the SubDeviceIndex.
        /// </summary>
        ushort SubDeviceIndex { get; set; }

        /// <summary>
        /// Gets and sets the ItemOwner of the communication object.
        /// </summary>
        object ItemOwner { get; set; }

        /// <summary>
        /// Gets and sets the CurrentJobId.
        /// </summary>
        ushort CurrentJobId { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Initialize the communication object.
        /// </summary>
        void Initialize();

        #endregion
    }
}
