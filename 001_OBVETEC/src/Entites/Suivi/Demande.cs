/*
 * A request with opening and closing date strings, several bpu values, a member number, type,
 * subject, label, text, and its OrigineDemande and StatutDemande values.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites.Suivi
{
    public class Demande
    {
        public string id { get; set; }
        public string dateOuverture { get; set; }
        public string dateFermeture { get; set; }
        public List<string> bpu { get; set; }
        public string numeroAdherent { get; set; }
        public string type { get; set; }
        public string objet { get; set; }
        public string libelle { get; set; }
        public OrigineDemande origine { get; set; }
        public StatutDemande statut { get; set; }
        public string texte { get; set; }

    }
}
