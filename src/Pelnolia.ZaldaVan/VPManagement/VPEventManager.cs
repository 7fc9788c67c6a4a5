using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPPlugins;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Vermittelt die Aktionen der Objekte an die Anwendungen (Plug-ins): das Plug-in eines Kommandos steht
    /// in dessen Kommando-Schnittstelle der Konfiguration (Attribute plugin und assembly); eine schon
    /// geöffnete Anwendung wird aktiviert oder führt die Aktion aus, sonst wird sie geöffnet.
    /// </summary>
    [ComVisible(false)]
    public class VPEventManager : IVPEventManager
    {
        #region Constants

        /// <summary>Attribut der Kommando-Schnittstelle: Typname des Plug-ins.</summary>
        public const string PluginAttribute = "plugin";

        /// <summary>Attribut der Kommando-Schnittstelle: Assembly-Datei des Plug-ins im Programmverzeichnis.</summary>
        public const string AssemblyAttribute = "assembly";

        private const int TextNoApplication = 5000330;

        #endregion

        #region Variables

        private readonly IVPModelViewManager _modelViewManager;
        private readonly Dictionary<Type, VPPlugin> _pluginProbes = new Dictionary<Type, VPPlugin>();
        private readonly HashSet<Type> _factoryRegisteredPluginTypes = new HashSet<Type>();

        #endregion

        #region Constructors

        public VPEventManager(IVPModelViewManager modelViewManager)
        {
            _modelViewManager = modelViewManager;
        }

        #endregion

        #region Properties

        private VPApplicationManager ApplicationManager
        {
            get { return (VPApplicationManager)_modelViewManager.ApplicationManager; }
        }

        #endregion

        #region IVPEventManager

        /// <summary>
        /// Doppelklick auf ein Element: führt sein Hauptkommando aus.
        /// </summary>
        public void OnElementAction(VPElement element)
        {
            var command = (element as IVPCommandExecuter)?.MainCommand;
            if (command != null)
                OnItemAction(element, command);
        }

        /// <summary>
        /// Wahr, wenn eine geöffnete Anwendung des Projekts oder das Plug-in des Kommandos die Aktion ausführen kann.
        /// </summary>
        public bool CanExecuteItemAction(VPItem item, VPCommand cmd)
        {
            if (item == null || cmd == null)
                return false;
            if (FindExecutingApplication(item, cmd) != null)
                return true;
            var plugin = GetPluginProbe(item, cmd);
            return plugin != null && plugin.CanExecuteItemAction(item, cmd);
        }

        /// <summary>
        /// Führt die Aktion des Kommandos für das Objekt aus: in einer geöffneten Anwendung, die sie ausführen
        /// kann, durch Aktivieren der schon geöffneten Anwendung des Kommandos, oder durch Öffnen der Anwendung
        /// seines Plug-ins.
        /// </summary>
        public void OnItemAction(VPItem item, VPCommand cmd)
        {
            if (item == null || cmd == null)
                return;

            var executing = FindExecutingApplication(item, cmd);
            if (executing != null)
            {
                executing.Plugin.ExecuteItemAction(item, cmd);
                return;
            }

            var opened = ApplicationManager.GetApplication(item, cmd);
            if (opened != null)
            {
                _modelViewManager.ModelOwner?.OnChangeActiveApplication(opened);
                return;
            }

            var plugin = CreatePlugin(item, cmd);
            if (plugin == null)
            {
                _modelViewManager.ProjectManager.MessageNotification(
                    string.Format(ZaldaVanLanguageManager.Instance.GetText(TextNoApplication, "@Keine Anwendung für das Kommando '{0}' konfiguriert."), cmd.Caption),
                    EVPErrorTypes.Warning);
                return;
            }

            if (plugin.CanExecuteItemAction(item, cmd))
            {
                plugin.ExecuteItemAction(item, cmd);
                return;
            }

            plugin.Initialize(item, cmd);
            plugin.InitializeCommands();
            plugin.RegisterOutputController();
            ApplicationManager.OpenApplication(new VPApplication
            {
                Plugin = plugin,
                Command = cmd,
                Item = item,
                Content = plugin.Content,
            });
        }

        #endregion

        #region Methods

        private VPApplication FindExecutingApplication(VPItem item, VPCommand cmd)
        {
            return ApplicationManager.Applications.FirstOrDefault(application =>
                !ReferenceEquals(application.Item, item) && application.Plugin.CanExecuteItemAction(item, cmd));
        }

        /// <summary>
        /// Das Plug-in, das die Kommando-Schnittstelle des Objekts nennt, als Probe-Instanz je Typ (für
        /// CanExecute); null, wenn keine Schnittstelle ein Plug-in nennt.
        /// </summary>
        private VPPlugin GetPluginProbe(IVPItem item, VPCommand cmd)
        {
            var interfaceNode = GetPluginInterface(item, cmd);
            var pluginType = interfaceNode == null ? null : ResolvePluginType(interfaceNode, cmd);
            if (pluginType == null)
                return null;
            VPPlugin probe;
            if (!_pluginProbes.TryGetValue(pluginType, out probe))
            {
                probe = CreatePlugin(pluginType, interfaceNode, cmd);
                _pluginProbes.Add(pluginType, probe);
            }
            return probe;
        }

        /// <summary>
        /// Erzeugt das Plug-in, das die Kommando-Schnittstelle des Objekts nennt; null, wenn keine es nennt.
        /// </summary>
        private VPPlugin CreatePlugin(IVPItem item, VPCommand cmd)
        {
            var interfaceNode = GetPluginInterface(item, cmd);
            var pluginType = interfaceNode == null ? null : ResolvePluginType(interfaceNode, cmd);
            return pluginType == null ? null : CreatePlugin(pluginType, interfaceNode, cmd);
        }

        private static IVPConfigurationNode GetPluginInterface(IVPItem item, VPCommand cmd)
        {
            return item.GetApplicationInterfaceByItem(cmd.Name)
                .FirstOrDefault(node => !string.IsNullOrEmpty(node.GetAttributByName(PluginAttribute)));
        }

        private static Type ResolvePluginType(IVPConfigurationNode interfaceNode, VPCommand cmd)
        {
            var typeName = interfaceNode.GetAttributByName(PluginAttribute);
            var assemblyFile = interfaceNode.GetAttributByName(AssemblyAttribute);
            var pluginType = string.IsNullOrEmpty(assemblyFile)
                ? Type.GetType(typeName)
                : Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyFile)).GetType(typeName);
            if (pluginType != null && typeof(VPPlugin).IsAssignableFrom(pluginType))
                return pluginType;
            VPLoggingFunctions.Error(cmd, string.Format("Plug-in type '{0}' of command '{1}' not found", typeName, cmd.Name));
            return null;
        }

        private VPPlugin CreatePlugin(Type pluginType, IVPConfigurationNode interfaceNode, VPCommand cmd)
        {
            var plugin = (VPPlugin)Activator.CreateInstance(pluginType);
            plugin.InstanceName = cmd.Name;
            plugin.AssemblyFile = pluginType.Assembly;
            plugin.AssemblyFileName = interfaceNode.GetAttributByName(AssemblyAttribute);
            plugin.Configurations.Add(interfaceNode);
            if (interfaceNode.XData != null)
                plugin.XContainer.Add(interfaceNode.XData);
            if (_factoryRegisteredPluginTypes.Add(pluginType))
                plugin.RegisterItemsForFactories();
            return plugin;
        }

        #endregion
    }
}
