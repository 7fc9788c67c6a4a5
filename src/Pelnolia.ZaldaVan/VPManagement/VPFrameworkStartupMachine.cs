using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CompilerManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle;
using Pelnolia.ZaldaVan.VPManagement.Consistency;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Runs the start-up of the program: creates the managers in the order the code needs them
    /// and sets each on <see cref="VPBindingManager.Instance"/>. Each step is a method of its own.
    /// </summary>
    [ComVisible(false)]
    public class VPFrameworkStartupMachine : IVPFrameworkStartupMachine
    {
        #region Constants

        /// <summary>
        /// Number of buffered log lines after which the log file is written
        /// </summary>
        private const int LogAutoFlushCount = 50;

        /// <summary>
        /// Size in MB above which the log file is backed up and started anew
        /// </summary>
        private const int LogFileSizeInMb = 10;

        #endregion

        #region Properties

        public Stopwatch ApplicationStartupWatch { get; private set; }

        public bool IsUsermanagementInitialize { get; set; }

        /// <summary>
        /// The log manager made by <see cref="InitializeLogManager"/>
        /// </summary>
        public VPLogManager LogManager { get; private set; }

        /// <summary>
        /// The feature-toggle manager made by <see cref="InitializeFeatureToggles"/>, for the configuration manager
        /// </summary>
        public IVPFeatureToggleManager ToggleManager { get; private set; }

        #endregion

        #region IVPFrameworkStartupMachine

        public void StartTimeCalc()
        {
            ApplicationStartupWatch = Stopwatch.StartNew();
        }

        public void FinishedTimeCalc()
        {
            ApplicationStartupWatch.Stop();
            VPLoggingFunctions.Info(this, string.Format("Start-up finished after {0} ms", ApplicationStartupWatch.ElapsedMilliseconds));
        }

        /// <summary>
        /// Runs the steps of the start-up up to the user management.
        /// </summary>
        public void BeginStartup()
        {
            InitializeFileManager();
            InitializeLogManager();
            InitializeOutputManager();
            InitializeLanguageManagers();
            InitializeFeatureToggles();
            InitializeConfigurationManager();
            InitializeDataManagement();
            InitializeCatalogManager();
            InitializeCommunicationConnector();
            InitializeConsistencyManager();
            InitializeCompilerManagerHolder();
            InitializeGlobalProgressExtension();
            RegisterItemCreators();
            InitializeUserManagementManager();
        }

        /// <summary>
        /// Initialises the user management set on <see cref="VPBindingManager.Instance"/> with the default connector
        /// of the data management.
        /// </summary>
        public void InitializeUserManagement()
        {
            VPBindingManager.UpdateSplashScreenMessage("User management");

            // User management (IVPUserManagement over the Usermanagement binding): VPBindingManager.Instance.UserManagement is set by its own step
            IsUsermanagementInitialize = VPBindingManager.Instance.UserManagement.Init(VPBindingManager.Instance.DataManagement.DefaultConnector);
        }

        #endregion

        #region Steps

        /// <summary>
        /// The file manager: knows the data folders below the program folder and creates the log folder.
        /// </summary>
        public void InitializeFileManager()
        {
            VPBindingManager.UpdateSplashScreenMessage(string.Format("Data folder: {0}", Path.GetDirectoryName(VPFileManager.Instance.BasePathToLogDir)));
        }

        /// <summary>
        /// The log manager: writes the log file "&lt;assembly name&gt;.log" in the log folder.
        /// </summary>
        public void InitializeLogManager()
        {
            var assemblyName = typeof(VPFrameworkStartupMachine).Assembly.GetName();

            LogManager = new VPLogManager(assemblyName.Name + ".log", LogAutoFlushCount, LogFileSizeInMb);
            VPBindingManager.Instance.LogManager = LogManager;
            VPLoggingFunctions.Info(this, string.Format("Start-up of {0} {1}", assemblyName.Name, assemblyName.Version));
        }

        /// <summary>
        /// The output manager with a controller for each output the code writes to
        /// (log output, project logbook, consistency).
        /// </summary>
        public void InitializeOutputManager()
        {
            VPBindingManager.UpdateSplashScreenMessage("Output manager");

            var outputManager = new VPOutputManager();
            outputManager.RegisterOutputController(outputManager.CreateOutputController(SVPOutputControllerIds.LogOutputController, "Output"));
            outputManager.RegisterOutputController(outputManager.CreateOutputController(SVPOutputControllerIds.ProjectLogbookController, "Project logbook"));
            outputManager.RegisterOutputController(outputManager.CreateOutputController(SVPOutputControllerIds.S7ConsistencyController, "Consistency"));
            VPBindingManager.Instance.OutputManager = outputManager;
        }

        /// <summary>
        /// The language managers: the main one (Main.xml) and the one of this assembly (Pelnolia.ZaldaVan.xml),
        /// both in the language chosen from Languages.xml.
        /// </summary>
        public void InitializeLanguageManagers()
        {
            VPBindingManager.UpdateSplashScreenMessage("Language manager");

            var languageManager = VPLanguageManager.Instance;
            var zaldaVanLanguageManager = ZaldaVanLanguageManager.Instance;
            VPLoggingFunctions.Info(this, string.Format("Language: {0} ({1}), {2} languages",
                zaldaVanLanguageManager.ActiveLanguageKey.Name, zaldaVanLanguageManager.ActiveLanguageKey.Key, languageManager.Languages.Count));
        }

        /// <summary>
        /// The feature toggles, initialised with the licence manager; the start grants no trial.
        /// </summary>
        public void InitializeFeatureToggles()
        {
            VPBindingManager.UpdateSplashScreenMessage("Feature toggles");

            ToggleManager = new VPFeatureToggleManager();
            ToggleManager.IntializeRepository(new VPLicenceManagerSpeed7Studio(), false);
        }

        /// <summary>
        /// The configuration manager: reads the program's configuration Data/ZaldaVan.config.xml.
        /// </summary>
        public void InitializeConfigurationManager()
        {
            VPBindingManager.UpdateSplashScreenMessage("Configuration");

            var configurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ZaldaVan.config.xml");
            VPBindingManager.Instance.ConfigurationManager = new VPConfigurationManager(configurationFile) { ToggleManager = ToggleManager };
        }

        /// <summary>
        /// The data management: connects the bindings that the configuration names (the default connector).
        /// </summary>
        public void InitializeDataManagement()
        {
            VPBindingManager.UpdateSplashScreenMessage("Data management");

            var dataManagement = new VPDataManagement();
            dataManagement.Connect(VPBindingManager.Instance.ConfigurationManager.FrameworkConfiguration.GetNodesByName("connection").First(), true);
            VPBindingManager.Instance.DataManagement = dataManagement;
        }

        /// <summary>
        /// The communication connector with this machine's network adapters and COM ports.
        /// </summary>
        public void InitializeCommunicationConnector()
        {
            VPBindingManager.UpdateSplashScreenMessage("Communication");

            VPDeviceServicesStartup.Initialize();
        }

        /// <summary>
        /// The model-view manager with its managers, and the PLC simulation engine it holds.
        /// </summary>
        public void InitializeModelView()
        {
            VPBindingManager.UpdateSplashScreenMessage("Model view");

            var modelViewManager = VPModelViewStartup.Initialize();
            modelViewManager.PlcSimulationEngine = VPDeviceServicesStartup.CreatePlcSimulationEngine();
        }

        /// <summary>
        /// The consistency manager: starts its engines.
        /// </summary>
        public void InitializeConsistencyManager()
        {
            VPBindingManager.UpdateSplashScreenMessage("Consistency manager");

            VPBindingManager.Instance.ConsistencyManager.StartEngines();
        }

        /// <summary>
        /// The holder of the compiler managers.
        /// </summary>
        public void InitializeCompilerManagerHolder()
        {
            VPBindingManager.UpdateSplashScreenMessage("Compiler managers");

            VPBindingManager.Instance.CompilerManagerHolder = VPCompilerManagerHolder.Instance;
        }

        /// <summary>
        /// The global progress extension (made on first use) starts inactive.
        /// </summary>
        public void InitializeGlobalProgressExtension()
        {
            VPBindingManager.UpdateSplashScreenMessage("Progress");

            VPBindingManager.Instance.GlobalProgressExtensionInstance.Active = false;
        }

        /// <summary>
        /// Registers the creators of the items: project and folders, then for each device its components and
        /// elements before the device itself, in the order VPCpu300Device.RegisterCreator shows.
        /// </summary>
        public void RegisterItemCreators()
        {
            VPBindingManager.UpdateSplashScreenMessage("Item creators");

            VPProject.RegisterCreator();
            VPFolderBase.RegisterCreator();
            VPDevice.RegisterCreator();
            VPCpu300Device.RegisterCreator();
            VPCpu200Device.RegisterCreator();
            VPCpuSlioDevice.RegisterCreator();
            VPComponent200VCoupler.RegisterCreator();
            VP200VCouplerDevice.RegisterCreator();
            VPSlioCouplerDevice.RegisterCreator();
        }

        /// <summary>
        /// The user management over the Usermanagement binding of the data management; <see cref="InitializeUserManagement"/> loads it.
        /// </summary>
        public void InitializeUserManagementManager()
        {
            VPBindingManager.Instance.UserManagement = new Usermanagement.VPUserManagement(VPBindingManager.Instance.DataManagement);
        }

        /// <summary>
        /// The catalog manager: loads the catalogs with their groups and items from the Catalogmanagement binding of the data management.
        /// </summary>
        public void InitializeCatalogManager()
        {
            VPBindingManager.UpdateSplashScreenMessage("Catalog");

            var catalogManager = new Catalogmanagement.VPCatalogManager(VPBindingManager.Instance.DataManagement);
            catalogManager.InitializeCatalogs();
            VPBindingManager.Instance.CatalogManager = catalogManager;
        }

        #endregion
    }
}
