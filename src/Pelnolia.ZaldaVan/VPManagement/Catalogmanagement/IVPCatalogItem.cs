#region Imports

using System;
using System.Collections.ObjectModel;
using System.Linq;

using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    #region Interfaces

    /// <summary>
    /// General interfaces implementing a catalog item
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogItem
    {
        /// <summary>
        /// Automation id for gui tests.
        /// </summary>
        String AutomationId { get; }

        /// <summary>
        /// Returns the id of the catalog item
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// The catalog items from the catalog
        /// </summary>
        ObservableCollection<IVPCatalogItem> SubItems { get; }

        /// <summary>
        /// Used for filtering the catalog item
        /// </summary>
        bool AcceptCatalogItemFilterOption(IVPCatalogItemFilterOption catalogItemFilterOption);
    
        /// <summary>
        /// The data element of the catalog item
        /// </summary>
        IVPDataElement DataElement { get; set; }

        /// <summary>
        /// The subdatacontect for this catalog item ==> DB/FC/Step7_Import
        /// </summary>
        VPAccessorDataContext.EVPDataSourceBaseContext SubDataContext { get; set; }

        /// <summary>
        /// The custom catalog group item
        /// </summary>
        IVPResultTreeChildSelection TreeChildDataElement { get; set; }

        /// <summary>
        /// Return the Data for this CatalogItem. For HMI it's the HMIObject !!!
        /// </summary>
        IVPItemDataObject DataObject { get; }

        /// <summary>
        /// Display name for the catalog tree.
        /// </summary>
        String TreeCaption { get; }

        /// <summary>
        /// The user interface for the catalog item mimic's
        /// </summary>
        IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// The component key will be used to search for a specific gsd/hsp entry
        /// </summary>
        String ComponentKey { get; set; }

        /// <summary>
        /// The templatename can be used to identify a specific template by command
        /// </summary>
        String Templatename { get; set; }

        /// <summary>
        /// The ordernumber can be used to identify a specific template by command
        /// </summary>
        String OrderNumber { get; set; }

        /// <summary>
        /// The path to the picture of the catalog item
        /// </summary>
        String PictureSource { get; set; }

        /// <summary>
        /// Plain int with no range fixed by the type.
        /// </summary>
        int FontSize { get; set; }

        /// <summary>
        /// TranslationId is a settable uint, while HasTranslationId is get-only, so whether an id
        /// counts as present is decided by the implementation, not by the caller.
        /// </summary>
        uint TranslationId { get; set; }

        /// <summary>
        /// Read-only companion to TranslationId.
        /// </summary>
        bool HasTranslationId { get; }

        /// <summary>
        /// Determines if the catelog item is expanded (show child nodes) or not. ==> Catalog1/
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Determines if the catelog item is selected or not.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Determines if the catalog item is complete loaded
        /// </summary>
        bool IsCompleteLoaded { get; set; }
    }

    /// <summary>
    /// Interface for implementing a catalog item folder
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogItemFolder : IVPCatalogItem
    {
        /// <summary>
        /// Determines the catalog item types of the folders
        /// </summary>
        EVPCatalogItemFolderTypes CatalogItemFolderType { get; }

    }

    /// <summary>
    /// Interface for implementing a catalog item for hmi devices!
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogItemHMI : IVPCatalogItemPrimitive, IVPCatalogItem
    {
        /// <summary>
        /// The bitmap source used as a Thumbnail image in the catalog
        /// </summary>
        System.Windows.Media.Imaging.BitmapSource PreviewImageSource { get; set; }
    }

    /// <summary>
    /// Interface for implementing a catalog item for library blocks
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogItemLibrary : IVPCatalogItem
    {
        /// <summary>
        /// Symbol name of block
        /// </summary>
        String SymbolName { get; }

        /// <summary>
        /// Block number of block
        /// </summary>
        Int32 BlockNumber { get; }

        /// <summary>
        /// Block type of block
        /// </summary>
        EVPBlockTypes BlockType { get; }

        /// <summary>
        /// Determines of the block is a protected block (Know Know protected!) 
        /// </summary>
        bool IsKnowHowProtect { get; }

        /// <summary>
        /// Is vblock??
        /// </summary>
        bool IsVBlock { get; }

        /// <summary>
        /// Determines if the catalog item is visible in the catalog and tooltip.
        /// </summary>
        bool CatalogTreeVisible { get; }
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    #region Definitions

    /// <summary>
    /// A specific catalog item folder type
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPCatalogItemFolderTypes
    {
        /// <summary>
        /// An unkown folder
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// A plc device
        /// </summary>
        PlcDevice,
        /// <summary>
        /// A periphery device
        /// </summary>
        PeripheryDevice,
        /// <summary>
        /// A drive device
        /// </summary>
        DriveDevice,

        /// <summary>
        /// A hmi device
        /// </summary>
        HmiDevice,

        /// <summary>
        /// Values after Unknown = 0 count up implicitly: PlcDevice 1, PeripheryDevice 2,
        /// DriveDevice 3, HmiDevice 4, OtherDevice 5. The trailing comma is allowed by C#.
        /// Inserting a value before OtherDevice shifts every later number, which matters wherever
        /// these numbers are stored or compared.
        /// </summary>
        OtherDevice,
    }

    #endregion
}
