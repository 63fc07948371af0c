/*
 * Holds a code with its label and two further external codes, all kept as plain strings.
 */
using Newtonsoft.Json;

namespace OBVETEC.Entites
{
    public class CodeProfessionnelSante
    {
        public string codePS { get; set; }
        public string libellePS { get; set; }
        public string codeAlmerys { get; set; }
        public string codeItelis { get; set; }
    }
}
