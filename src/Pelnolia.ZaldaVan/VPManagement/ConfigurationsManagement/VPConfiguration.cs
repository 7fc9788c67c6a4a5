/*
 * A named configuration with an id and a source object; Content starts empty, and callers fill it
 * after construction, as the manager does with the nodes read from the file.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    /// <summary>
    /// Eine Konfiguration: benannte Knoten aus einer Quelle (der Konfigurationsdatei).
    /// </summary>
    [ComVisible(false)]
    public class VPConfiguration : IVPConfiguration
    {
        #region Ctor

        public VPConfiguration(object source, string name, Guid id)
        {
            Source = source;
            Name = name;
            Id = id;
            Content = new VPConfigurationNodeCollection();
        }

        #endregion

        #region Properties

        public object Source { get; }

        public string Name { get; }

        /// <summary>
        /// Registration replaces an empty id here with a new one.
        /// </summary>
        public Guid Id { get; set; }

        public IVPConfigurationNodeCollection Content { get; }

        #endregion
    }
}
