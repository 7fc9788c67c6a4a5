using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement
{
  /// <summary>
  /// This class implements the interface to a solution description or to an a existed list entry
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class VPProjectListEntry : VPObject, IEquatable<VPProjectListEntry>
  {
    #region member variables
    private bool _markAsDelete;
    private string _context;
    private string _host;
    private IVPUser _user;
    #endregion

    #region Properties
    /// <summary>
    /// Gets or sets the data object.
    /// </summary>
    /// <value>The data object.</value>
    public IVPItemDataObject DataObject { get; set; }
    /// <summary>
    /// Gets or sets the name of the author.
    /// </summary>
    /// <value>The name of the author.</value>
    public string AuthorName { get; set; }
    /// <summary>
    /// Gets the full name of the author.
    /// </summary>
    /// <value>The full name of the author.</value>
    public string AuthorFullName
    {
      get
      {
        // Only a found user is cached. A null lookup is retried on every get, so an unknown author
        // queries the user management each time.
        if(_user == null)
          _user = VPBindingManager.Instance.UserManagement.GetUser(AuthorName);

        // An unknown or unresolvable author shows as an empty string rather than null.
        if (_user == null)
          return string.Empty;

        return _user.FullName;
      }
    }

    /// <summary>
    /// Gets or sets the comment.
    /// </summary>
    /// <value>The comment.</value>
    public string Comment { get; set; }

    /// <summary>
    /// Gets or sets the path.
    /// </summary>
    /// <value>The path.</value>
    public string Path { get; set; }
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    public string Name { get; set; }
    /// <summary>
    /// Gets or sets the host.
    /// </summary>
    /// <value>The host.</value>
    public string Host
    {
      get { return _host; }
      set
      {
        // A host starting with ".\" is stored as "local"; any text after the prefix is dropped.
        // Null, empty and other values are stored unchanged.
        if (!string.IsNullOrEmpty(value) && value.StartsWith(".\\"))
          _host = "local";
        else
          _host = value;
      }
    }
    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    /// <value>The id.</value>
    public Guid Id { get; set; }
    /// <summary>
    /// Gets or sets the creation time.
    /// </summary>
    /// <value>The creation time.</value>
    public DateTime CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the access time.
    /// </summary>
    /// <value>The access time.</value>
    public DateTime AccessTime { get; set; }
    /// <summary>
    /// Gets or sets the solution settings.
    /// </summary>
    /// <value>The solution settings.</value>
    public FileInfo SolutionSettings { get; set; }
    /// <summary>
    /// Gets or sets the connector id.
    /// </summary>
    /// <value>The connector id.</value>
    public Guid ConnectorId { get; set; }
    /// <summary>
    /// Gets or sets the x connect info.
    /// </summary>
    /// <value>The x connect info.</value>
    public XNode XConnectInfo { get; set; }
    /// <summary>
    /// The entry mark the entry to delete from list
    /// </summary>
    public bool MarkAsDelete
    {
      get { return _markAsDelete; }
      set
      {
        _markAsDelete = value;
        // Notification is raised on every set, even when the value is unchanged.
        this.RaisePropertyChanged(p => p.MarkAsDelete);
      }
    }
    /// <summary>
    /// Used for assign the list entry to a specific list
    /// </summary>
    public string Context
    {
      get { return _context; }
      set
      {
        _context = value;
        // Notification is raised on every set, so views filtering entries by context see
        // reassignment between lists.
        this.RaisePropertyChanged(p => p.Context);
      }
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Provides needed list infos for user, only, for debug reason
    /// </summary>
    /// <returns>System.String.</returns>
    public override string ToString()
    {
      // An entry named "Alpha" shows as "Alpha [" followed by its Id and "]". A null Name gives "
      // [" followed by the Id and "]".
      return String.Concat(Name, " [", Id, "]");
    }
    #endregion

    #region Override Object Equality/IEquatable implementation

    /// <summary>
    /// Inherit from <see cref="IEquatable{T}"/>. See http://msdn.microsoft.com/de-de/library/ms131190.aspx for more information.
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;
      // Objects of another type become null here, so the typed Equals returns false for them.
      var e = obj as VPProjectListEntry;
      return Equals(e);
    }

    /// <summary>
    /// Generate a hash code of this instance (use here the hash code of the id).
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
      // The hash rests on Id alone, matching Equals, so entries with equal Ids hash alike whatever
      // their other fields.
      return this.Id.GetHashCode();
    }

    /// <summary>
    /// Must not overriden in derived classes.
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals(VPProjectListEntry other)
    {
      if (Object.ReferenceEquals(other, null))
        return false;

      // Identity is the Id only. Name, host, context and the other fields take no part in
      // equality.
      return this.Id.Equals(other.Id);
    }

    /// <summary>
    /// Implements the operator == for this instance.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator ==(VPProjectListEntry a, VPProjectListEntry b)
    {
      // If both are null, or both are same instance, return true.
      if (System.Object.ReferenceEquals(a, b))
        return true;

      // If one is null, but not both, return false.
      if (((object)a == null) || ((object)b == null))
        return false;

      // Return true if the fields match:
      return a.Id.Equals(b.Id);
    }
    /// <summary>
    /// Implements the operator != for this instance.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator !=(VPProjectListEntry a, VPProjectListEntry b)
    {
      // Defined through == so both operators stay consistent, including the null cases.
      return !(a == b);
    }
    #endregion
  }
}
