#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle
{
    #region Classes

    // A feature toggle that is either on or off
    [ComVisibleAttribute(false)]
    public class VPFeatureToggle : IVPFeatureToggle
    {
        #region Ctor

        public VPFeatureToggle(String name, bool isOn)
        {
            Name = name;
            IsOn = isOn;
        }

        #endregion

        #region Properties

        public String Name { get; private set; }

        public bool IsOn { get; private set; }

        #endregion

        #region Functions

        public void RunActionIfOff(Action offAction)
        {
            if (!IsOn)
                offAction();
        }

        // Returns the result of the function, or the default value if the feature is on
        public TResult RunActionIfOff<TResult>(Func<TResult> offFunc)
        {
            return IsOn ? default(TResult) : offFunc();
        }

        public void RunActionIfOn(Action onAction)
        {
            if (IsOn)
                onAction();
        }

        // Returns the result of the function, or the default value if the feature is off
        public TResult RunActionIfOn<TResult>(Func<TResult> onAction)
        {
            return IsOn ? onAction() : default(TResult);
        }

        #endregion
    }

    #endregion
}
