using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Writer for the variables of MC-codeunits
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPS7McCodeUnitWriter
    {
        /// <summary>
        /// create a variable node
        /// </summary>
        XElement CreateVariable(string name, string dataType, string defaultValue, string comment, XElement xDefinitionNode = null);

        /// <summary>
        /// create the container node for variables
        /// </summary>
        XElement CreateXmlContainer();

        /// <summary>
        /// flag if a value was changed
        /// </summary>
        bool ChangeFlag { get; set; }

        /// <summary>
        /// These overloads differ only in the type of newValue, and C# picks one at compile time. A
        /// literal like 5 binds to the int overload, not byte or ushort, unless it is cast first.
        /// </summary>
        void SetValue(object actualValue, bool newValue);

        void SetValue(object actualValue, byte newValue);

        void SetValue(object actualValue, ushort newValue);

        void SetValue(object actualValue, short newValue);

        void SetValue(object actualValue, int newValue);

        void SetValue(object actualValue, uint newValue);

        void SetValue(object actualValue, float newValue);

        /// <summary>
        /// create the variables of a variable node
        /// </summary>
        XElement CreateVariables(XElement varNode);
    }
}
