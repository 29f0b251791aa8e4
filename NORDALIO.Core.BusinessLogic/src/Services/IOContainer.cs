using Unity;

namespace NORDALIO.Core.BusinessLogic.Services
{
    /// <summary>
    /// The app's container, set by the App at start so static helpers such as Settings can resolve.
    /// </summary>
    public static class IOContainer
    {
        public static IUnityContainer Container { get; set; }
    }
}
