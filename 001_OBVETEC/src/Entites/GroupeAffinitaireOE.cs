/*
 * Holds codes for a group: contract, issuing company, group, client code, member reference, marque
 * blanche, communication and management-site codes, signatory and iteration, plus idRule and
 * garanties as string lists.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites
{
    public class GroupeAffinitaireOE
    {
        public string codeContrat { get; set; }
        public string codeSocieteEmettrice { get; set; }
        public string codeGroupeAffinitaire { get; set; }
        public string codeClientAlmerys { get; set; }
        public string refAdherent { get; set; }
        public string marqueBlanche { get; set; }
        public string codeCommunication { get; set; }
        public string codeLieuGestion { get; set; }
        public List<string> idRule { get; set; }
        public List<string> garanties { get; set; }
        public string codeSignataire { get; set; }
        public string iteration { get; set; }
    }
}
