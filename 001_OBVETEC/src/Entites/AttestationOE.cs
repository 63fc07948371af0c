/*
 * Carries an attestation code and label plus a list of personnes strings linked to it.
 */
using System.Collections.Generic;
namespace OBVETEC.Entites
{
    public class AttestationOE
    {
        public string code { get; set; }
        public string libelle { get; set; }
        public List<string> personnes { get; set; }
    }
}
