namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Holder of the network properties of a bussystem
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7NetworkPropertiesHolder
    {
        /// <summary>
        /// name of the bussystem
        /// </summary>
        string NameOfBussystem { get; set; }

        /// <summary>
        /// number of the bussystem
        /// </summary>
        int NumberOfBussystem { get; set; }

        /// <summary>
        /// high word of the S7 subnet id
        /// </summary>
        int S7SubnetIdHiWord { get; set; }

        /// <summary>
        /// low word of the S7 subnet id
        /// </summary>
        int S7SubnetIdLoWord { get; set; }
    }
}
