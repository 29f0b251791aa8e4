// Stand-in for Xamarin.Essentials' device services: app info, clipboard, sharing and the network
// state, which the phone's host switches off and on.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString => typeof(AppInfo).Assembly.GetName().Version.ToString(3);
    }

    public static class Clipboard
    {
        private static string _text;

        public static Task SetTextAsync(string text)
        {
            _text = text;
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(_text);
    }

    public class ShareTextRequest
    {
        public string Uri { get; set; }
        public string Text { get; set; }
    }

    public static class Share
    {
        // The device's share sheet: the host shows what would be shared.
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine("[share] " + string.Join(" ", new[] { request.Text, request.Uri }.Where(part => !string.IsNullOrEmpty(part))));
            return Task.CompletedTask;
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        // Not part of the device's API: the host's way to take the network away and give it back.
        public static void SetNetworkAccess(NetworkAccess access)
        {
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }
    }
}
