// Stand-in for Xamarin.Essentials off a device (the served package throws
// NotImplementedInReferenceAssemblyException there). Preferences are kept in a file under
// LocalApplicationData; what the app asks the device to open (map, browser, e-mail, dialer) is
// handed to the host through MessagingCenter, the way Xamarin.Forms hands over its alerts; the
// position comes from the IXVIREN_LOCATION setting ("lat,lon").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    /// <summary>The host subscribes to this signal (sender object, args text) to show device requests.</summary>
    public static class DeviceRequests
    {
        public const string SignalName = "Xamarin.Essentials.DeviceRequest";

        internal static void Hand(string request) =>
            Xamarin.Forms.MessagingCenter.Send<object, string>(typeof(DeviceRequests), SignalName, request);
    }

    public static class Preferences
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Xamarin.Essentials", "preferences.json");

        static Dictionary<string, string> Load() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        static void Store(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
        }

        static T Read<T>(string key, T defaultValue, Func<string, T> parse) =>
            Load().TryGetValue(key, out var text) ? parse(text) : defaultValue;

        public static string Get(string key, string defaultValue) => Read(key, defaultValue, t => t);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, t => int.Parse(t, CultureInfo.InvariantCulture));
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue, t => DateTime.FromBinary(long.Parse(t, CultureInfo.InvariantCulture)));

        /// <summary>
        /// A null value is stored as a key that holds null, so a later Get returns null rather than
        /// the default, whereas Xamarin.Essentials removes the key when it is set to null.
        /// </summary>
        public static void Set(string key, string value) => Store(key, value);
        public static void Set(string key, int value) => Store(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, bool value) => Store(key, value.ToString());
        public static void Set(string key, DateTime value) => Store(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));

        public static void Clear()
        {
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        /// <summary>Internet unless a test sets it.</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DeviceType DeviceType => DeviceType.Virtual;
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public static class AppInfo
    {
        /// <summary>The version of the running app's assembly.</summary>
        public static Version Version => Xamarin.Forms.Application.Current?.GetType().Assembly.GetName().Version ?? new Version(0, 0, 0);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>A 1080x1920 phone screen at density 2.625.</summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625);
    }

    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            DeviceRequests.Hand(string.Format(CultureInfo.InvariantCulture, "map {0},{1} {2}", location.Latitude, location.Longitude, options?.Name));
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }

    public enum BrowserTitleMode { Default, Show, Hide }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public System.Drawing.Color? PreferredToolbarColor { get; set; }
        public System.Drawing.Color? PreferredControlColor { get; set; }
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode) =>
            OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            DeviceRequests.Hand("browser " + uri.AbsoluteUri);
            return Task.FromResult(true);
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            DeviceRequests.Hand("email " + string.Join(";", message.To ?? new List<string>()) + " subject " + message.Subject);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        /// <summary>
        /// The number is not checked here, whereas Xamarin.Essentials throws ArgumentNullException
        /// for a null or blank number.
        /// </summary>
        public static void Open(string number) => DeviceRequests.Hand("dial " + number);
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted }

    public static class Permissions
    {
        public abstract class BasePermission
        {
        }

        public class LocationWhenInUse : BasePermission
        {
        }

        /// <summary>Location is granted when the setting gives a position.</summary>
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(Geolocation.Configured == null ? PermissionStatus.Denied : PermissionStatus.Granted);

        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() => false;

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            CheckStatusAsync<TPermission>();
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>The IXVIREN_LOCATION setting ("lat,lon"), null when it is unset.</summary>
        internal static Location Configured
        {
            get
            {
                var parts = Environment.GetEnvironmentVariable("IXVIREN_LOCATION")?.Split(',');
                if (parts == null || parts.Length != 2)
                    return null;
                return new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            }
        }

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            // When IXVIREN_LOCATION is unset, the permission checks give Denied, yet this still
            // returns null; Xamarin.Essentials would throw PermissionException for a denied
            // permission. The request's accuracy and timeout are ignored here.
            return Task.FromResult(Configured);
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }
}
