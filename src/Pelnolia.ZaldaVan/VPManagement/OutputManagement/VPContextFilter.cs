/*
 * Holder for an output context filter: the constructor sets a name, a template name and an image
 * source, and leaves the IsAll flag false.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    [ComVisible(false)]
    public class VPContextFilter
    {
        public string Name { get; set; }
        public string TemplateName { get; set; }
        public string ImageSource { get; set; }
        public bool IsAll { get; set; }

        public VPContextFilter(string name, string template, string imageSource)
        {
            Name = name;
            TemplateName = template;
            ImageSource = imageSource;
        }
    }
}
