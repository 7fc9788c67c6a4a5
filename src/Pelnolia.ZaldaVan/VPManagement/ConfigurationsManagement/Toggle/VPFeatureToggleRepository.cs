#region Imports

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Classes

    // Holds the known feature toggles and their states
    [ComVisibleAttribute(false)]
    public class VPFeatureToggleRepository : IVPFeatureToggleRepository
    {
        #region Member

        private readonly IDictionary<String, bool> _toggles;

        #endregion

        #region Ctor

        // toggles: name of each known toggle and whether it is on
        public VPFeatureToggleRepository(IDictionary<String, bool> toggles)
        {
            _toggles = toggles;
        }

        #endregion

        #region Functions

        public bool GetToggleStatus(String toggleName)
        {
            return _toggles[toggleName];
        }

        // Returns the toggle, or null if no toggle of this name is known
        public IVPFeatureToggle GetToggle(String toggleName)
        {
            return ExistsToggle(toggleName) ? new VPFeatureToggle(toggleName, GetToggleStatus(toggleName)) : null;
        }

        public bool ExistsToggle(String toggleName)
        {
            return _toggles.ContainsKey(toggleName);
        }

        #endregion
    }

    #endregion
}
