using System.Collections.Generic;

namespace OBVETEC.Entites.CarteTP
{
    /// <summary>
    /// Carte de tiers payant : son code Data Matrix, son en-tête et une ligne par bénéficiaire.
    /// </summary>
    public class CarteTP
    {
        public string numCarte { get; set; }
        public string qrCode { get; set; }
        public EnteteCarteTP entete { get; set; }
        public List<DetailCarteTP> details { get; set; }
    }

    public class EnteteCarteTP
    {
        public List<string> lignesFinEdition { get; set; }

        public bool HasLignesFinEdition
        {
            get { return lignesFinEdition != null && lignesFinEdition.Count > 0; }
        }
    }

    public class DetailCarteTP
    {
        public BeneficiaireCarteTP beneficiaire { get; set; }
        public List<ColonneDetailCarteTP> colonnes { get; set; }

        public string BeneficiaireFormat
        {
            get { return beneficiaire == null ? string.Empty : beneficiaire.prenom + " " + beneficiaire.nom; }
        }
    }

    public class BeneficiaireCarteTP
    {
        public string nom { get; set; }
        public string prenom { get; set; }
        public string libelleBenef { get; set; }
    }

    /// <summary>
    /// Une prestation de la carte (nom de code, libellé traduit) et son taux de prise en charge.
    /// </summary>
    public class ColonneDetailCarteTP
    {
        public string nom { get; set; }
        public string libelle { get; set; }
        public string taux { get; set; }
    }
}
