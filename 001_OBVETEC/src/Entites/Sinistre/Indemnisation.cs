/*
 * An indemnisation period with start and end dates and an amount, all strings, tied to its
 * prestation and its DetailIndemnisation links.
 */
using OBVETEC.Tools;
using System.Collections.Generic;

namespace OBVETEC.Entites.Sinistre
{
    public class Indemnisation
    {
        public string idIndemnisation { get; set; }
        public string dateDebutIndemnisation { get; set; }
        public string dateFinIndemnisation { get; set; }
        public string montantIndemnisation { get; set; }
        public List<DetailIndemnisation> detailsIndemnisation { get; set; }
        public Prestation prestation { get; set; }


        /// <summary>
        /// Both date getters reformat the raw strings through DateHelper.formatDate on every read,
        /// nothing stored.
        /// </summary>
        public string DateDebutIndemnisationFormat
        {
            get{
                return DateHelper.formatDate(dateDebutIndemnisation);
            }

        }

        public string DateFinIndemnisationFormat
        {
            get
            {
                return DateHelper.formatDate(dateFinIndemnisation);
            }
        }

        public string MontantIndemnisationFormat
        {
            get
            {
                // Uses the same helper as Decaissement's amount, so both render amounts the same
                // way.
                return NumberHelper.FormatMontant(montantIndemnisation);
            }
        }
    }
}
