using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.DialogFactory;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPFunctions;
using System.Windows.Markup;
using System.Windows.Input;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using System.Windows.Media.Imaging;
using System.Windows;

namespace Pelnolia.ZaldaVan.VPObjects.VPDocument
{
  /// <summary>
  /// This class implements a S7 text document holding the text document
  /// for a PLC section. 
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPS7TextDocument  : VPElement, IVPS7Document, IVPCommandExecuter
  {
    /// <summary>
    /// Built from the stored XAML the first time Content is read.
    /// </summary>
    private FlowDocument _content;
    private VPCommands _commands;

    /// <summary>
    /// Delete the command name
    /// </summary>
    private const string DeleteCommandName = "deleteDocument";

    #region static module creation registration region
    /// <summary>
    /// Registers the document creator and makes it available for the basic
    /// framework. Don't remove this function hook - the framework get the whole device information
    /// over this registered functions.
    /// </summary>
    /// <returns></returns>
    public static bool RegisterCreator()
    {
      // Items with class "item", type "documents" and category "document" are then created as this
      // class.
      return VPItemFactory.Instance.RegisterCreator(new VPS7TextDocumentCreator());
    }
    #endregion

    #region Folders property (IVPFolderOwner interface)
    /// <summary>
    /// Get the folders. This is a virtual collection, holding the real document folders 
    /// This only makes sense, if it is a document folder owner, in another
    /// case this is an empty collection.
    /// </summary>
    public System.Collections.Generic.IEnumerable<IVPDocumentOwner> Folders
    {
      get
      {
        // Deleted sub-items are skipped. The query is evaluated again on each enumeration.
        return from item in SubItems.OfType<IVPDocumentOwner>()
                 .Where(item => item.ItemData.Status != EVPItemStatus.Deleted)
               select item;
      }
    }
    #endregion

    #region Content property
    /// <summary>
    /// Gets or set the content of the document
    /// </summary>
    /// <value>The content.</value>
    public FlowDocument Content
    {
      // If the XAML root is not a FlowDocument, this returns null and the next read parses again.
      get { return _content ?? (_content = CreateDocument()); }
      set
      {
        // FlowDocument uses reference equality, so assigning the same instance does not mark the
        // document as changed.
        if (Equals(_content, value)) return;
        _content = value;
        IsChanged = true;
      }
    }
    #endregion

    #region IsChanged property (IVPSaveable interface)
    /// <summary>
    /// Gets or set if whether this instance is changed.
    /// </summary>
    /// <value> <c>true</c> if this instance is changed; otherwise, <c>false</c>.</value>
    public bool IsChanged
    {
      //wenn das document modifiziert ist, setze das busy flag aktiv (notspeichern)
      get { return this.IsObjectBusy(); }
      set
      {
        // The flag is backed by the object's busy status, not a field; this skips notifications
        // when the status already matches.
        if (Equals(this.IsObjectBusy(), value)) 
          return;
        
        if (value)
          this.SetObjectAsChanged();
        else
          this.ResetObjectStatus();
        
        this.RaisePropertyChanged(p => p.IsChanged);
        // The tree binding is notified as well as IsChanged.
        this.RaisePropertyChanged(p => p.ItemUI.ItemTree);
      }
    }
    #endregion

    /// <summary>
    /// Gets the language manager.
    /// </summary>
    /// <value>The language manager.</value>
    private static IVPLanguageManager LanguageManager
    {
      get { return ZaldaVanLanguageManager.Instance; }
    }

    #region Construction and Destruction
    /// <summary>
    /// Initializes a new instance of the <see cref="VPS7TextDocument"/> class.
    /// </summary>
    /// <param name="owner">The owner.</param>
    /// <param name="data">The data.</param>
    /// <param name="ownerProject"> </param>
    public VPS7TextDocument(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      : base(owner, data, ownerProject)
    {
      Initialize();
    }

    /// <summary>
    /// Called when [dispose].
    /// </summary>
    protected override void OnDispose()
    {
      UnregisterCommands();
      base.OnDispose();
    }

    /// <summary>
    /// Unregisters the commands.
    /// </summary>
    private void UnregisterCommands()
    {
      VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this);
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    private void Initialize()
    {
      ItemUI.ImageSource = "/Pelnolia.Icons;component/Environment/Dokument_16.png";
      ItemUI.ExpandedImageSource = "/Pelnolia.Icons;component/Environment/DokumentOpen_16.png";
      ItemUI.ItemTree.IsVisible = true;
      // These commands are unregistered again in OnDispose and in DeleteDocument.
      VPBindingManager.Instance.ModelViewManager.CommandManager.RegisterCommands(this);
      EvaluateIconSource();
    }

    /// <summary>
    /// Creates the document.
    /// </summary>
    /// <returns></returns>
    private FlowDocument CreateDocument()
    {
      var xSrc = ItemData.Configurations.GetXmlValue("content", "x_value");
      if (xSrc != null)
      {
        var xamlSrc = MakeValidXamlSource(xSrc);
        // A source that starts with "<NONE" counts as no content. XamlReader.Parse exceptions are
        // not caught here, so they surface from the Content getter.
        if (!string.IsNullOrEmpty(xamlSrc) && !xamlSrc.StartsWith("<NONE"))
        {
          return XamlReader.Parse(xamlSrc) as FlowDocument;
        }
      }
      return new FlowDocument();
    }

    /// <summary>
    /// Makes the valid xaml source.
    /// </summary>
    /// <param name="xSrc">The x source.</param>
    /// <returns></returns>
    private string MakeValidXamlSource(XContainer xSrc)
    {
      // CheckNodes edits the given element in place.
      if (xSrc == null) return string.Empty;
      //alle bilder löschen 
      CheckNodes(xSrc.Elements());
      return xSrc.ToString();
    }

    /// <summary>
    /// Checks the nodes.
    /// </summary>
    /// <param name="nodes">The nodes.</param>
    private void CheckNodes(IEnumerable<XElement> nodes)
    {
      foreach (var xElement in nodes)
      {
        // RemoveAll clears both the children and the attributes, so the document loads without
        // image sources.
        if (xElement.Name.LocalName == "Image.Source")
        {
          xElement.RemoveAll();
        }
        // An emptied Image.Source element has no children left, so the recursion skips it.
        if (!xElement.HasElements) continue;
        CheckNodes(xElement.Elements());
      }
    }

    #endregion

    /// <summary>
    /// Evaluate the icon source. Using the default source if there are no documents available.
    /// </summary>
    internal void EvaluateIconSource()
    {
      if (ItemUI == null)
        return;

      // The open icon is shown while any sub-item that is not deleted exists.
      ItemUI.ImageSource = SubItems.Any(item => item.ItemData.Status != EVPItemStatus.Deleted)
        ? ItemUI.ExpandedImageSource
        : "/Pelnolia.Icons;component/Environment/Dokument_16.png";
    }

    #region Members of IVPTreeItemExtension
    /// <summary>
    /// Returns the caption of the tree item.
    /// </summary>
    /// <value></value>
    public string TreeCaption
    {
      get { return ItemData.Configurations.Name; }
    }

    /// <summary>
    /// Returns the very first entry of the subtree, as a tree item collection,
    /// if there are no childs, return null.
    /// </summary>
    /// <value></value>
    public System.Collections.Generic.IEnumerable<object> TreeItems
    {
      get { return null; }
    }

    /// <summary>
    /// Gets the whole business objects or empty list.
    /// </summary>
    /// <value>The tree business items.</value>
    public System.Collections.Generic.IEnumerable<VPObject> TreeBusinessItems
    {
      get { return null; }
    }
    #endregion

    #region Members of IVPTreeItemTooltipOwner
    /// <summary>
    /// Gets the tooltip message of the tree item.
    /// </summary>
    /// <value>The tooltip message.</value>
    public string TooltipHeader
    {
      get { return LanguageManager.GetText(5000025, "@Text Dokument"); }
    }

    /// <summary>
    /// The message
    /// </summary>
    /// <value>The tooltip message.</value>
    public string TooltipMessage
    {
      get { return TreeCaption; }
    }

    /// <summary>
    /// The description
    /// </summary>
    /// <value>The tooltip message.</value>
    public string TooltipDescription
    {
      get
      {
        return string.Format("{0}\t: {1}",
          LanguageManager.GetText(5000030, "@Anzahl der Ordner"), Folders.Count());
      }
    }

    /// <summary>
    /// and the remark text 
    /// </summary>
    /// <value>The tooltip remark.</value>
    public string TooltipRemark
    {
      get
      {
        return string.Format("{0}\n{1}\n{2}", 
          LanguageManager.GetText(5000031, "@Doppelklicken - Dokument bearbeiten"), 
          LanguageManager.GetText(5000028, "@Rechte Maustaste - Öffnen des Kontextmenüs"),
          LanguageManager.GetText(5000032, "@F2 Taste - Dokument umbenennen"));
      }
    }

    /// <summary>
    /// Gets the tooltip preview image of the tree item or null.
    /// </summary>
    /// <value>The tooltip preview image.</value>
    public BitmapSource TooltipPreviewImage
    {
      //es gibt kein bildpreview
      get { return null; }
    }
    #endregion

    #region IVPTreeItemRename Members
    /// <summary>
    /// Gets a value indicating whether this item can be renamed.
    /// </summary>
    /// <value><c>true</c> if this item can be renamed; otherwise, <c>false</c>.</value>
    public bool CanRename
    {
      get { return true; }
    }

    /// <summary>
    /// Call this function when rename the tree item
    /// </summary>
    /// <param name="oldName"></param>
    /// <param name="newName">the new name of the tree item</param>
    /// <returns></returns>
    public bool Rename(string oldName, string newName)
    {
      if (ItemData == null)
        return false;
      // An unchanged name counts as success, without touching the data or raising notifications.
      if (Equals(oldName, newName))
        return true;

      ItemData.Configurations.Name = newName;
      this.RaisePropertyChanged(p => p.TreeCaption);
      return true;
    }
    #endregion

    #region IVPCommandExecuter Members
    /// <summary>
    /// Gets the command list to execute actions
    /// </summary>
    public VPCommand MainCommand
    {
      get { return Commands.FirstOrDefault(cmd => cmd.IsMainCommand); }
    }

    /// <summary>
    /// Gets the command list to execute actions
    /// </summary>
    public VPCommands Commands
    {
      get
      {
        return _commands ?? (_commands =
          VPBindingManager.Instance.ModelViewManager.CommandManager.Factory.GenerateCommands(this));
      }
    }

    #region Members of IVPCommandExecuter
    /// <summary>
    /// Raises the <see cref="E:System.Windows.Input.CommandManager.CanExecuteEvent"/> attached event to determine whether a given command can execute on the command target.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void CommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      if (e == null)
        return;
      var command = e.Command as RoutedUICommand;
      if (command == null)
        return;
      // Commands not listed here leave CanExecute unchanged.
      switch (command.Name)
      {
        case "openDocument":
        case VPS7TextDocument.DeleteCommandName:
        case "rename":
          e.CanExecute = true;
          break;
        case "saveDocument":
          e.CanExecute = IsChanged;
          break;
      }
    }


    /// <summary>
    /// Raises the <see cref="E:System.Windows.Input.CommandManager.ExecutedEvent"/> attached event after a given command has been executed on the command target.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      // A null argument is how a double-click arrives here; it is forwarded as an element action.
      if (e == null)
      {
        //behandelt die öffnen von des doppelklicks auf das document
        if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
          VPBindingManager.Instance.ModelViewManager.EventManager.OnElementAction(this);
        return;
      }

      var command = e.Command as RoutedUICommand;
      if (command == null)
        return;
      switch (command.Name)
      {
        case VPS7TextDocument.DeleteCommandName: //Lösche Text
          {
            var result = VPDialogProviderFactory.ShowUserRequestDialog(LanguageManager.GetText(5000033),
              string.Format(LanguageManager.GetText(5000034), TreeCaption),
              LanguageManager.GetText(5000035), null, EVPMessageButtons.YesNoButton,
              "/Pelnolia.Icons;component/Basic/Help_128.png");
            // Only an explicit Yes deletes the document; any other answer keeps it.
            if (result != EVPDialogButtonTypes.YesButton)
              break;
            DeleteDocument();
          }
          break;
        case "saveDocument":
          {
            //den lauf triggern 
            if (!Exchange())
              break;

            //Bottom-Up execute stopped by error, need execute by next save operation
            IsChanged = !ItemData.Save();
          }
          break;
        case "rename":
          VPModelCommands.ProjectTreeNodeRename.Execute(this, null);
          break;
        default:
          {
            if (VPBindingManager.Instance.ModelViewManager.EventManager != null)
              VPBindingManager.Instance.ModelViewManager.EventManager.OnItemAction(this,
                VPBindingManager.Instance.ModelViewManager.CommandManager.GetCommand(command));
          }
          break;
      }
    }
    #endregion
    #endregion

