using NORDALIO.Core.BusinessLogic.Contracts.Helpers;
using Xamarin.Essentials;

namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public class SecureStorageHelper : ISecureStorageHelper
    {
        public string GetValue(string key, string defaultValue)
        {
            // Settings reads synchronously, so the device's async call is waited on.
            return SecureStorage.GetAsync(key).GetAwaiter().GetResult() ?? defaultValue;
        }

        public void SetValue(string key, string value)
        {
            SecureStorage.SetAsync(key, value).GetAwaiter().GetResult();
        }
    }
}
