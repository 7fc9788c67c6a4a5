/*
 * Central view-model hub. An owner and an event manager, both settable, sit beside read-only
 * command, project, application and recycle managers. It holds shared editing state: one copy
 * item, a data stack and a command stack, each with a free-form tag. It also holds the HMI editor
 * models, the PLC and HMI simulation engines, and the logic analyzer and control panel view
 * models. Most of these are settable, so other parts can swap them.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiLocalWebServer;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPPlugins;

namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    using VPObjects;
    using VPObjects.VPData;
    using CommandManagement;
    using Hmi.SimpleDynamics;
    using Hmi.HmiMovicon;
    using Hmi.PropertyTree;
    using Logicanalyzer;
    using CpuControlPanel;

    [ComVisible(false)]
    public interface IVPModelViewManager
    {
        #region    -----  Attributes  -----

        /// <summary>
        /// Settable, so the hub can be attached to a different owner after creation.
        /// </summary>
        IVPModelViewOwner ModelOwner { get; set; }

        IVPEventManager EventManager { get; set; }

        IVPCommandManager CommandManager { get; }

        IVPProjectManager ProjectManager { get; }

        IVPApplicationManager ApplicationManager { get; }
        #endregion -----  Attributes  -----

        /// <summary>
        /// Takes the window as object, matching IsApplicationActiv on the owner.
        /// </summary>
        bool IsActiv(object window);

        #region    -----  Copy and paste  -----

        /// <summary>
        /// HasCopyItem is read-only, while CopyItem can be set directly or through Copy.
        /// </summary>
        bool HasCopyItem { get; }

        VPItem CopyItem { get; set; }

        void Copy(VPItem item);
        #endregion -----  Copy and paste  -----

        #region    -----  Operations  -----

        #region    -----  Data management  -----

        /// <summary>
        /// Both the collection setter and the Append and Remove methods are public, so items can
        /// change either way.
        /// </summary>
        Collection<IVPItemDataObject> DataStack { get; set; }

        /// <summary>
        /// Untyped tag that travels with the data stack.
        /// </summary>
        object DataTag { get; set; }

        void AppendToDataStack(IVPItemDataObject dataObject);

        void RemoveFromDataStack(IVPItemDataObject dataObject);
        #endregion -----  Data management  -----

        #region    -----  Command management  -----

        /// <summary>
        /// Untyped tag that travels with the command stack.
        /// </summary>
        object CommandTag { get; set; }

        Collection<VPCommand> CommandStack { get; set; }

        void AppendToCommandStack(VPCommand command);

        void RemoveFromCommandStack(VPCommand command);

        /// <summary>
        /// Runs one command directly, separate from the stack held above.
        /// </summary>
        void DoCommand(VPCommand cmd);
        #endregion -----  Command management  -----

        #region    -----  HTML5 SVG HMI Editor Management  -----

        // global Html5SvgDynamics model
        IVPHmiSimpleDynamics GlobalSvgDynamicsModel { get; set; }

        /// <summary>
        /// The property tree model is settable alongside the dynamics model, so the editor can
        /// replace both.
        /// </summary>
        IVPHmiPropertyTree GlobalSvgPropertyTreeModel { get; set; }

        /// <summary>
        /// View model for the typed HMI representation, settable like the other editor models.
        /// </summary>
        IVPHmiTypedRepresentation HmiTypedRepresentationViewModel { get; set; }
        #endregion -----  Html5 SVG HMI Editor Management  -----

        /// <summary>
        /// Read-only, unlike the simulation and HMI models around it.
        /// </summary>
        IVPRecycleManager RecycleManager { get; }
        #region    -----  Plc simulation engine  -----

        /// <summary>
        /// Settable, so the engine can be exchanged at run time.
        /// </summary>
        IVPPlcSimulationEngine PlcSimulationEngine { get; set; }

        /// <summary>
        /// Settable companion to the PLC engine for HMI simulation.
        /// </summary>
        IVPHmiSimulationManager HmiSimulationManager { get; set; }

        /// <summary>
        /// The bool is the new enabled state applied to floating windows.
        /// </summary>
        void ChangeEnabledStateInFloatedWindows(bool newState);
        #endregion -----  Plc simulation engine  -----

        // global HMI Server (HMI Movicon SCADA)
        IVPHmiMoviconProjectService HmiMoviconProjectService { get; set; }

        // LogicAnalyzer
        IVPLogicAnalyzerVariableProcessing LogicAnalyzerViewModel { get; set; }

        /// <summary>
        /// Settable view model for the PLC control panel.
        /// </summary>
        IVPPlcControlPanelViewModel PlcControlPanelViewModel { get; set; }
        #endregion -----  Operations  -----
    }
}
