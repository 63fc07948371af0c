/*
 * One monthly line with a period label, month and year numbers, and amount text.
 */
namespace OBVETEC.Entites {
    public class ReleveMensuel {
        public string Periode { get; set; }
        public int Mois { get; set; }
        public int Annee { get; set; }
        public string MontantEuro { get; set; }

        bool _NoRemboursement;
        /// <summary>
        /// True whenever MontantEuro is anything but the literal "--", null included; assigning
        /// this property does not change what the getter returns.
        /// </summary>
        public bool NoRemboursement
        {
            get{
                return MontantEuro != "--";
            }
            set{
                _NoRemboursement = value;
            }
        }

    }
}
