/*
 * Pairs a postal code with its INSEE code, both as strings.
 */
namespace OBVETEC.Entites
{
    public class RefCodePostalOE
    {
        public string code { get; set; }
        public string codeInsee { get; set; }
    }
}
