/*
 * One prejudice with survenance, declaration and mise-en-gestion date strings, a label and its
 * prestations.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites.Sinistre
{
    public class Prejudice
    {
        public string idPrejudice { get; set; }
        public string dateSurvenance { get; set; }
        public string dateDeclaration { get; set; }
        public string dateMiseEnGestion { get; set; }
        public string libellePrejudice { get; set; }
        public List<Prestation> prestations { get; set; }
    }
}
