/*
 * Extends an exchange with member number, nom and prenom, filled in by the caller after
 * construction.
 */
namespace OBVETEC.Entites
{
    class EchangeEnrichi : EchangeOE
    {
        /// <summary>
        /// Copies the base values one by one; statut goes through its setter so StatutFormat is
        /// recomputed, messages shares the same list reference, and the display-only properties
        /// stay unset.
        /// </summary>
        public EchangeEnrichi(EchangeOE oe)
        {
            id = oe.id;
            numEchange = oe.numEchange;
            type = oe.type;
            objet = oe.objet;
            canal = oe.canal;
            priorite = oe.priorite;
            dateEchange = oe.dateEchange;
            bpuPersonne = oe.bpuPersonne;
            secteur = oe.secteur;
            messages = oe.messages;
            statut = oe.statut;
        }

        public string numAdherent { get; set; }
        public string nom { get; set; }
        public string prenom { get; set; }
    }
}
