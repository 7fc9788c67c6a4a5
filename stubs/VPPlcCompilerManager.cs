// Stand-in for the PLC compiler manager behind IVPCompilerManager (the device-dependent Pelnolia PLC compiler is an
// outside product). It keeps the registered owners and hands out one VPPlcCompiler stand-in per owner and compiler type;
// VPDeviceServicesStartup registers it in VPCompilerManagerHolder under the system and the background compiler-manager ids.

using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPObjects;

namespace Pelnolia.ZaldaVan.VPManagement.CompilerManagement
{
    /// <summary>
    /// Stand-in for the PLC compiler manager: registry of owners and their compiler stand-ins.
    /// </summary>
    [ComVisible(false)]
    public class VPPlcCompilerManager : VPCompilerBaseManager
    {
        #region Fields

        private readonly object _lock = new object();
        private readonly Dictionary<VPItem, List<IVPConfigurationNode>> _owners = new Dictionary<VPItem, List<IVPConfigurationNode>>();
        private readonly Dictionary<VPItem, Dictionary<int, VPPlcCompiler>> _compilers = new Dictionary<VPItem, Dictionary<int, VPPlcCompiler>>();
        private int _lastHandle;

        #endregion

        #region VPCompilerBaseManager

        /// <summary>
        /// Indicates whether the owner is registered.
        /// </summary>
        public override bool IsRegistered(VPItem owner)
        {
            lock (_lock)
                return owner != null && _owners.ContainsKey(owner);
        }

        /// <summary>
        /// Registers the owner; false if it is null or already registered.
        /// </summary>
        public override bool Register(VPItem owner)
        {
            lock (_lock)
            {
                if (owner == null || _owners.ContainsKey(owner))
                    return false;

                _owners.Add(owner, new List<IVPConfigurationNode>());
                return true;
            }
        }

        /// <summary>
        /// Registers the owner (if not yet done) and adds the library to it.
        /// </summary>
        public override bool Register(VPItem owner, IVPConfigurationNode libary)
        {
            lock (_lock)
            {
                if (owner == null)
                    return false;

                List<IVPConfigurationNode> libraries;
                if (!_owners.TryGetValue(owner, out libraries))
                    _owners.Add(owner, libraries = new List<IVPConfigurationNode>());

                if (libary != null && !libraries.Contains(libary))
                    libraries.Add(libary);
                return true;
            }
        }

        /// <summary>
        /// Unregisters the owner and disposes its compilers.
        /// </summary>
        public override bool Unregister(VPItem project)
        {
            List<VPPlcCompiler> compilers;
            lock (_lock)
            {
                if (project == null || !_owners.Remove(project))
                    return false;

                Dictionary<int, VPPlcCompiler> byType;
                compilers = _compilers.TryGetValue(project, out byType) ? byType.Values.ToList() : new List<VPPlcCompiler>();
                _compilers.Remove(project);
            }

            compilers.ForEach(c => c.Dispose());
            return true;
        }

        /// <summary>
        /// Returns the compiler of the type for the registered owner, or null if the owner is not registered.
        /// </summary>
        public override IVPCompiler GetCompileControllerByType(VPItem owner, int type)
        {
            lock (_lock)
            {
                if (owner == null || !_owners.ContainsKey(owner))
                    return null;

                Dictionary<int, VPPlcCompiler> byType;
                if (!_compilers.TryGetValue(owner, out byType))
                    _compilers.Add(owner, byType = new Dictionary<int, VPPlcCompiler>());

                VPPlcCompiler compiler;
                if (!byType.TryGetValue(type, out compiler))
                {
                    compiler = new VPPlcCompiler(this, ++_lastHandle, string.Format("PLC compiler {0} (stand-in)", type));
                    byType.Add(type, compiler);
                }

                return compiler;
            }
        }

        #endregion
    }
}
