/*
 * Multi-binding converter that picks the studies toolbar image from up to three bound values: lock
 * state, client right and ignore client right. Each value is parsed from its string form. The
 * three flags then select one of four image resources from BroadcastResourceManager.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JalvaDor.Resources;

namespace JalvaDor
{
    public class ToolbarMultiLockStateToImageConverter : IMultiValueConverter
    {
        private static ToolbarMultiLockStateToImageConverter instance;

        public static ToolbarMultiLockStateToImageConverter Instance {
            get {
                return instance ?? (instance = new ToolbarMultiLockStateToImageConverter());
            }
        }

        #region IMultiValueConverter members
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // 1) Get lock state; 2) Get client right state; 3) Get ignore client right state
            var lockState = true;
            // These defaults hold only when fewer values are bound. A value that is present but
            // does not parse as "True" or "False" becomes false, because TryParse sets its out
            // argument to false on failure.
            var clientRightState = false;
            var ignoreClientRightState = false;

            if (values.Length > 0)
                bool.TryParse(values[0].ToString(), out lockState);

            if (values.Length > 1)
                bool.TryParse(values[1].ToString(), out clientRightState);

            if (values.Length > 2)
                bool.TryParse(values[2].ToString(), out ignoreClientRightState);

            // With neither the client right nor the ignore flag, the disabled unlock image is
            // shown whatever the lock state is.
            if (!clientRightState && !ignoreClientRightState)
                return BroadcastResourceManager.GetImageResource(SkindatConstants.UnlockStudiesToobarDisabled);

            // Example: lock=true, right=true, ignore=false gives LockStudiesToobar, and lock=false
            // with the same flags gives LockStudiesToobarDisabled. With ignore=true, locked shows
            // UnlockStudiesToobar and unlocked shows UnlockStudiesToobarDisabled.
            if (lockState)
                return ignoreClientRightState ?
                    BroadcastResourceManager.GetImageResource(SkindatConstants.UnlockStudiesToobar) :
                    BroadcastResourceManager.GetImageResource(SkindatConstants.LockStudiesToobar);
            else

                return ignoreClientRightState ?
                    BroadcastResourceManager.GetImageResource(SkindatConstants.UnlockStudiesToobarDisabled) :
                    BroadcastResourceManager.GetImageResource(SkindatConstants.LockStudiesToobarDisabled);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only, so null is returned.
            return null;
        }
        #endregion
    }
}
