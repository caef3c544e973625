/*
 * Checks that UnsafeHeaderService.Start either sets the framework's private useUnsafeHeaderParsing
 * setting or writes a reason to standard error.
 */
using System;
using System.IO;
using System.Net.Configuration;
using System.Reflection;
using Telvonex.RadarTracker.Network;
using Xunit;

namespace Telvonex.RadarTracker.Tests
{
    public class UnsafeHeaderServiceTests
    {
        [Fact]
        public void StartSetsUseUnsafeHeaderParsingOrLogsWhyNot()
        {
            // The setting is read through reflection on internal System.Net types, so the test
            // accepts either outcome.
            var settingsType = typeof(SettingsSection).Assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
            var field = settingsType == null ? null : settingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
            var standardError = Console.Error;
            var log = new StringWriter();
            // Standard error is redirected so that the failure message can be searched for later.
            Console.SetError(log);
            try
            {
                new UnsafeHeaderService().Start();
            }
            finally
            {
                // Restoring it in finally stops the redirect from leaking into other tests, even
                // when Start throws.
                Console.SetError(standardError);
            }

            if (field != null)
            {
                // Section is a static non-public property that returns the live settings instance
                // that holds the field.
                var section = settingsType.GetProperty("Section", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Assert.True((bool)field.GetValue(section));
            }
            else
            {
                Assert.Contains("could not enable unsafe headers", log.ToString());
            }
        }
    }
}
