using System.Collections.Generic;

namespace OBVETEC.Entites.Contrat
{
    /// <summary>
    /// Contrat d'un adhérent et ses garanties.
    /// </summary>
    public class Contrat
    {
        public string numContrat { get; set; }
        public string numAdherent { get; set; }
        public List<Garantie> garanties { get; set; }
    }

    /// <summary>
    /// Garantie d'un contrat ; typeRisque vaut SANTE ou PREVOYANCE.
    /// </summary>
    public class Garantie
    {
        public string libelleCourt { get; set; }
        public string libelleLong { get; set; }
        public string typeRisque { get; set; }
        public bool displayed { get; set; }
        public List<Beneficiaire> beneficiaires { get; set; }
    }

    /// <summary>
    /// Personne couverte par une garantie, avec son lien familial et ses dates de validité.
    /// </summary>
    public class Beneficiaire
    {
        public string bpuPersonne { get; set; }
        public string rangAdherent { get; set; }
        public string lienFamilial { get; set; }
        public string dtDebValid { get; set; }
        public string dtFinValid { get; set; }
        public string dtFinEnregistrement { get; set; }
        public string statut { get; set; }
    }
}
