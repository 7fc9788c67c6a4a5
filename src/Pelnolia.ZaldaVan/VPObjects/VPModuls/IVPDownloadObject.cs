/*
 * One downloadable file: name, path, file type and location, its content as a byte array, a model
 * object, and flags for download check, compile errors and required compilation.
 */
using Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls {
[ComVisible(false)]
    public interface IVPDownloadObject {
        string FileName { get; set; }
        byte[] Stream { get; set; }
        EVPFileTypes FileType { get; set; }
        EVPFileLocations FileLocation { get; set; }
        string FilePath { get; set; }
        bool IsDownloadCheck { get; set; }
        object ModelObject { get; set; }
        bool HasCompileError { get; set; }
        bool IsCompileRequired { get; set; }
    }
}
