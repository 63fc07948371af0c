/*
 * Describes a notice with id, title, message, start and end date strings, and whether connexion is
 * still possible.
 */
namespace OBVETEC.Entites
{
    public class IndispoMain
    {
        public string id { get; set; }
        public string titre { get; set; }
        public string message { get; set; }
        public string dateDebut { get; set; }
        public string dateFin { get; set; }
        public bool connexionPossible { get; set; }

    }
}
