/*
 * Sends messages to the debug output; Debug.WriteLine does nothing outside DEBUG builds.
 */
namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public static class LogHelper
    {
        public static void Debug(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }
}
