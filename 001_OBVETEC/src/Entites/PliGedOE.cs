/*
 * Groups several DocumentGedOE items into one pli with its id, flux id, source, service, activity,
 * bpu, main person's status type and member number.
 */
using System.Collections.Generic;
namespace OBVETEC.Entites
{
    public class PliGedOE
    {
        public string idPli { get; set; }
        public string idFluxDepot { get; set; }
        public string source { get; set; }
        public string service { get; set; }
        public string activite { get; set; }
        public string bpu { get; set; }
        public string typeStatutPersonnePrincipale { get; set; }
        public string numeroAdherent { get; set; }
        public List<DocumentGedOE> documents { get; set; }
    }
}
