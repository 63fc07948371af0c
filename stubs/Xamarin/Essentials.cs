// Stand-in de Xamarin.Essentials : ce que le téléphone ferait (navigateur, application ouverte,
// composeur, application de cartes, partage) est consigné dans Appareil.Journal, que l'hôte affiche ;
// le fichier choisi et la position sont ceux que l'hôte a donnés (les autorisations, qui passent par
// Android, sont dans stubs/Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>Ce que l'hôte donne à l'appareil, et ce que l'appareil a montré.</summary>
    public static class Appareil
    {
        public static readonly List<string> Journal = new List<string>();
        public static string FichierSuivant;
        public static Location Position;

        internal static void Montrer(string quoi)
        {
            lock (Journal)
            {
                Journal.Add(quoi);
            }
        }
    }

    public enum BrowserLaunchMode { SystemPreferred }

    public static class Browser
    {
        public static Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Appareil.Montrer("navigateur " + uri.AbsoluteUri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Appareil.Montrer("ouvre " + uri.AbsoluteUri);
            return Task.CompletedTask;
        }

        public static Task OpenAsync(OpenFileRequest request)
        {
            Appareil.Montrer("ouvre le fichier " + request.File.FullPath);
            return Task.CompletedTask;
        }
    }

    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Appareil.Montrer("appelle " + number);
        }
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }
        public string Title { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Appareil.Montrer("partage « " + request.Title + " » : " + request.Text);
            return Task.CompletedTask;
        }
    }

    public class Location
    {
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
            Appareil.Montrer(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "itinéraire vers {0} ({1}, {2})", options?.Name, location.Latitude, location.Longitude));
            return Task.CompletedTask;
        }
    }

    public enum GeolocationAccuracy { Medium = 3 }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy)
        {
            DesiredAccuracy = accuracy;
        }

        public GeolocationAccuracy DesiredAccuracy { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The request and its accuracy are ignored, and whatever Appareil.Position holds, null
        /// included, is returned. Xamarin.Essentials would instead check the location permission
        /// and query the device.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Appareil.Position);
    }

    public class DevicePlatform
    {
        private readonly string nom;

        private DevicePlatform(string nom)
        {
            this.nom = nom;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public override string ToString() => nom;
    }

    public class FilePickerFileType
    {
        /// <summary>
        /// The platform-to-types map is dropped, so PickOptions.FileTypes never limits what
        /// FilePicker returns here.
        /// </summary>
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes)
        {
        }
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }

    public static class FilePicker
    {
        /// <summary>Le fichier que l'hôte a donné (commande file), ou null s'il n'en a donné aucun.</summary>
        public static Task<FileResult> PickAsync(PickOptions options)
        {
            string chemin = Appareil.FichierSuivant;
            // The given file is consumed: a second pick without a new file from the host returns
            // null, as a cancelled pick does.
            Appareil.FichierSuivant = null;
            if (chemin == null)
            {
                return Task.FromResult<FileResult>(null);
            }
            return Task.FromResult(new FileResult(chemin));
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }
        public string FileName { get; set; }

        public string ContentType
        {
            get
            {
                switch (Path.GetExtension(FullPath).ToLowerInvariant())
                {
                    case ".pdf": return "application/pdf";
                    case ".png": return "image/png";
                    case ".jpg":
                    case ".jpeg": return "image/jpeg";
                    default: return "application/octet-stream";
                }
            }
        }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }

    public enum PermissionStatus { Denied = 1, Granted = 3 }
}