    /// <summary>
    /// Deletes the document.
    /// </summary>
    internal void DeleteDocument()
    {
      // The status is set to Deleted before the item is detached from its owner. The commands are
      // unregistered, and any applications open on this document are closed last.
      ItemData.Status = EVPItemStatus.Deleted;
      this.SetObjectAsDeleted();
      ItemOwner.SubItems.Remove(this);
      UnregisterCommands();
      VPBindingManager.Instance.ModelViewManager.ApplicationManager.CloseApplications(this);
    }

    #region IVPExchangeable Members
    /// <summary>
    /// Call this function when exchange data via the given connection id (see factory code). 
    /// </summary>
    /// <returns><c>true</c> if the specified connector [can exchange]; otherwise, <c>false</c>.</returns>
    public bool Exchange()
    {
      //Top-Down folder content validation
      var foldersFailed =
        Folders.Where(folder => !folder.Exchange());
      // Where is lazy, so folders after the first failing one are never exchanged, and only that
      // first failure is logged.
      foreach (var folder in foldersFailed)
      {
        VPLoggingFunctions.Write(this,
          String.Format("Exchanging the folder content of documents {0} is failed", folder.Name),
          VPLogCategory.ProjectLog);
        return false;
      }

      // Content is written back only when it has changed and has been loaded. It is saved as XAML
      // with XamlWriter and stored as XML under content/x_value.
      if (IsChanged && _content != null)
      {
        VPApplicationDispatcherContainer.BackgroundAction(() =>
          ItemData.Configurations.SetValue("content", "x_value", XElement.Parse(XamlWriter.Save(Content))));
      }

      //all content successfully validated
      //Bottom-Up save operation inside datamanagement, stop automatically on src failure
      if (!ItemData.Validate(SubItems))
      {
        VPLoggingFunctions.Write(this,
          String.Format("Validate of documents collection {0} is failed", Name),
          VPLogCategory.ProjectLog);
        return false;
      }

      return true;
    }
    #endregion

    /// <summary>
    /// Gets the delete command.
    /// </summary>
    public VPCommand DeleteCommand
    {
      get { return Commands.GetCommandByName(DeleteCommandName); }
    }

    #region Inner Class VPS7TextDocumentCreator
    /// <summary>
    /// The document creator class
    /// </summary>
    private class VPS7TextDocumentCreator : VPItemFactoryCreator
    {
      /// <summary>
      /// Create the bus sytem object, with the given configuration within the data object. 
      /// </summary>
      /// <param name="owner"></param>
      /// <param name="data">The data element</param>
      /// <param name="ownerProject">The owner project</param>
      /// <returns></returns>
      public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
      {
        // Any other combination returns null and is left to other creators.
        if (data == null)
          return null;
        
        if (data.ItemClass.Value == "item" &&
            data.ItemType.Value == "documents" &&
            data.ItemCategory.Value == "document")
        {
          return new VPS7TextDocument(owner, data,ownerProject);
        }
        return null;
      }
    }
    #endregion
  }
}
