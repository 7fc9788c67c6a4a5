/*
 * Holds one shared object, reached through the static Instance field, that carries the framework's
 * service objects, so any code can reach them. Each service setter stores the new reference and
 * raises BindingInitialized only when the reference actually changes, so subscribers learn about
 * each service as it is plugged in. The progress extension is created on first use, and the
 * consistency manager is read through from another singleton. A static flag can hold back project
 * tree notifications; clearing it sends one right away. Static helpers send splash screen messages
 * and project tree refreshes through the instance.
 */
using System;

using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.CompilerManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.DragDropManagement;
using Pelnolia.ZaldaVan.VPManagement.ExceptionManagement;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.OnlineManagement;
using Pelnolia.ZaldaVan.VPManagement.Themes;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPManagement.Consistency;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPManagement.OutputManagement;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Class holds all important managers for the Pelnolia framework
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPBindingManager : IVPDiagnosticalExtension, IVPGlobalEventCacheOwner
    {
        #region Member

        /// <summary>
        /// Static, so the flag is shared process-wide; NotifyProjectTree reads it and drops every
        /// notification while it is true.
        /// </summary>
        private static bool _isNotifyProjectTreeSuspended;

        /// <summary>
        /// Backing fields for the service properties; within this class each is written only
        /// through its property setter, which is what raises BindingInitialized.
        /// </summary>
        private IVPFrameworkStartupMachine _frameworkStartupMachine;
        private IVPUserManagement _userManagement;
        private IVPModelViewManager _modelViewManager;
        private IVPDataManagement _dataManagement;
        private IVPCatalogManager _catalogManager;
        private IVPCommunicationConnector _communicationConnector;
        private IVPLogManager _logManager;
        private IVPCompilerManagerHolder _compilerManagerHolder; 
        private IVPConfigurationManager _configurationManager;
        private IVPDragDropManager _dragDropManager;
        private IVPOutputManager _outputManager;
        private IVPExceptionHandler _exceptionHandler;
        private IVPClipboardProvider _clipboard;
        private IVPThemeManager _themeManager;
        private IVPProgressExtension _progressInstance;

        /// <summary>
        /// Unlike the service properties, these flags and the trace level are plain auto-properties
        /// and raise no event when set.
        /// </summary>
        public bool IsVBockAWLImportExportActive { get; set; }
        public bool IsDiagSclDebuggerActive { get; set; }
        public bool IsMultiProjektExportActive { get; set; }
        public bool IsDiagObjectGraphActive { get; set; }
        public int CommunicationTraceLevel { get; set; }
        public bool IsApplicationClosing { get; set; }

        
        #endregion

        #region Properties

        /// <summary>
        /// Is the instance of the framework startup machine
        /// <example>
        /// <code>
        ///     // sample one:
        ///     var value = VPBindingManager.Instance.FrameworkStartupMachine;
        ///     // sample two:
        ///     VPBindingManager.Instance.FrameworkStartupMachine = IVPFrameworkStartupMachineImplementation;
        /// </code>
        /// </example>
        /// </summary>
        public IVPFrameworkStartupMachine FrameworkStartupMachine
        {
            get { return _frameworkStartupMachine; }
            set
            {
                // Interfaces cannot overload ==, so this is a reference comparison: assigning the
                // same object again does nothing, and assigning null over a set value still raises
                // the event with null as its payload.
                if (_frameworkStartupMachine != value)
                {
                    _frameworkStartupMachine = value;
                    // The event is raised only when at least one handler is attached; invoking a
                    // null delegate would throw.
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Is the instance of the user management class
        /// <example>
        /// <code>
        ///     // sample one:
        ///     var value = VPBindingManager.Instance.UserManagement;
        ///     // sample two:
        ///     VPBindingManager.Instance.UserManagement = IVPUserManagementImplementation;
        /// </code>
        /// </example>
        /// </summary>
        public IVPUserManagement UserManagement
        {
            get { return _userManagement; }
            set
            {
                // Same change-then-notify pattern as FrameworkStartupMachine; the event args carry
                // the newly assigned user management object.
                if (_userManagement != value)
                {
                    _userManagement = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Is the instance of the theme manager class
        /// <example>
        /// <code>
        ///     // sample one:
        ///     var value = VPBindingManager.Instance.ThemeManager;
        ///     // sample two:
        ///     VPBindingManager.Instance.ThemeManager= IVPThemeManagerImplementation;
        /// </code>
        /// </example>
        /// </summary>
        public IVPThemeManager ThemeManager
        {
            get { return _themeManager; }
            set
            {
                if (_themeManager != value)
                {
                    _themeManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Is the instance of the model view manager class
        /// <example>
        /// <code>
        ///     // sample one:
        ///     var value = VPBindingManager.Instance.ModelViewManager;
        ///     // sample two:
        ///     VPBindingManager.Instance.ModelViewManager = IVPModelViewManagerImplementation;
        /// </code>
        /// </example>
        /// </summary>
        public IVPModelViewManager ModelViewManager
        {
            get { return _modelViewManager; }
            set
            {
                if (_modelViewManager != value)
                {
                    _modelViewManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPDataManagement DataManagement
        {
            get { return _dataManagement; }
            set
            {
                if (_dataManagement != value)
                {
                    _dataManagement = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPCatalogManager CatalogManager
        {
            get { return _catalogManager; }
            set
            {
                if (_catalogManager != value)
                {
                    _catalogManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPCommunicationConnector CommunicationConnector
        {
            get { return _communicationConnector; }
            set
            {
                if (_communicationConnector != value)
                {
                    _communicationConnector = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPLogManager LogManager
        {
            get { return _logManager; }
            set
            {
                if (_logManager != value)
                {
                    _logManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPCompilerManagerHolder CompilerManagerHolder
        {
            get { return _compilerManagerHolder; }
            set
            {
                if (_compilerManagerHolder != value)
                {
                    _compilerManagerHolder = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPConfigurationManager ConfigurationManager
        {
            get { return _configurationManager; }
            set
            {
                if (_configurationManager != value)
                {
                    _configurationManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPDragDropManager DragDropManager
        {
            get { return _dragDropManager; }
            set
            {
                if (_dragDropManager != value)
                {
                    _dragDropManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPOutputManager OutputManager
        {
            get { return _outputManager; }
            set
            {
                if (_outputManager != value)
                {
                    _outputManager = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPExceptionHandler ExceptionHandler
        {
            get { return _exceptionHandler; }
            set
            {
                if (_exceptionHandler != value)
                {
                    _exceptionHandler = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        public IVPClipboardProvider Clipboard
        {
            get { return _clipboard; }
            set
            {
                if (_clipboard != value)
                {
                    _clipboard = value;
                    if (BindingInitialized != null)
                        BindingInitialized(this, new VPBindingInitializedEventArgs(value));
                }
            }
        }

        /// <summary>
        /// Auto-property without a change event; UpdateSplashScreenMessage skips the status update
        /// while this is null.
        /// </summary>
        public IVPSplashScreenInstance SplashScreenInstance { get; set; }
        public IVPConsistencyManager ConsistencyManager
        {
            // Not cached: each read returns whatever VPConsistencyEngineManager.Instance currently
            // holds, and there is no setter here.
            get { return VPConsistencyEngineManager.Instance; }
        }

        public IVPProgressExtension GlobalProgressExtensionInstance
        {
            get
            {
                // Created on the first read and reused afterwards; with no setter, callers cannot
                // replace it.
                return _progressInstance ?? (_progressInstance = new DialogFactory.VPProgressExtension());
            }
        }

        /// <summary>
        /// Gets/Sets IsNotifyProjectTreeSuspended for suspending the project tree
        /// </summary>
        public static bool IsNotifyProjectTreeSuspended
        {
            get { return _isNotifyProjectTreeSuspended; }
            set
            {
                // The field is written before the call, so NotifyProjectTree sees the new false
                // value and proceeds; setting true only stores, while setting false calls
                // NotifyProjectTree even when the flag was already false.
                _isNotifyProjectTreeSuspended = value;
                if (value == false)
                    NotifyProjectTree();
            }
        }


        #endregion

        #region Events

        /// <summary>
        /// One event serves every service property; sender is this manager and the args wrap
        /// whichever object was just assigned.
        /// </summary>
        public event EventHandler<VPBindingInitializedEventArgs> BindingInitialized;
        #endregion

        #region Manager

        /// <summary>
        /// Private, so the object in Instance is the only one this class creates.
        /// </summary>
        private VPBindingManager() 
        {
        }

        /// <summary>
        /// Runs on the finalizer thread at a time chosen by the garbage collector; both null checks
        /// let it do nothing when no model view manager or command manager was bound.
        /// </summary>
        ~VPBindingManager()
        {
            // Check on nonremoved commands
            if (ModelViewManager != null && ModelViewManager.CommandManager != null)
                ModelViewManager.CommandManager.CheckEmptyRegisteredCommands();
        }

        /// <summary>
        /// Initialized when the type is first used; because it is a writable field, the static
        /// helpers below act on whatever object it currently references.
        /// </summary>
        static public VPBindingManager Instance = new VPBindingManager();

        #endregion

        #region Function

        /// <summary>
        /// Update the splash screen.
        /// </summary>
        /// <param name="message">Message-Text</param>
        public static void UpdateSplashScreenMessage(string message)
        {
            // Logging happens before the null check, so the message is logged even when no splash
            // screen is attached.
            VPLoggingFunctions.Debug(Instance.SplashScreenInstance, message);

            if (Instance.SplashScreenInstance != null)
            {
                Instance.SplashScreenInstance.UpdateStatusMessage(message);
            }
        }

        /// <summary>
        /// Notify Project Tree
        /// </summary>
        [Obsolete("RFR: Don't use this method for updating the project tree.")]
        public static void NotifyProjectTree()
        {
            // All four conditions must hold: notifications not suspended, a model view manager and
            // its model owner bound, and the calling thread not a background thread; a call from a
            // background thread is skipped without notice.
            if (!VPBindingManager.IsNotifyProjectTreeSuspended
                && Instance.ModelViewManager != null
                && Instance.ModelViewManager.ModelOwner != null
                && !System.Threading.Thread.CurrentThread.IsBackground)
            {
                // Raises a property change named "ProjectManager" on the model owner, so anything
                // bound to that property reads it again.
                Instance.ModelViewManager.ModelOwner.OnPropertyChanged("ProjectManager");
            }
        }

        #endregion

        #region IVPDiagnosticalExtension

        public virtual string DiagnosticObjectTypeName
        {
            // GetType returns the runtime type, so a subclass reports its own name.
            get { return GetType().Name; }
        }

        public virtual string DiagnosticObjectName
        {
            // Fixed label; the owner name is empty and IsProjectChildren is false, so diagnostics
            // do not place this object under a project.
            get { return "Binding-Manager"; }
        }

        public virtual string DiagnosticObjectOwnerName
        {
            get { return string.Empty; }
        }

        public bool IsProjectChildren
        {
            get { return false; }
        }

        #endregion

    }
}
