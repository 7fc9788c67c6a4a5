namespace Pelnolia.ZaldaVan.VPObjects.VPLabelPrinting
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class VPLabelLayoutInfo
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPLabelLayoutInfo"/> class.
        /// </summary>
        public VPLabelLayoutInfo()
        {
            // LedIndexes starts as an empty list, so a new instance never returns null before
            // Deserialize replaces it.
            this.LedIndexes = new List<int>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the type of label printing supported by this component.
        /// </summary>
        /// <value>
        /// The type of label
        /// </value>
        public EVPLayoutType Type { get; private set; }

        /// <summary>
        /// Gets the led indexes.
        /// </summary>
        /// <value>
        /// The led indexes.
        /// </value>
        public IEnumerable<int> LedIndexes { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Deserialize persistent image panel settings.
        /// </summary>
        /// <param name="definition">
        /// The settings definition.
        /// </param>
        /// <returns>
        /// HMI label settings
        /// </returns>
        public static VPLabelLayoutInfo Deserialize(XElement definition)
        {
            var info = new VPLabelLayoutInfo();
            // A missing attribute, or any value other than the three exact, case-sensitive texts
            // below, leaves Type at Unknown.
            var attribute = definition.Attribute("Type");
            if (attribute != null)
            {
                if (attribute.Value == "200")
                {
                    info.Type = EVPLayoutType.V200;
                }
                else if (attribute.Value == "300")
                {
                    info.Type = EVPLayoutType.S300;
                }
                else if (attribute.Value == "Slio")
                {
                    info.Type = EVPLayoutType.Slio;
                }
            }

            // Led indexes keep their document order. int.Parse throws on a non-numeric Led
            // element, which aborts the whole deserialisation.
            info.LedIndexes = definition.Elements("Led").Select(elem => int.Parse(elem.Value)).ToList();
            return info;
        }

        #endregion

        /// <summary>
        /// A label printing taype
        /// </summary>
        public enum EVPLayoutType
        {
            /// <summary>
            /// Unknown type
            /// </summary>
            Unknown, 

            /// <summary>
            /// 200 Series
            /// </summary>
            V200, 

            /// <summary>
            /// 300 Series
            /// </summary>
            S300,

            /// <summary>
            /// Slio labelprinting
            /// </summary>
            Slio
        }
    }
}
