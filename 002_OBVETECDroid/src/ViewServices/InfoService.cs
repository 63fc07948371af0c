/*
 * Registered with Xamarin.Forms DependencyService as the Android IInfoService; the version is read
 * from the package manager on every access.
 */
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.InfoService))]

namespace OBVETEC.Droid.ViewServices
{
    /// <summary>
    /// Version installée de l'application : le versionName du manifeste.
    /// </summary>
    public class InfoService : OBVETEC.Services.IInfoService
    {
        public string AppVersionSimpleName
        {
            get
            {
                // Needs Xamarin.Essentials' current activity, so it works only after MainActivity
                // has run Platform.Init.
                return Platform.CurrentActivity.PackageManager.GetPackageInfo(Platform.CurrentActivity.PackageName, 0).VersionName;
            }
        }
    }
}
