/*
 * Manages the one open project solution: it creates the solution from the catalog's template,
 * opens it from a connector's project database, saves it and closes it. Create and open both call
 * CloseProject first, so a new solution replaces the old one only after the user has agreed or
 * saved. ProjectSolution is the shared state. Create, open and close end in OnProjectChanged,
 * which tells the application manager and the owner window. Results go through
 * MessageNotification, which logs them and shows them in the owner's status line. LastProjects is
 * read lazily and reset after create and save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement.Caching;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Der Projektmanager: legt die Projektlösung aus der Vorlage des Katalogs an, öffnet sie aus der
    /// Projektdatenbank, speichert und schließt sie, und führt die Liste der vorhandenen Projekte.
    /// </summary>
    [ComVisible(false)]
    public class VPProjectManager : IVPProjectManager
    {
        #region Constants

        /// <summary>
        /// Ids of the language texts. Each GetText call below passes the matching default format
        /// text as its second argument, with {0} where a project name is filled in.
        /// </summary>
        private const int TextProjectCreated = 5000331;
        private const int TextProjectNotCreated = 5000332;
        private const int TextProjectOpened = 5000333;
        private const int TextProjectNotFound = 5000334;
        private const int TextProjectNotOpened = 5000335;
        private const int TextSaveProject = 5000336;
        private const int TextProjectSaved = 5000337;
        private const int TextProjectNotSaved = 5000338;
        private const int TextCloseProjectCaption = 5000339;
        private const int TextCloseProjectQuestion = 5000340;
        private const int TextProjectClosed = 5000341;

        #endregion

        #region Variables

        /// <summary>
        /// Source of the application manager, the command manager and the owner. They are read at
        /// the time of each call, not cached.
        /// </summary>
        private readonly IVPModelViewManager _modelViewManager;
        /// <summary>
        /// Cache behind LastProjects; null means the list is read again on the next access.
        /// </summary>
        private VPProjectList _lastProjects;

        #endregion

        #region Constructors

        public VPProjectManager(IVPModelViewManager modelViewManager)
        {
            _modelViewManager = modelViewManager;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Null while no solution is open; only this class sets it.
        /// </summary>
        public IVPProjectSolution ProjectSolution { get; private set; }

        /// <summary>
        /// Die Projektlösung als Wurzel des Projektbaums.
        /// </summary>
        public IEnumerable<VPProjectSolution> TreeBusinessItems
        {
            get
            {
                // Yields nothing when no solution is open or it is not a VPProjectSolution,
                // otherwise exactly one root. The check runs again on each enumeration.
                var solution = ProjectSolution as VPProjectSolution;
                if (solution != null)
                    yield return solution;
            }
        }

        /// <summary>
        /// Die Projekte der Standard-Verbindung der Datenverwaltung.
        /// </summary>
        public VPProjectList LastProjects
        {
            // Reads the database on first access. CreateNewProject and SaveSolution clear the
            // field, so the next access reads the list anew.
            get { return _lastProjects ?? (_lastProjects = ReadAvailableProjects()); }
        }

        /// <summary>
        /// Klappt alle Einträge des Projektbaums auf oder zu.
        /// </summary>
        public bool IsExpandedProjectTree
        {
            set
            {
                // Setter only. It does nothing without an open solution or when the solution's UI
                // is not a tree.
                var solution = ProjectSolution as VPProjectSolution;
                if (solution != null && solution.ItemUI.IsItemTree)
                    ExpandTree(solution.ItemUI.ItemTree, value);
            }
        }

        private static IVPDataManagement DataManagement
        {
            // Read from the binding manager on each access, so a replaced data management is
            // picked up.
            get { return VPBindingManager.Instance.DataManagement; }
        }

        #endregion

        #region Create / open

        /// <summary>
        /// Schließt die offene Lösung und legt eine neue aus der Vorlage "defaultsolution" des Katalogs an.
        /// </summary>
        public void CreateNewProject(string projectName)
        {
            // If the user cancels the close or saving fails, the open solution stays and nothing
            // is created.
            if (!CloseProject())
                return;

            var connectorId = DataManagement.DefaultConnector;
            var template = LoadProjectTemplate(DataManagement, connectorId);
            // A missing template, or an item that is not a VPProjectSolution, ends in an error
            // message. ProjectSolution is already null from the close at that point.
            var solution = template == null ? null : VPItemFactory.Instance.CreateItem(null, template, null) as VPProjectSolution;
            if (solution == null)
            {
                MessageNotification(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectNotCreated, "@Das Projekt {0} konnte nicht angelegt werden."), projectName), EVPErrorTypes.Error);
                return;
            }

            // The solution is set as the open one before CreateNewProject is called on it with the
            // name. The project list cache is then cleared, so the new project appears.
            ProjectSolution = solution;
            solution.CreateNewProject(projectName);
            _lastProjects = null;
            OnProjectChanged();
            MessageNotification(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectCreated, "@Das Projekt {0} wurde angelegt."), projectName), EVPErrorTypes.Success);
        }

        /// <summary>
        /// Liest die Projektvorlage aus dem Katalog der Verbindung und stellt sie mit allen Unterobjekten auf
        /// die Projektdatenbank derselben Verbindung um; die Objekte sind danach neu (Added).
        /// </summary>
        /// <returns>Das Datenobjekt der neuen Projektlösung, oder null, wenn es keine Vorlage gibt.</returns>
        public static IVPItemDataObject LoadProjectTemplate(IVPDataManagement dataManagement, Guid connectorId)
        {
            // The same object is returned when DataSourceChange to the connector's
            // Projectmanagement binding succeeds. A missing template or a failed change gives
            // null.
            var template = dataManagement.GetProjectTemplate(connectorId);
            if (template == null)
                return null;
            return template.DataSourceChange(connectorId, VPAccessorDataContext.EVPBindingType.Projectmanagement) ? template : null;
        }

        /// <summary>
        /// Schließt die offene Lösung und öffnet die Lösung aus der Projektdatenbank der Verbindung.
        /// </summary>
        /// <param name="callback">Erhält die Meldungen und ob die Lösung geöffnet wurde; bricht der Anwender das
        /// Schließen der offenen Lösung ab, wird nichts geöffnet und nichts gemeldet.</param>
        public bool OpenProject(Guid connectorId, Guid projectId, string projectName, Action<StringBuilder, bool> callback)
        {
            // This check lies outside the try, so a cancelled close returns false without a
            // message or a callback.
            if (!CloseProject())
                return false;

            var messages = new StringBuilder();
            var opened = false;
            try
            {
                // Early returns inside the try still pass through the finally. For example, an
                // unknown projectId adds one not-found line, shows it in red as an error and calls
                // the callback with false.
                if (!ProjectExists(connectorId, projectId))
                {
                    messages.AppendLine(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectNotFound, "@Das Projekt {0} gibt es nicht."), projectName));
                    return false;
                }

                var data = DataManagement.GetProjectSolutionData(connectorId, projectId);
                // The data becomes an item only when it exists and Init(-1) succeeds.
                var solution = data != null && data.Init(-1) ? VPItemFactory.Instance.CreateItem(null, data, null) as VPProjectSolution : null;
                if (solution == null)
                {
                    messages.AppendLine(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectNotOpened, "@Das Projekt {0} konnte nicht geöffnet werden."), projectName));
                    return false;
                }

                // opened becomes true only after Init returns. An exception from Init is therefore
                // reported as an error in the finally before it propagates.
                ProjectSolution = solution;
                ((IVPProjectSolution)solution).Init();
                opened = true;
                messages.AppendLine(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectOpened, "@Das Projekt {0} wurde geöffnet."), projectName));
                OnProjectChanged();
                return true;
            }
            finally
            {
                // All collected lines are shown as one trimmed message; the callback gets the same
                // builder and the result.
                MessageNotification(messages.ToString().Trim(), opened ? EVPErrorTypes.Success : EVPErrorTypes.Error);
                callback?.Invoke(messages, opened);
            }
        }

        /// <summary>
        /// Wahr, wenn die Projektdatenbank der Verbindung die Lösung enthält.
        /// </summary>
        public bool ProjectExists(Guid connectorId, Guid projectId)
        {
            // Without an accessor for the Projectmanagement binding, the project counts as
            // missing.
            var accessor = DataManagement.GetAccessor(connectorId, VPAccessorDataContext.EVPBindingType.Projectmanagement);
            if (accessor == null)
                return false;
            // The accessor's context is switched to the solution level before the existence query.
            accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution;
            return DataManagement.ExistsSolution(accessor, projectId);
        }

        /// <summary>
        /// Returns an empty list when no data management is bound. Ids are first collected through
        /// the callback of GetAllAvailableProjects. Then each solution's data is loaded by a
        /// separate call and added with the default connector.
        /// </summary>
        private static VPProjectList ReadAvailableProjects()
        {
            var projects = new VPProjectList();
            var dataManagement = DataManagement;
            if (dataManagement == null)
                return projects;

            var connectorId = dataManagement.DefaultConnector;
            var projectIds = new List<Guid>();
            dataManagement.GetAllAvailableProjects(element => projectIds.Add(element.Id), connectorId);
            var connector = dataManagement[connectorId];
            foreach (var projectId in projectIds)
                projects.Add(connector, dataManagement.GetProjectSolutionData(connectorId, projectId));
            return projects;
        }

        #endregion

        #region Save

        /// <summary>
        /// Überträgt die Lösung in ihre Datenobjekte (Exchange) und speichert sie in der Projektdatenbank.
        /// </summary>
        public bool SaveSolution()
        {
            var solution = ProjectSolution as VPProjectSolution;
            // Without an open solution nothing is shown and false is returned.
            if (solution == null)
                return false;

            var progress = VPBindingManager.Instance.GlobalProgressExtensionInstance;
            bool saved;
            try
            {
                progress.ProgressValue = 0;
                // One step per child data object plus one for the solution itself: if
                // CountOfAllChilds returns 12, the progress has 13 steps.
                progress.ProgressCount = solution.ItemData.CountOfAllChilds() + 1;
                progress.Active = true;
                VPDialogProviderFactory.ShowProgress(ProgressAnimationColor.Blue, ZaldaVanLanguageManager.Instance.GetText(TextSaveProject, "@Speichere Projekt"), 16d, progress);
                // The finally deactivates and hides the progress even when saving throws.
                saved = SaveSolutionData(solution, solution.ItemData);
            }
            finally
            {
                progress.Active = false;
                VPDialogProviderFactory.HideProgress();
            }

            // On failure the change flags stay set, so closing asks again.
            if (!saved)
            {
                MessageNotification(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectNotSaved, "@Das Projekt {0} konnte nicht gespeichert werden."), solution.ItemData.Configurations.Name), EVPErrorTypes.Error);
                return false;
            }

            // Only after a successful save are the projects marked unchanged and the child status
            // reset. The project list cache is cleared so it reflects the saved state.
            foreach (var project in solution.Projects)
                project.HasChanges = false;
            solution.ResetObjectChildStatus(null);
            _lastProjects = null;
            MessageNotification(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectSaved, "@Das Projekt {0} wurde gespeichert."), solution.ItemData.Configurations.Name), EVPErrorTypes.Success);
            return true;
        }

        /// <summary>
        /// Überträgt die Lösung in ihre Datenobjekte und speichert das Datenobjekt der Lösung mit allen
        /// Unterobjekten in einer Transaktion.
        /// </summary>
        public static bool SaveSolutionData(IVPExchangeable solution, IVPItemDataObject solutionData)
        {
            // Because of the &&, Save runs only when Exchange succeeded; either one failing gives
            // false.
            return solution.Exchange() && solutionData.Save();
        }

        #endregion

        #region Close / exit

        /// <summary>
        /// Schließt die offene Lösung; mit Rückfrage, ob Änderungen gespeichert werden.
        /// </summary>
        /// <returns>Falsch, wenn der Anwender abbricht oder das Speichern misslingt.</returns>
        public bool CloseProject(bool withQuestion = true)
        {
            // Not an exit, so the solution is disposed rather than given OnExit.
            return CloseSolution(withQuestion, false);
        }

        /// <summary>
        /// Schließt die Lösung beim Beenden und bricht die registrierten Hintergrund-Tasks ab.
        /// </summary>
        /// <returns>Falsch, wenn der Anwender das Beenden abbricht.</returns>
        public bool OnExit()
        {
            // The closing flag and the cancellation of registered tokens come only after the
            // solution is closed. A cancelled dialog leaves both untouched.
            if (!CloseSolution(true, true))
                return false;
            VPBindingManager.Instance.IsApplicationClosing = true;
            VPThreadProvider.Instance.SignalCancelOnRegisteredCancellationToken();
            return true;
        }

        private bool CloseSolution(bool withQuestion, bool isExit)
        {
            var solution = ProjectSolution as VPProjectSolution;
            // No open solution counts as closed.
            if (solution == null)
                return true;

            // The question appears only when it is asked for and at least one project has changes.
            if (withQuestion && solution.Projects.Any(project => project.HasChanges))
            {
                var answer = VPDialogProviderFactory.ShowUserRequestDialog(
                    ZaldaVanLanguageManager.Instance.GetText(TextCloseProjectCaption, "@Projekt schließen"),
                    string.Format(ZaldaVanLanguageManager.Instance.GetText(TextCloseProjectQuestion, "@Sollen die Änderungen am Projekt {0} gespeichert werden?"), solution.ItemData.Configurations.Name));
                // Yes saves first, and a failed save keeps the solution open. No closes without
                // saving. Any other answer, such as cancelling, keeps it open.
                if (answer == EVPDialogButtonTypes.YesButton)
                {
                    if (!SaveSolution())
                        return false;
                }
                else if (answer != EVPDialogButtonTypes.NoButton)
                {
                    return false;
                }
            }

            // The name is read now because the solution is closed and disposed below.
            var name = solution.ItemData.Configurations.Name;
            var applicationManager = _modelViewManager.ApplicationManager;
            // Applications close from the inside out: first those of each device, then those of
            // each project, then those of the solution.
            foreach (var project in solution.Projects)
            {
                foreach (var device in project.Devices)
                    applicationManager.CloseAllApplications(device);
                applicationManager.CloseApplications(project);
            }
            applicationManager.CloseApplications(solution);

            // Die Objekte melden ihre Kommandos einzeln ab; die CommandBindings werden einmal am Ende erneuert.
            var commandManager = _modelViewManager.CommandManager;
            commandManager.IsCommandNotificationSuspended = true;
            try
            {
                // The finally restores command notifications even if closing or disposing throws.
                // ProjectSolution is already null when OnExit or Dispose runs.
                solution.CloseSolution();
                ProjectSolution = null;
                if (isExit)
                    solution.OnExit();
                else
                    solution.Dispose();
            }
            finally
            {
                commandManager.IsCommandNotificationSuspended = false;
            }
            // Runs after the solution is gone. Observers are then told, and the close is reported
            // as info.
            VPCacheHolder.EventCache.CleanUpProjectEventMapping();

            OnProjectChanged();
            MessageNotification(string.Format(ZaldaVanLanguageManager.Instance.GetText(TextProjectClosed, "@Das Projekt {0} wurde geschlossen."), name), EVPErrorTypes.Info);
            return true;
        }

        #endregion

        #region Notification

        /// <summary>
        /// Zeigt die Meldung in der Statuszeile des Hauptfensters, in der Farbe ihres Typs.
        /// </summary>
        public void MessageNotification(string message, EVPErrorTypes type = EVPErrorTypes.Info)
        {
            // Every message is logged first; without an owner window nothing more happens.
            VPLoggingFunctions.Debug(this, message);
            var owner = _modelViewManager.ModelOwner;
            if (owner == null)
                return;

            Brush foreground;
            // Error is red and bold, Warning dark orange and Success green. Info and any other
            // type use the system control text brush. All types but Error use normal weight.
            switch (type)
            {
                case EVPErrorTypes.Error:
                    foreground = Brushes.Red;
                    break;
                case EVPErrorTypes.Warning:
                    foreground = Brushes.DarkOrange;
                    break;
                case EVPErrorTypes.Success:
                    foreground = Brushes.Green;
                    break;
                default:
                    foreground = SystemColors.ControlTextBrush;
                    break;
            }
            owner.StatusMessage = new VPProjectStatusMessage
            {
                Message = message,
                TextForeground = foreground,
                TextWeight = type == EVPErrorTypes.Error ? FontWeights.Bold : FontWeights.Normal,
            };
        }

        private void OnProjectChanged()
        {
            // The application manager is told first. Then the owner, if one is set, raises a
            // change of its ProjectManager property.
            _modelViewManager.ApplicationManager.OnChangeProjectContext();
            _modelViewManager.ModelOwner?.OnPropertyChanged("ProjectManager");
        }

        private static void ExpandTree(IVPTreeItem treeItem, bool isExpanded)
        {
            // Depth-first: each item is set before its children. Children that are not IVPTreeItem
            // are skipped together with their subtrees.
            treeItem.IsExpanded = isExpanded;
            foreach (var subItem in treeItem.TreeItems.OfType<IVPTreeItem>())
                ExpandTree(subItem, isExpanded);
        }

        #endregion
    }
}
