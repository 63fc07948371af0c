/*
 * Internal description of an available document: millesime, label, file name, type and its
 * typesRisque list.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites {
    class DocumentJuridiqueDisponible {
        public string millesime { get; set; }
        public string libelle { get; set; }
        public string nomFichier { get; set; }
        public string type { get; set; }
        public List<string> typesRisque { get; set; }
    }
}
