using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Media;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    /// <summary>
    /// One display page of a web visualisation; displays nest through HmiDisplays and belong to
    /// OwnerHmiWebProject. Through this interface IsCompileRequired is read-only and changes only
    /// via SetCompileRequired and ResetCompileRequired. DisplayId is get-only, so the Guid stays
    /// fixed while DisplayName and GenDisplayName can be reassigned independently. BackgroundColor
    /// is nullable, so readers must handle a display with no colour set.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiDisplay : IVPExchangeable, IVPElement
    {
        /// <summary>
        /// the current displays backgroundcolor
        /// </summary>
        Color? BackgroundColor { get; set; }
        
        /// <summary>
        /// path of the background image
        /// </summary>
        string BackgroundImageLocation { get; set; }
        
        /// <summary>
        /// the image-content
        /// </summary>
        byte[] BackgroundImageStream { get; }
        
        /// <summary>
        /// remove the background of this display
        /// </summary>
        void RemoveBackground();

        /// <summary>
        /// when changing displayparameters the display should inform its environment
        /// </summary>
        void OnChangeDisplayParameter();

        /// <summary>
        /// the height of the display
        /// </summary>
        int Height { get; set; }
        
        /// <summary>
        /// the width of the display
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// the title of this object
        /// </summary>
        string Title { get; set; }
        
        /// <summary>
        /// the description of this object
        /// </summary>
        string Description { get; set; }
        
        /// <summary>
        /// set compile-flag
        /// </summary>
        void SetCompileRequired();
        
        /// <summary>
        /// the paramters of this display changed
        /// </summary>
        event EventHandler DisplayParameterChanged;
        
        /// <summary>
        /// commands used in this display
        /// </summary>
        VPCommands Commands { get; }
        
        /// <summary>
        /// the name of the display
        /// </summary>
        string DisplayName { get; set; }
        
        /// <summary>
        /// retreive all displays under this display
        /// </summary>
        IEnumerable<IVPHmiDisplay> HmiDisplays { get; }
        
        /// <summary>
        /// the name of the display to be generated
        /// </summary>
        string GenDisplayName { get; set; }
        
        /// <summary>
        /// the content of the svg
        /// </summary>
        byte[] SvgContent { get; set; }

        /// <summary>
        /// the unique Guid of this display
        /// </summary>
        Guid DisplayId { get; }

        /// <summary>
        /// the content of the svg to be generated
        /// </summary>
        byte[] ContentForGenerator { get; }



        /// <summary>
        /// flag if this is set as start display
        /// </summary>
        bool IsStartDisplay { get; set; }

        /// <summary>
        /// set as start display
        /// </summary>
        void SetStartDisplay();

        /// <summary>
        /// compiling is necessary due to changes
        /// </summary>
        bool IsCompileRequired { get; }
        
        /// <summary>
        /// reference to the ownerproject
        /// </summary>
        IVPHmiWebProject OwnerHmiWebProject { get; }
      
        /// <summary>
        /// the content of the svg as stream
        /// </summary>
        XDocument SvgContentAsXDocument { get; }
        
        /// <summary>
        /// retreive the cpu this display is added underneath
        /// </summary>
        IVPCpuDevice PlcDevice { get; }

        /// <summary>
        /// refresh the displays svg-content
        /// </summary>
        void RefreshDisplayContent();
        
        /// <summary>
        /// remove compiling state due to changes
        /// </summary>
        void ResetCompileRequired();

        /// <summary>
        /// The query counterpart of RemoveNodeFromDisplay; both take plain text, so display content
        /// is identified by string rather than by object reference.
        /// </summary>
        bool CheckIfDisplayContainsString(string searchString);

        /// <summary>
        /// Removal alters the display content, which is what IsCompileRequired tracks; the bool
        /// result tells the caller the outcome.
        /// </summary>
        bool RemoveNodeFromDisplay(string removeString);
    }
}
