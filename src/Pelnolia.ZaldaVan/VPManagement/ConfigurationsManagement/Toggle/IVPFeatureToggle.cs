#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Interfaces

    // Implements a feature toggle pattern for VirtualPlan
    [ComVisibleAttribute(false)]
    public interface IVPFeatureToggle
    {
        #region Properties

        /// <summary>
        /// IsOn decides which of the RunActionIf methods invoke their delegate.
        /// </summary>
        bool IsOn { get; }

        #endregion

        #region Functions

        // Runs the given action if this feature is off
        void RunActionIfOff(Action offAction);

        // Runs the given action if the feature is off. Returns the feature toggle
        TResult RunActionIfOff<TResult>(Func<TResult> offFunc);
        
        // Runs the given action if this feature is on
        void RunActionIfOn(Action onAction);

        // Runs the given action if the feature is on. Returns the feature toggle.
        TResult RunActionIfOn<TResult>(Func<TResult> onAction);

        #endregion
    }

    #endregion
}
