using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPPlugins;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Hält die geöffneten Anwendungen (Editoren der Plug-ins) der Objekte, zeigt sie im Hauptfenster an
    /// und schließt sie wieder.
    /// </summary>
    [ComVisible(false)]
    public class VPApplicationManager : IVPApplicationManager
    {
        #region Variables

        private readonly IVPModelViewManager _modelViewManager;
        private readonly List<VPApplication> _applications = new List<VPApplication>();

        #endregion

        #region Constructors

        public VPApplicationManager(IVPModelViewManager modelViewManager)
        {
            _modelViewManager = modelViewManager;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Die geöffneten Anwendungen.
        /// </summary>
        public IEnumerable<VPApplication> Applications
        {
            get { return _applications.ToList(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Die geöffnete Anwendung des Objekts für das Kommando, oder null.
        /// </summary>
        public VPApplication GetApplication(IVPItem item, VPCommand command)
        {
            return _applications.FirstOrDefault(application => ReferenceEquals(application.Item, item)
                                                               && application.Command != null
                                                               && application.Command.Name == command.Name);
        }

        /// <summary>
        /// Meldet die Kommandos des Plug-ins an und zeigt die Anwendung im Hauptfenster an.
        /// </summary>
        public void OpenApplication(VPApplication application)
        {
            _applications.Add(application);
            _modelViewManager.CommandManager.AppendCommands(application.Plugin);
            var owner = _modelViewManager.ModelOwner;
            if (owner == null)
                return;
            owner.ShowApplication(application.Item, application, application.Content);
            owner.OnChangeActiveApplication(application);
        }

        /// <summary>
        /// Schließt die Anwendung: Plug-in, Dokument im Hauptfenster und seine Kommandos.
        /// </summary>
        public void CloseApplication(VPApplication application)
        {
            if (!_applications.Remove(application))
                return;
            _modelViewManager.CommandManager.RemoveCommands(application.Plugin);
            application.Plugin.OnClose();
            _modelViewManager.ModelOwner?.CloseDocument(application.Item);
            application.Dispose();
        }

        /// <summary>
        /// Schließt alle Anwendungen des Geräts und seiner Objekte.
        /// </summary>
        public void CloseAllApplications(IVPDevice device)
        {
            foreach (var application in _applications.Where(application => IsItemOf(application.Item, device)).ToList())
                CloseApplication(application);
        }

        /// <summary>
        /// Schließt die Anwendungen des Objekts.
        /// </summary>
        public void CloseApplications(IVPItem item)
        {
            foreach (var application in _applications.Where(application => ReferenceEquals(application.Item, item)).ToList())
                CloseApplication(application);
        }

        /// <summary>
        /// Meldet den Plug-ins der geöffneten Anwendungen den Wechsel des Projektkontexts.
        /// </summary>
        public void OnChangeProjectContext()
        {
            foreach (var application in _applications.ToList())
                application.Plugin.OnChangeProjetContext();
        }

        private static bool IsItemOf(IVPItem item, IVPItem owner)
        {
            for (var current = item; current != null; current = ReferenceEquals(current.ItemOwner, current) ? null : current.ItemOwner)
            {
                if (ReferenceEquals(current, owner))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
