/*
 * A Domaine with code, labels and reference owns a list of MetaDonnee entries, each pointing
 * through RefMetaDonnee to a value code inside a domain code.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites.MetaDonnee {
    public class Domaine {
        public string code { get; set; }
        public string libCourt { get; set; }
        public string libLong { get; set; }        
        public string reference { get; set; }

        public List<MetaDonnee> metaDonnees { get; set; }
    }

    public class MetaDonnee {
        public string libCourt { get; set; }
        public string libLong { get; set; }
        public string reference { get; set; }
        public RefMetaDonnee refMetaDonnee { get; set; }
    }

    public class RefMetaDonnee
    {
        public string codeValeur { get; set; }
        public string codeDomaine { get; set; }
    }
}
