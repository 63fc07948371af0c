/*
 * Root of the sinistre tree: dossier number, status and main member's bpu, number and names,
 * holding prejudices and prestations; Prejudice holds prestations as well.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites.Sinistre
{
    public class Sinistre
    {
        public string idSinistre { get; set; }
        public string numeroDossierSinistre { get; set; }
        public string statutSinistre { get; set; }
        public string bpuMembreParticipant { get; set; }
        public string numeroAdherent { get; set; }
        public string nomMembreParticipant { get; set; }
        public string prenomMembreParticipant { get; set; }
        public List<Prejudice> prejudices { get; set; }
        public List<Prestation> prestations { get; set; }
    }
}
