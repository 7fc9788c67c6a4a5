/*
 * Event arguments that carry the plugin passed to the constructor, exposed through a settable
 * Plugin property.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPPlugins;

namespace Pelnolia.ZaldaVan.VPManagement
{
    [ComVisible(false)]
    public class VPPluginLoadedEventArgs : EventArgs
    {
        public VPPlugin Plugin { get; set; }

        public VPPluginLoadedEventArgs(VPPlugin plugin)
        {
            Plugin = plugin;
        }
    }
}
