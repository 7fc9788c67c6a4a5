/*
 * Project manager exposing the open solution, a tree of solutions and recent projects. It creates,
 * saves, opens and closes projects and sends messages.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPObjects;
    using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;

    [ComVisible(false)]
    public interface IVPProjectManager
    {
        IVPProjectSolution ProjectSolution { get; }

        /// <summary>
        /// Exposes the solution tree as a sequence of VPProjectSolution.
        /// </summary>
        IEnumerable<VPProjectSolution> TreeBusinessItems { get; }

        VPProjectList LastProjects { get; }

        void CreateNewProject(string projectName);

        bool SaveSolution();

        /// <summary>
        /// Identifies a project by a connector Guid plus a project Guid, the same pair OpenProject
        /// takes.
        /// </summary>
        bool ProjectExists(Guid connectorId, Guid projectId);

        /// <summary>
        /// The callback receives a StringBuilder and a bool.
        /// </summary>
        bool OpenProject(Guid connectorId, Guid projectId, string projectName, Action<StringBuilder, bool> callback);        

        /// <summary>
        /// withQuestion defaults to true.
        /// </summary>
        bool CloseProject(bool withQuestion = true);

        /// <summary>
        /// Write-only property: it can be set but never read.
        /// </summary>
        bool IsExpandedProjectTree { set; }

        bool OnExit();

        /// <summary>
        /// Severity defaults to Info.
        /// </summary>
        void MessageNotification(string message, EVPErrorTypes type = EVPErrorTypes.Info);
    }
}
