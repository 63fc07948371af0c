using OBVETEC.Tools;
using System.Collections.Generic;
using System.Globalization;

namespace OBVETEC.Entites.Decompte
{
    /// <summary>
    /// Décompte santé : le versement d'une facture et ses actes ; les montants sont des chaînes.
    /// </summary>
    public class DecompteSante
    {
        public string idDecompte { get; set; }
        public string numFacture { get; set; }
        public string numContrat { get; set; }
        public string dateDecompte { get; set; }
        public string montantTotalRemboursementRC { get; set; }
        public string montantTotalDepenseReelle { get; set; }
        public List<ActeMedical> actesMedicaux { get; set; }

        public string DateDecompteFormat
        {
            get { return DateHelper.formatDate(dateDecompte); }
        }

        public string MontantTotalRemboursementRCFormat
        {
            get { return NumberHelper.FormatMontant(montantTotalRemboursementRC); }
        }

        public string MontantTotalDepenseReelleFormat
        {
            get { return NumberHelper.FormatMontant(montantTotalDepenseReelle); }
        }

        /// <summary>
        /// Ligne de la liste des derniers remboursements : date et montant versé.
        /// </summary>
        public string detailLibelle
        {
            get { return DateDecompteFormat + " : " + MontantTotalRemboursementRCFormat + " €"; }
        }
    }

    /// <summary>
    /// Acte médical d'un décompte : ce que verse l'assurance maladie (RO), la mutuelle (RC) et le
    /// reste à charge.
    /// </summary>
    public class ActeMedical
    {
        public string numLigneFacture { get; set; }
        public string idAdherent { get; set; }
        public string rgNaissance { get; set; }
        public string libelleActe { get; set; }
        public string dateSoin1 { get; set; }
        public string prenomBeneficiaire { get; set; }
        public string montantRemboursementRC { get; set; }
        public string montantRemboursementRO { get; set; }
        public string montantResteACharge { get; set; }

        public string DateActeMedical
        {
            get { return DateHelper.formatDate(dateSoin1); }
        }

        public string PrenomBeneficiaireFormat
        {
            get { return prenomBeneficiaire ?? string.Empty; }
        }

        public string MontantRemboursementTotalFormat
        {
            get { return NumberHelper.FormatMontant((Montant(montantRemboursementRO) + Montant(montantRemboursementRC)).ToString(CultureInfo.CurrentCulture)); }
        }

        public string MontantRemboursementROFormat
        {
            get { return NumberHelper.FormatMontant(montantRemboursementRO); }
        }

        public string MontantRemboursementRCFormat
        {
            get { return NumberHelper.FormatMontant(montantRemboursementRC); }
        }

        public string MontantResteAChargeFormat
        {
            get { return NumberHelper.FormatMontant(montantResteACharge); }
        }

        private static decimal Montant(string montant)
        {
            return decimal.TryParse(NumberHelper.FormatMontant(montant), NumberStyles.Number, CultureInfo.CurrentCulture, out decimal valeur) ? valeur : 0;
        }
    }

    /// <summary>
    /// Décompte des adhérents du groupe GS ; ses lignes sont des DetailDecompteOE.
    /// </summary>
    public class Decompte
    {
        public string numDecompte { get; set; }
        public string numContrat { get; set; }
        public string dtPaiement { get; set; }
        public List<DetailDecompteOE> detailDecomptes { get; set; }
    }
}
