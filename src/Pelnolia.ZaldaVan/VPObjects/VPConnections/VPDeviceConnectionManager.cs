using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
    /// <summary>
    /// The connections of a CPU device, held by its hardware configuration: the connections configured on the device,
    /// the undefined ones (no partner given) and the one-sided connections that other devices configured to it.
    /// </summary>
    [ComVisible(false)]
    public class VPDeviceConnectionManager : IVPDeviceConnectionManager
    {
        #region Fields

        private const string ConnectionsConfiguration = "connections";

        private readonly IVPComponent _cpuComponent;

        private readonly List<IVPConnectionNode> _connections = new List<IVPConnectionNode>();

        private readonly List<IVPConnectionNode> _undefinedConnections = new List<IVPConnectionNode>();

        private readonly List<IVPConnectionNode> _oneSidedRemoteConnections = new List<IVPConnectionNode>();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the connection manager of the device of the CPU component.
        /// </summary>
        public VPDeviceConnectionManager(IVPComponent cpuComponent)
        {
            _cpuComponent = cpuComponent;
        }

        #endregion

        #region IVPConnectionManager

        /// <summary>
        /// Gets the connections configured on the device.
        /// </summary>
        public IReadOnlyList<IVPConnectionNode> Connections
        {
            get { return _connections.ToList(); }
        }

        /// <summary>
        /// Gets the configured, the undefined and the one-sided remote connections.
        /// </summary>
        public IReadOnlyList<IVPConnectionNode> AllConnections
        {
            get { return _connections.Concat(_undefinedConnections).Concat(_oneSidedRemoteConnections).ToList(); }
        }

        /// <summary>
        /// Gets the connections that have a partner node, i.e. that can be drawn between two devices.
        /// </summary>
        public IReadOnlyList<IVPConnectionNode> VisualisableConnections
        {
            get { return AllConnections.Where(node => node.RemoteNode != null).ToList(); }
        }

        /// <summary>
        /// Adds and stores the connection node.
        /// </summary>
        public void AddConnection(IVPConnectionNode connectionNode)
        {
            Add(_connections, connectionNode);
        }

        /// <summary>
        /// Removes the connection node, after asking the user when <paramref name="withQuestion"/> is set.
        /// </summary>
        public void RemoveConnection(IVPConnectionNode connectionNode, bool withQuestion = false)
        {
            if (connectionNode == null)
                throw new ArgumentNullException("connectionNode");
            if (!_connections.Contains(connectionNode))
                throw new ArgumentException("The connection is not registered at the device.", "connectionNode");

            if (withQuestion && VPDialogProviderFactory.ShowUserRequestDialog("Delete connection..",
                    string.Format("Do you want to delete the connection {0}?", connectionNode.Caption), null, null,
                    EVPMessageButtons.YesNoButton) != EVPDialogButtonTypes.YesButton)
                return;

            _connections.Remove(connectionNode);
        }

        #endregion

        #region IVPDeviceConnectionManager

        /// <summary>
        /// Gets the S7 connections (configured, undefined and one-sided); they use the S7 connection resources of the CPU.
        /// </summary>
        public IReadOnlyList<IVPConnectionNode> S7Connections
        {
            get
            {
                return AllConnections.Where(node => node.Type == EVPConnectionType.S7 || node.Type == EVPConnectionType.UndefinedS7 ||
                                                    node.Type == EVPConnectionType.OneSidedS7).ToList();
            }
        }

        /// <summary>
        /// Gets the S7 connections over the on-board interfaces of the CPU (the CP slot is the slot of the CPU).
        /// </summary>
        public IReadOnlyList<IVPConnectionNode> OnboardS7Connections
        {
            get { return S7Connections.Where(node => node.CpSlotNumber == _cpuComponent.SlotNumber).ToList(); }
        }

        /// <summary>
        /// Adds an undefined connection node.
        /// </summary>
        public void AddUndefinedConnection(IVPConnectionNode connectionNode)
        {
            Add(_undefinedConnections, connectionNode);
        }

        /// <summary>
        /// Removes the undefined connection node.
        /// </summary>
        public void RemoveUndefinedConnection(IVPConnectionNode connectionNode)
        {
            Remove(_undefinedConnections, connectionNode);
        }

        /// <summary>
        /// Adds the one sided remote connection node.
        /// </summary>
        public void AddOneSidedRemoteConnection(IVPConnectionNode connectionNode)
        {
            Add(_oneSidedRemoteConnections, connectionNode);
        }

        /// <summary>
        /// Removes the one sided remote connection node.
        /// </summary>
        public void RemoveOneSidedRemoteConnection(IVPConnectionNode connectionNode)
        {
            Remove(_oneSidedRemoteConnections, connectionNode);
        }

        /// <summary>
        /// Clears the connections.
        /// </summary>
        public void ClearConnections()
        {
            _connections.Clear();
            _undefinedConnections.Clear();
            _oneSidedRemoteConnections.Clear();
        }

        /// <summary>
        /// Saves the serialized nodes into the configuration "connections".
        /// </summary>
        public void Save(VPItemDataConfiguration configuration)
        {
            var connections = new XElement(ConnectionsConfiguration,
                AllConnections.Select(node => new XElement("connection", new XAttribute("type", node.Type), node.Serialize())));
            configuration.SetValue(ConnectionsConfiguration, "x_value", connections);
        }

        /// <summary>
        /// Loads the connections saved in the configuration. The program has no connection node type that could be
        /// built from a saved node, so saved connections are reported in the log and not restored.
        /// </summary>
        public void Load(VPItemDataConfiguration configuration)
        {
            var connections = configuration.GetXmlValue(ConnectionsConfiguration, "x_value");
            var count = connections == null ? 0 : connections.Elements("connection").Count();
            if (count > 0)
                VPLoggingFunctions.Write(this, string.Format("{0} saved connection(s) of {1} could not be restored: no connection node type exists in this installation.",
                    count, _cpuComponent.ItemOwner.Name), VPLogCategory.Warn);
        }

        #endregion

        #region Private methods

        private void Add(List<IVPConnectionNode> nodes, IVPConnectionNode connectionNode)
        {
            if (connectionNode == null)
                throw new ArgumentNullException("connectionNode");
            if (AllConnections.Contains(connectionNode))
                throw new ArgumentException("The connection is already registered at the device.", "connectionNode");

            nodes.Add(connectionNode);
        }

        private static void Remove(List<IVPConnectionNode> nodes, IVPConnectionNode connectionNode)
        {
            if (connectionNode == null)
                throw new ArgumentNullException("connectionNode");
            if (!nodes.Remove(connectionNode))
                throw new ArgumentException("The connection is already removed.", "connectionNode");
        }

        #endregion
    }
}
