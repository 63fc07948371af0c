/*
 * Holds one detail line keyed by member number, rank, decompte number and line number; the amounts
 * are doubles while the rate fields stay strings.
 */
using OBVETEC.Tools;

namespace OBVETEC.Entites
{
    public class DetailDecompteOE
    {
        public string numAdherent { get; set; }
        public string rangAdherent { get; set; }
        public string numDecompte { get; set; }
        public string numLigne { get; set; }
        public string description { get; set; }
        public string dtDebSoin { get; set; }
        public string tarifReference { get; set; }
        public string tauxRo { get; set; }
        public double depenseReelle { get; set; }
        public double montantRO { get; set; }
        public double montantRC { get; set; }

        /// <summary>
        /// Recomputed on every read by passing the raw dtDebSoin string to DateHelper.formatDate,
        /// so changing dtDebSoin changes this value at once.
        /// </summary>
        public string DateDebutSoinFormat
        {
            get{
                return DateHelper.formatDate(dtDebSoin);
            }
        }

    }
}
