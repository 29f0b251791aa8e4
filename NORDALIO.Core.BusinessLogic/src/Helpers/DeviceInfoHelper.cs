using System;
using Xamarin.Essentials;

namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public static class DeviceInfoHelper
    {
        public static string AppVersion => AppInfo.VersionString;

        /// <summary>
        /// Made the first time it is asked for and kept in secure storage from then on.
        /// </summary>
        public static string DeviceId
        {
            get
            {
                if (string.IsNullOrEmpty(Settings.DeviceId))
                {
                    Settings.DeviceId = Guid.NewGuid().ToString();
                }

                return Settings.DeviceId;
            }
        }
    }
}
