/*
 * Data holder that names a location by block name, network number and LineNumber, with no
 * validation or behaviour of its own.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;

namespace Pelnolia.ZaldaVan.VPManagement.Consistency
{
    [ComVisible(false)]
    public class VPConsistencyJumpToDataItem
    {
        #region Properties (3) 

        public string BlockName
        {
            get;
            set;
        }

        public int Network
        {
            get;
            set;
        }

        public int LineNumber
        {
            get;
            set;
        }

        #endregion Properties 
    }
}
