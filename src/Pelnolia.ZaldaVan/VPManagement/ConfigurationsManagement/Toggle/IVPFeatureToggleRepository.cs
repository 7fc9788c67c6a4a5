/*
 * Declares lookup of feature toggles by name: a status flag, the toggle object, or whether the
 * toggle exists. ExistsToggle lets callers test a name before asking for the other two.
 */
#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    // Interface for implementing a feature toggle repository
    #region Interface

    [ComVisibleAttribute(false)]
    public interface IVPFeatureToggleRepository
    {
        #region Functions

        bool GetToggleStatus(String toggleName);

        IVPFeatureToggle GetToggle(String toggleName);

        bool ExistsToggle(String toggleName);

        #endregion
    }

    #endregion
}
