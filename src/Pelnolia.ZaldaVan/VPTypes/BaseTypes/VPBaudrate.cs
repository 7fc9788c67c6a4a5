using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.BaseTypes
{
    /// <summary>
    /// Baudrate einer seriellen Schnittstelle.
    /// </summary>
    [ComVisible(false)]
    public class VPBaudrate
    {
        #region Constructors

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="VPBaudrate"/> Klasse.
        /// </summary>
        /// <param name="value">Die Baudrate in Bit/s.</param>
        public VPBaudrate(uint value)
        {
            Value = value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Liefert die Baudrate in Bit/s.
        /// </summary>
        public uint Value { get; private set; }

        #endregion
    }
}
