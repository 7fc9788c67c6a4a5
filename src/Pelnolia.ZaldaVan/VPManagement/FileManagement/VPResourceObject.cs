/*
 * Holds a resource object together with the path and assembly it came from, plus an access
 * counter.
 */
using System.Reflection;

namespace Pelnolia.ZaldaVan.VPManagement.FileManagement
{
    internal class VPResourceObject
    {
        public object ResourceObject { get; set; }
        public string ResourcePath { get; set; }
        public Assembly Assembly { get; set; }
        public uint AccessCount { get; set; }
    }
}
