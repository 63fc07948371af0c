/*
 * Carries one document's raw bytes with its file name, content type, checksum, bpu and a list of
 * key/value MetaDonneeDocumentOE entries.
 */
using System.Collections.Generic;
namespace OBVETEC.Entites
{
    public class DocumentGedOE
    {
        public string idDoc { get; set; }
        public string typeDocument { get; set; }
        public byte[] fichier { get; set; }
        public string nomFichier { get; set; }
        public string contentType { get; set; }
        public string checksum { get; set; }
        public string bpu { get; set; }
        public List<MetaDonneeDocumentOE> metaDonneesDocument { get; set; }
    }
}
