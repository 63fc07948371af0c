/*
 * Bundles the parameters for emailing a document: bpu, token, subject, recipient groups and
 * template values keyed by name.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites {
    class EnvoyerDocumentParEmailParamsOE {
        public string bpu { get; set; }
        public string token { get; set; }
        public string objet { get; set; }
        public DestinatairesOE destinataires { get; set; }
        public Dictionary<string, string> valeursGabarit { get; set; }
    }
}
