/*
 * One message in an exchange: order, creation date string, text, sender code, attachments and a
 * read flag.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites
{
    public class MessageOE
    {
        public string id { get; set; }
        public string ordre { get; set; }
        public string dateCreation { get; set; }
        public string texte { get; set; }
        public string codeEmetteur { get; set; }
        public List<PieceJointeOE> pieceJointes { get; set; }
        public bool lu { get; set; }
    }
}
