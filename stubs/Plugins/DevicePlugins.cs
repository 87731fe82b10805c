// Stand-ins for Xam.Plugin.Connectivity, Plugin.Share, Xam.Plugin.LatestVersion and Plugin.Permissions (not
// served here): they answer from StandIns.PhoneState and record there what the app asked the phone to do.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.LatestVersion.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Share.Abstractions;
using StandIns;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static ConnectivityImplementation Current { get; } = new ConnectivityImplementation();
    }

    public class ConnectivityImplementation
    {
        /// <summary>
        /// Read from PhoneState, not from the device's network.
        /// </summary>
        public bool IsConnected => PhoneState.IsConnected;
    }
}

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
    }

    public class ShareColor
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
    }

    public class BrowserOptions
    {
        public bool ChromeShowTitle { get; set; }
        public ShareColor ChromeToolbarColor { get; set; }
        public ShareColor SafariBarTintColor { get; set; }
        public bool UseSafariReaderMode { get; set; }
        public bool UseSafariWebViewController { get; set; }
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        /// <summary>
        /// Fixed at true; the plugin reports false where it has no platform implementation.
        /// </summary>
        public static bool IsSupported => true;
        public static ShareImplementation Current { get; } = new ShareImplementation();
    }

    public class ShareImplementation
    {
        public Task<bool> Share(ShareMessage message)
        {
            PhoneState.Record(PhoneState.SharedMessages, message);
            return Task.FromResult(true);
        }

        /// <summary>
        /// Options are ignored and no browser opens; only the URL is recorded.
        /// </summary>
        public Task<bool> OpenBrowser(string url, BrowserOptions options = null)
        {
            PhoneState.Record(PhoneState.OpenedUrls, url);
            return Task.FromResult(true);
        }
    }
}

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        Task OpenAppInStore();
    }
}

namespace Plugin.LatestVersion
{
    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new LatestVersionImplementation();
    }

    public class LatestVersionImplementation : ILatestVersion
    {
        public Task OpenAppInStore()
        {
            PhoneState.StoreOpened++;
            return Task.CompletedTask;
        }
    }
}

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Storage }

    public enum PermissionStatus { Denied, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
    }

    /// <summary>The phone holds each permission's state (PhoneState.Permissions, granted if absent); a request
    /// is answered with that state, as the user set it.</summary>
    public class PermissionsImplementation
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(StatusOf(permission));

        /// <summary>
        /// Taken from the stored state rather than asked of the platform.
        /// </summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) => Task.FromResult(StatusOf(permission) == PermissionStatus.Denied);

        /// <summary>
        /// No prompt is shown: each permission asked for is recorded and answered with its stored
        /// state.
        /// </summary>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            foreach (var permission in permissions) PhoneState.Record(PhoneState.PermissionRequests, permission);
            return Task.FromResult(permissions.Distinct().ToDictionary(p => p, StatusOf));
        }

        static PermissionStatus StatusOf(Permission permission) =>
            PhoneState.Permissions.TryGetValue(permission, out var status) ? status : PermissionStatus.Granted;
    }
}
