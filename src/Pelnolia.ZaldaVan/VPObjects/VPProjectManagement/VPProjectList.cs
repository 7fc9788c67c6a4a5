using System.Collections.ObjectModel;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects.VPData;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
  /// <summary>
  /// This class manage the whole project collection 
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPProjectList : ObservableCollection<VPProjectListEntry>
  {
    /// <summary>
    /// Context for used projects
    /// </summary>
    public const string CONTEXT_OPEN = "openList";
    /// <summary>
    /// Context for delete projects
    /// </summary>
    public const string CONTEXT_DELETE = "deleteList";
    /// <summary>
    /// Context for opend projects
    /// </summary>
    public const string CONTEXT_USED = "usedList";
    /// <summary>
    /// Context for any list
    /// </summary>
    public const string CONTEXT_OTHER = "anyList";

    #region Properties
    /// <summary>
    /// Defines the collection context - to know which belongs to the project collection holder
    /// </summary>
    public string ListContext { get; set; }
    #endregion

    #region Construction and Destruction
    /// <summary>
    /// Initializes a new instance of the <see cref="VPProjectList"/> class.
    /// </summary>
    public VPProjectList()
    {
      // A list built without a context gets CONTEXT_OPEN, so entries added to it are tagged
      // "openList".
      ListContext = CONTEXT_OPEN;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="VPProjectList"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    public VPProjectList(string context)
    {
      // The context is stored as given and not checked against the CONTEXT_ constants, so any
      // string, including null, is accepted.
      ListContext = context;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Add a new project entry with the right context or append to the given context
    /// </summary>
    /// <param name="connector">The connector.</param>
    /// <param name="entryData">The entry data.</param>
    public void Add(IVPDataConnector connector, IVPItemDataObject entryData)
    {
      // A null data object adds nothing and raises no collection change.
      if (entryData == null)
        return;

      // Each entry takes the list's ListContext at the moment it is added; changing ListContext
      // later leaves existing entries unchanged.
      var entry = new VPProjectListEntry()
      {
        Id = entryData.DataGuid,
        Name = entryData.Data.GetValue("description"),
        AccessTime = VPDataConvertFunction.GetLocalTime(entryData.Data.GetValue<long>("timestamp")),
        Host = connector[VPAccessorDataContext.EVPBindingType.Projectmanagement].HostName,
        ConnectorId = connector.Id,
        XConnectInfo = connector.ConnectInfo.XData,
        DataObject = entryData,
        Comment = entryData.Configurations.GetValue("comment", "value"),
        AuthorName = entryData.Configurations.GetValue("author", "value"),
        Context = ListContext
      };

      // This goes through the collection's own Add and raises CollectionChanged. Entries with an
      // Id already in the list are not rejected.
      Add(entry);
    }
    #endregion
  }
}
