/*
 * Holds the model-view layer's shared state: the command, application, project, event and recycle
 * managers built in the constructor, the owner window set through ModelOwner, the copied item, and
 * the stacks of data objects and commands. The application, project and event managers receive
 * this instance, so they can reach the other managers and ModelOwner when they run. Until
 * ModelOwner is set, IsActiv returns false and DoCommand passes a null window. The editor and
 * simulation models are plain settable slots; the start-up sets PlcSimulationEngine.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.CpuControlPanel;
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiLocalWebServer;
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiMovicon;
using Pelnolia.ZaldaVan.VPManagement.Hmi.PropertyTree;
using Pelnolia.ZaldaVan.VPManagement.Hmi.SimpleDynamics;
using Pelnolia.ZaldaVan.VPManagement.Logicanalyzer;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPPlugins;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Der Model-View-Manager: hält das Hauptfenster (ModelOwner) und die Manager der Modell-Sicht-Schicht
    /// (Kommandos, Projekt, Anwendungen, Ereignisse, Speicher), die Stapel der Daten und Kommandos für
    /// Drag-and-Drop, das kopierte Element und die globalen Modelle der Editoren.
    /// </summary>
    [ComVisible(false)]
    public class VPModelViewManager : IVPModelViewManager
    {
        #region Constructors

        public VPModelViewManager()
        {
            // The command manager is made first. The three managers below get this instance in
            // their constructors while ModelOwner is still null.
            CommandManager = new VPCommandManager();
            ApplicationManager = new VPApplicationManager(this);
            ProjectManager = new VPProjectManager(this);
            EventManager = new VPEventManager(this);
            RecycleManager = new VPRecycleManager();
            // Both stacks start empty. The append and remove methods below use them directly, so
            // they must not be set to null.
            DataStack = new Collection<IVPItemDataObject>();
            CommandStack = new Collection<VPCommand>();
        }

        #endregion

        #region Managers

        /// <summary>
        /// Null until it is set from outside; IsActiv and DoCommand check for that.
        /// </summary>
        public IVPModelViewOwner ModelOwner { get; set; }

        public IVPEventManager EventManager { get; set; }

        public IVPCommandManager CommandManager { get; private set; }

        public IVPProjectManager ProjectManager { get; private set; }

        public IVPApplicationManager ApplicationManager { get; private set; }

        public IVPRecycleManager RecycleManager { get; private set; }

        /// <summary>
        /// Wahr, wenn das Fenster zur Anwendung gehört und sie aktiv ist.
        /// </summary>
        public bool IsActiv(object window)
        {
            // Without an owner no window counts as active; otherwise the owner decides.
            return ModelOwner != null && ModelOwner.IsApplicationActiv(window);
        }

        #endregion

        #region Copy and paste

        public bool HasCopyItem
        {
            get { return CopyItem != null; }
        }

        public VPItem CopyItem { get; set; }

        /// <summary>
        /// Keeps only the reference and replaces any earlier one. Passing null clears the copy, so
        /// HasCopyItem becomes false.
        /// </summary>
        public void Copy(VPItem item)
        {
            CopyItem = item;
        }

        #endregion

        #region Data management

        public Collection<IVPItemDataObject> DataStack { get; set; }

        public object DataTag { get; set; }

        public void AppendToDataStack(IVPItemDataObject dataObject)
        {
            // Null and an object already in the stack (compared by Equals) are ignored, so each
            // object appears at most once.
            if (dataObject != null && !DataStack.Contains(dataObject))
                DataStack.Add(dataObject);
        }

        public void RemoveFromDataStack(IVPItemDataObject dataObject)
        {
            // Removes the first match; an object that is not in the stack leaves it unchanged.
            DataStack.Remove(dataObject);
        }

        #endregion

        #region Command management

        public object CommandTag { get; set; }

        public Collection<VPCommand> CommandStack { get; set; }

        public void AppendToCommandStack(VPCommand command)
        {
            // Same rule as the data stack: no null and no duplicates.
            if (command != null && !CommandStack.Contains(command))
                CommandStack.Add(command);
        }

        public void RemoveFromCommandStack(VPCommand command)
        {
            CommandStack.Remove(command);
        }

        /// <summary>
        /// Führt das Kommando mit seinen aktuellen Parametern für sein Geschäftsobjekt aus.
        /// </summary>
        public void DoCommand(VPCommand cmd)
        {
            // A command without a ModelCommand does nothing, even when its business object could
            // execute it.
            if (cmd == null || cmd.ModelCommand == null)
                return;
            // A business object that is an IVPCommandExecuter runs the command through the command
            // manager by its name. Any other object falls back to the ModelCommand, which gets the
            // owner window, or null when there is no owner.
            var executer = cmd.BusinessObject as IVPCommandExecuter;
            if (executer != null)
                CommandManager.ExecuteCommand(executer, cmd.Name, cmd.ActivParameters);
            else
                cmd.ModelCommand.Execute(cmd.ActivParameters, ModelOwner?.OwnerWindow);
        }

        #endregion

        #region Editor models

        public IVPHmiSimpleDynamics GlobalSvgDynamicsModel { get; set; }

        public IVPHmiPropertyTree GlobalSvgPropertyTreeModel { get; set; }

        public IVPHmiTypedRepresentation HmiTypedRepresentationViewModel { get; set; }

        public IVPPlcSimulationEngine PlcSimulationEngine { get; set; }

        public IVPHmiSimulationManager HmiSimulationManager { get; set; }

        /// <summary>
        /// Sperrt oder gibt die schwebenden Fenster frei (z.B. während die Simulation startet).
        /// </summary>
        public void ChangeEnabledStateInFloatedWindows(bool newState)
        {
            // Applies the same state to every window in the command manager's FloatedWindows.
            foreach (var floatedWindow in CommandManager.FloatedWindows)
                floatedWindow.IsEnabled = newState;
        }

        public IVPHmiMoviconProjectService HmiMoviconProjectService { get; set; }

        public IVPLogicAnalyzerVariableProcessing LogicAnalyzerViewModel { get; set; }

        public IVPPlcControlPanelViewModel PlcControlPanelViewModel { get; set; }

        #endregion
    }
}
