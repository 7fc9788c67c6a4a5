using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    /// <summary>
    /// Die Konfigurationsverwaltung des Programms. Sie liest die Konfigurationsdatei: das Wurzelelement ist die
    /// Framework-Konfiguration (mit den Bindungen der Datenverwaltung unter "connection"); jedes Element
    /// &lt;configuration id="..." name="..."&gt; wird zusätzlich als eigene Konfiguration unter seiner Id registriert
    /// (z. B. die Befehlsschnittstellen unter SVPConfigurationConstants.CommandInterfacesId).
    /// </summary>
    /// <example>
    /// VPBindingManager.Instance.ConfigurationManager = new VPConfigurationManager(Path.Combine(baseDirectory, "Data", "ZaldaVan.config.xml"));
    /// </example>
    [ComVisible(false)]
    public class VPConfigurationManager : IVPConfigurationManager
    {
        #region Member

        private readonly Dictionary<Guid, IVPConfiguration> _configurations = new Dictionary<Guid, IVPConfiguration>();

        #endregion

        #region Ctor

        /// <summary>
        /// Liest die Konfigurationsdatei.
        /// </summary>
        /// <param name="configurationFile">Der Pfad der Konfigurationsdatei.</param>
        public VPConfigurationManager(string configurationFile)
        {
            var document = XDocument.Load(configurationFile);
            var root = new VPConfigurationNode();
            root.ExtractNode(document);

            var framework = new VPConfiguration(configurationFile, root.Name, Guid.NewGuid());
            framework.Content.Add(root);
            FrameworkConfiguration = framework;
            RegisterConfiguration(framework);

            foreach (var node in root.GetNodesByName("configuration").Where(node => node.Attributes.ContainsKey("id")))
            {
                var configuration = new VPConfiguration(configurationFile, node.GetAttributByName("name"), Guid.Parse(node.GetAttributByName("id")));
                foreach (var content in node.Nodes)
                    configuration.Content.Add(content);
                RegisterConfiguration(configuration);
            }
        }

        #endregion

        #region Properties

        public IVPConfiguration FrameworkConfiguration { get; }

        /// <summary>
        /// Die registrierte Syntax-Konfiguration.
        /// </summary>
        public IVPS7SyntaxConfiguration SyntaxConfiguration => _configurations.Values.OfType<IVPS7SyntaxConfiguration>().FirstOrDefault();

        /// <summary>
        /// Die registrierte Konfiguration mit dem Namen "compiler".
        /// </summary>
        public IVPConfiguration CompilerConfiguration => _configurations.Values.FirstOrDefault(configuration => configuration.Name == "compiler");

        /// <summary>
        /// Die registrierte Konfiguration mit dem Namen "compilerWrapper".
        /// </summary>
        public IVPConfiguration CompilerWrapperConfiguration => _configurations.Values.FirstOrDefault(configuration => configuration.Name == "compilerWrapper");

        /// <summary>
        /// Die registrierte Konfiguration mit der Id; null, wenn keine registriert ist.
        /// </summary>
        public IVPConfiguration this[Guid id] => _configurations.TryGetValue(id, out var configuration) ? configuration : null;

        /// <summary>
        /// Die Verwaltung der Feature-Toggles; sie setzt der Programmstart.
        /// </summary>
        public IVPFeatureToggleManager ToggleManager { get; set; }

        #endregion

        #region Methods

        public bool IsRegistered(Guid id)
        {
            return _configurations.ContainsKey(id);
        }

        /// <summary>
        /// Registriert die Konfiguration unter ihrer Id; eine Konfiguration ohne Id erhält eine neue.
        /// </summary>
        public Guid RegisterConfiguration(IVPConfiguration configuration)
        {
            if (configuration.Id == Guid.Empty)
                configuration.Id = Guid.NewGuid();

            _configurations[configuration.Id] = configuration;
            return configuration.Id;
        }

        public bool UnRegisterConfiguration(Guid id)
        {
            return _configurations.Remove(id);
        }

        public IVPConfigurationNode CreateConfigurationNode()
        {
            return new VPConfigurationNode();
        }

        public IVPConfigurationNode CreateConfigurationNode(string nodeType)
        {
            return new VPConfigurationNode { Name = nodeType };
        }

        #endregion
    }
}
