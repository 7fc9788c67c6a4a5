/*
 * Declares a manager that returns feature toggles by feature and toggle name, optionally with an
 * alternative feature name. It is set up from a licence manager and a trial flag, and it can set a
 * toggle state from a UI item with an info text.
 */
#region Imports

using System;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Interfaces

    // Interface for implementing a manager to manage feature toggles for VirtualPlan
    [ComVisibleAttribute(false)]
    public interface IVPFeatureToggleManager
    {
        #region Functions

        IVPFeatureToggle GetFeatureToggle(String featureName, String toggleName);

        IVPFeatureToggle GetFeatureToggle(String featureName, string alternativeFeatureName, String toggleName);

        void IntializeRepository(IVPLicenceManagerSpeed7Studio licenceManager, bool trial);

        void SetToggleStateByItem(String toggleType, String toggleName, IVPItemUI itemUi, string info);

        #endregion
    }

    #endregion
}
