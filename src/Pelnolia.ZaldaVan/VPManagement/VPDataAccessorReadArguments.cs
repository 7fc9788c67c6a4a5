/*
 * Parameter object that describes which record a data accessor read should find: by Guid Id,
 * integer Link, name and type strings, or user login fields. Each constructor stores the keys it
 * is given, puts "" into Name, Basetype, Type, Category, Group and Sort unless they are given, and
 * sets SubContext to UnKnown.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement
{
  [ComVisible(false)]
  public class VPDataAccessorReadArguments
  {
    #region Properties
    /// <summary>
    /// Nullable, so null means no Guid criterion; only the Guid constructor sets Id.
    /// </summary>
    public Guid? Id { get; set; }
    public Guid? OwnerId { get; set; }
    public Guid? DataTemplateId { get; set; }
    /// <summary>
    /// The Int32 links stay 0 unless assigned; only the Int32 constructor sets Link.
    /// </summary>
    public Int32 Link { get; set; }
    public Int32 OwnerLink { get; set; }
    public Int32 ParentLink { get; set; }
    public Int32 DataTemplateLink { get; set; }
    public Int32 DataTemplateBaseLink { get; set; }
    public String Name { get; set; }
    /// <summary>
    /// No constructor initializes Class, Computer or Session, so they stay null until assigned.
    /// </summary>
    public String Class { get; set; }
    public String Basetype { get; set; }
    public String Type { get; set; }
    public String Category { get; set; }
    public String Group { get; set; }
    public String Sort { get; set; }
    public String Computer { get; set; }
    public String Session { get; set; }
    public EVPLogOnStatus LogOnStatus { get; set; }
    public EVPUserAccountType AccountType { get; set; }
    /// <summary>
    /// Every constructor sets this to UnKnown, which is 0 and matches the enum default.
    /// </summary>
    public VPAccessorDataContext.EVPDataSourceSubContext SubContext { get; set; }
    #endregion
    #region Konstruktor

    public VPDataAccessorReadArguments()
    {
      this.Name = "";
      this.Basetype = "";
      this.Type = "";
      this.Category = "";
      this.Group = "";
      this.Sort = "";
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    public VPDataAccessorReadArguments(Guid id)
    {
      this.Id = id;
      this.Name = "";
      this.Basetype = "";
      this.Type = "";
      this.Category = "";
      this.Group = "";
      this.Sort = "";
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    public VPDataAccessorReadArguments(Int32 link)
    {
      this.Link = link;
      this.Name = "";
      this.Basetype = "";
      this.Type = "";
      this.Category = "";
      this.Group = "";
      this.Sort = "";
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    /// <summary>
    /// String arguments are stored as given, so a null name stays null rather than becoming the
    /// empty string.
    /// </summary>
    public VPDataAccessorReadArguments(String name)
    {
      this.Name = name;
      this.Basetype = "";
      this.Type = "";
      this.Category = "";
      this.Group = "";
      this.Sort = "";
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    public VPDataAccessorReadArguments(String name, String basetype, String type)
    {
      this.Name = name;
      this.Basetype = basetype;
      this.Type = type;
      this.Category = "";
      this.Group = "";
      this.Sort = "";
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    public VPDataAccessorReadArguments(String name, String basetype, String type, String category, String group, String sort)
    {
      this.Name = name;
      this.Basetype = basetype;
      this.Type = type;
      this.Category = category;
      this.Group = group;
      this.Sort = sort;
      this.SubContext = VPAccessorDataContext.EVPDataSourceSubContext.UnKnown;
    }
    #endregion

  }
}
