/*
 * A synchronous store of string values by key; reads fall back to defaultValue.
 */
namespace NORDALIO.Core.BusinessLogic.Contracts.Helpers
{
    public interface ISecureStorageHelper
    {
        string GetValue(string key, string defaultValue);

        void SetValue(string key, string value);
    }
}
