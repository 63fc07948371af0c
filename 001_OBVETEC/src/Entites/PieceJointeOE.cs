/*
 * One attachment: ids, type, file name, size in bytes as a string and its contenu string.
 */
namespace OBVETEC.Entites
{
    public class PieceJointeOE
    {
        public string id { get; set; }
        public string docId { get; set; }
        public string type { get; set; }
        public string nomFichier { get; set; }
        public string tailleOctets { get; set; }
        public string contenu { get; set; }
    }
}
