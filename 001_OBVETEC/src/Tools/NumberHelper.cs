using System.Globalization;

namespace OBVETEC.Tools
{
    public static class NumberHelper
    {
        /// <summary>
        /// Montant à deux décimales dans la culture courante (il se relit avec decimal.Parse) ;
        /// une valeur vide ou illisible est rendue telle quelle.
        /// </summary>
        public static string FormatMontant(string montant)
        {
            if (decimal.TryParse(montant, NumberStyles.Float, CultureInfo.CurrentCulture, out decimal valeur)
                || decimal.TryParse(montant, NumberStyles.Float, CultureInfo.InvariantCulture, out valeur))
            {
                return valeur.ToString("N2", CultureInfo.CurrentCulture);
            }
            return montant;
        }
    }
}
