/*
 * Two folder kinds, HmiFolder = 0 and MccFolder = 1; the hmi and motion regions only group the
 * source.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPFolderTypes
    {
        #region hmi
        HmiFolder = 0x00,
        #endregion
        #region motion
        MccFolder = 0x01, 
        #endregion
    }
}
