/*
 * Pairs a Demande with three flags, en attente, en cours and terminé; nothing here keeps them
 * exclusive.
 */
namespace OBVETEC.Entites.Suivi
{
    public class DemandeIcones
    {
        public Demande demande { get; set; }
        public bool isEnAttente { get; set; }
        public bool isEnCours { get; set; }
        public bool isTermine { get; set; }
        /// <summary>
        /// Sets all three flags to false, the same value bool fields get by default.
        /// </summary>
        public DemandeIcones()
        {
            isEnAttente = false;
            isEnCours = false;
            isTermine = false;
        }

    }
}
