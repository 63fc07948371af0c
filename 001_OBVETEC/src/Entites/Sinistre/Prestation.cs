/*
 * One prestation: type and label, garantie code, assureur and decision labels, coefficiantActe
 * string and the indemnisations under it.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites.Sinistre
{
    public class Prestation
    {
        public string idPrestation { get; set; }
        public string libelleTypePrestation { get; set; }
        public string libellePrestation { get; set; }
        public string codeGarantie { get; set; }
        public string libelleAssureur { get; set; }
        public string libelleDecisionPriseEnCharge { get; set; }
        public string coefficiantActe { get; set; }
        public List<Indemnisation> indemnisations { get; set; }
    }
}
