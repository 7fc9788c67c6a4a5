#region Imports

using System;
using System.Linq;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Classes

    // Manages the feature toggles of the program; the features behind a licence are on only with a licence key or in a trial
    [ComVisibleAttribute(false)]
    public class VPFeatureToggleManager : IVPFeatureToggleManager
    {
        #region Member

        // The toggles behind a licence, named "<feature>.<toggle>" (the ones the code asks for)
        private static readonly String[] LicensedToggles =
        {
            "device.pduSize480",
            "device.pduSize960"
        };

        private IVPFeatureToggleRepository _repository;

        #endregion

        #region Functions

        // Returns the toggle, or null if there is no such toggle
        public IVPFeatureToggle GetFeatureToggle(String featureName, String toggleName)
        {
            return _repository.GetToggle(featureName + "." + toggleName);
        }

        // Returns the toggle of the feature, otherwise the one of the alternative feature
        public IVPFeatureToggle GetFeatureToggle(String featureName, string alternativeFeatureName, String toggleName)
        {
            return GetFeatureToggle(featureName, toggleName) ?? GetFeatureToggle(alternativeFeatureName, toggleName);
        }

        // Fills the repository: the licensed toggles are on if the licence manager hands out a licence key, or in a trial
        public void IntializeRepository(IVPLicenceManagerSpeed7Studio licenceManager, bool trial)
        {
            var licenceKey = licenceManager.GetLicenseKey();
            var isLicensed = trial || (licenceKey != null && licenceKey.Length > 0);

            _repository = new VPFeatureToggleRepository(LicensedToggles.ToDictionary(name => name, name => isLicensed));
        }

        // Marks the item with a warning (text: info) while the toggle is not on
        public void SetToggleStateByItem(String toggleType, String toggleName, IVPItemUI itemUi, string info)
        {
            var toggle = GetFeatureToggle(toggleType, toggleName);
            var isOn = toggle != null && toggle.IsOn;

            itemUi.ItemInfo.IsWarning = !isOn;
            if (!isOn)
                itemUi.ItemInfo.WarningInfo.Description = info;
        }

        #endregion
    }

    #endregion
}
