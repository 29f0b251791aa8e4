// Stand-in for the phone's platform: a headless Xamarin.Forms platform that runs the app in this
// process, with the app's server and store stand-ins registered as the phone's head would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Backend;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public class PhoneInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IApiService, ApiService>();
            containerRegistry.RegisterSingleton<IBillingService, BillingService>();
        }
    }

    public static class Platform
    {
        /// <summary>
        /// Sets up the platform for the idiom ("phone" or "tablet") and starts the app.
        /// </summary>
        public static App Start(string idiom)
        {
            var tablet = idiom == "tablet";
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HostDeviceInfo(tablet ? new Size(1280, 800) : new Size(400, 800));
            Device.SetIdiom(tablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            var app = new App(new PhoneInitializer());
            app.SendStart();
            return app;
        }

        private class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            // One thread is the main thread: work for it runs at once.
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new HostTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size == NamedSize.Large ? 22 : 14;
            public Color GetNamedColor(string name) => Color.Default;
            /// <summary>
            /// Every URI yields an empty stream, where Xamarin.Forms would fetch the URI's content.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());
            public IIsolatedStorageFile GetUserStoreForApplication() => new NoImageCache();
            public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");
            /// <summary>
            /// The callback never runs here, whereas Xamarin.Forms calls it at each interval until
            /// it returns false, so timers set through Device.StartTimer never fire.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
            public void QuitApplication() { }
            /// <summary>
            /// Each view measures 100 by 20 whatever its content or constraints, unlike a native
            /// measure.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
        }

        // Images are the renderer's to load: nothing is cached here.
        private class NoImageCache : IIsolatedStorageFile
        {
            public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(false);
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new MemoryStream());
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new MemoryStream());
        }

        private class HostTicker : Ticker
        {
            /// <summary>
            /// The ticker is never started, so it never ticks and animations don't advance, unlike
            /// a platform ticker, which fires repeatedly while enabled.
            /// </summary>
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        private class HostDeviceInfo : DeviceInfo
        {
            public HostDeviceInfo(Size size)
            {
                PixelScreenSize = ScaledScreenSize = size;
            }

            public override Size PixelScreenSize { get; }
            public override Size ScaledScreenSize { get; }
            public override double ScalingFactor => 1;
        }

        private class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
