/*
 * Public fields hold a communication code, address and telephone string lists, and one phone
 * number.
 */
using System.Collections.Generic;

namespace OBVETEC.Entites
{
    public class ContactMutuelle
    {
        public string codeCommunication;
        public List<string> adresse;
        public List<string> telephone;
        public string numeroTelephone;

    }
}
