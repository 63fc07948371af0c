/*
 * Registered with DependencyService as the Android ILocalize; returns the .NET CurrentCulture of
 * the calling thread.
 */
using System.Globalization;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Droid.ViewServices.Localize))]

namespace OBVETEC.Droid.ViewServices
{
    /// <summary>
    /// Culture de l'appareil.
    /// </summary>
    public class Localize : OBVETEC.Resx.ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo.CurrentCulture;
        }
    }
}
