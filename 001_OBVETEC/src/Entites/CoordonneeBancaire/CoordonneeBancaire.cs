using System.Collections.Generic;

namespace OBVETEC.Entites.CoordonneeBancaire
{
    /// <summary>
    /// Compte bancaire d'une personne et ses usages (COTISATION_RC : prélèvement des cotisations,
    /// LIQUIDATION_RC : versement des remboursements).
    /// </summary>
    public class CoordonneeBancaire
    {
        public bool actif { get; set; }
        public List<string> usageCompteBancaires { get; set; }
        public CompteBancaire compteBancaire { get; set; }
    }

    public class CompteBancaire
    {
        public string libelleAgence { get; set; }
        public string civilite { get; set; }
        public string titulaire { get; set; }
        public ValeurBancaire iban { get; set; }
        public ValeurBancaire bic { get; set; }
    }

    public class ValeurBancaire
    {
        public string valeur { get; set; }
    }
}
