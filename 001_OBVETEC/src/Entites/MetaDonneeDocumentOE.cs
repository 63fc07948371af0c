/*
 * One key/value metadata pair attached to a DocumentGedOE.
 */
namespace OBVETEC.Entites
{
    public class MetaDonneeDocumentOE
    {
        public string cle { get; set; }
        public string valeur { get; set; }
    }
}
