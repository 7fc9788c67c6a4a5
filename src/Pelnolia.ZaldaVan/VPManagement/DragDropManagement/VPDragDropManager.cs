using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPManagement.DragDropManagement
{
    /// <summary>
    /// Der zentrale Drag-and-Drop-Manager: ein auf das Projekt fallengelassenes Datenobjekt (z.B. aus dem
    /// Katalog) kommt auf den Datenstapel des Model-View-Managers, und das Kommando "afterAddDevice" des
    /// Projekts fügt es als Gerät ein und führt danach das Folgekommando aus.
    /// </summary>
    [ComVisible(false)]
    public class VPDragDropManager : IVPDragDropManager
    {
        #region Constants

        /// <summary>
        /// Das Kommando des Projekts, das das Datenobjekt vom Datenstapel einfügt.
        /// </summary>
        public const string AfterAddDeviceCommand = "afterAddDevice";

        /// <summary>
        /// Das Datenformat eines gezogenen Datenobjekts.
        /// </summary>
        public static readonly string ItemDataFormat = typeof(IVPItemDataObject).FullName;

        #endregion

        #region Methods

        /// <summary>
        /// Fügt das fallengelassene Datenobjekt in das Projekt ein.
        /// </summary>
        /// <param name="project">Das Zielprojekt.</param>
        /// <param name="data">Das Datenobjekt des Geräts.</param>
        /// <param name="name">Der Name des neuen Geräts, oder null für einen freien Namen.</param>
        /// <param name="followUpCommand">Parameter des Gerätekommandos, das nach dem Einfügen ausgeführt wird, oder null.</param>
        /// <returns>Wahr, wenn das Projekt das Datenobjekt übernommen hat.</returns>
        public bool DropItemData(IVPProject project, IVPItemDataObject data, string name = null, string followUpCommand = null)
        {
            var modelViewManager = VPBindingManager.Instance.ModelViewManager;
            if (project == null || data == null || !project.TestAddItem(data))
                return false;

            modelViewManager.AppendToDataStack(data);
            modelViewManager.DataTag = name;
            modelViewManager.CommandTag = followUpCommand;
            try
            {
                modelViewManager.CommandManager.ExecuteCommand(project as IVPCommandExecuter, AfterAddDeviceCommand);
            }
            finally
            {
                modelViewManager.CommandTag = null;
            }

            if (!modelViewManager.DataStack.Contains(data))
                return true;
            modelViewManager.RemoveFromDataStack(data);
            modelViewManager.DataTag = null;
            return false;
        }

        #endregion
    }
}
