/*
 * Links one indemnisation to a decaissement and a beneficiary; both sides list these links.
 */
namespace OBVETEC.Entites.Sinistre
{
    public class DetailIndemnisation
    {
        public string idDetailIndemnisation { get; set; }
        public Beneficiaire beneficiaire { get; set; }
        public Decaissement decaissement { get; set; }
        public Indemnisation indemnisation { get; set; }
    }
}
