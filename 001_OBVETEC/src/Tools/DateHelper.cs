using System;
using System.Globalization;

namespace OBVETEC.Tools
{
    /// <summary>
    /// Dates échangées avec l'API (chaînes) : lecture et affichage.
    /// </summary>
    public static class DateHelper
    {
        private static readonly string[] formats =
        {
            "yyyy-MM-dd'T'HH:mm:ss", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFFK", "yyyy-MM-dd'T'HH:mm:ssK", "yyyy-MM-dd",
            "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "dd-MM-yyyy", "yyyyMMdd"
        };

        /// <summary>
        /// La date lue, ou null pour une chaîne vide ou illisible.
        /// </summary>
        public static DateTime? createDateTime(string date)
        {
            if (string.IsNullOrWhiteSpace(date))
            {
                return null;
            }
            if (DateTime.TryParseExact(date.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime resultat))
            {
                return resultat;
            }
            return null;
        }

        /// <summary>
        /// Forme d'affichage jj/mm/aaaa ; une date illisible est rendue telle quelle.
        /// </summary>
        public static string formatDate(string date)
        {
            DateTime? dt = createDateTime(date);
            return dt == null ? date : dt.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Comme formatDate : le résultat se relit avec createDateTime.
        /// </summary>
        public static string getDateFormat(string date)
        {
            return formatDate(date);
        }

        public static DateTime getDateTime(string date)
        {
            return createDateTime(date) ?? DateTime.MinValue;
        }
    }
}
