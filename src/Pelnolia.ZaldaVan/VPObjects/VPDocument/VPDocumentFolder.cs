/*
 * Models a project tree folder that groups document items and can nest further folders. A private
 * creator, registered with the item factory, builds it only for data with a matching class, type
 * and category. The constructor sets icons and a name, registers the folder's commands, and for a
 * folder owned directly by a project also registers RefreshCaptions under a fixed key; OnDispose
 * undoes both registrations. Adding a child marks it as new and writes owner and parent ids into
 * its data and all sub-objects. Commands cover adding folders, confirmed recursive deletion,
 * renaming and forwarding to the event manager, while Exchange checks subfolders, documents and
 * the folder's own data in turn, stopping at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPDocument
{
    /// <summary>
    /// Definited a folder for the project level with definition of Project-Documents. That folders can structure the project documents hierarchical
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPDocumentFolder : VPElement, IVPDocumentOwner,
                                    IVPCommandExecuter, IVPCommandExecuteProvider, IDisposable,
                                    IVPTreeItemExtension,
                                    IVPFolderOwner, IVPExchangeable,
                                    IVPTreeItemRename,
                                    IVPTreeItemTooltipOwner,
                                    IVPTreeItemDelete
    {
        /// <summary>
        /// Shared by the CommandExecuted switch and the DeleteCommand lookup, so both match the
        /// same command name.
        /// </summary>
        private const string DeleteCommandName = "deleteFolder";

        /// <summary>
        /// Is the template factory to create folders for the project documents
        /// </summary>
        public static bool RegisterCreator()
        {
            // Returns the factory's result; because the creator class is private, this call is the
            // only way the factory learns to build document folders.
            return VPItemFactory.Instance.RegisterCreator(new VPDocumentFolderCollectionCreator());
        }

        /// <summary>
        /// Get documents of the document folder
        /// </summary>
        public IEnumerable<IVPS7Document> Documents
        {
            // Deleted documents are filtered out, so items whose status is Deleted disappear from
            // this list and from the tooltip count even while still in SubItems.
            get { return SubItems.OfType<IVPS7Document>().Where(item => item.ItemData.Status != EVPItemStatus.Deleted).Select(item => item); }
        }

        #region IVPItemEditViewAssistant members

        /// <summary>
        /// Filled on first access by the Commands property.
        /// </summary>
        private VPCommands _commands;

        private IVPLanguageManager LanguageManager
        {
            get
            {
                return ZaldaVanLanguageManager.Instance;
            }
        }

        public string TreeCaption
        {
            // Example: with ItemData null, or with the stored name "documents", the localized text
            // for 5000020 is shown; any other name, say "Specs", is shown as is.
            get { return ItemData != null && ItemData.Configurations.Name != "documents" ? ItemData.Configurations.Name : LanguageManager.GetText(5000020, "@Text Dokumente"); }
        }

        public IEnumerable<object> TreeItems
        {
            get
            {
                // Both tree members return null, so no tree items are supplied through them.
                return null;
            }
        }

        public IEnumerable<VPObject> TreeBusinessItems
        {
            get 
            {
                return null;
            }
        }

        #endregion IVPItemEditViewAssistant

        #region Initialization

        public VPDocumentFolder(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) :
            base(owner, data, ownerProject)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Pack-style resource paths into an icon assembly: one image for the closed node, one
            // for the expanded node.
            ItemUI.ImageSource = @"/Pelnolia.Icons;component/Environment/DokumentClosed_16.png";
            ItemUI.ExpandedImageSource = @"/Pelnolia.Icons;component/Environment/DokumentOpen_16.png";
            ItemUI.ItemTree.IsVisible = true;

            // CanRename is false only when the owner is a project, so that folder's stored name is
            // always replaced by the localized text; because this runs first, the empty-name
            // fallback below never applies to it.
            if (!CanRename)
            {
                ItemData.Configurations.Name = LanguageManager.GetText(5000021, "@Dokumentation");
            }

            // A renamable folder with a null or empty name gets the localized text for 5000020.
            if (string.IsNullOrEmpty(ItemData.Configurations.Name))
            {
                ItemData.Configurations.Name = LanguageManager.GetText(5000020, "@Text Dokumente");
            }

            // register commands
            VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this);

            // Only the folder owned by a project registers RefreshCaptions; OnDispose unregisters
            // with the same condition, key and method.
            if (!CanRename)
                VPDynamicEventManager.RegisterHandler(VPLanguageManager.Instance, "{6C4ED2A3-3299-4D65-98D5-C13877347063}", RefreshCaptions);
        }

        #endregion

        #region Disposable

        /// <summary>
        /// Commands are unregistered and the caption handler removed before base disposal runs.
        /// </summary>
        protected override void OnDispose()
        {
            // unregister all commands
            UnregisterCommands();

            if (!CanRename)
                VPDynamicEventManager.UnregisterHandler(VPLanguageManager.Instance, "{6C4ED2A3-3299-4D65-98D5-C13877347063}", RefreshCaptions);

            base.OnDispose();
        }

        /// <summary>
        /// Also called from DeleteFolder, so a deleted folder stops receiving commands even before
        /// it is disposed.
        /// </summary>
        private void UnregisterCommands()
        {
            VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
        }

        #endregion

        #region Language

        /// <summary>
        /// Only the project-owned folder has its name rewritten; renamable folders keep the names
        /// users gave them.
        /// </summary>
        private void RefreshCaptions()
        {
            if (!CanRename)
            {
                ItemData.Configurations.Name = LanguageManager.GetText(5000021, "@Dokumentation");
            }
        }

        #endregion

        #region Item Management

        /// <summary>
        /// Returns false for null, which makes the data-based AddItem return null. The folder's own
        /// ownerid and ownerlink are passed down unchanged, while its DataGuid and DataLink become
        /// the child's parent ids.
        /// </summary>
        private bool Append(VPElement symbolTable)
        {
            if (symbolTable == null)
                return false;

            symbolTable.SetObjectAsNew();
            EvaluateRelations(ItemData.Data.GetGuidValue("ownerid"), ItemData.Data.GetValue<int>("ownerlink"),
                              ItemData.DataGuid, ItemData.DataLink, symbolTable.ItemData, ItemData);
            // append item in current environment
            SubItems.Add(symbolTable);
            return true;
        }

        /// <summary>
        /// Recursive: each level passes its own DataGuid and DataLink as the parent of its
        /// sub-objects. Example: adding F (guid G1, link 1) to this folder (guid P, link 0) gives F
        /// parentid P and parentlink 0, and a sub-object of F gets parentid G1 and parentlink 1;
        /// all keep the same ownerid and ownerlink.
        /// </summary>
        private static void EvaluateRelations(Guid ownerId, int ownerLink, Guid parentId, int parentLink, IVPItemDataObject dataObj, IVPItemDataObject parent)
        {
            if (dataObj == null)
                return;

            dataObj.Parent = parent;
            dataObj.Data.SetValue("ownerid", ownerId);
            dataObj.Data.SetValue("ownerlink", ownerLink);
            dataObj.Data.SetValue("parentid", parentId);
            dataObj.Data.SetValue("parentlink", parentLink);

            foreach (IVPItemDataObject subObj in dataObj.SubObjects)
            {
                EvaluateRelations(ownerId, ownerLink, dataObj.DataGuid, dataObj.DataLink, subObj, dataObj);
            }
        }

        #endregion

        #region IVPItemExtension members

        /// <summary>
        /// The factory picks a creator from the data; the as-cast yields null when no creator
        /// builds a VPElement, and Append then rejects it.
        /// </summary>
        public VPElement AddItem(IVPItemDataObject data)
        {
            // create item
            VPElement symbolTable = VPItemFactory.Instance.CreateItem(this, data, OwnerProject) as VPElement;

            // append item in current environment
            if (!Append(symbolTable))
                return null;

            return symbolTable;
        }

        /// <summary>
        /// Add a new element as child in the current node.
        /// </summary>
        /// <param name="child">Is the new element should add to the tree node (this)</param>
        /// <returns>result of evaluation</returns>
        public bool AddItem(VPElement child)
        {
            // The caller supplies an already built element; Append still marks it as new and
            // rewrites its relation ids.
            return Append(child);
        }

        /// <summary>
        /// Always true: any data or child is accepted, with no type check.
        /// </summary>
        public override bool TestAddItem(IVPItemDataObject data)
        {
            return true;
        }

        public bool TestAddItem(VPElement child)
        {
            return true;
        }

        #endregion

        #region IVPCommandExecutes members

        public VPCommand MainCommand
        {
            get 
            { 
                // Null when no command is flagged as main.
                return Commands.FirstOrDefault(cmd => cmd.IsMainCommand); 
            }
        }

        public VPCommands Commands
        {
            // Generated by the command manager's factory on first access and cached, so
            // ModelViewManager must be bound in VPBindingManager before this is read.
            get { return _commands ?? (_commands = VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this)); }
        }

        public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e == null)
                return;
            // Commands that are not RoutedUICommand return early, leaving CanExecute unchanged.
            if (!(e.Command is RoutedUICommand))
                return;
            
            // get command
            var command = e.Command as RoutedUICommand;
            // addFolder and addDocument are always enabled; every other command, including delete
            // and rename, is enabled only when the owner is not a project, matching CanRename.
            switch (command.Name)
            {
                case "addFolder":
                case "addDocument":
                    e.CanExecute = true;
                    return;
            }

            e.CanExecute = !(ItemOwner is IVPProject);
        }

        public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e == null)
                return;
            if (!(e.Command is RoutedUICommand))
                return;

            // get command
            var command = e.Command as RoutedUICommand;

            switch (command.Name)
            {
                case "addFolder":
                    // A clone of the template is added, so the template object itself never enters
                    // the tree.
                    var folderTemplate = VPDocumentTemplateExtension.GetDocumentFolderTemplate(ItemData.DataManager, ItemData.Accessor.DataSource.ConnectorBase);
                    VPElement folder = AddItem(folderTemplate.Clone(VPManagement.VPAccessorDataContext.EVPDataSourceBaseContext.Item, true) as IVPItemDataObject);
                    // AddItem returns null when no VPElement was built; the default name is then
                    // not set.
                    if (folder != null)
                    {
                        // rename
                        folder.ItemData.Configurations.Name = LanguageManager.GetText(100001501, "@Neuer Ordner");
                    }
                    break;
                case DeleteCommandName:
                    // Request the user.
                    var result = VPDialogProviderFactory.ShowUserRequestDialog(LanguageManager.GetText(5000022, "@Dokumentenordner löschen.."),
                                                                               string.Format(LanguageManager.GetText(5000023, "@Möchten Sie den Dokumentenordner {0} löschen?"), TreeCaption),
                                                                               LanguageManager.GetText(5000024, "@Achtung! - Wenn Sie mit Ja bestätigen wird der Dokumentenordner mit allen Unterordner und Dokumenten persistent aus dem Projekt entfernt."),
                                                                               null, EVPMessageButtons.YesNoButton, @"/Pelnolia.Icons;component/Basic/Help_128.png");

                    // Any answer other than Yes cancels the deletion.
                    if (result != EVPDialogButtonTypes.YesButton)
                        break;

                    // Delete
                    DeleteFolder();
                    break;
                case "rename":
                    // Hands renaming to the tree's rename command, passing this folder as the
                    // first argument.
                    VPModelCommands.ProjectTreeNodeRename.Execute(this, null);
                    break;
                // addDocument has no case here, so, like any other command, it is forwarded to the
                // event manager together with the command looked up from the routed command.
                default:
                        // inform parent element mediator
                        if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
                            VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(this, VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(command));
                    break;
            }
        }

        #endregion

        #region Folder

        protected void DeleteFolder()
        {
            // Order: status set, object marked deleted, content deleted, folder removed from its
            // owner, and commands unregistered last.
            ItemData.Status = EVPItemStatus.Deleted;
            this.SetObjectAsDeleted();
            DeleteContent();
            ItemOwner.SubItems.Remove(this);

            UnregisterCommands();
        }

        private void DeleteContent()
        {
            // ToArray takes a snapshot, because each nested DeleteFolder removes that folder from
            // this SubItems collection while the loop runs.
            foreach (VPDocumentFolder folder in SubItems.OfType<VPDocumentFolder>().ToArray())
            {
                folder.DeleteFolder();
            }

            // Only VPS7TextDocument children are deleted here; other item types in SubItems are
            // left alone.
            foreach (VPS7TextDocument document in SubItems.OfType<VPS7TextDocument>().ToArray())
            {
                document.DeleteDocument();
            }
        }

        #endregion

        #region IVPFolderRename

        public bool CanRename
        {
            get
            {
                // A folder owned directly by a project cannot be renamed.
                return !(ItemOwner is IVPProject);
            }
        }

        /// <summary>
        /// Returns false only when ItemData is null; an unchanged name still returns true.
        /// object.Equals compares the strings exactly, so "a" to "A" counts as a rename.
        /// </summary>
        public bool Rename(string oldName, string newName)
        {
            if (ItemData == null)
                return false;

            if (!Equals(oldName, newName))
            {
                ItemData.Configurations.Name = newName;
                // Raising TreeCaption lets the tree show the new name.
                this.RaisePropertyChanged(p => p.TreeCaption);
            }

            return true;
        }

        #endregion

        #region Tooltip

        public string TooltipHeader
        {
            get { return LanguageManager.GetText(5000020, "@Text Dokumente"); }
        }

        public string TooltipMessage
        {
            get { return string.Format("{0} - {1}", LanguageManager.GetText(5000026, "@Ordner"), TreeCaption); }
        }

        public string TooltipDescription
        {
            // Counts only direct, non-deleted document children; documents in subfolders are not
            // included.
            get { return string.Format("{0}\t: {1}", LanguageManager.GetText(5000027, "@Anzahl der Dokumente:"), Documents.Count()); }
        }

        public string TooltipRemark
        {
            // The second line is empty for a folder that cannot be renamed.
            get { return string.Format("{0}\n{1}", LanguageManager.GetText(5000028, "@Rechte Maustaste - Öffnen des Kontextmenüs"), CanRename ? LanguageManager.GetText(5000029, "@F2 Taste - Ordner umbenennen") : string.Empty); }
        }

        public System.Windows.Media.Imaging.BitmapSource TooltipPreviewImage
        {
            get { return null; }
        }

        #endregion

        #region IVPExchange

        /// <summary>
        /// Where is evaluated lazily, so Exchange runs on one subfolder after another until the
        /// first failure; the loop then logs and returns, and the remaining subfolders, all
        /// documents and the validation are skipped.
        /// </summary>
        public bool Exchange()
        {
            // sub folders
            foreach (IVPDocumentOwner owner in SubItems.OfType<IVPDocumentOwner>().Where(tables => !tables.Exchange()))
            {
                VPLoggingFunctions.Write(this, string.Format("Exchanging the folder content of document collection {0} is failed", owner.Name), VPLogCategory.ProjectLog);
                return false;
            }

            // all documents in the folder
            foreach (IVPS7Document document in Documents.Where(table => !table.Exchange()))
            {
                VPLoggingFunctions.Write(this, string.Format("Exchanging document data {0} is failed", document.Name), VPLogCategory.ProjectLog);
                return false;
            }
            
            if (!ItemData.Validate(SubItems))
            {
                VPLoggingFunctions.Write(this, string.Format("Validate of document collection {0} is failed", Name), VPLogCategory.ProjectLog);
                return false;
            }

            return true;
        }

        public VPCommand DeleteCommand
        {
            // Looks up the command by the same name the delete case in CommandExecuted handles.
            get { return Commands.GetCommandByName(DeleteCommandName); }
        }

        #endregion

        #region Creator

        private class VPDocumentFolderCollectionCreator : VPItemFactoryCreator
        {
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                    return null;
                // All three values must match exactly; any other data, or null data, makes this
                // creator return null.
                if (data.ItemClass.Value == "item" && data.ItemType.Value == "documents" && data.ItemCategory.Value == "elementCollection")
                {
                    return new VPDocumentFolder(owner, data, ownerProject);
                }
                return null;
            }
        }

        #endregion

    }
}
