/*
 * A decaissement with id, date and amount as strings, its beneficiary, its sinistre and its
 * DetailIndemnisation links; two getters format date and amount for display.
 */
using OBVETEC.Tools;
using System.Collections.Generic;

namespace OBVETEC.Entites.Sinistre
{
    public class Decaissement
    {
        public string idDecaissement { get; set; }
        public string dateDecaissement { get; set; }
        public string montantDecaissement { get; set; }
        public Beneficiaire beneficiaire { get; set; }
        public Sinistre sinistre { get; set; }
        public List<DetailIndemnisation> detailsIndemnisation { get; set; }
        /// <summary>
        /// Passes the raw date string to DateHelper.formatDate on every read.
        /// </summary>
        public string DateDecaissementFormat
        {
            get{
                return DateHelper.formatDate(dateDecaissement);
            }
        }

        /// <summary>
        /// The amount is handed to NumberHelper.FormatMontant still as a string, unparsed here.
        /// </summary>
        public string MontantDecaissementFormat
        {
            get
            {
                return NumberHelper.FormatMontant(montantDecaissement);
            }
        }
    }
}
