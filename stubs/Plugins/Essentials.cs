// Stand-in for the members of Xamarin.Essentials the app calls (its package throws off a device): VersionTracking
// keeps the versions launched in StandIns.PhoneState.DataFolder/versions.json; PhoneDialer records the number;
// Geolocation answers with PhoneState.Location; SecureStorage stands in for the device's keystore with
// StandIns.PhoneState.DataFolder/securestorage.json, apart from the app's plain settings.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIns;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        static bool firstLaunchEver, firstLaunchForCurrentVersion, tracked;

        /// <summary>Counts this start of the app: compares PhoneState.AppVersion with the versions launched before.</summary>
        public static void Track()
        {
            var history = PhoneState.Load<List<string>>("versions.json");
            firstLaunchEver = history.Count == 0;
            firstLaunchForCurrentVersion = !history.Contains(PhoneState.AppVersion);
            if (firstLaunchForCurrentVersion) history.Add(PhoneState.AppVersion);
            PhoneState.Save("versions.json", history);
            tracked = true;
        }

        public static bool IsFirstLaunchEver { get { if (!tracked) Track(); return firstLaunchEver; } }

        public static bool IsFirstLaunchForCurrentVersion { get { if (!tracked) Track(); return firstLaunchForCurrentVersion; } }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            PhoneState.Record(PhoneState.DialedNumbers, number);
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public static class SecureStorage
    {
        const string File = "securestorage.json";

        /// <summary>The value kept under key; null when none is.</summary>
        public static Task<string> GetAsync(string key) =>
            Task.FromResult(PhoneState.Load<Dictionary<string, string>>(File).TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            var all = PhoneState.Load<Dictionary<string, string>>(File);
            all[key] = value;
            PhoneState.Save(File, all);
            return Task.CompletedTask;
        }

        public static void RemoveAll() => PhoneState.Save(File, new Dictionary<string, string>());
    }

    public static class Geolocation
    {
        /// <summary>Where the phone is (PhoneState.Location); null when it cannot tell.</summary>
        public static Task<Location> GetLocationAsync() => Task.FromResult(PhoneState.Location);
    }
}
