/*
 * Holds a single string key constant, the symbol table sub-category identifier.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
  [ComVisible(false)]
  public static class VPAttributIdentifier
  {
    #region SymbolTable
    public const string SYMBOL_TABLE_SUB_CATEGORY = "subCategory";
    #endregion
  }
}
