using System.Collections.Generic;

namespace OBVETEC.Entites.DocumentGED
{
    /// <summary>
    /// Document archivé en GED (avis d'échéance, appel de cotisation, décompte prévoyance) et ses
    /// fichiers.
    /// </summary>
    public class DocumentGED
    {
        public string idGed { get; set; }
        public string dateArchivage { get; set; }
        public List<FichierDocumentGED> fichiers { get; set; }
    }

    public class FichierDocumentGED
    {
        public string codePiece { get; set; }
        public string idDocument { get; set; }
    }
}
