/*
 * Turns on lenient HTTP header parsing for the whole process through reflection. Start finds the
 * internal SettingsSectionInternal type in the assembly that holds SettingsSection and reads its
 * static non-public Section property. It then sets the private useUnsafeHeaderParsing field on
 * that object to true. Each lookup that fails logs an error and returns without changing anything,
 * so a runtime whose internals differ only loses the setting and does not throw.
 */
using System;
using System.Globalization;
using System.Net.Configuration;
using System.Reflection;
using Telvonex.LoggerRegistryConfig;

namespace Telvonex.RadarTracker.Network
{
    public class UnsafeHeaderService
    {
        #region --- Interface ---

        public void Start()
        {
            SetAllowUnsafeHeaderParsing20();
        }

        #endregion

        /// <summary>
        /// https://stackoverflow.com/questions/5146562/enabling-unsafehttpheaderparsing-in-the-app-config-does-not-work-is-there-an-eq
        /// </summary>
        private static void SetAllowUnsafeHeaderParsing20()
        {
            Assembly httpAssembly = Assembly.GetAssembly(typeof(SettingsSection));
            if (httpAssembly == null)
            {
                Log.Error("Could not get assembly for SettingsSection - could not enable unsafe headers");
                return;
            }

            Type settingsSectionType = httpAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
            if (settingsSectionType == null)
            {
                Log.Error("Could not get SettingsSectionInternal type - could not enable unsafe headers");
                return;
            }

            // The target and argument list are null and empty because Section is a static property
            // that is read through its getter.
            object anInstance = settingsSectionType.InvokeMember(
                "Section", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.GetProperty, null, null,
                new object[] { }, CultureInfo.InvariantCulture);

            if (anInstance == null)
            {
                Log.Error("Could not get instance of Section - could not enable unsafe headers");
                return;
            }

            FieldInfo aUseUnsafeHeaderParsing = settingsSectionType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
            if (aUseUnsafeHeaderParsing == null)
            {
                Log.Error("Could not get field info - could not enable unsafe headers");
                return;
            }
            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
        }
    }
}
