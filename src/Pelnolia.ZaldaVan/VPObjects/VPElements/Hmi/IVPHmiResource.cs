using System;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    /// <summary>
    /// Contract for an HMI resource. ComVisible(false) keeps the type out of COM even if the
    /// assembly is exposed to COM. ResourceId has no setter, so its identity cannot change through
    /// this interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiResource : IVPExchangeable
    {
        /// <summary>
        /// the id of the resource
        /// </summary>
        Guid ResourceId { get; }

        /// <summary>
        /// the name of the resource
        /// </summary>
        string ResourceName { get; set; }
        
        /// <summary>
        /// the path of the resource
        /// </summary>
        string ResourcePath { get; set; }
        
        /// <summary>
        /// the content of the resource
        /// </summary>
        byte[] ResourceContent { get; set; }

        /// <summary>
        /// the content of the resource read as an xml-file
        /// </summary>
        XDocument ResourceContentAsXDocument { get; set; }

        /// <summary>
        /// the extension of the resource
        /// </summary>
        string ResourceExtension { get; set; }
        
        /// <summary>
        /// delete this resource
        /// </summary>
        void DeleteResource(bool withQuerry);
    }
}
