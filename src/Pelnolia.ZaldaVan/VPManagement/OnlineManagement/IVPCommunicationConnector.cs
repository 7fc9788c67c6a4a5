using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

namespace Pelnolia.ZaldaVan.VPManagement.OnlineManagement
{
    /// <summary>
    /// Schnittstelle des SPS Online Managers
    /// </summary>
    [ComVisible(false)]
    public interface IVPCommunicationConnector
    {
        #region public properties

        /// <summary>
        /// Liste aller Baudraten.
        /// </summary>
        Collection<VPBaudrate> Baudrates { get; set; }

        /// <summary>
        /// Liste aller registrierten com Schnittstellen.
        /// </summary>
        ObservableCollection<ushort> ComPorts { get; set; }

        /// <summary>
        /// Liste aller möglichen Feldbusse.
        /// </summary>
        ObservableCollection<VPOnlineManagerPortType> PortTypes { get; set; }

        /// <summary>
        /// Liste aller netzwerkfähigen Adapter.
        /// </summary>
        ObservableCollection<VPAdapterItem> NetworkAdapters { get; set; }

        /// <summary>
        /// Liste aller Simulationsadapter.
        /// </summary>
        ObservableCollection<VPAdapterItem> SimulationAdapters { get; }

        /// <summary>
        /// Interface für den zentralen Exceptionmanager
        /// </summary>
        IVPExceptionManager ExceptionManager { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Aktualisiert die Liste aller notwendigen Netzwerkadapter.
        /// </summary>
        void RefreshNetworkAdapters();

        /// <summary>
        /// Ermittelt den Feldbustyp aus dem übergebenen Port.
        /// </summary>
        /// <param name="port"></param>
        /// <returns></returns>
        VPOnlineManagerPortType ParsePortType(string port);

        /// <summary>
        /// Trennt die Kommunikations-Verbindung.
        /// </summary>
        /// <param name="item"></param>
        void Disconnect(object item);

        /// <summary>
        /// Verbindet sich mit dem Zielobjekt und liefert das Kommunikationsobjekt zurück.
        /// </summary>
        IVPCommunicationObject ConnectAndGetCommands(object item);

        /// <summary>
        /// Verbindet sich mit dem Zielobjekt und liefert die Kommunikationsobjekte als Registry zurück.
        /// </summary>
        /// <param name="item"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        IVPCommunicationObject ConnectAndGetCommands<T>(object item) where T : IVPCommunicationObject, new();

        /// <summary>
        /// Registriert alle Com-Ports in dem Connector.
        /// </summary>
        void RegisterComPorts();

        /// <summary>
        /// Trennt alle bestehenden Verbindungen zu den Zielobjekten.
        /// </summary>
        void DisconnectAll();

        /// <summary>
        /// Get the list of registered IVPCommunicationObjects.
        /// </summary>
        /// <param name="criteria"></param>
        /// <returns></returns>
        System.Collections.Generic.IEnumerable<IVPCommunicationObject> GetCommunicationObjects(
            Expression<Func<IVPCommunicationObject, bool>> criteria = null);

        #endregion
    }
}
