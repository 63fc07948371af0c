using System.Globalization;

namespace OBVETEC.Resx
{
    /// <summary>
    /// Culture de l'appareil.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
