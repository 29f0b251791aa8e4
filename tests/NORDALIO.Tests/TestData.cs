using System;
using System.IO;
using NORDALIO.Core.BusinessLogic.Contracts.Helpers;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services;
using Unity;
using Xunit;

// Settings, the device and the app are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NORDALIO.Tests
{
    public static class TestData
    {
        /// <summary>
        /// A clean data folder and the container as the App sets it up.
        /// </summary>
        public static void CleanDevice()
        {
            var folder = Path.Combine(Path.GetTempPath(), "nordalio-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("APP_DATA_DIR", folder);
            IOContainer.Container = new UnityContainer();
            IOContainer.Container.RegisterType<ISecureStorageHelper, SecureStorageHelper>();
            ForgetProcessState();
        }

        /// <summary>
        /// What a restart of the app loses: the values Settings keeps in memory only.
        /// </summary>
        public static void ForgetProcessState()
        {
            typeof(Settings).GetField("_password", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
    }
}
