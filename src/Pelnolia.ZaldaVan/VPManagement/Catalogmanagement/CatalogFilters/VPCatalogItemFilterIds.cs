using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    /// <summary>
    /// All fields are set by the static initializer on first use of the class. A malformed literal
    /// would throw TypeInitializationException and leave every field unusable. Guid.Parse ignores
    /// letter case, so upper- and lower-case literals need no normalising.
    /// </summary>
    [ComVisible(false)]
    public static class VPCatalogItemFilterIds
    {

        /// <summary>
        /// Filter - SIMATIC S7-100.
        /// </summary>
        public static Guid Filter100 = Guid.Parse("17f33863-a37e-434e-8f41-6e814c6be5a9");

        /// <summary>
        /// Filter - SIMATIC S7-200.
        /// </summary>
        public static Guid Filter200 = Guid.Parse("948a5b7f-47a0-4474-9a6e-90aaa6826e72");

        /// <summary>
        /// Filter - SIMATIC S7-300.
        /// </summary>
        public static Guid Filter300 = Guid.Parse("d7a9ffcc-59c4-4ed8-819c-08031f6fb9c0");

        /// <summary>
        /// Filter - SLIO.
        /// </summary>
        public static Guid FilterSLIO = Guid.Parse("fd5af844-ade1-4650-8967-a6f97d720c63");

        /// <summary>
        /// Filter - SLIOEC.
        /// </summary>
        public static Guid FilterSLIOEC = Guid.Parse("67626548-6F5E-4C83-B452-0834F164EEB5");

        /// <summary>
        /// Filter - HMI.
        /// </summary>
        public static Guid FilterPanel = Guid.Parse("8fd0a45b-127d-42d1-b428-1857397c3ed0");

        /// <summary>
        /// Filter - DP.
        /// </summary>
        public static Guid FilterProfibus = Guid.Parse("5ed2c547-1326-4ff1-b05d-07baec16a726");

        /// <summary>
        /// Filter - ETHERCAT.
        /// </summary>
        public static Guid FilterEthercat = Guid.Parse("cfdb4b09-2b8d-4fca-b6a1-2808e28ad437");

        /// <summary>
        /// Filter - PN.
        /// </summary>
        public static Guid FilterProfinet = Guid.Parse("B93FB4A2-04D1-4CFD-9878-88DCA622E2DF");

        /// <summary>
        /// Filter - AC Drive.
        /// </summary>
        public static Guid FilterDrives = Guid.Parse("B771D8EC-34B2-4A07-869F-A5180690B92C");

        public static Guid FilterInverterX1000Profibus = Guid.Parse("92F13F01-3BE5-41C6-90D0-347DB0610B95");


        /// <summary>
        /// Filter - X1000 PROFINET.
        /// </summary>
        public static Guid FilterInverterX1000Profinet = Guid.Parse("7A39F71B-C98B-4894-9DDA-DB9FB96E71CC");

        /// <summary>
        /// Filter - SIGMA5 PROFIBUS.
        /// </summary>
        public static Guid FilterInverterSigma5Profibus = Guid.Parse("8F73F999-7B74-4C86-9DC3-56452E1B5DA4");


        /// <summary>
        /// Filter - SIGMA5 PROFINET.
        /// </summary>
        public static Guid FilterInverterSigma5Profinet = Guid.Parse("92B905E8-9E95-49FF-B4D6-27E7F2D59406");
    }
}
